// Stand-in for the broking site's sign-in, which is not rebuilt here: it signs in the user code that a request
// names when the password matches that user's row in the users table.
using System.Data;
using System.Web.Configuration;
using Npgsql;

namespace FT
{
    /// <summary>
    /// Objective: Stand-in sign-in of a user by user code.
    /// </summary>
    public static class SignInStub
    {
        /// <summary>
        /// To sign in a user, or sign out when the user code or password is wrong
        /// </summary>
        /// <param name="strUserCode">Having user code</param>
        /// <param name="strPassword">Having password</param>
        public static void SignIn(string strUserCode, string strPassword)
        {
            string strConString = WebConfigurationManager.ConnectionStrings["OCTransactionDBConString"].ConnectionString;
            DataSet dsUser = new DataSet();
            using (NpgsqlDataAdapter daUser = new NpgsqlDataAdapter("SELECT exchanges_allowed, mcxsx_fim_instruments FROM users WHERE user_code = @user_code AND password_hash = crypt(@password, password_hash)", strConString))
            {
                daUser.SelectCommand.Parameters.AddWithValue("user_code", strUserCode);
                daUser.SelectCommand.Parameters.AddWithValue("password", strPassword);
                daUser.Fill(dsUser);
            }
            User user = null;
            foreach (DataRow dr in dsUser.Tables[0].Rows)
            {
                user = new User
                {
                    UserCode = strUserCode,
                    ExchangesAllowed = dr["exchanges_allowed"].ToString(),
                    LstMCXSXFIMInstruments = dr["mcxsx_fim_instruments"].ToString(),
                    UserInfo = new UserInfo
                    {
                        OCTransactionDBConString = strConString,
                        OFConString = WebConfigurationManager.ConnectionStrings["OFConString"].ConnectionString
                    }
                };
            }
            SessionManager.GetLoggedinUser = user;
        }
    }
}
