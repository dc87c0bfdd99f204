using System;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// An additional time period of a monitor programme or template (mirrors the
    /// PrescribeAdditionalTimePeriod / ProgramTemplateAddtionalTimePeriod rows).
    /// </summary>
    [Serializable]
    public class LANDENEXAdditionalTimePeriod
    {
        public string SequenceName { get; set; }

        public string StartTime { get; set; }

        public string EndTime { get; set; }

        public string BrachialBPInterval { get; set; }

        public string CentralBPInterval { get; set; }
    }
}
