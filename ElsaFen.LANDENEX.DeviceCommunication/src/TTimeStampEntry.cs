namespace ElsaFen.LANDENEX.DeviceCommunication
{   // For TO-295 OBSOLETE

    public struct TTimeStampEntry  // Timestamp結構: 
    { 
        public byte index;    // 排程表號
        public ushort hour;     // 排程表：小時
        public ushort minutes;  // 排程表：分鐘
        public ushort secs;     // 排程表：秒
        public ushort month;    // 排程表：月
        public ushort day;      // 排程表：日
        public ushort year;     // 排程表：年
        public byte good;
    }
}
