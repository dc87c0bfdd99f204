using System;
using System.Collections.ObjectModel;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// One point of a BP graph series: a value at a reading time with the threshold that applies to it.
    /// X is the reading time as an OLE automation date, the form the chart series read; it follows
    /// ReadingDate when that is set.
    /// </summary>
    [Serializable]
    public class BPDataPoint
    {
        private DateTime readingDate;

        public BPDataPoint()
        {
        }

        public BPDataPoint(int srNo, DateTime readingDate, double value, bool isTagged, double awakeThreshold, double asleepThreshold)
        {
            this.SrNo = srNo;
            this.ReadingDate = readingDate;
            this.Y = value;
            this.IsTagged = isTagged;
            this.AwakeThreshold = awakeThreshold;
            this.AsleepThreshold = asleepThreshold;
        }

        public int SrNo { get; set; }

        /// <summary>
        /// Reading time; setting it also sets X.
        /// </summary>
        public DateTime ReadingDate
        {
            get
            {
                return this.readingDate;
            }

            set
            {
                this.readingDate = value;
                this.X = value.ToOADate();
            }
        }

        public double X { get; set; }

        public double Y { get; set; }

        public bool IsAwake { get; set; }

        public bool IsTagged { get; set; }

        public bool IsFake { get; set; }

        public double Threshold { get; set; }

        public double AwakeThreshold { get; set; }

        public double AsleepThreshold { get; set; }

        public BPDataPoint Clone()
        {
            return (BPDataPoint)this.MemberwiseClone();
        }
    }

    /// <summary>
    /// The points of one BP graph series.
    /// </summary>
    [Serializable]
    public class BPDataPointCollection : Collection<BPDataPoint>
    {
    }
}
