namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// GraphType enum.
    /// </summary>
    public enum GraphType
    {
        /// <summary>
        /// Fill.
        /// </summary>
        Fill,

        /// <summary>
        /// Candle stick.
        /// </summary>
        CandleStick,

        /// <summary>
        /// Readings as points
        /// </summary>
        Scatter,

        /// <summary>
        /// Readings joined by lines
        /// </summary>
        Line,

        /// <summary>
        /// Systolic only
        /// </summary>
        Sbp,

        /// <summary>
        /// Diastolic only
        /// </summary>
        Dbp
    }
}
