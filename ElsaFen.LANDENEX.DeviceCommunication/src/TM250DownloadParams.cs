using System;
using System.Runtime.InteropServices;

namespace ElsaFen.LANDENEX.DeviceCommunication
{
    /// <summary>
    /// Data returned by TO-250
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)] // https://msdn.microsoft.com/en-us/library/system.runtime.interopservices.structlayoutattribute%28v=vs.110%29.aspx
    public struct TM250DownloadParams
    {
        /// <summary>
        /// Byte 1: ASCII “4”
        /// Byte 2: Major Version Number - Non-zero indicates new TO-295 hardware
        /// Byte 3: ASCII “.”
        /// Byte 4: ASCII “15”
        /// Byte 5: ASCII “.”
        /// Byte 6: ASCII “25”
        /// Byte 7: ASCII “0” if still in production, ASCII “1” if in end-of-life inventory sale
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public char[] version; // 7byte per struct

        /// <summary>
        /// Timestamp - 5 Sets of Time Information
        /// 1	Hour	0...23
        /// 2	Minutes	0...59
        /// 3	Seconds	0...59
        /// 4	Month	1...12
        /// 5	Day	1...31
        /// 6	Year	1970...3005
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public TM250TimeStampEntry[] timestamp;

        /// <summary>
        /// number of available blood pressure readings
        /// </summary>
        public ushort bp_count;
    }
}
