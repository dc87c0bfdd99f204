/*
 * Loads an ambulatory blood pressure study into the shared ABPStudyDataHelper singleton, fills the
 * header fields (name, IDs, localized study date, age) and swaps the Content property between one
 * child view model per main tab. LoadData must run first: it seeds the singleton with readings and
 * thresholds, decides which optional tabs are visible and ends by opening the ABP data tab. Later
 * tab changes come through TabCommand into ExecuteTabCommand, which refuses to switch while the
 * patient or physician info page is being edited. Some children are built once and reused, others
 * are rebuilt on each visit. Static properties keep the current tab, ABP sub-tab and statistics
 * mode across instances, and Dispose detaches the event handlers this class attached, including
 * the one on the singleton.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows;
using ElsaFen.LANDENEX.ABPMStudy.Utility;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Helpers;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewHelper;
using ElsaFen.LANDENEX.ViewModelHelper;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    /// <summary>
    /// Every bindable setter goes through SetProperty with an expression that names the property
    /// being changed.
    /// </summary>
    public class ABPMainDisplayViewModel : ViewModelBase
    {
        /// <summary>
        /// Delegates straight to the ABP data child, so reading it before CreateABPDataTabViewModel
        /// has built that child throws a NullReferenceException.
        /// </summary>
        public ABPDataTabOverviewGraphViewModel DataTabOverviewGraphViewModel => _abpDataTabViewModel.DataTabOverviewGraphViewModel;
        /// <summary>
        /// Built lazily on the first visit to the hourly tab and reused afterwards, so it stays
        /// null until then.
        /// </summary>
        public HourlyAverageViewModel HourlyAverageViewModel { get; private set; }
        private long _landenexPatientId;
        private string _studyDate;
        private StatisticsViewModel _statisticsViewModel;
        private ABPDataTabViewModel _abpDataTabViewModel;
        private PatientInfoViewModel _patientInfoViewModel;
        private PhysicianInfoViewModel _physicianInfoViewModel;
        private DoseResponseStatisticsViewModel _doseResponseViewModel;
        private TimeSliceStatisticsViewModel _timeSliceStatisticsViewModel;
        private SummaryViewModel _summaryViewModel;
        private Visibility _isEventsOptionVisible;
        private bool _isABPDataChecked;
        private bool _isPatientInfoChecked;
        private bool _isPhysicianInfoChecked;
        private bool _isStatisticsChecked;
        private bool _isTimeSliceStatisticsChecked;
        private bool _isHourlyAveragesChecked;
        private bool _isDoseResponseStatisticsChecked;
        private bool _isSummaryChecked;
        private ViewModelBase _content;
        private Visibility _timeSliceStatisticsVisibility;
        private Visibility _doseResponseStatisticsVisibility;
        private Visibility _centralBloodPressureVisibility;
        public static bool IsCentralAasiGraphSelected { get; set; }
        /// <summary>
        /// Set by ExecuteTabCommand only after the edit-mode check passes. Being static, it is
        /// shared by every instance and survives Dispose.
        /// </summary>
        public static LANDENEXMainTabName CurrentTab { get; set; }
        /// <summary>
        /// Written by the handler attached to the ABP data child's selection-changed event.
        /// </summary>
        public static ABPDataTabName SelectedABPDataTabName { get; set; }

        /// <summary>
        /// Written by the handler attached to the current statistics child's mode-selection event.
        /// </summary>
        public static StatisticsMode StatisticsMode { get; set; }
        /// <summary>
        /// Children receive the delegate value this event holds when they are constructed.
        /// Delegates are immutable, so handlers added after a child is built never reach that
        /// child, and a child built with no subscribers gets null.
        /// </summary>
        public event Action ResetExportButtonState;

        /// <summary>
        /// This file only ever assigns true to these checked flags: the constructor sets this one,
        /// each Create method sets its own, and IsStudyInEditMode re-asserts the edit flags.
        /// </summary>
        public bool IsABPDataChecked
        {
            get { return _isABPDataChecked; }
            set { SetProperty(ref _isABPDataChecked, value, () => IsABPDataChecked); }
        }

        public bool IsPatientInfoChecked
        {
            get { return _isPatientInfoChecked; }
            set { SetProperty(ref _isPatientInfoChecked, value, () => IsPatientInfoChecked); }
        }


        public bool IsPhysicianInfoChecked
        {
            get { return _isPhysicianInfoChecked; }
            set { SetProperty(ref _isPhysicianInfoChecked, value, () => IsPhysicianInfoChecked); }
        }

        public bool IsStatisticsChecked
        {
            get { return _isStatisticsChecked; }
            set { SetProperty(ref _isStatisticsChecked, value, () => IsStatisticsChecked); }
        }

        public bool IsTimeSliceStatisticsChecked
        {
            get { return _isTimeSliceStatisticsChecked; }
            set { SetProperty(ref _isTimeSliceStatisticsChecked, value, () => IsTimeSliceStatisticsChecked); }
        }

        public bool IsHourlyAveragesChecked
        {
            get { return _isHourlyAveragesChecked; }
            set { SetProperty(ref _isHourlyAveragesChecked, value, () => IsHourlyAveragesChecked); }
        }

        public bool IsDoseResponseStatisticsChecked
        {
            get { return _isDoseResponseStatisticsChecked; }
            set { SetProperty(ref _isDoseResponseStatisticsChecked, value, () => IsDoseResponseStatisticsChecked); }
        }

        public bool IssummaryChecked
        {
            get { return _isSummaryChecked; }
            set { SetProperty(ref _isSummaryChecked, value, () => IssummaryChecked); }
        }

        public ABPDataTabViewModel AbpDataTabViewModel
        {
            get { return _abpDataTabViewModel; }
            set { SetProperty(ref _abpDataTabViewModel, value, () => AbpDataTabViewModel); }
        }

        /// <summary>
        /// Hidden on every accepted tab switch and made Visible again only by
        /// CreateABPDataTabViewModel.
        /// </summary>
        public Visibility IsEventsOptionVisible
        {
            get { return _isEventsOptionVisible; }
            set { SetProperty(ref _isEventsOptionVisible, value, () => IsEventsOptionVisible); }
        }

        /// <summary>
        /// The ABP data and statistics children supply their own id. The other known child types
        /// map to fixed ids, and a null or unknown Content falls to the default.
        /// </summary>
        public override string HelpId
        {
            get
            {
                switch (_content)
                {
                    case ABPDataTabViewModel _:
                        return ((ABPDataTabViewModel)_content).HelpId;
                    case PatientInfoViewModel _:
                        return "00072";
                    case PhysicianInfoViewModel _:
                        return "00073";
                    case StatisticsViewModel _:
                        return ((StatisticsViewModel)_content).HelpId;
                    case HourlyAverageViewModel _:
                        return "00025";
                    case SummaryViewModel _:
                        return "00027";
                    case DoseResponseStatisticsViewModel _:
                        return "00023";
                    case TimeSliceStatisticsViewModel _:
                        return "00024";
                    default:
                        return "00001";
                }
            }
        }

        /// <summary>
        /// The child currently on screen. The statistics, time-slice and ABP data builders compare
        /// against it to return the existing instance when that tab is already showing.
        /// </summary>
        public ViewModelBase Content
        {
            get { return _content; }
            set { SetProperty(ref _content, value, () => Content); }
        }

        public string PatientName
        {
            get { return _patientName; }
            set { SetProperty(ref _patientName, value, () => PatientName); }
        }

        public string StudyDate
        {
            get { return _studyDate; }
            set { SetProperty(ref _studyDate, value, () => StudyDate); }
        }

        public string PatientId
        {
            get { return _patientId; }
            set { SetProperty(ref _patientId, value, () => PatientId); }
        }

        public long LANDENEXPatientId
        {
            get { return _landenexPatientId; }
            set { SetProperty(ref _landenexPatientId, value, () => LANDENEXPatientId); }
        }

        public string Age
        {
            get { return _age; }
            set { SetProperty(ref _age, value, () => Age); }
        }

        /// <summary>
        /// Recomputed in LoadData and again whenever the singleton raises TimeSlicesUpdated.
        /// </summary>
        public Visibility TimeSliceStatisticsVisibility
        {
            get => _timeSliceStatisticsVisibility;
            set { SetProperty(ref _timeSliceStatisticsVisibility, value, () => TimeSliceStatisticsVisibility); }
        }

        /// <summary>
        /// Set only in LoadData, from the dose-response sequences present at load time, and not
        /// refreshed afterwards.
        /// </summary>
        public Visibility DoseResponseStatisticsVisibility
        {
            get => _doseResponseStatisticsVisibility;
            private set { SetProperty(ref _doseResponseStatisticsVisibility, value, () =>  DoseResponseStatisticsVisibility); }
        }

        /// <summary>
        /// The command parameter must be a boxed LANDENEXMainTabName. Any other type fails the cast
        /// in the constructor's lambda when the command runs.
        /// </summary>
        public RelayCommand TabCommand { get; set; }
        /// <summary>
        /// Optional. When it is null, the busy-cursor calls are skipped silently.
        /// </summary>
        public IMainUiContract MainUiContract { get; set; }

      
        private string _patientId = string.Empty;
        private string _age = string.Empty;
        private string _patientName = string.Empty;

        /// <summary>
        /// Set only in LoadData from HasCentralBloodPressureReadings.
        /// </summary>
        public Visibility CentralBloodPressureVisibility
        {
            get => _centralBloodPressureVisibility;
            private set
            {
                SetProperty(ref _centralBloodPressureVisibility, value, () =>  CentralBloodPressureVisibility);
            }
        }

        /// <summary>
        /// Subscribing to the singleton lets it hold a reference to this instance until Dispose
        /// removes the handler.
        /// </summary>
        public ABPMainDisplayViewModel()
        {
            IsABPDataChecked = true;
            TabCommand = new RelayCommand(selectedTab => ExecuteTabCommand((LANDENEXMainTabName) selectedTab));
            ABPStudyDataHelper.Instance.TimeSlicesUpdated += TimeSlices_Updated;
        }

        /// <summary>
        /// The program is stored in the singleton even when it is null. With null, nothing else
        /// runs and the header fields and tabs keep their previous values.
        /// </summary>
        public void LoadData(LANDENEXPatientProgram patientProgram)
        {
            ABPStudyDataHelper.Instance.LANDENEXPatientProgram = patientProgram;
            if (patientProgram != null)
            {
                // Must run before the filtering below, which reads BrachialBPDataReadings from the
                // singleton.
                ABPStudyDataHelper.Instance.SetPatientProgramBpData();
                using (ABPMStudyModel abpModel = new ABPMStudyModel())
                {
                    StatisticsCalculationsModel bpCalcUtil = new StatisticsCalculationsModel();
                    ABPStudyDataHelper.Instance.ValidBrachialBPDataReadings = bpCalcUtil.GetValidBpReadings(ABPStudyDataHelper.Instance.BrachialBPDataReadings);
                    // Thresholds are looked up by the patient's id, and the patient height is
                    // copied from that same threshold record.
                    ABPStudyDataHelper.Instance.BrachialThreshold = abpModel.GetBPThresholds(ABPStudyDataHelper.Instance.LANDENEXPatientProgram.LandenexPatientID);
                    ABPStudyDataHelper.Instance.HeightInCentimeters = ABPStudyDataHelper.Instance.BrachialThreshold.HeightInCentimeters;

                    //Set Gender to default value Male if empty in the BPThreshold and use global threshold
                    ABPStudyDataHelper.Instance.BrachialThreshold.Gender = string.IsNullOrEmpty(ABPStudyDataHelper.Instance.BrachialThreshold.Gender)
                        ? GenderEnum.Male.ToString() : ABPStudyDataHelper.Instance.BrachialThreshold.Gender;

                    // Global thresholds are always fetched. UseGlobalThresholds then follows the
                    // patient record's IsGlobal flag.
                    ABPStudyDataHelper.Instance.GlobalBrachialThreshold = abpModel.GetGlobalBpThresholds();
                    ABPStudyDataHelper.Instance.UseGlobalThresholds = ABPStudyDataHelper.Instance.BrachialThreshold.IsGlobal;
                }
            }

            if (patientProgram == null) return;

            // Order is last, first, middle. A null part becomes empty in the interpolation,
            // leaving its separating space behind.
            PatientName = $"{patientProgram.PatientLastName} {patientProgram.PatientFirstName} {patientProgram.PatientMiddleName}";
            LANDENEXPatientId = patientProgram.LandenexPatientID;
            PatientId = patientProgram.ExternalPatientID;
            var studyDate = patientProgram.StudyStartDateDate.StringToDate();
            // ToLongDateString formats with the thread's CurrentCulture, so the culture is swapped
            // to the UI culture for that one call and then restored.
            var previous = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.CurrentUICulture;
            StudyDate = studyDate.ToLongDateString();
            Thread.CurrentThread.CurrentCulture = previous;
            // Age is measured up to the study start date, not today. With no start date, the
            // MinValue fallback gives a non-positive span, so CalculateAge returns an empty
            // string.
            Age = CalculateAge(patientProgram.BirthDate,
                !string.IsNullOrEmpty(patientProgram.StudyStartDateDate)
                    ? patientProgram.StudyStartDateDate
                    : DateTime.MinValue.ToString());

            SetTimeSliceStatisticsTabVisibility();
            DoseResponseStatisticsVisibility = ABPStudyDataHelper.Instance.DosageResponseSequences != null &&
                                               ABPStudyDataHelper.Instance.DosageResponseSequences.Count > 0
                ? Visibility.Visible
                : Visibility.Collapsed;
            CentralBloodPressureVisibility = ABPStudyDataHelper.Instance.HasCentralBloodPressureReadings
                ? Visibility.Visible
                : Visibility.Collapsed;
            // Opens the ABP data tab as the final step. This is skipped if a child page is still
            // in edit mode.
            ExecuteTabCommand(LANDENEXMainTabName.ABPData);
        }

        private void TimeSlices_Updated(object sender, EventArgs e)
        {
            SetTimeSliceStatisticsTabVisibility();
        }

        /// <summary>
        /// Visible only when the singleton holds at least one time slice. Both null and an empty
        /// list collapse the tab.
        /// </summary>
        private void SetTimeSliceStatisticsTabVisibility()
        {
            TimeSliceStatisticsVisibility = ABPStudyDataHelper.Instance.TimeSlices != null
                && ABPStudyDataHelper.Instance.TimeSlices.Count > 0
                ? Visibility.Visible
                : Visibility.Collapsed;
        }

        /// <summary>
        /// Returns whole years plus the localized word for years, or an empty string when the
        /// birthdate fails to parse or does not fall before the study date. Both dates are parsed
        /// with the current thread culture, and a failed parse leaves DateTime.MinValue.
        /// </summary>
        private string CalculateAge(string birthdate, string studyDate)
        {
            try
            {
                var age = string.Empty;
                DateTime.TryParse(birthdate, Thread.CurrentThread.CurrentCulture,
                    DateTimeStyles.None, out var dtDate);
                if (dtDate != DateTime.MinValue)
                {
                    var stdyDate = DateTime.MinValue;
                    if (!string.IsNullOrEmpty(studyDate))
                    {
                        DateTime.TryParse(studyDate, Thread.CurrentThread.CurrentCulture,
                            DateTimeStyles.None, out stdyDate);
                    }

                    // An empty or unparsable study date leaves stdyDate at MinValue, so the span
                    // is negative and the age stays empty.
                    var diff = (stdyDate - dtDate);
                    if (diff.Ticks > 0)
                    {
                        // Adding the span to year 1 turns it into a calendar position. For
                        // example, a span just past 30 full years lands in year 31, giving 30,
                        // while a span one day short lands in year 30, giving 29.
                        var dt = new DateTime(DateTime.MinValue.Ticks + diff.Ticks);
                        var age0 = dt.Year - 1;
                        var yrs = LocalizationManager.Instance()
                            .Translate("Years", "Years", typeof(Properties.Resources)).ToString();
                        // Digits use the invariant culture, and only the unit word is localized.
                        age = $"{age0.ToString(CultureInfo.InvariantCulture)} {yrs}";
                    }
                }


                return age;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Nothing changes while patient or physician info is being edited. A value that matches no
        /// case still updates CurrentTab and hides the events option, but leaves Content untouched.
        /// </summary>
        private void ExecuteTabCommand(LANDENEXMainTabName selectedTab)
        {
            if (IsStudyInEditMode()) return;
            CurrentTab = selectedTab;
            IsEventsOptionVisible = Visibility.Hidden;
            switch (selectedTab)
            {
                case LANDENEXMainTabName.ABPData:
                    Content = CreateABPDataTabViewModel();
                    break;
                case LANDENEXMainTabName.PatientInfo:
                    Content = CreatePatientInfoViewModel();
                    break;
                case LANDENEXMainTabName.PhysicianInfo:
                    Content = CreatePhysicianInfoViewModel();
                    break;
                case LANDENEXMainTabName.Statistics:
                    Content = CreateStatisticsViewModel();
                    break;
                case LANDENEXMainTabName.DoseResponseStatistics:
                    Content = CreateDoseResponseStatisticsViewModel();
                    break;
                case LANDENEXMainTabName.HourlyAverage:
                    Content = CreateHourlyAverageViewModel();
                    break;
                case LANDENEXMainTabName.Summary:
                    Content = CreateSummaryViewModel();
                    break;
                case LANDENEXMainTabName.TimeSliceStatistics:
                    Content = CreateTimeSliceStatisticsViewModel();
                    break;
            }
        }

        /// <summary>
        /// The events option is made visible even when the current ABP data child is returned
        /// unchanged.
        /// </summary>
        private ViewModelBase CreateABPDataTabViewModel()
        {
            IsEventsOptionVisible = Visibility.Visible;
            if (Content != null && Content is ABPDataTabViewModel)
            {
                return Content;
            }
            // set cursor busy to signal that we're working
            SetCursorBusy();
            
            // Built once and reused. Later visits from another tab call LoadData on it again
            // between the busy and normal cursor calls.
            if (_abpDataTabViewModel == null)
            {
                AbpDataTabViewModel = new ABPDataTabViewModel(ResetExportButtonState);

                AbpDataTabViewModel.AbpDataTabSelectionChangedEventHandler += AbpDataTabViewModel_abpDataTabSelectionChangedEventHandler;
            }
            AbpDataTabViewModel.LoadData();
            IsABPDataChecked = true;
            
            
            SetCursorNotBusy();

            return _abpDataTabViewModel;
        }

        /// <summary>
        /// A fresh instance is built on every visit. The field always points to the newest one, and
        /// IsStudyInEditMode and Dispose consult only that instance.
        /// </summary>
        private PatientInfoViewModel CreatePatientInfoViewModel()
        {
            _patientInfoViewModel = new PatientInfoViewModel(ResetExportButtonState);
            _patientInfoViewModel.PatientInfoUpdated += PatientInfoViewModel_PatientInfoUpdated;
            IsPatientInfoChecked = true;
            return _patientInfoViewModel;
        }

        /// <summary>
        /// Rebuilt on every visit. The field keeps the newest instance for the edit-mode check.
        /// </summary>
        private PhysicianInfoViewModel CreatePhysicianInfoViewModel()
        {
            IsPhysicianInfoChecked = true;
            _physicianInfoViewModel = new PhysicianInfoViewModel(ResetExportButtonState);
            return _physicianInfoViewModel;
        }

        /// <summary>
        /// Reuses the child already on screen. Otherwise it builds a new one and subscribes to its
        /// mode event, so the static StatisticsMode follows the newest child.
        /// </summary>
        private ViewModelBase CreateStatisticsViewModel()
        {
            if (!(Content is StatisticsViewModel))
            {
                _statisticsViewModel = new StatisticsViewModel();
                _statisticsViewModel.StatisticsModeSelectionEvent += StatisticsViewModel_statisticsModeSelectionEventHandler;
                IsStatisticsChecked = true;
                return _statisticsViewModel;
            }
            return Content;
        }

        /// <summary>
        /// The central-pressure flag is captured only when the child is first constructed. Later
        /// visits just call SetSelectedGraphData on the existing instance.
        /// </summary>
        private HourlyAverageViewModel CreateHourlyAverageViewModel()
        {
            if (HourlyAverageViewModel == null)
            {
                HourlyAverageViewModel =  new HourlyAverageViewModel(ABPStudyDataHelper.Instance.HasCentralBloodPressureReadings); //this has to be updated each time tab is changed
                HourlyAverageViewModel.ResetExportButtonState = ResetExportButtonState;
            }
            else
            {
                HourlyAverageViewModel.SetSelectedGraphData();
            }
            IsHourlyAveragesChecked = true;
            return HourlyAverageViewModel;
        }

        /// <summary>
        /// Rebuilt on every visit, receiving the export-reset delegate held at that moment.
        /// </summary>
        private SummaryViewModel CreateSummaryViewModel()
        {
            _summaryViewModel = new SummaryViewModel {ResetExportButtonState = ResetExportButtonState};
            IssummaryChecked = true;
            return _summaryViewModel;
        }

        /// <summary>
        /// On the first visit the child is created. On later visits the singleton recomputes its
        /// dosage-response sequences first, so the child is always handed the current list.
        /// </summary>
        private DoseResponseStatisticsViewModel CreateDoseResponseStatisticsViewModel()
        {
            if (_doseResponseViewModel == null)
            {
                _doseResponseViewModel = new DoseResponseStatisticsViewModel();
            }
            else
            {
                ABPStudyDataHelper.Instance.UpdateDosageResponseSequences();
            }

            _doseResponseViewModel.UpdateDosageResponseSequences(ABPStudyDataHelper.Instance.DosageResponseSequences);
            // Graphs are disposed only when arriving from another tab. Selecting the tab while it
            // is already shown keeps them.
            if (_doseResponseViewModel.DosageResponseUi != null &&
                !(Content is DoseResponseStatisticsViewModel))
            {
                _doseResponseViewModel.DosageResponseUi.DisposeGraphs();
            }
            IsDoseResponseStatisticsChecked = true;
            return _doseResponseViewModel;
        }

        /// <summary>
        /// When switching in from another tab, the singleton's BP records are refreshed before a
        /// new child is built over its current time slices.
        /// </summary>
        private ViewModelBase CreateTimeSliceStatisticsViewModel()
        {
            if (!(Content is TimeSliceStatisticsViewModel))
            {
                ABPStudyDataHelper.Instance.UpdateBPRecords();
                _timeSliceStatisticsViewModel = new TimeSliceStatisticsViewModel(ABPStudyDataHelper.Instance.TimeSlices);
                IsTimeSliceStatisticsChecked = true;
                return _timeSliceStatisticsViewModel;
            }
            return Content;
        }

        /// <summary>
        /// Returns true when either info page has its controls enabled. In that case it also sets
        /// the matching checked flag back to true.
        /// </summary>
        private bool IsStudyInEditMode()
        {
            bool tmpPtInfo = _patientInfoViewModel != null && _patientInfoViewModel.IsEnabledControls;
            bool tmpPhyInfo = _physicianInfoViewModel != null && _physicianInfoViewModel.IsEnabledControls;
            IsPatientInfoChecked = tmpPtInfo ? _patientInfoViewModel.IsEnabledControls : IsPatientInfoChecked;
            IsPhysicianInfoChecked = tmpPhyInfo ? _physicianInfoViewModel.IsEnabledControls : IsPhysicianInfoChecked;
            return tmpPtInfo || tmpPhyInfo;
        }

        private void StatisticsViewModel_statisticsModeSelectionEventHandler(StatisticsMode statisticsMode)
        {
            StatisticsMode = statisticsMode;
        }

        private void AbpDataTabViewModel_abpDataTabSelectionChangedEventHandler(ABPDataTabName abpDataTabName)
        {
            SelectedABPDataTabName = abpDataTabName;
        }

        /// <summary>
        /// A null argument is ignored. A non-empty study date is formatted with the thread's
        /// current culture, whereas LoadData uses the UI culture.
        /// </summary>
        private void PatientInfoViewModel_PatientInfoUpdated(PatientInfoEventArgs patientInfo)
        {
            if (patientInfo != null)
            {
                PatientName = patientInfo.PatientName;
                PatientId = patientInfo.ExternalPatientId;
                Age = patientInfo.Age;
                if (!string.IsNullOrEmpty(patientInfo.StudyDate))
                {
                    StudyDate = patientInfo.StudyDate.StringToDate().ToLongDateString();
                }
            }
        }
        private void SetCursorBusy()
        {
            MainUiContract?.SetBusyCursor(true);
        }
        private void SetCursorNotBusy()
        {
            MainUiContract?.SetBusyCursor(false);
        }
        /// <summary>
        /// Detaches only the handlers this class attached, including the one on the singleton, and
        /// for the info and statistics pages only from the newest instances. Child view models are
        /// not disposed here.
        /// </summary>
        public void Dispose()
        {
            ABPStudyDataHelper.Instance.TimeSlicesUpdated -= TimeSlices_Updated;
            if (_patientInfoViewModel != null)
            {
                _patientInfoViewModel.PatientInfoUpdated -= PatientInfoViewModel_PatientInfoUpdated;
            }
            if (_statisticsViewModel != null)
            {
                _statisticsViewModel.StatisticsModeSelectionEvent -= StatisticsViewModel_statisticsModeSelectionEventHandler;
            }
            if (_abpDataTabViewModel != null)
            {
                _abpDataTabViewModel.AbpDataTabSelectionChangedEventHandler -= AbpDataTabViewModel_abpDataTabSelectionChangedEventHandler;
            }
        }

        /// <summary>
        /// Does nothing until the hourly tab has been visited at least once.
        /// </summary>
        public void RefreshHourlyAveragePage()
        {
            if (HourlyAverageViewModel != null)
            {
                HourlyAverageViewModel.RefreshHourlyAveragePage();
            }
        }
    }
}
