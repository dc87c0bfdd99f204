/*
 * Holds one additional time period of the program monitor for binding: a time slice, a brachial
 * interval and a central interval, each interval with the list of choices it may take. The central
 * choices depend on the brachial choice: the leading number of the brachial interval text is
 * parsed and passed to HelperFunctions.GetCentralIntervalValues, either when the brachial
 * value-changed event fires or when RefreshCentralIntervalCollection is called. StartTime and
 * EndTime show the time slice as "H:mm" text and build a new TimeRange each time they are set.
 * Stored properties are written through SetProperty of the base class.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Xml.Serialization;
using ElsaFen.LANDENEX.DeviceCommunication.Helpers;
using ElsaFen.LANDENEX.Domain.Helpers;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewHelper;
using ElsaFen.LANDENEX.ViewModelHelper;

namespace ElsaFen.LANDENEX.ProgramMonitor.ViewModel
{
    [Serializable]
    public class AdditionalTimePeriod : ViewModelBase
    {
        private Boolean _hasErrors;
        private TimeInterval _brachialInterval;
        private TimeInterval _centralInterval;
        private Int32 _id;
        private TimeRange _timeSlice;
        private Collection<String> _brachialIntervalCollection;
        private Collection<String> _centralIntervalCollection;
        private String _sequenceName;
        private Int32 _colorIndex;

        /// <summary>
        /// The first brachial choice becomes the default, so intervalCollection must hold at least
        /// one item or indexing [0] throws.
        /// </summary>
        public AdditionalTimePeriod(Collection<String> intervalCollection, Visibility cBPVisibility)
        {
            CBPVisibility = cBPVisibility;
            HasErrors = false;
            BrachialInterval = new TimeInterval();
            _brachialIntervalCollection = new Collection<string>(intervalCollection);
            BrachialInterval.IntervalValue = BrachialIntervalCollection[0];
            // The handler goes on the TimeInterval created here, after its default value is set;
            // the central list is then built directly below for index 0.
            BrachialInterval.IntervalValueChanged += BrachialIntervalOnIntervalValueChanged;
            CentralInterval = new TimeInterval();
            // The translated "None" label is handed to the helper along with the brachial index
            // that the central choices are built for.
            CentralIntervalCollection =
                HelperFunctions.GetCentralIntervalValues(0, LocalizationExtensions.Translate("None", "None", null));
            CentralInterval.IntervalValue = CentralIntervalCollection[0];
        }

        /// <summary>
        /// Takes the text before the first space as the index, so "15 min" gives 15; when that text
        /// is not a number TryParse leaves 0 and the list for index 0 is built.
        /// </summary>
        private void BrachialIntervalOnIntervalValueChanged(object sender, EventArgs eventArgs)
        {
            Int32 brachialIntervalIndex;
            Int32.TryParse(BrachialInterval.IntervalValue.Split(' ')[0], out brachialIntervalIndex);
            CentralIntervalCollection = HelperFunctions.GetCentralIntervalValues(brachialIntervalIndex, LocalizationExtensions.Translate("None", "None", null));
        }

        /// <summary>
        /// Unlike the event handler, this keeps the current central list when the leading text is
        /// not a number.
        /// </summary>
        public void RefreshCentralIntervalCollection()
        {
            Int32 brachialIntervalIndex;
            if (Int32.TryParse(BrachialInterval.IntervalValue.Split(' ')[0], out brachialIntervalIndex))
            {
                CentralIntervalCollection = HelperFunctions.GetCentralIntervalValues(brachialIntervalIndex, LocalizationExtensions.Translate("None", "None", null));
            }
        }

        public Boolean HasErrors
        {
            get { return _hasErrors; }
            set
            {
                SetProperty(ref _hasErrors, value, () => HasErrors);
            }
        }

        public Int32 ColorIndex
        {
            get { return _colorIndex; }
            set
            {
                SetProperty(ref _colorIndex, value, () => ColorIndex);
            }
        }

        [XmlAttribute("AdditionalTimePeriodID")]
        public Int32 Id
        {
            get { return _id; }
            set
            {
                SetProperty(ref _id, value, () => Id);
            }
        }

        [XmlAttribute("SequenceName")]
        public String SequenceName
        {
            get { return _sequenceName; }
            set
            {
                SetProperty(ref _sequenceName, value, () => SequenceName);
            }
        }

        [XmlAttribute("TimeSlice")]
        public TimeRange TimeSlice
        {
            get { return _timeSlice; }
            set
            {
                SetProperty(ref _timeSlice, value, () => TimeSlice);
            }
        }

        /// <summary>
        /// Start and end of the time slice as the hour lists show them ("13:30").
        /// </summary>
        public String StartTime
        {
            // Null while there is no slice; "H:mm" drops the leading zero of the hour, so 07:05
            // shows as "7:05".
            get { return TimeSlice?.DtStart.ToString("H:mm"); }
            // The end is kept, or set to the new start when there is no slice yet; start is not
            // checked against end.
            set { TimeSlice = new TimeRange { DtStart = ToDateTime(value), DtEnd = TimeSlice?.DtEnd ?? ToDateTime(value) }; }
        }

        public String EndTime
        {
            get { return TimeSlice?.DtEnd.ToString("H:mm"); }
            // Mirrors StartTime: the start is kept, or set to the new end when there is no slice
            // yet.
            set { TimeSlice = new TimeRange { DtStart = TimeSlice?.DtStart ?? ToDateTime(value), DtEnd = ToDateTime(value) }; }
        }

        /// <summary>Today at the given time of day ("7:00"); midnight when it is no time.</summary>
        internal static DateTime ToDateTime(String time)
        {
            TimeSpan timeOfDay;
            // "13:30" gives today at 13:30; null or "abc" fails to parse and gives today at 00:00.
            return DateTime.Today.Add(TimeSpan.TryParse(time, out timeOfDay) ? timeOfDay : TimeSpan.Zero);
        }

        [XmlAttribute("CentralInterval")]
        public TimeInterval CentralInterval
        {
            get { return _centralInterval; }
            set
            {
                SetProperty(ref _centralInterval, value, () => CentralInterval);
            }
        }

        [XmlAttribute("BrachialInterval")]
        public TimeInterval BrachialInterval
        {
            get { return _brachialInterval; }
            set
            {
                SetProperty(ref _brachialInterval, value, () => BrachialInterval);
            }
        }

        public Collection<String> BrachialIntervalCollection
        {
            get { return _brachialIntervalCollection; }
            set
            {
                SetProperty(ref _brachialIntervalCollection, value, () => BrachialIntervalCollection);
            }
        }

        public Collection<String> CentralIntervalCollection
        {
            get { return _centralIntervalCollection; }
            set
            {
                SetProperty(ref _centralIntervalCollection, value, () => CentralIntervalCollection);
            }
        }

        /// <summary>
        /// Set only by the constructor.
        /// </summary>
        public Visibility CBPVisibility { get; private set; }

        /// <summary>
        /// SetProperty on TimeSlice notifies only that name, so callers can use this to raise the
        /// derived names such as StartTime or EndTime.
        /// </summary>
        public void TriggerPropertyChange(string propertyName)
        {
            NotifyPropertyChange(propertyName);
        }
    }
}
