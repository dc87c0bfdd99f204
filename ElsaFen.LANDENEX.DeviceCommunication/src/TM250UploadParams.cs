using System.Runtime.InteropServices;

namespace ElsaFen.LANDENEX.DeviceCommunication
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)] // https://msdn.microsoft.com/en-us/library/system.runtime.interopservices.structlayoutattribute%28v=vs.110%29.aspx
    public struct TM250UploadParams
    {
        /// <summary>
        /// 1	AoMode	0=Off, 1=On, 2=Monitor
        /// </summary>
        public byte buttonA_mode;

        /// <summary>
        /// 0 = Defeat, 1 = Enable
        /// </summary>
        public byte buttonB_mode;

        /// <summary>
        /// 0 = Defeat, 1 = Enable
        /// </summary>
        public byte buttonC_mode;
        public byte bp_retry_mode;  // 1 = TRUE, 0 = FALSE
        /// <summary>
        /// 0=Disable, 1=Enable Continue BP retry when PPG pulses are detected (like RA3)
        /// </summary>
        public byte cbp_retry_mode;
        public byte dithering_mode;
        public byte display_enable;
        public byte Minimum_Time_Between_Readings;
        public byte beeper_mode;
        public ushort max_pressure;
        public ushort init_Pressure;
        public byte config_byte;
    }
}
