namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// Outcome of the smoothness index calculation.
    /// </summary>
    public enum SmoothnessIndexMessage
    {
        None,
        // The calculation's name for a value with no message (TimeSliceViewModel shows the value for None).
        Success = None,
        InsufficientData,
        DataDispersionZero
    }

    /// <summary>
    /// The smoothness index of a study and whether it could be calculated.
    /// </summary>
    public class SmoothnessIndex
    {
        public double SmoothnessIndexValue { get; set; }

        public SmoothnessIndexMessage SmoothnessIndexMessage { get; set; }
    }
}
