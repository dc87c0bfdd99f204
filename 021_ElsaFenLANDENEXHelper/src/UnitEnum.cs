namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// height unit.
    /// </summary>
    public enum UnitEnum
    {
        /// <summary>
        /// cm.
        /// </summary>
        cm,

        /// <summary>
        /// inch.
        /// </summary>
        inch,
        ftinch
    }
}
