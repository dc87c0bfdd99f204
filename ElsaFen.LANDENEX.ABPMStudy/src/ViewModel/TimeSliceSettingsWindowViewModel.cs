using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.ViewModelHelper;
namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    /// <summary>
    /// Time Slice settings viewmodel
    /// </summary>
    public class TimeSliceSettingsWindowViewModel : ViewModelBase
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeSliceSettingsWindowViewModel"/> class.
        /// </summary>
        public TimeSliceSettingsWindowViewModel(TimeSlice newTimeSlice)
        {
            IncrementStartTimeCommand = new RelayCommand(p => ExecuteIncrementStartTimeCommand(),
                                                      p => CanExecuteIncrementStartTimeCommand());

            DecrementStartTimeCommand = new RelayCommand(p => ExecuteDecrementStartTimeCommand(),
                                                      p => CanExecuteDecrementStartTimeCommand());

            IncrementEndTimeCommand = new RelayCommand(p => ExecuteIncrementEndTimeCommand(),
                                                      p => CanExecuteIncrementEndTimeCommand());
            DecrementEndTimeCommand = new RelayCommand(p => ExecuteDecrementEndTimeCommand(),
                                                      p => CanExecuteDecrementEndTimeCommand());

            SaveCommand = new RelayCommand(p => ExecuteSaveCommand(),
                                                      p => CanExecuteSaveCommand());
            CancelCommand = new RelayCommand(p => ExecuteCancelCommand());
            NewTimeSlice = newTimeSlice;
            //Strip out the secs from the dates
            NewTimeSlice.StartDateTime = newTimeSlice.StartDateTime.AddSeconds(-1 * newTimeSlice.StartDateTime.Second);
            NewTimeSlice.EndDateTime = newTimeSlice.EndDateTime.AddSeconds(-1 * newTimeSlice.EndDateTime.Second);

            m_SliderStartTime = -1;
            m_SliderEndTime = -1;
            Initialize();
            StartDateTime = new DateTime(NewTimeSlice.StartDateTime.Year, NewTimeSlice.StartDateTime.Month, NewTimeSlice.StartDateTime.Day, NewTimeSlice.StartDateTime.Hour, NewTimeSlice.StartDateTime.Minute, NewTimeSlice.StartDateTime.Second);
            EndDateTime = new DateTime(NewTimeSlice.EndDateTime.Year, NewTimeSlice.EndDateTime.Month, NewTimeSlice.EndDateTime.Day, NewTimeSlice.EndDateTime.Hour, NewTimeSlice.EndDateTime.Minute, NewTimeSlice.EndDateTime.Second);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Start time slider value
        /// </summary>
        private int m_SliderStartTime;

        /// <summary>
        /// End time slider value
        /// </summary>
        private int m_SliderEndTime;

        /// <summary>
        /// Name of the time slice
        /// </summary>
        private string m_TimeSliceName;

        /// <summary>
        /// The number of samples
        /// </summary>
        private int m_NumberOfSamples;

        /// <summary>
        /// The duration
        /// </summary>
        private DateTime m_Duration;

        /// <summary>
        ///  DateTime StartDateTime
        /// </summary>
        private DateTime m_StartDateTime;

        /// <summary>
        ///  DateTime EndDateTime
        /// </summary>
        private DateTime m_EndDateTime;

        /// <summary>
        /// TimeRange object
        /// </summary>
        private TimeRange m_TimeSliceRange;


        /// <summary>
        /// TimeSliceViewModel object
        /// </summary>
        private TimeSliceViewModel m_TimeSliceSettingsStatistics;

        /// <summary>
        /// Minimum value of the sliders
        /// </summary>
        private long m_SliderMin;

        /// <summary>
        /// Maximum value of the sliders
        /// </summary>
        private long m_SliderMax;


        #endregion

        #region Properties

        /// <summary>
        /// HelpID of sub window
        /// </summary>
        public override string HelpId
        {
            get
            {
                return "00022";
            }
        }

        /// <summary>
        /// Gets or sets the start date time.
        /// </summary>
        /// <value>
        /// The start date time.
        /// </value>
        public DateTime StartDateTime
        {
            get { return m_StartDateTime; }
            set
            {
                SetProperty(ref m_StartDateTime, value, () => StartDateTime);
                CalculateStatistics();
            }
        }

        /// <summary>
        /// Gets or sets the end date time.
        /// </summary>
        /// <value>
        /// The end date time.
        /// </value>
        public DateTime EndDateTime
        {
            get { return m_EndDateTime; }
            set
            {
                SetProperty(ref m_EndDateTime, value, () => EndDateTime);
                CalculateStatistics();
            }
        }

        /// <summary>
        /// Gets or sets the time slice range.
        /// </summary>
        /// <value>
        /// The time slice range.
        /// </value>
        public TimeRange TimeSliceRange
        {
            get { return m_TimeSliceRange; }
            set { SetProperty(ref m_TimeSliceRange, value, () => TimeSliceRange); }
        }

        /// <summary>
        /// The Value that determines the Tick Freqnecy of the Start and End Time Sliders
        /// </summary>
        public int SliderTickFrequency
        {
            get
            {
                //Slider range is decreased or Increased by 15 min in all. 
                return 15;
            }
        }

        /// <summary>
        /// Start time slider
        /// </summary>
        public int SliderStartTime
        {
            get
            {
                return m_SliderStartTime;
            }

            set
            {
                if (m_SliderStartTime != -1)
                {
                    if ((value > this.SliderEndTime || value < SliderMin || value > SliderMax))
                    {
                        // if start is after end, dont do anything
                        return;
                    }

                    if (m_SliderStartTime != value)
                    {
                        // step by the actual change of the slider value
                        int n = Math.Abs(value - m_SliderStartTime);

                        if (value < m_SliderStartTime)
                        {
                            // subtract
                            this.StartDateTime = this.StartDateTime.AddMinutes(-n);
                        }
                        else
                        {
                            // add
                            this.StartDateTime = this.StartDateTime.AddMinutes(n);
                        }
                    }
                }

                SetProperty(ref m_SliderStartTime, value, () => SliderStartTime);
            }
        }

        /// <summary>
        /// End time slider
        /// </summary>
        public int SliderEndTime
        {
            get
            {
                return m_SliderEndTime;
            }

            set
            {
                if (m_SliderEndTime != -1)
                {
                    if ((value < this.SliderStartTime || value < SliderMin || value > SliderMax))
                    {
                        // if end is less than start, dont do anything
                        return;
                    }

                    
                    if (m_SliderEndTime != value)
                    {
                        // step by the actual change of the slider value
                        int n = Math.Abs(value - m_SliderEndTime);

                        if (value < m_SliderEndTime)
                        {
                            // subtract
                            this.EndDateTime = this.EndDateTime.AddMinutes(-n);
                        }
                        else
                        {
                            // add
                            this.EndDateTime = this.EndDateTime.AddMinutes(n);
                        }
                        
                    }
                }

                SetProperty(ref m_SliderEndTime, value, () => SliderEndTime);
            }
        }

        /// <summary>
        /// Name of the time slice
        /// </summary>
        public string TimeSliceName
        {
            get
            {
                return m_TimeSliceName;
            }
            set
            {
                SetProperty(ref m_TimeSliceName, value, () => TimeSliceName);
            }
        }

        /// <summary>
        /// The number of samples
        /// </summary>
        public int NumberOfSamples
        {
            get
            {
                return m_NumberOfSamples;
            }
            set
            {
                SetProperty(ref m_NumberOfSamples, value, () => NumberOfSamples);
            }
        }

        /// <summary>
        /// The duration
        /// </summary>
        public DateTime Duration
        {
            get
            {
                return m_Duration;
            }
            set
            {
                SetProperty(ref m_Duration, value, () => Duration);
            }
        }

        /// <summary>
        /// Gets or sets the time slice collection.
        /// </summary>
        /// <value>
        /// The time slice collection.
        /// </value>
        public ObservableCollection<TimeSliceValues> TimeSliceCollection { get; set; }

        /// <summary>
        /// Command for incrementing Start time
        /// </summary>
        public RelayCommand IncrementStartTimeCommand { get; set; }

        /// <summary>
        /// Command for decrementing Start time
        /// </summary>
        public RelayCommand DecrementStartTimeCommand { get; set; }

        /// <summary>
        /// Command for incrementing End time
        /// </summary>
        public RelayCommand IncrementEndTimeCommand { get; set; }

        /// <summary>
        /// Command for decrementing End time
        /// </summary>
        public RelayCommand DecrementEndTimeCommand { get; set; }

        /// <summary>
        /// Command for Save button
        /// </summary>
        public RelayCommand SaveCommand { get; set; }

        /// <summary>
        /// Command for Cancel Button
        /// </summary>
        public RelayCommand CancelCommand { get; set; }

        /// <summary>
        /// Gets or sets the time slice statistics.
        /// </summary>
        /// <value>
        /// The time slice statistics.
        /// </value>
        public TimeSliceViewModel TimeSliceSettingsStatistics
        {
            get { return m_TimeSliceSettingsStatistics; }
            set { SetProperty(ref m_TimeSliceSettingsStatistics, value, () => TimeSliceSettingsStatistics); }
        }

        /// <summary>
        /// TimeSlice
        /// The value carries the data to be edited
        /// </summary>
        public TimeSlice NewTimeSlice { get; set; }

        /// <summary>
        /// the value to store the minimum value for the slider
        /// </summary>
        public long SliderMin
        {
            get
            {
                return m_SliderMin;
            }

            set
            {
                SetProperty(ref m_SliderMin, value, () => SliderMin);
            }
        }

        /// <summary>
        /// the value to store the maximum value for the slider
        /// </summary>
        public long SliderMax
        {
            get
            {
                return m_SliderMax;
            }

            set
            {
                SetProperty(ref m_SliderMax, value, () => SliderMax);
            }
        }

        /// <summary>
        /// Function handler to reset the state of the export buttons
        /// </summary>
        public Action ResetExportButtonState { get; set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Initialize properties
        /// </summary>
        private void Initialize()
        {
            TimeSliceSettingsStatistics = new TimeSliceViewModel((TimeRange)null, StatisticType.BPData)
            {
                IsAsleepDipVisible = false,
                HeaderText = string.Empty,
                StandardDeviationVisibility = System.Windows.Visibility.Collapsed,
                CoefficientOfVariationVisibility = System.Windows.Visibility.Collapsed,
                AboveThresholdVisibility = System.Windows.Visibility.Collapsed,
                IsBPLoadVisible = System.Windows.Visibility.Collapsed
            };

            SetBounderiesForSliders();
            SetTimeSliceName();
        }

        /// <summary>
        /// Set the bounderies for bot the sliders and start and end times
        /// </summary>
        private void SetBounderiesForSliders()
        {
            StatisticsCalculationsModel statisticsCalculationsModel = new StatisticsCalculationsModel();
            List<BPRecord> bPRecords = statisticsCalculationsModel.GetValidBpReadings(ABPStudyDataHelper.Instance.BrachialBPDataReadings, null, StatisticType.BPData);

            BPRecord startRecord = bPRecords.FirstOrDefault(x => x.ReadingDateTime == bPRecords.Min(y => y.ReadingDateTime));
            BPRecord endRecord = bPRecords.FirstOrDefault(x => x.ReadingDateTime == bPRecords.Max(y => y.ReadingDateTime));

            //Set the UI variables
            SliderMin = 0;
            if (startRecord != null && endRecord != null)
            {
                SliderMax = (long)endRecord.ReadingDateTime.Subtract(startRecord.ReadingDateTime).TotalMinutes;
                SliderStartTime = (int)NewTimeSlice.StartDateTime.Subtract(startRecord.ReadingDateTime).TotalMinutes;
                SliderEndTime = (int)NewTimeSlice.EndDateTime.Subtract(startRecord.ReadingDateTime).TotalMinutes;
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Execute command Save
        /// </summary>
        private void ExecuteSaveCommand()
        {
            //Create a temp TimeSlice with the new values
            TimeSlice timeSlice = new TimeSlice
            {
                TimeSliceName = this.TimeSliceName,
                StartDateTime = this.StartDateTime,
                EndDateTime = this.EndDateTime
            };

            //This is an edit operation set the timeSlice id
            if (NewTimeSlice != null)
            {
                timeSlice.TimeSliceId = NewTimeSlice.TimeSliceId;
            }

            //if the timeslicename  already exists then don't create another timeslice and edit instead
            if (ABPStudyDataHelper.Instance.TimeSlices.Exists(x => x.TimeSliceName == this.TimeSliceName))
            {
                //Use the timeslice id of the existing Timeslice so that it is updated
                timeSlice.TimeSliceId = ABPStudyDataHelper.Instance.TimeSlices.First(x => x.TimeSliceName == this.TimeSliceName).TimeSliceId;
            }
            ABPStudyDataHelper.Instance.AddNewTimeSlice(timeSlice);

            ResetExportButtonState?.Invoke();
            RaiseClose(this, new EventArgs());
        }

        /// <summary>
        /// Execute command CANCEL
        /// </summary>
        private void ExecuteCancelCommand()
        {
            LocalizationData localizationData = new LocalizationData();
            string message;

            if (ABPStudyDataHelper.Instance.TimeSlices.Exists(x => x.TimeSliceId == NewTimeSlice.TimeSliceId))          
            {
               message = localizationData.GetLocalizedValue("ARE_YOU_SURE_YOU_WANT_TO_CANCEL", "Are you sure you want to cancel the changes to the time-slice?", typeof(ElsaFen.LANDENEX.ABPMStudy.Properties.Resources));
            }
            else
            {
                message = localizationData.GetLocalizedValue("ARE_YOU_SURE_YOU_WANT_TO_CANCEL_CREATION_OF_TIME_SLICE", "Are you sure you want to cancel the creation of the new time-slice?", typeof(ElsaFen.LANDENEX.ABPMStudy.Properties.Resources));         
            }

            if (WpfMessageBox.Show(message, null, null, MessageBoxDialog.WpfMessageBoxButton.YesNo) == MessageBoxDialog.WpfMessageBoxResult.Yes)
            {
                RaiseClose(this, new EventArgs());
            }
        }

        /// <summary>
        /// Check if command ExecuteIncrementStartTimeCommand can be performed
        /// </summary>
        /// <returns>Check can be performed or not</returns>
        private bool CanExecuteIncrementStartTimeCommand()
        {
            return true;
        }

        /// <summary>
        /// ExecuteIncrementStartTimeCommand
        /// </summary>
        private void ExecuteIncrementStartTimeCommand()
        {
            // Current slider value + 1
            this.SliderStartTime = (this.SliderStartTime + 1);
        }

        /// <summary>
        /// Check if command ExecuteDecrementStartTimeCommand can be performed
        /// </summary>
        /// <returns>Check can be performed or not</returns>
        private bool CanExecuteDecrementStartTimeCommand()
        {
            return true;
        }

        /// <summary>
        /// ExecuteDecrementStartTimeCommand
        /// </summary>
        private void ExecuteDecrementStartTimeCommand()
        {
            // Current slider value - 1
            this.SliderStartTime = (this.SliderStartTime - 1);
        }

        /// <summary>
        /// Check if command ExecuteIncrementEndTimeCommand can be performed
        /// </summary>
        /// <returns>Check can be performed or not</returns>
        private bool CanExecuteIncrementEndTimeCommand()
        {
            return true;
        }

        /// <summary>
        /// ExecuteIncrementEndTimeCommand
        /// </summary>
        private void ExecuteIncrementEndTimeCommand()
        {
            // Current slider value + 1
            this.SliderEndTime = (this.SliderEndTime + 1);
        }

        /// <summary>
        /// Check if command ExecuteDecrementEndTimeCommand can be performed
        /// </summary>
        /// <returns>Check can be performed or not</returns>
        private bool CanExecuteDecrementEndTimeCommand()
        {
            return true;
        }

        /// <summary>
        /// Check if command ExecuteSaveCommand can be performed
        /// </summary>
        /// <returns>Check can be performed or not</returns>
        private bool CanExecuteSaveCommand()
        {
            return !string.IsNullOrEmpty(TimeSliceName.Trim());
        }

        /// <summary>
        /// ExecuteDecrementEndTimeCommand
        /// </summary>
        private void ExecuteDecrementEndTimeCommand()
        {
            // Current slider value - 1
            this.SliderEndTime = (this.SliderEndTime - 1);
        }

        /// <summary>
        /// set name of timeslice
        /// </summary>
        private void SetTimeSliceName()
        {  
            if (NewTimeSlice != null && !string.IsNullOrEmpty(NewTimeSlice.TimeSliceName))
            {
                TimeSliceName = NewTimeSlice.TimeSliceName;
            }
            else
            {
                TimeSliceName = GenerateTimeSliceName();
            }
        }

        /// <summary>
        /// generate a timeslice name if one doesn't exist
        /// </summary>
        /// <returns>new timeslice name</returns>
        private string GenerateTimeSliceName()
        {
            string strTimeSliceName = GetLocalizedValue("TIME_SLICE_PREFIX", "Time slice {0}");
            int i = 1;
            string name = string.Format(strTimeSliceName, i);

            if (ABPStudyDataHelper.Instance.TimeSlices != null && ABPStudyDataHelper.Instance.TimeSlices.Count > 0)
            {
                while (ABPStudyDataHelper.Instance.TimeSlices.Exists(x => string.Compare(x.TimeSliceName, name) == 0))
                {
                    name = string.Format(strTimeSliceName, ++i);
                }
            }

            return name;
        }

        /// <summary>
        /// Calculate the statistics of time range
        /// </summary>
        private void CalculateStatistics()
        {
            if (StartDateTime > EndDateTime)
            {
                EndDateTime = StartDateTime;
            }

            TimeSliceRange = new TimeRange { DtStart = StartDateTime, DtEnd = EndDateTime };
            if (TimeSliceRange.DtStart != DateTime.MinValue && TimeSliceRange.DtEnd != DateTime.MinValue)
            {
                TimeSliceSettingsStatistics = new TimeSliceViewModel(TimeSliceRange, StatisticType.BPData)
                {
                    IsAsleepDipVisible = false,
                    HeaderText = string.Empty,
                    StandardDeviationVisibility = System.Windows.Visibility.Collapsed,
                    CoefficientOfVariationVisibility = System.Windows.Visibility.Collapsed,
                    AboveThresholdVisibility = System.Windows.Visibility.Collapsed,
                    IsBPLoadVisible = System.Windows.Visibility.Collapsed
                };
            }
        }

        /// <summary>
        /// Return localized value
        /// </summary>
        /// <param name="key">key to pick current value</param>
        /// <param name="defaultValue">default value</param>
        /// <returns>localized value</returns>
        private string GetLocalizedValue(string key, string defaultValue)
        {
            LocalizationData obLData = new LocalizationData();
            return obLData.GetLocalizedValue(key, defaultValue, typeof(ABPMStudy.Properties.Resources)); // get the value for the key
        }
        #endregion
    }
}
