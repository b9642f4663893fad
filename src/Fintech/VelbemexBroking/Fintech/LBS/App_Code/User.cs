namespace FT
{
    /// <summary>
    /// Objective: To hold the signed-in user.
    /// </summary>
    public class User
    {
        /// <summary>
        /// Gets or sets the user code
        /// </summary>
        public string UserCode { get; set; }
        /// <summary>
        /// Gets or sets the allowed exchanges, EXCHANGE:INSTRUMENTS joined by |
        /// </summary>
        public string ExchangesAllowed { get; set; }
        /// <summary>
        /// Gets or sets the MCX-SX FIM instruments
        /// </summary>
        public string LstMCXSXFIMInstruments { get; set; }
        /// <summary>
        /// Gets or sets the user's connection strings
        /// </summary>
        public UserInfo UserInfo { get; set; }
    }
}
