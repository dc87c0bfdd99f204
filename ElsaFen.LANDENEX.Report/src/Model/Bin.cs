namespace ElsaFen.LANDENEX.Report.Model
{
    /// <summary>
    /// One bar of a frequency histogram: readings in (Start, End] (the first bin includes Start).
    /// </summary>
    public class Bin
    {
        public int Start { get; set; }

        public int End { get; set; }

        public string BinRange { get; set; }

        public int Count { get; set; }

        public int Percent { get; set; }

        public int TotalReadings { get; set; }
    }
}
