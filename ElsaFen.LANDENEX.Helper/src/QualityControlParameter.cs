namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// QualityControlParameter.
    /// </summary>
    public enum QualityControlParameter
    {
        /// <summary>
        /// MinimumOverallPercentageOfValidReadings.
        /// </summary>
        MinimumOverallPercentageOfValidReadings = 0,

        /// <summary>
        /// MinimumNumberOfValidReadingsRequiredPerHour .
        /// </summary>
        MinimumNumberOfValidReadingsRequiredPerHour = 1,

        /// <summary>
        /// MinimumNumberOfHoursContainingValidReadings.
        /// </summary>
        MinimumNumberOfHoursContainingValidReadings = 2
    }
}
