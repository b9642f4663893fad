/*
 * Renders market index readings into a user control's fixed slots. Each slot is a row of text,
 * value, arrow and container controls. SetIndexes and SetIndexesForTablet turn the user's allowed
 * exchanges into market segment ids, fetch an index record string, and keep only records whose
 * segment is allowed. GetIndexData loads a DataSet of index rows into dsIndexInfo, then walks the
 * allowed exchange list and hands at most two recognised exchanges to AddIndex. AddIndex finds the
 * row by token, works out the change and percent change, and styles the slot. AddIndex reads the
 * device flags set through IsMobileDevice and IsTabletDevice, so they take effect only if set
 * before GetIndexData runs.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Threading;
using FT;
using FT.GenericBL;
using FT.TradingBL;
using System.Collections.Generic; 

/// <summary>
/// Objective: To Show Indices.
/// </summary>
public class UserControls_Index : FT.BaseUC
{
    /// <summary>
    /// Six controls make up each numbered slot, 0 to 11. In this class's code, only slots 1 to 4
    /// and 6 to 8 are filled by GetIndexData. Slots 0, 5, 9, 10 and 11 only get their arrow image
    /// sources in Page_Load.
    /// </summary>
    protected HtmlGenericControl ocDiv;
    protected HtmlGenericControl tdEx0Text;
    protected HtmlGenericControl tdEx0Value;
    protected HtmlImage imgUpEx0;
    protected HtmlImage imgDownEx0;
    protected HtmlGenericControl imgEx0;
    protected HtmlGenericControl tdEx0;
    protected HtmlGenericControl tdEx1Text;
    protected HtmlGenericControl tdEx1Value;
    protected HtmlImage imgUpEx1;
    protected HtmlImage imgDownEx1;
    protected HtmlGenericControl imgEx1;
    protected HtmlGenericControl tdEx1;
    protected HtmlGenericControl tdEx2Text;
    protected HtmlGenericControl tdEx2Value;
    protected HtmlImage imgUpEx2;
    protected HtmlImage imgDownEx2;
    protected HtmlGenericControl imgEx2;
    protected HtmlGenericControl tdEx2;
    protected HtmlGenericControl tdEx3Text;
    protected HtmlGenericControl tdEx3Value;
    protected HtmlImage imgUpEx3;
    protected HtmlImage imgDownEx3;
    protected HtmlGenericControl imgEx3;
    protected HtmlGenericControl tdEx3;
    protected HtmlGenericControl tdEx4Text;
    protected HtmlGenericControl tdEx4Value;
    protected HtmlImage imgUpEx4;
    protected HtmlImage imgDownEx4;
    protected HtmlGenericControl imgEx4;
    protected HtmlGenericControl tdEx4;
    protected HtmlGenericControl tdEx5Text;
    protected HtmlGenericControl tdEx5Value;
    protected HtmlImage imgUpEx5;
    protected HtmlImage imgDownEx5;
    protected HtmlGenericControl imgEx5;
    protected HtmlGenericControl tdEx5;
    protected HtmlGenericControl tdEx6Text;
    protected HtmlGenericControl tdEx6Value;
    protected HtmlImage imgUpEx6;
    protected HtmlImage imgDownEx6;
    protected HtmlGenericControl imgEx6;
    protected HtmlGenericControl tdEx6;
    protected HtmlGenericControl tdEx7Text;
    protected HtmlGenericControl tdEx7Value;
    protected HtmlImage imgUpEx7;
    protected HtmlImage imgDownEx7;
    protected HtmlGenericControl imgEx7;
    protected HtmlGenericControl tdEx7;
    protected HtmlGenericControl tdEx8Text;
    protected HtmlGenericControl tdEx8Value;
    protected HtmlImage imgUpEx8;
    protected HtmlImage imgDownEx8;
    protected HtmlGenericControl imgEx8;
    protected HtmlGenericControl tdEx8;
    protected HtmlGenericControl tdEx9Text;
    protected HtmlGenericControl tdEx9Value;
    protected HtmlImage imgUpEx9;
    protected HtmlImage imgDownEx9;
    protected HtmlGenericControl imgEx9;
    protected HtmlGenericControl tdEx9;
    protected HtmlGenericControl tdEx10Text;
    protected HtmlGenericControl tdEx10Value;
    protected HtmlImage imgUpEx10;
    protected HtmlImage imgDownEx10;
    protected HtmlGenericControl imgEx10;
    protected HtmlGenericControl tdEx10;
    protected HtmlGenericControl tdEx11Text;
    protected HtmlGenericControl tdEx11Value;
    protected HtmlImage imgUpEx11;
    protected HtmlImage imgDownEx11;
    protected HtmlGenericControl imgEx11;
    protected HtmlGenericControl tdEx11;

    /// <summary>
    /// Holds the raw record string from ExchangeManager.GetIndicesData until the Set methods filter
    /// it. Afterwards it holds only the kept records, each followed by a "|".
    /// </summary>
    protected string strExAllowed;
    /// <summary>
    /// Filled by GetIndexData and read row by row in AddIndex. AddIndex is only reached after
    /// GetIndexData has checked this for null.
    /// </summary>
    private DataSet dsIndexInfo;
    /// <summary>
    /// Read by AddIndex to decide whether to compute values, build a hyperlink and colour the value
    /// text. It stays false unless IsMobileDevice is set.
    /// </summary>
    protected bool bMobileDevice;
    /// <summary>
    /// Read by AddIndex to add mktId, token, prevVal and class attributes on the slot container and
    /// to show a plain label instead of a link.
    /// </summary>
    protected bool bTabletDevice;
    /// <summary>
    /// The '|' separated list of allowed exchange entries built by AllowedExchInst. Each entry's
    /// text before the first ':' is used as the exchange key for segment mapping.
    /// </summary>
    public string strExAlloweds;
    public string strExChecked;
    /// <summary>
    /// Keeps this "0" default on postbacks, because Page_Load only reads the configured mode on the
    /// first request.
    /// </summary>
    protected string strIndexSubscriptionMode = "0";

    /// <summary>
    /// Sets whether the request comes from a mobile device
    /// </summary>
    public bool IsMobileDevice
    {
        // Write-only. The value is consumed later by AddIndex, not at assignment time.
        set
        {
            bMobileDevice = value;
        }
    }
    /// <summary>
    /// Sets whether the request comes from a tablet device
    /// </summary>
    public bool IsTabletDevice
    {
        // Write-only, like IsMobileDevice. Both flags may be true at once, and AddIndex then takes
        // the mobile value path with tablet styling.
        set
        {
            bTabletDevice = value;
        }
    }
    /// <summary>
    /// Page Load event of UI
    /// </summary>
    /// <param name="sender">Having page object</param>
    /// <param name="e">Having EventArgs object</param>
    protected void Page_Load(Object sender, EventArgs e)
    {
        //Assigning images objects to page
        imgUpEx0.Src = IMAGESFolder + "arrow_green.gif";
        // Both arrows are given their sources on every request, postback or not. Whether they show
        // is decided later in AddIndex, which only sets Visible to true for the mobile, non-tablet
        // case.
        imgDownEx0.Src = IMAGESFolder + "arrow_red.gif";
        imgUpEx1.Src = IMAGESFolder + "arrow_green.gif";
        imgDownEx1.Src = IMAGESFolder + "arrow_red.gif";
        imgUpEx2.Src = IMAGESFolder + "arrow_green.gif";
        imgDownEx2.Src = IMAGESFolder + "arrow_red.gif";
        imgUpEx3.Src = IMAGESFolder + "arrow_green.gif";
        imgDownEx3.Src = IMAGESFolder + "arrow_red.gif";
        imgUpEx4.Src = IMAGESFolder + "arrow_green.gif";
        imgDownEx4.Src = IMAGESFolder + "arrow_red.gif";
        imgUpEx5.Src = IMAGESFolder + "arrow_green.gif";
        imgDownEx5.Src = IMAGESFolder + "arrow_red.gif";
        imgUpEx6.Src = IMAGESFolder + "arrow_green.gif";
        imgDownEx6.Src = IMAGESFolder + "arrow_red.gif";
        imgUpEx7.Src = IMAGESFolder + "arrow_green.gif";
        imgDownEx7.Src = IMAGESFolder + "arrow_red.gif";
        imgUpEx8.Src = IMAGESFolder + "arrow_green.gif";
        imgDownEx8.Src = IMAGESFolder + "arrow_red.gif";
        imgUpEx9.Src = IMAGESFolder + "arrow_green.gif";
        imgDownEx9.Src = IMAGESFolder + "arrow_red.gif";
        imgUpEx10.Src = IMAGESFolder + "arrow_green.gif";
        imgDownEx10.Src = IMAGESFolder + "arrow_red.gif";
        imgUpEx11.Src = IMAGESFolder + "arrow_green.gif";
        imgDownEx11.Src = IMAGESFolder + "arrow_red.gif";
        if (!Page.IsPostBack)
        {
            // Inside the IsPostBack check, so a postback leaves the field at its initial "0".
            strIndexSubscriptionMode = ConfigManager.INDEXSUBSCRIPTION_MODE;
        }
    }
    /// <summary>
    /// To get Allowed Indexes
    /// </summary>
    public void SetIndexes()
    {
        // Splits each allowed-exchange entry at ':' so that element 0 is the key passed to
        // GetMappedMarketSegmentId.
        char[] strDelim = new char[] { ':' };
        try
        {
            // Reads the logged-in user from the session. If no user is logged in, the null access
            // below throws and is logged by the catch block.
            User user = SessionManager.GetLoggedinUser;
            List<string> lstMktSegmentsIds = null;
            strExAlloweds = CommonMethods.AllowedExchInst
              (
                  true,//strError mode
                  true, //,strNSECM
                  true, //,strNSEFO
                   true, //,strNSECD
                   user.ExchangesAllowed//, strLstInstruments
              );

            string[] lstInstType = null;
            lstMktSegmentsIds = new List<string>();

            // An entry without ':' still yields a one-element array, so lstInstType[0] is always
            // present.
            string[] lst = strExAlloweds.Split(('|'));
            for (int i = 0; i < lst.Length; i++)
            {
                lstInstType = null;
                lstInstType = lst[i].Split(strDelim);
                // The mapped id is compared as a string. Each entry adds its own id, and segment
                // "1" also adds "2", so the list can hold duplicates. Duplicates do not change the
                // Contains test later.
                string strMktSegId = Convert.ToString(CommonMethods.GetMappedMarketSegmentId(lstInstType[0]));
                if (strMktSegId == "1")
                {
                    //No Segment 2 in BO....
                    lstMktSegmentsIds.Add("2");
                }

                lstMktSegmentsIds.Add(strMktSegId);
            }
            // Returns '|' separated index records. The filter below rebuilds strExAllowed from
            // scratch, so records from disallowed segments are dropped.
            strExAllowed = ExchangeManager.GetIndicesData(user.UserCode, user.UserInfo.OCTransactionDBConString);

            if (strExAllowed != "" && strExAllowed != null)
            {
                // With a trailing '|', "a|b|" splits into "a", "b", "", so looping to Length - 1
                // skips only the empty tail.
                string[] strrIndices = strExAllowed.Split(("|").ToCharArray());
                //Last one is delemited value
                int iDeleted = strrIndices.Length - 1;
                strExAllowed = "";
                for (int i = 0; i < iDeleted; i++)
                {
                    // This splits on the single character '@', not on the string "@@". "A@@B@@C"
                    // becomes A, "", B, "", C. Index 4 is therefore the third "@@" field, and a
                    // record with fewer fields throws IndexOutOfRangeException, which the catch
                    // logs.
                    string[] strIndiValue = strrIndices[i].Split(("@@").ToCharArray());
                    string segmentID = strIndiValue[4];

                    // Only records whose segment field matches a segment id derived from the
                    // user's allowed exchanges are kept, and each is re-appended with its '|'
                    // terminator.
                    if (lstMktSegmentsIds.Contains(segmentID))
                    {
                        strExAllowed = strExAllowed + strrIndices[i] + "|";
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Any failure is logged and swallowed. strExAllowed may then hold the unfiltered
            // string or a partial filtered one, depending on where it stopped.
            ErrorLog.WriteLog
            (
                "Index.ascx",
                "SetIndexes",
                GenericConfigManager.EXCEPTION_STACKTRACE_STATUS,
                ex
            );
        }
    }
    /// <summary>
    /// To get Allowed Indexes for IPad
    /// </summary>
    /// 
    public void SetIndexesForTablet()
    {
        // Repeats the segment mapping and record filtering of SetIndexes but has no try/catch. A
        // missing session user or a short record throws to the caller here.
        char[] strDelim = new char[] { ':' };

        List<string> lstMktSegmentsIds = null;

        strExAlloweds = CommonMethods.AllowedExchInst
          (
              true,//strError mode
              true, //,strNSECM
              true, //,strNSEFO
               true, //,strNSECD
               SessionManager.GetLoggedinUser.ExchangesAllowed//, strLstInstruments
          );

        string[] lstInstType = null;
        lstMktSegmentsIds = new List<string>();

        string[] lst = strExAlloweds.Split(('|'));
        for (int i = 0; i < lst.Length; i++)
        {
            lstInstType = null;
            lstInstType = lst[i].Split(strDelim);
            string strMktSegId = Convert.ToString(CommonMethods.GetMappedMarketSegmentId(lstInstType[0]));

            // Same segment widening as in SetIndexes: segment "1" also admits records tagged "2".
            if (strMktSegId == "1")
            {
                //No Segment 2 in BO....
                lstMktSegmentsIds.Add("2");
            }

            lstMktSegmentsIds.Add(strMktSegId);
        }
        // The session user is read again for each property rather than cached in a local.
        strExAllowed = ExchangeManager.GetIndicesData(SessionManager.GetLoggedinUser.UserCode, SessionManager.GetLoggedinUser.UserInfo.OCTransactionDBConString);

        if (strExAllowed != "" && strExAllowed != null)
        {
            string[] strrIndices = strExAllowed.Split(("|").ToCharArray());
            //Last one is delemited value
            int iDeleted = strrIndices.Length - 1;
            strExAllowed = "";
            for (int i = 0; i < iDeleted; i++)
            {
                string[] strIndiValue = strrIndices[i].Split(("@@").ToCharArray());
                // Same '@' split as SetIndexes, so index 4 is the third "@@" delimited field.
                string segmentID = strIndiValue[4];

                if (lstMktSegmentsIds.Contains(segmentID))
                {
                    strExAllowed = strExAllowed + strrIndices[i] + "|";
                }
            }
        }

        // Runs after filtering. An empty filter result, where no record matched, skips this block.
        if (strExAllowed != null && strExAllowed.Trim() != string.Empty)
        {
            string[] indexFields = strExAllowed.Split(("|").ToCharArray());
            int indeces = indexFields.Length - 1;

            for (int i = 0; i < indeces; i++)
            {
                string[] indexOHLC = indexFields[i].Split(("@@").ToCharArray());
            }
        }
    }
    /// <summary>
    /// Method to get Index Data
    /// </summary>
    public void GetIndexData()
    {
        try
        {
            // Loads index rows using the user's OFConString. Each row must carry nToken,
            // nCurrentIndexValue and nClose for AddIndex to read.
            dsIndexInfo = GatewayManager.GetIndexData
            (
                SessionManager.GetLoggedinUser.UserInfo.OFConString
            );
            char[] strDelim = new char[] { ':' };

            if (dsIndexInfo != null)
            {
                // Unlike SetIndexes, this list also takes the user's LstMCXSXFIMInstruments and
                // the extended flag, so it can contain keys such as DJIA or FTSE100.
                string strIndexlst = CommonMethods.AllowedExchInstForMobile
                (
                    true,//strError mode
                    true, //,strNSECM
                    true, //,strNSEFO
                    true, //,strNSECD
                    SessionManager.GetLoggedinUser.ExchangesAllowed,//, strLstInstruments
                    SessionManager.GetLoggedinUser.LstMCXSXFIMInstruments,
                    true//, Yes = If extended allowed
                );

                //if allowed is empty show nothing
                if (strIndexlst.Trim() != string.Empty)
                {
                    // Only the text before the first ':' in each entry is matched in the switch,
                    // and any key without a case is ignored.
                    string[] lst = strIndexlst.Split(('|'));

                    int iLen = lst.Length;
                    // Caps the slots that AddIndex fills at two. The order of entries in the
                    // allowed list decides which two exchanges appear, for example
                    // "BSE:..|MCX:..|NSE:.." shows SENSEX and MCX COMDEX but not NIFTY.
                    int iCount = 0;

                    for (int i = 0; i < iLen; i++)
                    {
                        string[] lstInstType = lst[i].Split(strDelim);
                        switch (lstInstType[0])
                        {
                            // Each case pairs a display name, a token matched against nToken, one
                            // slot's controls, and the id used for the mktId attribute and the
                            // details link.
                            case "NSE":
                                if (iCount < 2)
                                {
                                    tdEx1.Visible = true;
                                    iCount++;
                                    AddIndex("NIFTY", 26000, tdEx1Text, tdEx1Value, tdEx1, imgUpEx1, imgDownEx1, imgEx1, "1");
                                }
                                break;
                            case "BSE":
                                if (iCount < 2)
                                {
                                    tdEx2.Visible = true;
                                    AddIndex("SENSEX", 19000, tdEx2Text, tdEx2Value, tdEx2, imgUpEx2, imgDownEx2, imgEx2, "3");
                                    iCount++;
                                }
                                break;
                            case "MCX":
                                if (iCount < 2)
                                {
                                    tdEx3.Visible = true;
                                    AddIndex("MCX COMDEX", 323, tdEx3Text, tdEx3Value, tdEx3, imgUpEx3, imgDownEx3, imgEx3, "5");
                                    iCount++;
                                }
                                break;
                            case "NCDEX":
                                if (iCount < 2)
                                {
                                    tdEx4.Visible = true;
                                    AddIndex("NCDEX AGRI", 103, tdEx4Text, tdEx4Value, tdEx4, imgUpEx4, imgDownEx4, imgEx4, "7");
                                    iCount++;
                                }
                                break;
                            // This case only makes slot 6 visible. It neither calls AddIndex nor
                            // counts toward the two-index cap.
                            case "NSECDS":
                                tdEx6.Visible = true;
                                break;
                            // DJIA shares slot 6 with NSECDS, so an NSECDS entry also shows this
                            // slot even when DJIA is not allowed.
                            case "DJIA":
                                if (iCount < 2)
                                {
                                    tdEx6.Visible = true;
                                    AddIndex("DJIA", 26027, tdEx6Text, tdEx6Value, tdEx6, imgUpEx6, imgDownEx6, imgEx6, "2");
                                    iCount++;
                                }
                                break;
                            case "S&P500":
                                if (iCount < 2)
                                {
                                    tdEx7.Visible = true;
                                    AddIndex("S&P500", 26028, tdEx7Text, tdEx7Value, tdEx7, imgUpEx7, imgDownEx7, imgEx7, "2");
                                    iCount++;
                                }
                                break;
                            case "FTSE100":
                                if (iCount < 2)
                                {
                                    tdEx8.Visible = true;
                                    AddIndex("FTSE100", 26039, tdEx8Text, tdEx8Value, tdEx8, imgUpEx8, imgDownEx8, imgEx8, "2");
                                    iCount++;
                                }
                                break;
                        }
                    }
                }
            }
        }

        catch (Exception ex)
        {
            // Errors from the data call, the list build or the switch are logged here. AddIndex
            // errors are already caught inside AddIndex itself.
            ErrorLog.WriteLog
            (
                "Index.ascx",
                "GetIndexData",
                GenericConfigManager.EXCEPTION_STACKTRACE_STATUS,
                ex
            );
        }
    }
    /// <summary>
    /// To Add Indices
    /// </summary>
    /// <param name="strExchName">Having  Exchange Name</param>
    /// <param name="intToken">Having Token</param>
    /// <param name="tdExchText">Having tdExchText</param>
    /// <param name="tdExchValue">Having tdExchValue</param>
    /// <param name="divExchTextValue">Having divExchTextValue</param>
    /// <param name="imgUp">Having Image Up object</param>
    /// <param name="imgDown">Having Image Down object</param>
    /// <param name="divImgUpDown">Having divImgUpDown</param>
    private void AddIndex(string strExchName, Int32 intToken, HtmlGenericControl tdExchText,
               HtmlGenericControl tdExchValue, HtmlGenericControl divExchTextValue,
               HtmlImage imgUp, HtmlImage imgDown, HtmlGenericControl divImgUpDown, String strNormalExchID)
    {
        // Fills one slot. Values and colours are only computed when bMobileDevice is set. Without
        // either device flag, only the exchange name text is written.
        try
        {
            // These stay empty when no row's nToken matches intToken. An empty strValue then hides
            // the slot in the mobile branch below.
            String strValue = "", strValuePer = "", strPrevClose = "", strChange = "";
            if (bMobileDevice)
            {
                // Takes the first row whose trimmed nToken equals the token's decimal text and
                // stops there.
                foreach (DataRow dr in dsIndexInfo.Tables[0].Rows)
                {
                    if (intToken.ToString() == dr["nToken"].ToString().Trim())
                    {
                        if (strExchName == "NCDEX AGRI")
                        {
                            // Takes only the first six characters of the raw values. A value
                            // string shorter than six characters throws
                            // ArgumentOutOfRangeException, which the catch logs.
                            strValue = CommonMethods.ConvertToRe(dr["nCurrentIndexValue"].ToString().Substring(0, 6));

                            strPrevClose = CommonMethods.ConvertToRe(dr["nClose"].ToString().Substring(0, 6));
                        }
                        else
                        {
                            strValue = CommonMethods.ConvertToRe(dr["nCurrentIndexValue"].ToString());

                            strPrevClose = CommonMethods.ConvertToRe(dr["nClose"].ToString());
                        }
                        // A previous close of "0.00" is replaced by the current value, so the
                        // change becomes 0 and the percent is 0 divided by the value. A current
                        // value of 0 as well gives NaN.
                        if (strPrevClose == "0.00")
                            strPrevClose = strValue;
                        double dChange = Convert.ToDouble(strValue) - Convert.ToDouble(strPrevClose);
                        strChange = dChange.ToString("#0.00");
                        dChange = ((dChange * 100) / Convert.ToDouble(strPrevClose));
                        strValuePer = dChange.ToString("#0.00");
                        break;
                    }
                }

            }
            if (bTabletDevice)
            {
                // Gives the container its market id, token and an empty prevVal as attributes,
                // with a starting class of bcgrey.
                divExchTextValue.Attributes.Add("mktId", strNormalExchID);
                divExchTextValue.Attributes.Add("token", intToken.ToString());
                divExchTextValue.Attributes.Add("prevVal", "");
                divExchTextValue.Attributes.Add("class", "bcgrey");// color >> bccgreen,bcred
            }
            tdExchText.InnerText = strExchName;
            #region Add All Elements

            // The plain text set just above is cleared here and replaced by a child control, so
            // mobile and tablet show a link or label instead.
            if (bMobileDevice || bTabletDevice)
            {
                tdExchText.InnerText = "";
                string strHref = "";
                System.Web.UI.WebControls.HyperLink webHyperLink = new System.Web.UI.WebControls.HyperLink();

                System.Web.UI.WebControls.Label lable = new System.Web.UI.WebControls.Label();

                // Title-cases the lowercased name, so "MCX COMDEX" shows as "Mcx Comdex" and
                // "NIFTY" as "Nifty".
                webHyperLink.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase((strExchName).ToLower());

                lable.Text = strExchName;

                // The app-relative "~" path is resolved by the HyperLink control. The index id
                // passed in becomes the Index query value.
                strHref = "~/LBS/IndexDetailsM.aspx?Index=" + strNormalExchID;
                if (bMobileDevice)
                {
                    webHyperLink.CssClass = "lnkTxt pA2";
                    webHyperLink.NavigateUrl = strHref;
                    tdExchText.Controls.Add(webHyperLink);
                }
                else if (bTabletDevice)
                {
                    // Tablets get the name unchanged, as a plain label without a link.
                    tdExchText.Controls.Add(lable);
                }
            }

            if (bMobileDevice)
            {
                if (strValue.Trim().Length > 0)
                {
                    // The sign of the percent string picks the style. When bTabletDevice is also
                    // set, a container class replaces the arrow and colour.
                    if (Convert.ToDouble(strValuePer) > 0)
                    {
                        if (!bTabletDevice)
                        {
                            imgUp.Visible = true;
                            tdExchValue.Style.Add("color", "blue");
                        }
                        else
                        {
                            // Overwrites the bcgrey class added earlier, because Attributes.Add on
                            // an existing key replaces its value.
                            divExchTextValue.Attributes.Add("class", "bchigh");// color >> bccgreen,bcred
                        }
                        tdExchValue.InnerText = strValue + " ( " + strChange + " )";
                    }
                    else if (Convert.ToDouble(strValuePer) < 0)
                    {
                        if (!bTabletDevice)
                        {
                            imgDown.Visible = true;
                            tdExchValue.Style.Add("color", "#ff4646");
                        }
                        else
                        {
                            divExchTextValue.Attributes.Add("class", "bclow");// color >> bccgreen,bcred
                        }
                        tdExchValue.InnerText = strValue + " ( " + strChange + " )";
                    }
                    else
                    {
                        // A change of exactly zero shows the value without either arrow and hides
                        // the arrow container on every device.
                        tdExchValue.InnerText = strValue + " ( " + strChange + " )";
                        if (!bTabletDevice)
                        {
                            tdExchValue.Style.Add("color", "#ffffff");
                        }
                        else
                        {
                            divExchTextValue.Attributes.Add("class", "bcgrey");// color >> bccgreen,bcred               
                        }
                        divImgUpDown.Visible = false;
                    }
                }
                else
                {
                    // No matching row, or an empty value, hides the whole slot.
                    divExchTextValue.Visible = false;
                    divExchTextValue.Attributes.Add("class", "bcgrey");
                }
            }
            #endregion Add All Elements
        }
        catch (Exception ex)
        {
            // Per-slot failures are logged here, so GetIndexData goes on to the next exchange and
            // the slot keeps whatever state it had reached.
            ErrorLog.WriteLog
            (
               "Index.ascx",
               "AddIndex",
               GenericConfigManager.EXCEPTION_STACKTRACE_STATUS,
               ex
           );
        }
    }
}
