using System;

namespace ElsaFen.LANDENEX.CommonFunctions
{
    /// <summary>
    /// Extension form of BPDataConverter.GetTotalSecondsFromReference, as the v3 file import calls it.
    /// </summary>
    public static class DateTimeExtensions
    {
        public static long GetTotalSecondsFromReference(this DateTime dateTime)
        {
            return BPDataConverter.GetTotalSecondsFromReference(dateTime);
        }
    }
}
