/*
 * Holds one reading in plain int properties, filled by O2dllprjWrapper.GetBPData from a native
 * TABPMBPRecEx, with hour and minute as its only time fields.
 */
namespace ElsaFen.LANDENEX.DeviceCommunication
{
    public class ProgramMonitorBPRecord
    {
        public int Systolic { get; set; }
        public int Diastolic { get; set; }
        public int MeanArterialPressure { get; set; }
        public int HeartRate { get; set; }
        public int Hour { get; set; }
        public int Minute { get; set; }
        public int ErrorCode { get; set; }
        public int EventFlags { get; set; }
        public int CrcGood { get; set; }
    }
}
