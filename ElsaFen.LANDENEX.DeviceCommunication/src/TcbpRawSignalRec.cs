/*
 * Packed block of 840 32-bit integers plus a 32-bit checksum, 3364 bytes in all.
 */
using System;
using System.Runtime.InteropServices;

namespace ElsaFen.LANDENEX.DeviceCommunication
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TcbpRawSignalRec
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 840)]
        public
            Int32[] Data;

        public Int32 Checksum;
    }
}
