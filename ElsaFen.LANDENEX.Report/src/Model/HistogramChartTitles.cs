/*
 * Holds the caption text for each histogram in the report, with one property per chart; none has a
 * default, so any title left unassigned stays null.
 */
namespace ElsaFen.LANDENEX.Report.Model
{
    //Class HistogramChartTitles be defined for to maintain the Histogram Report title list.
    public class HistogramChartTitles
    {
        public string AwakeSYS
        {
            get;
            set;
        }

        public string AwakeDIA
        {
            get;
            set;
        }

        public string AsleepSYS
        {
            get;
            set;
        }

        public string AsleepDIA
        {
            get;
            set;
        }

        /// <summary>
        /// The c-suffixed titles are separate from the AwakeSYS to AsleepDIA ones and must be set
        /// on their own.
        /// </summary>
        public string AwakecSYS
        {
            get;
            set;
        }

        public string AwakecDIA
        {
            get;
            set;
        }

        public string AsleepcSYS
        {
            get;
            set;
        }

        public string AsleepcDIA
        {
            get;
            set;
        }

        public string HeartRate
        {
            get;
            set;
        }

        public string PulsePressure
        {
            get;
            set;
        }

        public string MAP
        {
            get;
            set;
        }
        public string PRP1000
        {
            get;
            set;
        }
    }
}
