using System.Web.Configuration;

namespace FT
{
    /// <summary>
    /// Objective: To read the site's settings.
    /// </summary>
    public static class ConfigManager
    {
        /// <summary>
        /// Gets the index subscription mode
        /// </summary>
        public static string INDEXSUBSCRIPTION_MODE
        {
            get
            {
                // This is null when the key is missing from appSettings, and the raw string
                // reaches callers unchecked.
                return WebConfigurationManager.AppSettings["INDEXSUBSCRIPTION_MODE"];
            }
        }
    }
}
