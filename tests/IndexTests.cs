using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Npgsql;
using Xunit;

/// <summary>
/// Objective: To test the Index control through the site that the README's test command started.
/// </summary>
public class IndexTests
{
    private const string PHONE = "Mozilla/5.0 (Linux; Android 14) Mobile Safari";
    private const string TABLET = "Mozilla/5.0 (iPad; CPU OS 17_0 like Mac OS X) Mobile/15E148 Safari";
    private const string DESKTOP = "Mozilla/5.0 (X11; Linux x86_64) Firefox/140.0";
    private static readonly string strErrorLogPath = Path.Combine(AppContext.BaseDirectory,
        "../../../../src/Fintech/VelbemexBroking/Fintech/App_Data/ErrorLog.txt");
    private static readonly HttpClient httpClient = new HttpClient();

    /// <summary>
    /// To run SQL on the site's database
    /// </summary>
    /// <param name="strSql">Having SQL</param>
    private static void Sql(string strSql)
    {
        using (NpgsqlConnection con = new NpgsqlConnection("Host=127.0.0.1;Database=lbs;Username=lbs;Password=lbs"))
        {
            con.Open();
            new NpgsqlCommand(strSql, con).ExecuteNonQuery();
        }
    }

    /// <summary>
    /// To sign in a user of the test's own and get the page as a user agent sees it
    /// </summary>
    /// <param name="strUserCode">Having user code</param>
    /// <param name="strExchangesAllowed">Having allowed exchanges</param>
    /// <param name="strUserAgent">Having user agent</param>
    /// <param name="strIndexRows">Having the user's indices as SQL rows (name, token, segment)</param>
    /// <returns>The page's HTML</returns>
    private static string Page(string strUserCode, string strExchangesAllowed, string strUserAgent, string strIndexRows = "")
    {
        // Deleting first makes each call start from the same rows, whatever earlier runs left. The
        // users row goes in by column order, with an empty MCX-SX list and "pw" hashed by crypt.
        Sql("DELETE FROM users WHERE user_code = '" + strUserCode + "'; DELETE FROM user_indices WHERE user_code = '" + strUserCode + "';"
            + "INSERT INTO users VALUES ('" + strUserCode + "', '" + strExchangesAllowed + "', '', crypt('pw', gen_salt('bf')));"
            + (strIndexRows == "" ? "" : "INSERT INTO user_indices SELECT '" + strUserCode + "', * FROM (VALUES " + strIndexRows + ") v;"));
        HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1:8080/LBS/Default.aspx");
        request.Headers.UserAgent.ParseAdd(strUserAgent);
        // The password "pw" matches the hash stored above.
        request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(strUserCode + ":pw")));
        HttpResponseMessage response = httpClient.Send(request);
        // A 401 or other failure throws here, so callers only get rendered pages.
        response.EnsureSuccessStatusCode();
        return response.Content.ReadAsStringAsync().Result;
    }

    /// <summary>
    /// To set an index's feed values in paise
    /// </summary>
    /// <param name="iToken">Having index token</param>
    /// <param name="lValue">Having current index value</param>
    /// <param name="lClose">Having previous close</param>
    private static void Feed(int iToken, long lValue, long lClose)
    {
        // This is an upsert so a token can be set again. Tests share tokens such as 26000, so each
        // sets the feed it reads before loading the page.
        Sql("INSERT INTO index_feed VALUES (" + iToken + ", " + lValue + ", " + lClose + ") ON CONFLICT (ntoken) DO UPDATE SET ncurrentindexvalue = EXCLUDED.ncurrentindexvalue, nclose = EXCLUDED.nclose");
    }

    /// <summary>
    /// To get what the error log holds
    /// </summary>
    private static string ErrorLogText()
    {
        return File.Exists(strErrorLogPath) ? File.ReadAllText(strErrorLogPath) : "";
    }

    /// <summary>
    /// Phone: value and change of the user's allowed exchange, the name a link to the index's details
    /// </summary>
    [Fact]
    public void PhoneShowsValueAndChangeOfAllowedExchange()
    {
        Feed(26000, 2000000, 1900000);
        string strPage = Page("T_PHONE", "NSE:EQ", PHONE);
        Assert.Contains("href=\"IndexDetailsM.aspx?Index=1\">Nifty</a>", strPage);
        // 2000000 paise is 20000.00. The change is 2000000 - 1900000 = 100000 paise, which is
        // 1000.00.
        Assert.Contains(">20000.00 ( 1000.00 )</span>", strPage);
        Assert.DoesNotContain("Sensex", strPage);
    }

    /// <summary>
    /// Sign-in: a user code with no password or a wrong one is refused
    /// </summary>
    [Fact]
    public void PageRefusesUserWithoutPassword()
    {
        // Creating the user first means the 401s below come from the missing or wrong password,
        // not an unknown user code.
        Page("T_AUTH", "NSE:EQ", DESKTOP);
        Assert.Equal(HttpStatusCode.Unauthorized, new HttpClient().GetAsync("http://127.0.0.1:8080/LBS/Default.aspx?user=T_AUTH").Result.StatusCode);
        HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1:8080/LBS/Default.aspx");
        request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("T_AUTH:wrong")));
        Assert.Equal(HttpStatusCode.Unauthorized, new HttpClient().Send(request).StatusCode);
    }

    /// <summary>
    /// Loading the control: arrow images from LBS/Images/ and the subscription mode from web.config
    /// </summary>
    [Fact]
    public void LoadingSetsArrowImagesAndSubscriptionMode()
    {
        Feed(19000, 2000000, 1900000);
        string strPage = Page("T_LOAD", "BSE:EQ", PHONE);
        Assert.Contains("src=\"/LBS/Images/arrow_green.gif\"", strPage);
        Assert.Contains("id=\"hdnIndexSubscriptionMode\" value=\"1\"", strPage);
    }

    /// <summary>
    /// Desktop: the hidden field holds the user's indices of the segments the user may trade, and no others
    /// </summary>
    [Fact]
    public void DesktopListsIndicesOfTradedSegmentsOnly()
    {
        string strPage = Page("T_DESK", "BSE:EQ|MCX:FUTCOM", DESKTOP, "('SENSEX', 19000, 3), ('NIFTY', 26000, 1), ('MCX COMDEX', 323, 5)");
        // NIFTY is segment 1, which neither BSE (3) nor MCX (5) maps to, so it is left out. The
        // rest come in token order, 323 before 19000.
        Assert.Contains("id=\"hdnExAllowed\" value=\"MCX COMDEX@@323@@5|SENSEX@@19000@@3|\"", strPage);
    }

    /// <summary>
    /// Segment 2 comes with NSE, so the global indices stand in an NSE user's list
    /// </summary>
    [Fact]
    public void DesktopGivesSegmentTwoWithNse()
    {
        string strPage = Page("T_SEG2", "NSE:EQ", DESKTOP, "('NIFTY', 26000, 1), ('DJIA', 26027, 2)");
        // Both are expected in token order, 26000 then 26027.
        Assert.Contains("value=\"NIFTY@@26000@@1|DJIA@@26027@@2|\"", strPage);
    }

    /// <summary>
    /// Tablet: the index names are labels, and their cells carry mktId, token and class bcgrey
    /// </summary>
    [Fact]
    public void TabletGivesLabelsWithMarketIdAndToken()
    {
        string strPage = Page("T_TAB", "MCX:FUTCOM", TABLET, "('MCX COMDEX', 323, 5)");
        Assert.Contains("mktId=\"5\" token=\"323\" prevVal=\"\" class=\"bcgrey\"><span id=\"ucIndex_tdEx3Text\"><span>MCX COMDEX</span>", strPage);
        Assert.Contains("value=\"MCX COMDEX@@323@@5|\"", strPage);
        Assert.DoesNotContain("<a ", strPage);
    }

    /// <summary>
    /// Direction on the phone: colour, and the arrow or the arrow holder hidden
    /// </summary>
    [Theory]
    [InlineData(2000000, 1900000, "color:blue;", "ucIndex_imgUpEx1")]
    [InlineData(1900000, 2000000, "color:#ff4646;", "ucIndex_imgDownEx1")]
    [InlineData(2000000, 2000000, "color:#ffffff;", null)]
    public void PhoneShowsDirection(long lValue, long lClose, string strColour, string strArrowId)
    {
        Feed(26000, lValue, lClose);
        string strPage = Page("T_DIR", "NSE:EQ", PHONE);
        Assert.Contains("style=\"" + strColour + "\"", strPage);
        // The arrow holder is expected only when the value moved; equal values leave it out.
        Assert.Equal(strArrowId != null, strPage.Contains("id=\"ucIndex_imgEx1\""));
        Assert.Equal(strArrowId == "ucIndex_imgUpEx1", strPage.Contains("ucIndex_imgUpEx1"));
        Assert.Equal(strArrowId == "ucIndex_imgDownEx1", strPage.Contains("ucIndex_imgDownEx1"));
    }

    /// <summary>
    /// An index with no feed row: its cell is hidden
    /// </summary>
    [Fact]
    public void PhoneHidesIndexWithoutFeed()
    {
        Feed(323, 612000, 600000);
        // This removes a row the loading test may have created, so the second cell has no feed
        // whatever ran before.
        Sql("DELETE FROM index_feed WHERE ntoken = 19000");
        string strPage = Page("T_NOFEED", "BSE:EQ|MCX:FUTCOM", PHONE);
        Assert.DoesNotContain("ucIndex_tdEx2", strPage);
        Assert.Contains("ucIndex_tdEx3", strPage);
    }

    /// <summary>
    /// At most two indices on the phone, the first two of the user's exchanges
    /// </summary>
    [Fact]
    public void PhoneShowsFirstTwoExchanges()
    {
        // All three exchanges have feed rows, so Nifty's absence comes from the two-index limit,
        // not a missing feed.
        Feed(26039, 825000, 820000);
        Feed(323, 612000, 600000);
        Feed(26000, 2000000, 1900000);
        string strPage = Page("T_TWO", "FTSE100:IDX|MCX:FUTCOM|NSE:EQ", PHONE);
        Assert.Contains("Ftse100", strPage);
        Assert.Contains("Mcx Comdex", strPage);
        Assert.DoesNotContain("Nifty", strPage);
    }

    /// <summary>
    /// NCDEX AGRI uses the first six digits of its values; a close of 0 counts as no change
    /// </summary>
    [Fact]
    public void PhoneAppliesNcdexDigitsAndZeroClose()
    {
        Feed(103, 31225999, 31000099);
        Feed(26000, 2000000, 0);
        string strPage = Page("T_VALUES", "NCDEX:FUTCOM|NSE:EQ", PHONE);
        // The first six digits are 312259 and 310000, so 3122.59 with a change of 22.59.
        Assert.Contains(">3122.59 ( 22.59 )</span>", strPage);
        // A close of 0 gives no change and the white colour used for equal values.
        Assert.Contains("color:#ffffff;\">20000.00 ( 0.00 )</span>", strPage);
    }

    /// <summary>
    /// A user with no exchanges allowed: nothing shown, no error
    /// </summary>
    [Fact]
    public void UserWithoutExchangesSeesNothing()
    {
        string strLog = ErrorLogText();
        // The user still has a NIFTY row, so an empty hidden field shows filtering by exchange,
        // not a lack of rows.
        string strPage = Page("T_NONE", "", DESKTOP, "('NIFTY', 26000, 1)");
        Assert.DoesNotContain("ucIndex_tdEx", strPage);
        Assert.Contains("id=\"hdnExAllowed\" value=\"\"", strPage);
        // An unchanged log shows nothing failed while rendering the empty list.
        Assert.Equal(strLog, ErrorLogText());
    }

    /// <summary>
    /// A failure is written to the error log with page and method, and the page still renders
    /// </summary>
    [Fact]
    public void FailureIsLoggedAndPageRenders()
    {
        // Five-digit values for token 103 are expected to make AddIndex fail.
        Feed(103, 12345, 12345);
        int iLogLength = ErrorLogText().Length;
        string strPage = Page("T_FAIL", "NCDEX:FUTCOM", PHONE);
        Assert.Contains("hdnIndexSubscriptionMode", strPage);
        // Only text appended after iLogLength is checked, so older entries cannot satisfy it.
        Assert.Contains("| Index.ascx | AddIndex | ", ErrorLogText().Substring(iLogLength));
    }
}
