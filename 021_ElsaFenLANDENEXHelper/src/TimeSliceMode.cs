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
        Existing
    }
}
