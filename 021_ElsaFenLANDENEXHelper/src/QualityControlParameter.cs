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
        MinimumNumberOfHoursContainingValidReadings = 2,

        // Other names callers use for the same three criteria.
        PercentageCompleted = MinimumOverallPercentageOfValidReadings,
        ScheduledReadingsCaptured = MinimumOverallPercentageOfValidReadings,
        Enable = MinimumOverallPercentageOfValidReadings,
        ReadingsCapturedPerHour = MinimumNumberOfValidReadingsRequiredPerHour,
        ReadingCapturedPerHour = MinimumNumberOfValidReadingsRequiredPerHour,
        MinimumReadingsPerHour = MinimumNumberOfValidReadingsRequiredPerHour,
        HoursContainingReadings = MinimumNumberOfHoursContainingValidReadings,
        HoursHoldingValidReadings = MinimumNumberOfHoursContainingValidReadings,
        Sequence = MinimumNumberOfHoursContainingValidReadings
    }
}
