namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// StatisticesType enum.
    /// </summary>
    public enum StatisticesType
    {
        /// <summary>
        /// Maximum value.
        /// </summary>
        Maximum,

        /// <summary>
        /// Mean value.
        /// </summary>
        Mean,

        /// <summary>
        /// Standard deviation
        /// </summary>
        StandardDeviation
    }
}
