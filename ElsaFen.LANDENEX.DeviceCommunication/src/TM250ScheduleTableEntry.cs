using System.Runtime.InteropServices;

namespace ElsaFen.LANDENEX.DeviceCommunication
{
    /// <summary>
    /// Struct of schedule
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)] // https://msdn.microsoft.com/en-us/library/system.runtime.interopservices.structlayoutattribute%28v=vs.110%29.aspx
    public struct TM250ScheduleTableEntry // 7byte
    {
        /// <summary>
        ///  Slot number, 0...5
        /// </summary>
        public byte index;    // 1byte

        /// <summary>
        /// time of hours
        /// </summary>
        public byte hour;     // 1byte

        /// <summary>
        /// // 0...59, time of minutes
        /// </summary>
        public byte minutes;  // 1byte

        /// <summary>
        /// // range, 0 ...23
        /// </summary>
        public byte interval; // 1byte

        public byte cbpInterval; // 1byte

        // activation flags, bit 0 is for BP, bit 1 is for CBP, bits empty for future use
        public byte flags;    // 1byte

        public byte good;     // 1byte
    }
}
