/*
 * Packed reading record: 36 bytes of date, time and integer measurement fields, followed by two
 * float arrays and a 16-bit checksum.
 */
using System;
using System.Runtime.InteropServices;

namespace ElsaFen.LANDENEX.DeviceCommunication
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TcbpDataflashReadingRec
    {
        public UInt16 Index;
        public byte Year;
        public byte Month;
        public byte Day;
        public byte Hour;
        public byte Min;
        public byte Sec;
        public byte Retry;
        public byte Spare;
        public UInt16 SYS;
        public UInt16 DIA;
        public UInt16 cSYS;
        public UInt16 cDIA;
        public UInt16 cPP;
        public Int16 cAP;
        public Int16 cAIx;
        public Int16 cAIx75;
        public UInt16 cMAP;
        public UInt16 cHR;
        public byte cQC;
        public byte cEC;
        public UInt16 cDC;
        public byte Spare2;
        public byte Spare3;
        /// <summary>
        /// 268 floats at 4 bytes each fill 1072 bytes, from offset 36 to 1108.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 268)]
        public float[] cAvgPulse;
        /// <summary>
        /// 640 floats fill 2560 bytes, ending at offset 3668.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 640)]
        public float[] Waveform;
        /// <summary>
        /// Checksum sits at offset 3668, which makes the whole record 3670 bytes.
        /// </summary>
        public UInt16 Checksum;
    } 
}
