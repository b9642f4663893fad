using System.Web;

namespace FT
{
    /// <summary>
    /// Objective: To keep the signed-in user in the session.
    /// </summary>
    public static class SessionManager
    {
        /// <summary>
        /// Gets or sets the signed-in user
        /// </summary>
        public static User GetLoggedinUser
        {
            get
            {
                // The "as" cast gives null for a missing or non-User value. It needs a request
                // with session state.
                return HttpContext.Current.Session["LoggedinUser"] as User;
            }
            set
            {
                HttpContext.Current.Session["LoggedinUser"] = value;
            }
        }
    }
}
