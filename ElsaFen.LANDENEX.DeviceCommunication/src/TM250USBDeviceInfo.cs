/*
 * USB device description record, packed with no padding: two 20-element character arrays, a device
 * number and a one-byte open flag.
 */
using System.Runtime.InteropServices;

namespace ElsaFen.LANDENEX.DeviceCommunication
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)] // https://msdn.microsoft.com/en-us/library/system.runtime.interopservices.structlayoutattribute%28v=vs.110%29.aspx
    public struct TM250USBDeviceInfo
    {
        /// <summary>
        /// 10 * 2 is an element count, giving 20 chars.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10 * 2)]
        public char[] serial_number;  //Word [10];

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10 * 2)]
        public char[] description;   // Word [10];

        public int dev_num;
        public byte open;  // BOOLEAN
    }
}
