/*
 * Timestamp entry that packs into 14 bytes: a one-byte index, six two-byte time fields and a
 * one-byte good flag.
 */
using System.Runtime.InteropServices;

namespace ElsaFen.LANDENEX.DeviceCommunication
{
    /// <summary>
    /// Pack = 1 puts hour at offset 1 and good at 13, giving 14 bytes; default packing would move
    /// hour to 2 and year to 12 and grow the entry to 16 bytes, and the five-entry array in
    /// TM250DownloadParams relies on 14.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)] // https://msdn.microsoft.com/en-us/library/system.runtime.interopservices.structlayoutattribute%28v=vs.110%29.aspx
    public struct TM250TimeStampEntry
    {
        /// <summary>
        /// 0,1,2
        /// </summary>
        public byte index;

        /// <summary>
        /// 0…23
        /// </summary>
        public ushort hour;

        /// <summary>
        /// 0…59
        /// </summary>
        public ushort minutes;

        /// <summary>
        /// 0…59
        /// </summary>
        public ushort secs;

        /// <summary>
        /// 1…12
        /// </summary>
        public ushort month;

        /// <summary>
        /// 1…31
        /// </summary>
        public ushort day;

        /// <summary>
        /// 1970…3005
        /// </summary>
        public ushort year;
        public byte good;
    }
}
