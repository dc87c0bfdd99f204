namespace ElsaFen.LANDENEX.Report.Model
{
    /// <summary>
    /// Row of a BP-load pie chart: percentage of readings above and below the threshold.
    /// </summary>
    public class BPLoadPiChart
    {
        public int AboveThreshold { get; set; }

        public int BelowThreshold { get; set; }
    }
}
