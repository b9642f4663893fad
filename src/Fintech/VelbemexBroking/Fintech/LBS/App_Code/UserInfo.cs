namespace FT
{
    /// <summary>
    /// Objective: To hold the connection strings of a user.
    /// </summary>
    public class UserInfo
    {
        /// <summary>
        /// Gets or sets the OC transaction database connection string
        /// </summary>
        public string OCTransactionDBConString { get; set; }
        /// <summary>
        /// Gets or sets the index feed database connection string
        /// </summary>
        public string OFConString { get; set; }
    }
}
