namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// Outcome of the smoothness index calculation.
    /// </summary>
    public enum SmoothnessIndexMessage
    {
        None,
        Success,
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
