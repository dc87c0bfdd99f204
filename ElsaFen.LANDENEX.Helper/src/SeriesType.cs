namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// SeriesType enum.
    /// </summary>
    public enum SeriesType
    {
        /// <summary>
        /// Area.
        /// </summary>
        Area,

        /// <summary>
        /// HR.
        /// </summary>
        HR,

        /// <summary>
        /// Threshold.
        /// </summary>
        Threshold,

        /// <summary>
        /// BloodPressure.
        /// </summary>
        BloodPressure,

        /// <summary>
        /// CandleSticks.
        /// </summary>
        CandleSticks,

        // Other name callers use for the candlestick series.
        Candlesticks = CandleSticks
    }
}
