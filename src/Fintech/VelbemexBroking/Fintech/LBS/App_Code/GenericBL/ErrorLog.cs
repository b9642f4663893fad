using System;
using System.IO;
using System.Web;

namespace FT.GenericBL
{
    /// <summary>
    /// Objective: To write errors to the log file under App_Data.
    /// </summary>
    public static class ErrorLog
    {
        /// <summary>
        /// To append one entry to the log file
        /// </summary>
        /// <param name="strPage">Having page name</param>
        /// <param name="strMethod">Having method name</param>
        /// <param name="bStackTraceStatus">Having whether to write the stack trace</param>
        /// <param name="ex">Having Exception object</param>
        public static void WriteLog(string strPage, string strMethod, bool bStackTraceStatus, Exception ex)
        {
            // Each call appends one line and creates the file if it is absent. It throws if
            // App_Data is missing. The stack trace, when asked for, goes on the next line.
            File.AppendAllText
            (
                Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data", "ErrorLog.txt"),
                DateTime.Now + " | " + strPage + " | " + strMethod + " | " + ex.Message
                    + (bStackTraceStatus ? Environment.NewLine + ex.StackTrace : "") + Environment.NewLine
            );
        }
    }
}
