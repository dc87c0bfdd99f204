/*
 * Event record laid out with no padding between fields, so it maps byte-for-byte onto a raw event
 * block.
 */
using System;
using System.Runtime.InteropServices;

namespace ElsaFen.LANDENEX.DeviceCommunication
{ 
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)] // https://msdn.microsoft.com/en-us/library/system.runtime.interopservices.structlayoutattribute%28v=vs.110%29.aspx
    public struct TM250DeviceEvent
    {
        public byte Code;
        public byte SubCode;
        public TM250TimeValue DateTime;
        public byte LastBpReadingCount;
        public byte DataLength;
        /// <summary>
        /// SizeConst counts elements, so Data always marshals as exactly 18 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16 + 2)]
        public byte[] Data;
        public uint Crc32;
    }
}
