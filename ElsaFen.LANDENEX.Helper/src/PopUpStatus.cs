namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// PopUp Status enum
    /// </summary>
    public enum PopUpStatus
    {
        /// <summary>
        /// Ok.
        /// </summary>
        Ok,

        /// <summary>
        /// Cancel.
        /// </summary>
        Cancel,

        // Other names callers use for Ok.
        OK = Ok,
        OkClicked = Ok
    }
}
