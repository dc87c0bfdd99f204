namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// StatisticsMode enum
    /// </summary>
    public enum StatisticsMode
    {
        /// <summary>
        /// Overview.
        /// </summary>
        Overview,

        /// <summary>
        /// AdditionalTimePeriods.
        /// </summary>
        AdditionalTimePeriods,

        /// <summary>
        /// BPLoadCharts.
        /// </summary>
        BPLoadCharts,

        // Other names callers use for the same modes.
        Standard = Overview,
        AdditionalTime = AdditionalTimePeriods,
        LoadCalculation = BPLoadCharts
    }
}
