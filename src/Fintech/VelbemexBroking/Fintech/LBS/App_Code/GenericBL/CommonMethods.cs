using System;
using System.Collections.Generic;

namespace FT.GenericBL
{
    /// <summary>
    /// Objective: Methods shared by the site's pages and controls.
    /// </summary>
    public static class CommonMethods
    {
        /// <summary>
        /// To get the allowed exchanges with their instruments
        /// </summary>
        /// <param name="bErrorMode">Having error mode</param>
        /// <param name="bNSECM">Having whether NSE is taken</param>
        /// <param name="bNSEFO">Having whether NSEFO is taken</param>
        /// <param name="bNSECD">Having whether NSECDS is taken</param>
        /// <param name="strLstInstruments">Having the user's allowed exchanges</param>
        /// <returns>EXCHANGE:INSTRUMENTS entries joined by |</returns>
        public static string AllowedExchInst(bool bErrorMode, bool bNSECM, bool bNSEFO, bool bNSECD, string strLstInstruments)
        {
            List<string> lstAllowed = new List<string>();
            // A null list gives no entries, and empty pieces from a doubled or trailing '|' are
            // dropped.
            foreach (string strEntry in (strLstInstruments ?? "").Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // The exchange is the text before the first ':'; an entry without ':' is taken
                // whole.
                string strExch = strEntry.Split(':')[0];
                // Only NSE, NSEFO and NSECDS depend on the flags, and every other exchange passes.
                // E.g. "NSE:EQ|BSE:EQ" with bNSECM false gives "BSE:EQ".
                if ((strExch != "NSE" || bNSECM) && (strExch != "NSEFO" || bNSEFO) && (strExch != "NSECDS" || bNSECD))
                {
                    lstAllowed.Add(strEntry);
                }
            }
            // An empty list gives an empty string, never null.
            return string.Join("|", lstAllowed);
        }
        /// <summary>
        /// To get the allowed exchanges with their instruments for mobile
        /// </summary>
        /// <param name="bErrorMode">Having error mode</param>
        /// <param name="bNSECM">Having whether NSE is taken</param>
        /// <param name="bNSEFO">Having whether NSEFO is taken</param>
        /// <param name="bNSECD">Having whether NSECDS is taken</param>
        /// <param name="strLstInstruments">Having the user's allowed exchanges</param>
        /// <param name="strLstMCXSXFIMInstruments">Having the MCX-SX FIM instruments</param>
        /// <param name="bExtendedAllowed">Having whether DJIA, S&amp;P500 and FTSE100 are taken</param>
        /// <returns>EXCHANGE:INSTRUMENTS entries joined by |</returns>
        public static string AllowedExchInstForMobile(bool bErrorMode, bool bNSECM, bool bNSEFO, bool bNSECD,
            string strLstInstruments, string strLstMCXSXFIMInstruments, bool bExtendedAllowed)
        {
            List<string> lstAllowed = new List<string>();
            // The NSE flags filter first, so an entry must pass both checks.
            foreach (string strEntry in AllowedExchInst(bErrorMode, bNSECM, bNSEFO, bNSECD, strLstInstruments).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string strExch = strEntry.Split(':')[0];
                if (bExtendedAllowed || (strExch != "DJIA" && strExch != "S&P500" && strExch != "FTSE100"))
                {
                    lstAllowed.Add(strEntry);
                }
            }
            // The MCX-SX entry is appended last and no flag checks it; null or empty adds nothing.
            if (!string.IsNullOrEmpty(strLstMCXSXFIMInstruments))
            {
                lstAllowed.Add("MCXSX:" + strLstMCXSXFIMInstruments);
            }
            return string.Join("|", lstAllowed);
        }
        /// <summary>
        /// To get the market segment id of an exchange
        /// </summary>
        /// <param name="strExchange">Having Exchange Name</param>
        /// <returns>Market segment id, 0 when unknown</returns>
        public static int GetMappedMarketSegmentId(string strExchange)
        {
            // A null exchange falls to default and gives 0.
            switch (strExchange)
            {
                case "NSE":
                    return 1;
                case "NSEFO":
                // The global indices share segment 2 with NSEFO.
                case "DJIA":
                case "S&P500":
                case "FTSE100":
                    return 2;
                case "BSE":
                    return 3;
                case "MCX":
                    return 5;
                case "NCDEX":
                    return 7;
                case "NSECDS":
                    return 13;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// To convert paise to rupees
        /// </summary>
        /// <param name="strValue">Having value in paise</param>
        /// <returns>Value in rupees with two decimals</returns>
        public static string ConvertToRe(string strValue)
        {
            return (Convert.ToDouble(strValue) / 100).ToString("0.00");
        }
    }
}
