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
        ftinch,

        // Other names callers use for the same units (a unit is stored by name and any of its names
        // parses back to the same value).
        Centimeter = cm,
        Cmkg = cm,
        Inches = inch,
        FeetInches = ftinch
    }
}
