/*
 * Holds the quality control settings of a program for binding to a view: hour counts, readings per
 * hour, a scheduled-reading count, a start and end time pair, an index pair and a list of time
 * intervals. Each public property stores into its own backing field through SetProperty, while the
 * constructor writes the fields directly to seed defaults. Three boolean validity flags start true
 * and are changed only from outside this class, and CanExecuteSaveTemplate combines them to decide
 * whether a template may be saved.
 */
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.ViewHelper;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.WhiteLabel;

namespace ElsaFen.LANDENEX.ProgramMonitor.ViewModel
{
    /// <summary>
    /// Represent the quality control settings of a program.
    /// </summary>
    public class QualityControlViewModel : ViewModelBase
    {
        #region Instance Variables

        /// <summary>
        /// Nullable so each count can hold no value as well as a number; the constructor gives all
        /// three a number.
        /// </summary>
        private int? _hourContaingingReading;
        private int? _headingCapturedPerHour;
        private int? _scheduledReadingCaptured;
        /// <summary>
        /// Validity flags for the three counts; nothing in this class changes them after the
        /// constructor sets them to true, so their later values come from whatever binds to or
        /// validates the counts.
        /// </summary>
        private bool _isHourContaingingReadingValid;
        private bool _isReadingCapturedPerHour;
        private bool _isScheduledReadingCaptured;
        private int _maxReadingPerHour;
        /// <summary>
        /// Start and end index pair, seeded as 0 and 1 so the end starts one step after the start;
        /// no check here keeps the end above the start after later changes.
        /// </summary>
        private int _startQualityIndex;
        private int _endQualityIndex;
        private TimeIntervalCollection _programMonitorCollection;

        /// <summary>
        /// Times are held as text, seeded as "0:00" and "24:00" so the default window spans a whole
        /// day.
        /// </summary>
        private string _selectedQualityStartTime;
        private string _selectedQualityEndTime;

        public bool IsHourContaingingReadingValid
        {
            get { return _isHourContaingingReadingValid; }
            set
            {
                SetProperty(ref _isHourContaingingReadingValid, value, () => IsHourContaingingReadingValid);
            }
        }

        public bool IsReadingCapturedPerHour
        {
            get { return _isReadingCapturedPerHour; }
            set
            {
                SetProperty(ref _isReadingCapturedPerHour, value, () => IsReadingCapturedPerHour);
            }
        }

        public bool IsScheduledReadingCaptured
        {
            get { return _isScheduledReadingCaptured; }
            set
            {
                SetProperty(ref _isScheduledReadingCaptured, value, () => IsScheduledReadingCaptured);
            }
        }

        /// <summary>
        /// Fixed help identifier returned on every read; there is no setter.
        /// </summary>
        public override string HelpId
        {
            get { return "00076"; }
        }

        #endregion Instance Variables

        #region POCO Properties

        public int StartQualityIndex
        {
            get { return _startQualityIndex; }
            set
            {
                SetProperty(ref _startQualityIndex, value, () => StartQualityIndex);
            }
        }

        public int EndQualityIndex
        {
            get { return _endQualityIndex; }
            set
            {
                SetProperty(ref _endQualityIndex, value, () => EndQualityIndex);
            }
        }

        public int? HourContaingingReading
        {
            get { return _hourContaingingReading; }
            set
            {
                SetProperty(ref _hourContaingingReading, value, () => HourContaingingReading);
            }
        }

        /// <summary>
        /// Backed by _headingCapturedPerHour, the field the constructor seeds with 1.
        /// </summary>
        public int? ReadingCapturedPerHour
        {
            get { return _headingCapturedPerHour; }
            set
            {
                SetProperty(ref _headingCapturedPerHour, value, () => ReadingCapturedPerHour);
            }
        }

        public int? ScheduledReadingCaptured
        {
            get { return _scheduledReadingCaptured; }
            set
            {
                SetProperty(ref _scheduledReadingCaptured, value, () => ScheduledReadingCaptured);
            }
        }

        public TimeIntervalCollection ProgramMonitorCollection
        {
            get { return _programMonitorCollection; }
            set
            {
                SetProperty(ref _programMonitorCollection, value, () => ProgramMonitorCollection);
            }
        }

        public string SelectedQualityStartTime
        {
            get { return _selectedQualityStartTime; }
            set
            {
                SetProperty(ref _selectedQualityStartTime, value, () => SelectedQualityStartTime);
            }
        }

        public string SelectedQualityEndTime
        {
            get { return _selectedQualityEndTime; }
            set
            {
                SetProperty(ref _selectedQualityEndTime, value, () => SelectedQualityEndTime);
            }
        }

        /// <summary>
        /// Gets maximum reading allowed in per hour.
        /// </summary>
        public int MaxReadingPerHour
        {
            get { return _maxReadingPerHour; }
            set
            {
                SetProperty(ref _maxReadingPerHour, value, () => MaxReadingPerHour);
            }
        }

        #endregion POCO Properties

        /// <summary>
        /// Constructor.
        /// </summary>
        public QualityControlViewModel()
        {
            // set default start and end time
            _selectedQualityStartTime = "0:00";
            // Fields are assigned directly rather than through the properties, so no SetProperty
            // call runs for these defaults during construction.
            _selectedQualityEndTime = "24:00";

            _scheduledReadingCaptured = 80;
            _headingCapturedPerHour = 1;
            _hourContaingingReading = 21;
            _startQualityIndex = 0;
            _endQualityIndex = 1;
            _maxReadingPerHour = 12;

            // Each instance gets its own collection; FillQcCollection then receives the translated
            // "None" text, which the comment below marks as the first item.
            _programMonitorCollection = new TimeIntervalCollection();

            // set the first item to NONE
            _programMonitorCollection.FillQcCollection(LocalizationExtensions.Translate("None", "None", null));
            _isHourContaingingReadingValid = true;
            _isReadingCapturedPerHour = true;
            _isScheduledReadingCaptured = true;
        }

        /// <summary>
        /// True only when all three flags are true, e.g. IsReadingCapturedPerHour false makes it
        /// false whatever the others hold; with the constructor defaults it returns true.
        /// </summary>
        public bool CanExecuteSaveTemplate()
        {
            return (IsHourContaingingReadingValid && IsReadingCapturedPerHour && IsScheduledReadingCaptured);
        }
    }
}
