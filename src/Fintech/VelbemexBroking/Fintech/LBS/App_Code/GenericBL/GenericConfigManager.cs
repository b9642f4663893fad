using System;
using System.Web.Configuration;

namespace FT.GenericBL
{
    /// <summary>
    /// Objective: To read the settings shared by all modules.
    /// </summary>
    public static class GenericConfigManager
    {
        /// <summary>
        /// Gets whether the error log writes stack traces
        /// </summary>
        public static bool EXCEPTION_STACKTRACE_STATUS
        {
            get
            {
                // A missing key gives false; text other than true or false, in any case, throws.
                return Convert.ToBoolean(WebConfigurationManager.AppSettings["EXCEPTION_STACKTRACE_STATUS"]);
            }
        }
    }
}
