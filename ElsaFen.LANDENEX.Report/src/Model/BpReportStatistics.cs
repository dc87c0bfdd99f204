namespace ElsaFen.LANDENEX.Report.Model
{
    /// <summary>
    /// Summary lines of one statistics period (overall, awake, asleep, white coat) shown on the report.
    /// </summary>
    public class BpReportStatistics
    {
        public string Header { get; set; }

        public string AASI { get; set; }

        public string AsleepDip { get; set; }

        public string BpLoad { get; set; }

        public string MorningSurge { get; set; }

        public string SmoothnessIndex { get; set; }
    }
}
