using System;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// An additional time period of a study programme with its own reading intervals
    /// (was ElsaFen.LANDENEX.Helper.SpecialTimePeriod in older files; see Domain SerializationUtility).
    /// </summary>
    [Serializable]
    public class SpecialTimePeriod
    {
        public string SequenceName { get; set; }

        public TimeSpan StartTime { get; set; }

        public TimeSpan EndTime { get; set; }

        public TimeSpan Time { get; set; }

        public byte BrachialBPInterval { get; set; }

        public byte CentralBPInterval { get; set; }

        public bool IsAwakeTime { get; set; }
    }
}
