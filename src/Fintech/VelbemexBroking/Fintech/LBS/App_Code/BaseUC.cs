using System.Web.UI;

namespace FT
{
    /// <summary>
    /// Objective: Base class of the site's user controls.
    /// </summary>
    public class BaseUC : UserControl
    {
        /// <summary>
        /// Gets the URL of the images folder
        /// </summary>
        protected string IMAGESFolder
        {
            get
            {
                // ResolveUrl gives an app-root path; the tests expect "/LBS/Images/" when the site
                // runs at the root.
                return ResolveUrl("~/LBS/Images/");
            }
        }
    }
}
