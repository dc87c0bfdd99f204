using System.Runtime.InteropServices;

namespace ElsaFen.LANDENEX.DeviceCommunication
{
    /// <summary>
    /// Params of TO-250
    /// Make up of 6 structs
    /// 1.UploadParams
    /// 2.DownloadParams
    /// 3.TO250ScratchpadEx
    /// 4.scheduler_on
    /// 5.schedule
    /// 6.clock
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)] // https://msdn.microsoft.com/en-us/library/system.runtime.interopservices.structlayoutattribute%28v=vs.110%29.aspx
    public struct TM250Params
    {
        public TM250UploadParams uploadParams;

        public TM250DownloadParams downloadParams;

        /// <summary>
        /// - writings saved in pmem
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024 - 44 - 34 - 22)]
        public char[] TO250ScratchpadEx; // 924byte

        /// <summary>
        /// - read/write
        /// </summary>
        public byte scheduler_on;  // 1byte

        /// <summary>
        /// Schedule Table
        /// 1	index	Slot number, 0...5
        /// 2	hour	0...23
        /// 3	minutes	0.59
        /// 4	interval	1...23
        /// 
        /// uint8_t index; // Slot number, 0...5
        /// uint8_t hour;
        /// uint8_t minutes;
        /// uint8_t interval;
        /// uint8_t cbpInterval;
        /// uint8_t flags;
        /// uint8_t good;
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6 * 5 * 1)]
        public TM250ScheduleTableEntry[] schedule;

        /// <summary>
        /// Clock
        /// 1	Hour	0...23
        /// 2	Minutes	0.59
        /// 3	Seconds	0.59
        /// 4	Month	1...12
        /// 5	Day	1...31
        /// 6	Year	1970...3005
        /// </summary>
        public TM250TimeStampEntry clock;

        public int CRC; // 4 byte
    }
}
