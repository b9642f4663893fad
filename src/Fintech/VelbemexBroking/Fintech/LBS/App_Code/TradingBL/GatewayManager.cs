using System.Data;
using Npgsql;

namespace FT.TradingBL
{
    /// <summary>
    /// Objective: To read the index feed.
    /// </summary>
    public static class GatewayManager
    {
        /// <summary>
        /// To get the index values
        /// </summary>
        /// <param name="strConString">Having index feed database connection string</param>
        /// <returns>DataSet with nToken, nCurrentIndexValue and nClose in paise</returns>
        public static DataSet GetIndexData(string strConString)
        {
            DataSet dsIndexInfo = new DataSet();
            // Every token is returned unfiltered. Values are in paise, e.g. 2000000 is 20000.00
            // rupees.
            using (NpgsqlDataAdapter daIndexInfo = new NpgsqlDataAdapter("SELECT ntoken, ncurrentindexvalue, nclose FROM index_feed", strConString))
            {
                daIndexInfo.Fill(dsIndexInfo);
            }
            return dsIndexInfo;
        }
    }
}
