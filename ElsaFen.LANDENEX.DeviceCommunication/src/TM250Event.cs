using System;
using System.Runtime.InteropServices;

namespace ElsaFen.LANDENEX.DeviceCommunication
{
    /// <summary>
    /// An event record read from the monitor (GetEvent).
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TM250Event
    {
        public UInt16 Index;
        public TM250DeviceEvent DeviceData;
    }
}
