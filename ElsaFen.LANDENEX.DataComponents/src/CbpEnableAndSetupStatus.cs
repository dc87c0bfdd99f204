namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// Central BP status bytes read from the monitor: whether central BP is included/set up.
    /// The value is the byte the monitor reports; 255 means the monitor did not report it.
    /// </summary>
    public enum CbpEnableAndSetupStatus
    {
        Enabled = 0,
        Disabled = 1,
        CBPDATA = 2,
        BOTH = 3,
        UnKnown = 255
    }
}
