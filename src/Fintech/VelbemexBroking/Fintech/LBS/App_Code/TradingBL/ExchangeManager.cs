using System.Data;
using Npgsql;

namespace FT.TradingBL
{
    /// <summary>
    /// Objective: To read exchange data of a user.
    /// </summary>
    public static class ExchangeManager
    {
        /// <summary>
        /// To get the user's indices
        /// </summary>
        /// <param name="strUserCode">Having user code</param>
        /// <param name="strConString">Having OC transaction database connection string</param>
        /// <returns>IndexName@@Token@@MarketSegmentId entries, each followed by |</returns>
        public static string GetIndicesData(string strUserCode, string strConString)
        {
            DataSet dsIndices = new DataSet();
            // Rows are ordered by token so the list order is stable, e.g. 323 before 19000.
            using (NpgsqlDataAdapter daIndices = new NpgsqlDataAdapter("SELECT index_name, token, market_segment_id FROM user_indices WHERE user_code = @user_code ORDER BY token", strConString))
            {
                daIndices.SelectCommand.Parameters.AddWithValue("user_code", strUserCode);
                daIndices.Fill(dsIndices);
            }
            string strIndices = "";
            foreach (DataRow dr in dsIndices.Tables[0].Rows)
            {
                // Every entry ends with '|', so a non-empty result has a trailing separator and no
                // rows give "". E.g. "SENSEX@@19000@@3|".
                strIndices = strIndices + dr["index_name"] + "@@" + dr["token"] + "@@" + dr["market_segment_id"] + "|";
            }
            return strIndices;
        }
    }
}
