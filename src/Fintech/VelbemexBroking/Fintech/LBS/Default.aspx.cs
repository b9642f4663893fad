/*
 * Signs the caller in from an HTTP Basic header, answers 401 with a Basic challenge when the
 * session holds no user, then tells the Index control the device kind from the user agent and has
 * it load its data.
 */
using System;
using System.Text;
using FT;

/// <summary>
/// Objective: The page that carries the Index control.
/// </summary>
public class LBS_Default : System.Web.UI.Page
{
    protected UserControls_Index ucIndex;

    /// <summary>
    /// Page Load event of UI
    /// </summary>
    /// <param name="sender">Having page object</param>
    /// <param name="e">Having EventArgs object</param>
    protected void Page_Load(Object sender, EventArgs e)
    {
        string strAuthorization = Request.Headers["Authorization"];
        if (strAuthorization != null && strAuthorization.StartsWith("Basic "))
        {
            // Splitting at the first colon only lets a password keep colons: "U1:p:w" gives user
            // U1 and password "p:w".
            string[] lstCredentials = Encoding.UTF8.GetString(Convert.FromBase64String(strAuthorization.Substring(6))).Split(new char[] { ':' }, 2);
            SignInStub.SignIn(lstCredentials[0], lstCredentials[1]);
        }
        if (SessionManager.GetLoggedinUser == null)
        {
            Response.StatusCode = 401;
            Response.AddHeader("WWW-Authenticate", "Basic realm=\"LBS\"");
            // Response.End stops the page here, so the control never loads for an unsigned caller.
            Response.End();
        }
        string strUserAgent = Request.UserAgent ?? "";
        bool bTabletDevice = strUserAgent.Contains("iPad");
        // iPad agents often also contain "Mobile", so the tablet check must come first.
        bool bMobileDevice = !bTabletDevice && strUserAgent.Contains("Mobi");
        ucIndex.IsTabletDevice = bTabletDevice;
        ucIndex.IsMobileDevice = bMobileDevice;
        // Phones call neither setter and go straight to GetIndexData.
        if (bTabletDevice)
        {
            ucIndex.SetIndexesForTablet();
        }
        else if (!bMobileDevice)
        {
            ucIndex.SetIndexes();
        }
        ucIndex.GetIndexData();
    }
}
