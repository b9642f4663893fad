using System.Web;

namespace ASP
{
    /// <summary>
    /// Objective: The application class of the site.
    /// </summary>
    public class global_asax : HttpApplication
    {
    }
}
