using System.Collections.Generic;

namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// The reading interval types of a monitor programme (interval type "0" is fixed).
    /// </summary>
    public static class IntervalDto
    {
        public static readonly KeyValuePair<string, string> Fixed = new KeyValuePair<string, string>("Fixed", "Fixed");

        public static readonly KeyValuePair<string, string> Standard = new KeyValuePair<string, string>("Standard", "Standard");
    }
}
