namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// InternetConnection enum.
    /// </summary>
    public enum InternetConnection
    {
        /// <summary>
        /// LAN.
        /// </summary>
        LAN,

        /// <summary>
        /// Dial-up.
        /// </summary>
        DailUp
    }
}
