using System;

namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// A start and end date-time.
    /// </summary>
    [Serializable]
    public class TimeRange
    {
        public DateTime DtStart { get; set; }

        public DateTime DtEnd { get; set; }
    }
}
