namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// TimeSliceMode enum
    /// </summary>
    public enum TimeSliceMode
    {
        /// <summary>
        /// None
        /// </summary>
        None,

        /// <summary>
        /// New
        /// </summary>
        New,

        /// <summary>
        /// Existing
        /// </summary>
        Existing,

        /// <summary>
        /// Time slice selection switched on
        /// </summary>
        On,

        // Other name callers use: no time slice mode.
        Off = None
    }
}
