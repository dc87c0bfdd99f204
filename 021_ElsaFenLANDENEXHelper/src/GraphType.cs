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
        CandleStick
    }
}
