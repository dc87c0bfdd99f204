using System;
using System.Runtime.InteropServices;

namespace ElsaFen.LANDENEX.DeviceCommunication
{
    /// <summary>
    /// A diary comment record read from the monitor (GetComment).
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TM250Comment
    {
        public UInt16 Index;
        public TM250ReadingComment ReadingComment;
    }

    /// <summary>
    /// The comment entered after a reading: LastBpReadingCount is the index of that reading and
    /// Data[0] the diary comment code.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TM250ReadingComment
    {
        public UInt16 LastBpReadingCount;
        public byte DataLength;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Data;
    }
}
