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
        MorningSurg = 7,

        /// <summary>
        /// No symbol of its own: the event code is shown as a normal event (the default).
        /// </summary>
        DefaultIsNormalEventCode = 0,

        /// <summary>
        /// Left arm above heart
        /// </summary>
        LeftArmAboveHeart = 8,

        /// <summary>
        /// Left arm below heart
        /// </summary>
        LeftArmBelowHeart = 9,

        /// <summary>
        /// Very uncomfortable (the symbol id stored with an event is assumed).
        /// </summary>
        VeryUncomfortable = 10
    }
}
