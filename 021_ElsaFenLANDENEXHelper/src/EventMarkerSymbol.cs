namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// EventMarkerSymbol enum.
    /// </summary>
    public enum EventMarkerSymbol
    {
        /// <summary>
        /// Tick
        /// </summary>
        Tick = 1,

        /// <summary>
        /// Rx
        /// </summary>
        RX = 2,

        /// <summary>
        /// Sx
        /// </summary>
        Sx = 3,

        /// <summary>
        /// Moon
        /// </summary>
        Moon = 4,

        /// <summary>
        /// Sun
        /// </summary>
        Sun = 5,

        /// <summary>
        /// Dose
        /// </summary>
        Dose = 6,

        /// <summary>
        /// Morning Surg
        /// </summary>
        MorningSurg = 7
    }
}
