/*
 * Holds the string fields for one report row of an additional monitor time period and its brachial
 * and central intervals.
 */
namespace ElsaFen.LANDENEX.Report.Model
{
    public class MonitorAdditionalTimePeriods
    {
        public string Counter { get; set; }

        public string StartTime { get; set; }

        public string EndTime { get; set; }

        public string BrachialBPInterval { get; set; }

        public string CentralBPInterval { get; set; }

        public string SequenceName { get; set; }
    }
}
