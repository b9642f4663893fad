using System.Net.Http;
using Npgsql;
using Xunit;

/// <summary>
/// Objective: To test the Index control through the site that the README's test command started.
/// </summary>
public class IndexTests
{
    private const string PHONE = "Mozilla/5.0 (Linux; Android 14) Mobile Safari";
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
        Sql("DELETE FROM users WHERE user_code = '" + strUserCode + "'; DELETE FROM user_indices WHERE user_code = '" + strUserCode + "';"
            + "INSERT INTO users VALUES ('" + strUserCode + "', '" + strExchangesAllowed + "');"
            + (strIndexRows == "" ? "" : "INSERT INTO user_indices SELECT '" + strUserCode + "', * FROM (VALUES " + strIndexRows + ") v;"));
        HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1:8080/LBS/Default.aspx?user=" + strUserCode);
        request.Headers.UserAgent.ParseAdd(strUserAgent);
        HttpResponseMessage response = httpClient.Send(request);
        response.EnsureSuccessStatusCode();
        return response.Content.ReadAsStringAsync().Result;
    }

    /// <summary>
    /// To set an index's feed values in paise
    /// </summary>
    private static void Feed(int iToken, long lValue, long lClose)
    {
        Sql("INSERT INTO index_feed VALUES (" + iToken + ", " + lValue + ", " + lClose + ") ON CONFLICT (ntoken) DO UPDATE SET ncurrentindexvalue = EXCLUDED.ncurrentindexvalue, nclose = EXCLUDED.nclose");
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
        Assert.Contains(">20000.00 ( 1000.00 )</span>", strPage);
        Assert.DoesNotContain("Sensex", strPage);
    }
}
