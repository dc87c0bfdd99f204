using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// One dose-response sequence of a study (between a start event 108 and its end), with the
    /// readings inside it. The graph points are taken from the valid readings: X is the reading
    /// time as an OLE automation date, Y the value.
    /// </summary>
    [Serializable]
    public class DosageResponseSequence
    {
        public DosageResponseSequence()
        {
            this.DosageResponseReadings = new Collection<BPDataReading>();
            this.LegendItems = new Collection<SequenceLegendItem>();
        }

        public int SequenceId { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        /// <summary>
        /// Length of the sequence as hh:mm.
        /// </summary>
        public string Duration { get; set; }

        public string Name
        {
            get { return "Sequence " + this.SequenceId; }
        }

        /// <summary>
        /// Number of valid readings in the sequence.
        /// </summary>
        public string Samples
        {
            get { return this.ValidNumberOfReadingsInSequence.ToString(); }
        }

        /// <summary>
        /// Start time of the sequence as HH:mm.
        /// </summary>
        public string Time
        {
            get { return this.StartTime.ToString("HH:mm"); }
        }

        public Collection<BPDataReading> DosageResponseReadings { get; set; }

        public Collection<SequenceLegendItem> LegendItems { get; set; }

        public int TotalNumberOfReadingsInSequence { get; set; }

        public int ValidNumberOfReadingsInSequence { get; set; }

        public int PercentageOfValidNumberOfReadingsInSequence { get; set; }

        public Collection<Point> SysDataPoints
        {
            get { return this.GetPoints(r => r.BrachialSysValue, false); }
        }

        public Collection<Point> DiaDataPoints
        {
            get { return this.GetPoints(r => r.BrachialDiaValue, false); }
        }

        public Collection<Point> HrDataPoints
        {
            get { return this.GetPoints(r => r.HeartRate, false); }
        }

        public Collection<Point> MapDataPoints
        {
            get { return this.GetPoints(r => r.BrachialMAPValue, false); }
        }

        public Collection<Point> PpDataPoints
        {
            get { return this.GetPoints(r => r.PulsePressure, false); }
        }

        public Collection<Point> CSysDataPoints
        {
            get { return this.GetPoints(r => r.CentralSysValue, true); }
        }

        public Collection<Point> CppDataPoints
        {
            get { return this.GetPoints(r => r.CPP, true); }
        }

        public Collection<Point> ApDataPoints
        {
            get { return this.GetPoints(r => r.CAP, true); }
        }

        public Collection<Point> AixDataPoints
        {
            get { return this.GetPoints(r => r.AIx, true); }
        }

        public Collection<Point> Aix75DataPoints
        {
            get { return this.GetPoints(r => r.AIx_75, true); }
        }

        /// <summary>
        /// Points of the readings of this sequence; central series take only readings that have a
        /// central measurement.
        /// </summary>
        private Collection<Point> GetPoints(Func<BPDataReading, double> value, bool centralOnly)
        {
            var readings = this.DosageResponseReadings ?? new Collection<BPDataReading>();
            return new Collection<Point>(readings
                .Where(r => !centralOnly || r.CentralSysValue > 0)
                .Select(r => new Point(r.ReadingDateTime.ToOADate(), value(r)))
                .ToList());
        }
    }
}
