using System.Runtime.InteropServices;

namespace ElsaFen.LANDENEX.DeviceCommunication
{
    // DIAG_REC struct.
    [StructLayout(LayoutKind.Sequential, Pack = 1)] // https://msdn.microsoft.com/en-us/library/system.runtime.interopservices.structlayoutattribute%28v=vs.110%29.aspx
    public struct TM250DiagnosticParams
    {
        public short timeout_count;    // time out count,      2byte per struct
        public short retry_off_count;  // retry off count,     2byte per struct
        public short reinflate_count;  // reinflate count,     2byte per struct
        public byte retry_count;       // retry count,         1byte per struct
        public short sq_count;         // SQ count,            2byte per struct
        public short sq_avg;           // SQ average,          2byte per struct
        public byte max_sq;            // max SQ,              1byte per struct
        public byte min_sq;            // min SQ,              1byte per struct
        public byte spare1;            // spare1,              1byte per struct
        public short time_count;       // measure time count,  2byte per struct
        public short time_avg;         // measure time average,2byte per struct
        public byte max_time;          // max measure time,    1byte per struct
        public byte min_time;          // min measure time,    1byte per struct
        public byte spare2;            // spare2,              1byte per struct
    }
}
