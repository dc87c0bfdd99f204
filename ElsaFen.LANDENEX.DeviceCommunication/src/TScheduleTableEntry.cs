namespace ElsaFen.LANDENEX.DeviceCommunication
{   // For TO-295 OBSOLETE. Use TM250ScheduleTableEntry.
    public struct TScheduleTableEntry // 基本號思譜表結構
    {
        public byte index;    // 號思槽
        public byte hour;     // 號思小時
        public byte minutes;  // 號思分鐘
        public byte interval; // 號思間隔 (次數)
        public byte flags;    // 活化旗標位址
        public byte good;     // 有效號
    }
}
