using System;
using System.Runtime.InteropServices;

namespace ElsaFen.LANDENEX.DeviceCommunication
{
    /// <summary>
    /// Start or end time of a reading; Year counts from the start of the century.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TM250ReadingTime
    {
        public byte Year;
        public byte Month;
        public byte Day;
        public byte Hour;
        public byte Minute;
        public byte Second;
    }
}
