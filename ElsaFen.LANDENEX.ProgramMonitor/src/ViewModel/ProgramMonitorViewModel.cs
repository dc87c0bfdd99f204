/*
 * Drives the program monitor window. The constructor builds the standard and quality-control tab
 * state, fills the pickers with defaults, subscribes to the model's upload events, applies the
 * last opened template and, when given a GDT patient ID, starts a patient search.
 * ExecuteProgramMonitor checks the patient ID, creates or updates the order, initializes the
 * device, builds the schedule table and uploads the program. Only after a successful upload does
 * it save the prescription, log and close with Ok. BuildTemplate and ApplyTemplate map the same
 * settings in opposite directions, and progress, overwrite questions and device errors arrive
 * through OnUploadProgressChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using ElsaFen.LANDENEX.AppConfig;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Orders.Models;
using ElsaFen.LANDENEX.Domain.Orders.Services;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Logger;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ProgramMonitor.View;
using ElsaFen.LANDENEX.ViewHelper;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.WhiteLabel;
using ElsaFen.LANDENEX.WindowLauncher;

namespace ElsaFen.LANDENEX.ProgramMonitor.ViewModel
{
    /// <summary>
    /// The program monitor window: the standard, advanced and QC tabs, program templates, and
    /// programming the monitor (upload through the model, then the prescribe row in the database).
    /// </summary>
    public class ProgramMonitorViewModel : ViewModelBase
    {
        /// <summary>
        /// 24-hour time with no leading zero on the hour, such as "7:05" or "21:30". Special
        /// periods are saved as text in this format, and ToTimeSpan reads it back.
        /// </summary>
        private const string TimeFormat = "H:mm";
        private readonly IntPtr _parentHwnd;
        private readonly IProgramMonitorModel _model;
        private readonly IConfigurationProvider _configuration;
        /// <summary>
        /// Reset at the start of each programming run. It keeps repeated failure events from
        /// showing more than one message box, and it is also set when the user declines to
        /// overwrite.
        /// </summary>
        private bool _isErrorReported;
        private int _maxPressure;
        private string _selectedInterval;
        private string _intervalType;
        /// <summary>
        /// The time is stored as an offset rather than an absolute time, so MonitorTime keeps
        /// moving with the PC clock.
        /// </summary>
        private TimeSpan _monitorTimeOffset;
        private string _studyNumber;
        private string _siteNumber;
        private string _note1;
        private string _note2;
        private string _templateName;
        private bool _isQualityControlSelected;

        public ProgramMonitorViewModel(IntPtr parentHwnd, IProgramMonitorModel programMonitorModel, IConfigurationProvider configuration, string gdtId)
        {
            // Model exceptions pass through unchanged; any other exception is wrapped in
            // LANDENEXViewModelException.
            try
            {
                _parentHwnd = parentHwnd;
                _model = programMonitorModel;
                _configuration = configuration;
                // Central blood pressure columns are shown only when the feature is configured.
                Visibility cbpVisibility = configuration.Features.CentralBloodPressure ? Visibility.Visible : Visibility.Collapsed;
                Standard = new StandardViewModel(cbpVisibility, configuration.Features.SpecialPeriodsLimits);
                QualityControl = new QualityControlViewModel();
                // This is the same interval collection the standard tab uses, so index lookups
                // here match its choices.
                TimeIntervals = Standard.TimeIntervals;
                MaxPressureCollection = TimeIntervals.FillMaxPressureCollection();
                DurationCollection = TimeIntervals.FillDurationCollection();
                DurationValues = new Collection<string>(DurationCollection.Select(d => d.ToString()).ToList());
                // Defaults to 220 when the list offers it, otherwise to the list's last entry.
                MaxPressure = MaxPressureCollection.Contains(220) ? 220 : MaxPressureCollection.Last();
                SelectedInterval = TimeIntervals.IntervalCollection[0];
                IntervalTypes = new Collection<string> { IntervalDto.Fixed.Key, IntervalDto.Standard.Key };
                // Fixed is the default. Choosing the Standard key turns on DitheringMode in the
                // device parameters.
                IntervalType = IntervalDto.Fixed.Key;
                DoseResponseSequences = new ObservableCollection<LANDENEXDoseResponseSequence>();
                RetryAttempts = true;
                ManualReadings = true;
                DisplayResults = true;
                SphygmoCor = configuration.Features.CentralBloodPressure;
                TemplateNames = new ObservableCollection<string>(_model.GetProgramTemplates());

                // Programming needs the standard tab to allow it, valid QC settings, and awake and
                // sleep hours that are real times rather than "None" (see IsHour).
                ProgramMonitorCommand = new RelayCommand(p => ExecuteProgramMonitor(), p => Standard.IsProgrammingButtonEnabled && QualityControl.CanExecuteSaveTemplate() && IsHour(Standard.AwakeTimeHour) && IsHour(Standard.SleepTimeHour));
                UseTemplateCommand = new RelayCommand(p => ExecuteUseTemplate());
                SaveTemplateCommand = new RelayCommand(p => ExecuteSaveTemplate(), p => QualityControl.CanExecuteSaveTemplate());
                // The template name arrives as the command parameter; a null, empty or non-string
                // parameter keeps the command disabled.
                DeleteTemplateCommand = new RelayCommand(p => ExecuteDeleteTemplate((string)p), p => !string.IsNullOrEmpty(p as string));
                CancelCommand = new RelayCommand(p => { WindowStatus = PopUpStatus.Cancel; RaiseClose(this, EventArgs.Empty); });
                PcTimeCommand = new RelayCommand(p => MonitorTimeOffset = TimeSpan.Zero);
                // At most four dose-response rows can be added, and the last one can be removed
                // only while a row exists.
                AddSequenceCommand = new RelayCommand(p => AddDoseResponseSequence(), p => DoseResponseSequences.Count < 4);
                RemoveLastSequenceCommand = new RelayCommand(p => DoseResponseSequences.RemoveAt(DoseResponseSequences.Count - 1), p => DoseResponseSequences.Count > 0);

                _model.UploadProgressChanged += OnUploadProgressChanged;
                _model.SphygmoCorNotSupported += OnSphygmoCorNotSupported;

                // A stored last template prefills the settings; null leaves the defaults above.
                ProgramConfigurationTemplate lastTemplate = _model.OpenLastTemplate();
                if (lastTemplate != null)
                {
                    ApplyTemplate(lastTemplate);
                }

                // A GDT 6302 request hands over the patient ID, which is searched as if typed.
                if (!string.IsNullOrEmpty(gdtId))
                {
                    // PatientIdChanged must come first, because ExecuteSearchByPatientId returns
                    // at once unless its flag is set. The returned task is not awaited, so the
                    // constructor finishes while the lookup runs.
                    Standard.PatientId = gdtId;
                    Standard.PatientSearcher.PatientIdChanged();
                    Standard.PatientSearcher.ExecuteSearchByPatientId();
                }
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
        }

        public override string HelpId
        {
            get { return "00074"; }
        }

        public StandardViewModel Standard { get; private set; }
        public QualityControlViewModel QualityControl { get; private set; }
        public TimeIntervalCollection TimeIntervals { get; private set; }
        public Collection<int> MaxPressureCollection { get; private set; }
        public Collection<int> DurationCollection { get; private set; }
        public Collection<string> DurationValues { get; private set; }
        public ObservableCollection<LANDENEXDoseResponseSequence> DoseResponseSequences { get; private set; }
        public ObservableCollection<string> TemplateNames { get; private set; }
        public Collection<string> IntervalTypes { get; private set; }

        public RelayCommand ProgramMonitorCommand { get; private set; }
        public RelayCommand UseTemplateCommand { get; private set; }
        public RelayCommand SaveTemplateCommand { get; private set; }
        public RelayCommand DeleteTemplateCommand { get; private set; }
        public RelayCommand CancelCommand { get; private set; }
        public RelayCommand PcTimeCommand { get; private set; }
        public RelayCommand AddSequenceCommand { get; private set; }
        public RelayCommand RemoveLastSequenceCommand { get; private set; }

        public bool StartStudyInFiveMinutes { get; set; }
        public bool SphygmoCor { get; set; }
        public bool RetryAttempts { get; set; }
        public bool ManualReadings { get; set; }
        public bool AudibleAlerts { get; set; }
        public bool EventMarking { get; set; }
        public bool DayNightButton { get; set; }
        public bool DisplayResults { get; set; }
        public bool IsQualityControlSelected { get { return _isQualityControlSelected; } set { SetProperty(ref _isQualityControlSelected, value, () => IsQualityControlSelected); } }
        public string ArmMeasured { get; set; }
        public bool Dominant { get; set; }

        public string TemplateName { get { return _templateName; } set { SetProperty(ref _templateName, value, () => TemplateName); } }
        public int MaxPressure { get { return _maxPressure; } set { SetProperty(ref _maxPressure, value, () => MaxPressure); } }
        public string SelectedInterval { get { return _selectedInterval; } set { SetProperty(ref _selectedInterval, value, () => SelectedInterval); } }
        public string IntervalType { get { return _intervalType; } set { SetProperty(ref _intervalType, value, () => IntervalType); } }
        public string StudyNumber { get { return _studyNumber; } set { SetProperty(ref _studyNumber, value, () => StudyNumber); } }
        public string SiteNumber { get { return _siteNumber; } set { SetProperty(ref _siteNumber, value, () => SiteNumber); } }
        public string Note1 { get { return _note1; } set { SetProperty(ref _note1, value, () => Note1); } }
        public string Note2 { get { return _note2; } set { SetProperty(ref _note2, value, () => Note2); } }

        /// <summary>
        /// The monitor clock is the PC clock plus this offset; the PC time button sets it to zero.
        /// </summary>
        public TimeSpan MonitorTimeOffset
        {
            get { return _monitorTimeOffset; }
            set
            {
                SetProperty(ref _monitorTimeOffset, value, () => MonitorTimeOffset);
                // MonitorTime is derived from the offset, so its bindings are told to refresh too.
                NotifyPropertyChange("MonitorTime");
            }
        }

        public DateTime MonitorTime
        {
            // Each read adds the offset to the current PC time. The setter stores the difference,
            // so setting 10:30 while the PC shows 10:00 gives an offset of 30 minutes, and later
            // reads stay 30 minutes ahead.
            get { return DateTime.Now.Add(MonitorTimeOffset); }
            set { MonitorTimeOffset = value - DateTime.Now; }
        }

        private static string Text(string key, string defaultValue)
        {
            return LocalizationManager.Instance().Translate(key, defaultValue, typeof(Properties.Resources));
        }

        private void AddDoseResponseSequence()
        {
            // A new row starts with the first duration, the interval at index 3 and no central
            // interval.
            DoseResponseSequences.Add(new LANDENEXDoseResponseSequence
            {
                Duration = DurationCollection[0].ToString(),
                BrachialBPInterval = TimeIntervals.IntervalCollection[3],
                CentralBPInterval = Standard.None
            });
        }

        private void ExecuteProgramMonitor()
        {
            try
            {
                // A blank patient ID stops the run before the database or the device is touched.
                if (string.IsNullOrWhiteSpace(Standard.PatientId))
                {
                    WpfMessageBox.Show(Text("Patient_Id_Required", "Please enter a patient ID."));
                    return;
                }

                LANDENEXPatient patient = BuildPatient();
                var orderModel = OrderModel.Create();
                // The order is created or updated with the patient and the typed study reference.
                // An InformUser result stops here with a message, before the device is touched.
                var orderResult = new OrderService(orderModel, new IncrementalDefaultStudyReferenceGenerator(orderModel)).CreateOrUpdateOrderWithPatientInfo(patient, Standard.StudyReference);
                if (orderResult.DeviceAction == DeviceAction.InformUser)
                {
                    WpfMessageBox.Show(Text("Patient_Not_Saved_For_Order", "Save the patient before entering order information."));
                    return;
                }

                // The order's study reference is preferred, and the typed one is used when no
                // order came back.
                MonitorConfigurationParameters parameters = BuildMonitorConfigurationParameters(orderResult.Order?.StudyReference ?? Standard.StudyReference);
                _isErrorReported = false;
                // A false result ends the run without a message from this method.
                if (!_model.TryInitializeDevice(_parentHwnd, parameters, LandenexConfiguration.Instance.LandenexHardware.SelectedPort, LandenexDiagnostics.Instance.IsLogEnabled))
                {
                    return;
                }

                List<SpecialTimePeriod> specialTimePeriods = BuildSpecialTimePeriods();
                // Awake runs from the awake hour to the sleep hour, both on today's date.
                TimeRange awakeAsleepTime = new TimeRange { DtStart = ToDateTime(Standard.AwakeTimeHour), DtEnd = ToDateTime(Standard.SleepTimeHour) };
                // Intervals are passed as list indexes. An unknown brachial interval becomes 0
                // through IntervalIndex, while the central index is the raw IndexOf and is -1 when
                // the value is not in that time's central list.
                _model.CreateOrUpdateScheduleTableEntries(specialTimePeriods, awakeAsleepTime,
                    new Collection<int> { IntervalIndex(Standard.AwakeTimeBBPInterval), Standard.AwakeCentralIntervalCollection.IndexOf(Standard.AwakeTimeCBPInterval) },
                    new Collection<int> { IntervalIndex(Standard.SleepTimeBBPInterval), Standard.SleepCentralIntervalCollection.IndexOf(Standard.SleepTimeCBPInterval) });

                // This must run after CreateOrUpdateScheduleTableEntries, because it searches the
                // table that call produced.
                List<int> timePeriodIndexes = GetTimePeriodIndexes(_model.ScheduleTableEntries, awakeAsleepTime, specialTimePeriods);
                // Building the sequences also fills their indexes and normalizes their central
                // choice in place.
                List<LANDENEXDoseResponseSequence> doseResponseSequences = BuildDoseResponseSequences();
                // A failed upload is logged and reported, and nothing is written to the prescribe
                // table.
                if (!_model.UploadProgram(parameters, _model.ScheduleTableEntries, timePeriodIndexes, doseResponseSequences))
                {
                    LogEvent(LANDENEXEvent.ProgramStudyFailed);
                    WpfMessageBox.Show(Text("Program_Monitor_Failed", "Programming the monitor failed."));
                    return;
                }

                // The prescription is saved only after a successful upload, so the database never
                // records a program the monitor did not accept.
                _model.SaveProgramPrescribe(BuildSettings(patient, doseResponseSequences), BuildAdditionalTimePeriods(), doseResponseSequences);
                LogEvent(LANDENEXEvent.ProgramStudySuccessful);
                var auditBody = new XElement("AuditBody");
                // The audit entry carries the external ID, or an empty string when it is null, and
                // the LANDENEX id.
                auditBody.Add(new XElement("Patient", new XAttribute("Id", patient.ExternalPatientId ?? string.Empty), new XAttribute("LANDENEXId", patient.LandenexPatientID.ToString())));
                LogAudit(ActionType.UserAccess, AuditableEvent.ProgramStudy, auditBody);
                WpfMessageBox.Show(Text("Program_Monitor_Success", "The monitor has been programmed successfully."));
                WindowStatus = PopUpStatus.Ok;
                RaiseClose(this, EventArgs.Empty);
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
        }

        /// <summary>
        /// Rows of the schedule where each stretch ends: awake start and asleep start first, then
        /// start and end of each special period, as the retrieve side reads them back.
        /// </summary>
        public static List<int> GetTimePeriodIndexes(List<SpecialTimePeriod> schedule, TimeRange awakeAsleepTime, IEnumerable<SpecialTimePeriod> specialTimePeriods)
        {
            // FindIndex gives -1 for a time with no row. Awake and sleep are matched on hour and
            // minute only, and special periods on the exact TimeSpan, whose seconds
            // BuildSpecialTimePeriods sets to 0. For example, awake 7:00, sleep 22:00 and one
            // period from 12:00 to 14:00 yield the rows of 7:00, 22:00, 12:00 and 14:00, so the
            // list always has 2 + 2 × periods entries.
            var indexes = new List<int>
            {
                schedule.FindIndex(x => x.Time.Hours == awakeAsleepTime.DtStart.Hour && x.Time.Minutes == awakeAsleepTime.DtStart.Minute),
                schedule.FindIndex(x => x.Time.Hours == awakeAsleepTime.DtEnd.Hour && x.Time.Minutes == awakeAsleepTime.DtEnd.Minute)
            };
            foreach (SpecialTimePeriod period in specialTimePeriods)
            {
                indexes.Add(schedule.FindIndex(x => x.Time == period.StartTime));
                indexes.Add(schedule.FindIndex(x => x.Time == period.EndTime));
            }
            return indexes;
        }

        private void OnUploadProgressChanged(object sender, UploadProgressEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.ConfirmationMessage))
            {
                // The model asks before overwriting readings still on the monitor; the count
                // travels in PercentageOfProgress.
                string question = string.Format(Text("Do_You_Want_To_Overwrite", "The monitor holds {0} readings. Do you want to overwrite them?"), e.PercentageOfProgress);
                // The user's answer goes straight to the model. A No also marks the run as
                // reported, so later failure events of this run show no box.
                _model.ContinueWithUpload = WpfMessageBox.Show(question, null, null, WpfMessageBoxButton.YesNo) == WpfMessageBoxResult.Yes;
                if (!_model.ContinueWithUpload)
                {
                    _isErrorReported = true;
                }
                return;
            }

            if (!e.IsOperationSuccessful)
            {
                // One failure can be reported more than once; the user sees it once.
                if (!_isErrorReported)
                {
                    _isErrorReported = true;
                    WpfMessageBox.Show(GetErrorMessage(e.ResponseErrorCode));
                }
                return;
            }

            // Only successful, non-question events update the progress text and percentage.
            ProgressMessage = e.OperationInProgress;
            CurrentProgress = e.PercentageOfProgress;
        }

        private void OnSphygmoCorNotSupported(object sender, EventArgs e)
        {
            WpfMessageBox.Show(Text("SphygmoCor_Not_Supported", "This monitor does not support central blood pressure readings."));
        }

        private static string GetErrorMessage(DeviceCommunicationResponseErrorCode errorCode)
        {
            // Four device errors have their own text; every other code falls back to the general
            // failure message.
            switch (errorCode)
            {
                case DeviceCommunicationResponseErrorCode.DeviceNotFoundOrInitialized:
                    return Text("Device_Not_Found", "The monitor could not be found or initialized.");
                case DeviceCommunicationResponseErrorCode.InvalidPort:
                    return Text("Invalid_Port", "The selected port is not valid.");
                case DeviceCommunicationResponseErrorCode.FailedToOpenPort:
                    return Text("Failed_To_Open_Port", "The selected port could not be opened.");
                case DeviceCommunicationResponseErrorCode.FailedToWakeUpDevice:
                    return Text("Failed_To_Wake_Up_Device", "The monitor could not be woken up.");
                default:
                    return Text("Program_Monitor_Failed", "Programming the monitor failed.");
            }
        }

        private void ExecuteUseTemplate()
        {
            // The dialog shares TemplateNames and DeleteTemplateCommand, so deletes made there
            // update this window's list and the model.
            var viewModel = new AvailableTemplatesViewModel(TemplateNames, DeleteTemplateCommand);
            new ChildWindowLauncherFacade().LaunchChildWindow(Text("Available_Templates", "Available templates"), viewModel, new AvailableTemplatesView());
            // A cancel, or OK without a name, changes nothing.
            if (viewModel.WindowStatus != PopUpStatus.Ok || string.IsNullOrEmpty(viewModel.SelectedTemplateName))
            {
                return;
            }

            // A template the model no longer returns is ignored.
            ProgramConfigurationTemplate template = _model.GetProgramTemplate(viewModel.SelectedTemplateName);
            if (template != null)
            {
                ApplyTemplate(template);
                // Marking it as last open makes the next window start with this template.
                _model.SetLastOpenTemplate(template.TemplateID);
                LogEvent(LANDENEXEvent.MonitorConfigurationTemplateOpened);
            }
        }

        private void ExecuteSaveTemplate()
        {
            var viewModel = new SaveTemplateViewModel();
            new ChildWindowLauncherFacade().LaunchChildWindow(Text("Save_Template", "Save template"), viewModel, new SaveTemplateDialogView());
            // A blank name is treated as a cancel.
            if (string.IsNullOrWhiteSpace(viewModel.TemplateName))
            {
                return;
            }

            if (_model.SaveProgramTemplate(BuildTemplate(viewModel.TemplateName)))
            {
                // The event is chosen before the name is added to the list: a known name logs an
                // edit and a new name logs a creation.
                LogEvent(TemplateNames.Contains(viewModel.TemplateName) ? LANDENEXEvent.MonitorConfigurationTemplateEdited : LANDENEXEvent.NewTemplateCreated);
                TemplateName = viewModel.TemplateName;
                if (!TemplateNames.Contains(TemplateName))
                {
                    TemplateNames.Add(TemplateName);
                }
                // The saved template is read back to get its TemplateID for SetLastOpenTemplate.
                ProgramConfigurationTemplate saved = _model.GetProgramTemplate(TemplateName);
                if (saved != null)
                {
                    _model.SetLastOpenTemplate(saved.TemplateID);
                }
            }
        }

        private void ExecuteDeleteTemplate(string templateName)
        {
            // The name leaves the list only when the model confirms the delete.
            if (_model.DeleteTemplate(templateName))
            {
                TemplateNames.Remove(templateName);
                LogEvent(LANDENEXEvent.MonitorConfigurationTemplateDeleted);
            }
        }

        private static void LogEvent(LANDENEXEvent landenexEvent)
        {
            // When no user is logged in, the event is written under "AppDefault".
            var userName = AuthEngine.Instance.LANDENEXLoggedInUser != null ? AuthEngine.Instance.LANDENEXLoggedInUser.UserName : "AppDefault";
            Log.Instance.Write(landenexEvent.Description(), userName);
        }

        private int IntervalIndex(string interval)
        {
            // A value not in the list, null included, maps to index 0 instead of -1.
            return Math.Max(0, TimeIntervals.IntervalCollection.IndexOf(interval));
        }

        /// <summary>
        /// The hour lists start with "None", which cannot be programmed.
        /// </summary>
        private static bool IsHour(string time)
        {
            // A time counts as an hour only if it starts with a digit: "7:00" passes, and "None",
            // null or empty fail.
            return !string.IsNullOrEmpty(time) && char.IsDigit(time[0]);
        }

        private static DateTime ToDateTime(string time)
        {
            TimeSpan timeOfDay = ToTimeSpan(time);
            // The result is today's date at that hour and minute; seconds are dropped.
            return DateTime.Today.AddHours(timeOfDay.Hours).AddMinutes(timeOfDay.Minutes);
        }

        private static TimeSpan ToTimeSpan(string time)
        {
            // Null reads as "0:00", which is midnight. "21:30" gives 21 h 30 min, and "7" gives 7
            // h. A non-numeric part makes int.Parse throw a FormatException.
            string[] parts = (time ?? "0:00").Split(':');
            return new TimeSpan(int.Parse(parts[0]), parts.Length > 1 ? int.Parse(parts[1]) : 0, 0);
        }

        private LANDENEXPatient BuildPatient()
        {
            return new LANDENEXPatient
            {
                LandenexPatientID = Standard.LandenexPatientId,
                ExternalPatientId = Standard.PatientId.Trim(),
                StudyReference = Standard.StudyReference,
                PatientFirstName = Standard.PatientFirstName,
                PatientMiddleName = Standard.PatientMiddleName,
                PatientLastName = Standard.PatientLastName,
                BirthDate = Standard.DateOfBirth,
                SiteNumber = SiteNumber,
                StudyNumber = StudyNumber,
                Note1 = Note1,
                Note2 = Note2
            };
        }

        private MonitorConfigurationParameters BuildMonitorConfigurationParameters(string studyReference)
        {
            // Missing QC numbers are sent as 0. Manual readings and event marking are sent as
            // bytes 1 or 0. Central retry needs both RetryAttempts and SphygmoCor, and
            // DitheringMode is on only for the Standard interval type.
            return new MonitorConfigurationParameters
            {
                ExternalPatientId = Standard.PatientId.Trim(),
                PatientFirstName = Standard.PatientFirstName,
                PatientMiddleName = Standard.PatientMiddleName,
                PatientLastName = Standard.PatientLastName,
                BirthDate = Standard.DateOfBirth,
                StudyReference = studyReference,
                Note1 = Note1,
                Note2 = Note2,
                SiteNumber = SiteNumber,
                StudyNumber = StudyNumber,
                IsQualityControlSelected = IsQualityControlSelected,
                QCReviewPeriodStart = QualityControl.SelectedQualityStartTime,
                QCReviewPeriodEnd = QualityControl.SelectedQualityEndTime,
                ScheduledReadingsCaptured = QualityControl.ScheduledReadingCaptured ?? 0,
                ReadingsCapturedPerHour = QualityControl.ReadingCapturedPerHour ?? 0,
                HoursContainingReadings = QualityControl.HourContaingingReading ?? 0,
                MaxPressure = (ushort)MaxPressure,
                MinimumTimeBetweenReadings = StandardViewModel.GetMinutes(SelectedInterval),
                DitheringMode = IntervalType == IntervalDto.Standard.Key,
                BpRetry = RetryAttempts,
                CBpRetry = RetryAttempts && SphygmoCor,
                ManualBpEnable = ManualReadings ? (byte)1 : (byte)0,
                DayNightSwitchEnable = DayNightButton,
                EventMarking = EventMarking ? (byte)1 : (byte)0,
                DisplayResultsEnable = DisplayResults,
                AudibleAlerts = AudibleAlerts,
                StartStudyInFiveMinutes = StartStudyInFiveMinutes,
                DeviceRequiresSphymoCor = SphygmoCor,
                MonitorTime = MonitorTime
            };
        }

        private List<SpecialTimePeriod> BuildSpecialTimePeriods()
        {
            // Rows with errors or without a time slice are skipped. The same filter is used in
            // BuildAdditionalTimePeriods, so the device list and the stored list line up row for
            // row. An unknown central choice becomes index 0.
            return Standard.AdditionalTimePeriods.Where(p => !p.HasErrors && p.TimeSlice != null).Select(p => new SpecialTimePeriod
            {
                SequenceName = p.SequenceName,
                StartTime = new TimeSpan(p.TimeSlice.DtStart.Hour, p.TimeSlice.DtStart.Minute, 0),
                EndTime = new TimeSpan(p.TimeSlice.DtEnd.Hour, p.TimeSlice.DtEnd.Minute, 0),
                BrachialBPInterval = (byte)IntervalIndex(p.BrachialInterval.IntervalValue),
                CentralBPInterval = (byte)Math.Max(0, p.CentralIntervalCollection.IndexOf(p.CentralInterval.IntervalValue))
            }).ToList();
        }

        private List<LANDENEXAdditionalTimePeriod> BuildAdditionalTimePeriods()
        {
            // Times are stored as text in TimeFormat and intervals as their display values, which
            // ApplyTemplate turns back into rows.
            return Standard.AdditionalTimePeriods.Where(p => !p.HasErrors && p.TimeSlice != null).Select(p => new LANDENEXAdditionalTimePeriod
            {
                SequenceName = p.SequenceName,
                StartTime = p.TimeSlice.DtStart.ToString(TimeFormat),
                EndTime = p.TimeSlice.DtEnd.ToString(TimeFormat),
                BrachialBPInterval = p.BrachialInterval.IntervalValue,
                CentralBPInterval = p.CentralInterval.IntervalValue
            }).ToList();
        }

        private List<LANDENEXDoseResponseSequence> BuildDoseResponseSequences()
        {
            foreach (LANDENEXDoseResponseSequence sequence in DoseResponseSequences)
            {
                // int.Parse throws on a non-numeric Duration; new rows take theirs from
                // DurationCollection.
                sequence.DoseResponseDuration = int.Parse(sequence.Duration);
                sequence.BrachialBPIntervalIndex = IntervalIndex(sequence.BrachialBPInterval);
                // Each row's central combo lists the multiples of that row's brachial interval; a choice its list no longer holds is None.
                Collection<string> centralIntervals = StandardViewModel.CentralIntervals(sequence.BrachialBPInterval, Standard.None);
                sequence.CentralBPIntervalIndex = Math.Max(0, centralIntervals.IndexOf(sequence.CentralBPInterval));
                sequence.CentralBPInterval = centralIntervals[sequence.CentralBPIntervalIndex];
            }
            // The returned list is new, but it holds the same row objects that are bound to the
            // grid.
            return DoseResponseSequences.ToList();
        }

        private LANDENEXMonitorConfigurationSettings BuildSettings(LANDENEXPatient patient, List<LANDENEXDoseResponseSequence> doseResponseSequences)
        {
            // Most settings are stored as text: booleans become "True" or "False", and the
            // interval type becomes "1" for Standard and "0" otherwise. A null QC number becomes
            // an empty string through Nullable<T>.ToString.
            return new LANDENEXMonitorConfigurationSettings
            {
                LANDENEXPatient = patient,
                ProgramTemplateName = TemplateName,
                SiteNumber = SiteNumber,
                StudyNumber = StudyNumber,
                AwakeTimeHour = Standard.AwakeTimeHour,
                AwakeTimeBrachialBPInterval = Standard.AwakeTimeBBPInterval,
                AwakeTimeCentralBPInterval = Standard.AwakeTimeCBPInterval,
                SleepTimeHour = Standard.SleepTimeHour,
                SleepTimeBrachialBPInterval = Standard.SleepTimeBBPInterval,
                SleepTimeCentralBPInterval = Standard.SleepTimeCBPInterval,
                MinTimeBetweenReading = SelectedInterval,
                IntervalType = IntervalType == IntervalDto.Standard.Key ? "1" : "0",
                MaxPressure = MaxPressure.ToString(),
                RetryAttempts = RetryAttempts.ToString(),
                ManualReading = ManualReadings.ToString(),
                AudibleAlerts = AudibleAlerts.ToString(),
                EventMarking = EventMarking.ToString(),
                DayNightButton = DayNightButton.ToString(),
                DisplayResults = DisplayResults.ToString(),
                Note1 = Note1,
                Note2 = Note2,
                StartStudyInFiveMinutes = StartStudyInFiveMinutes.ToString(),
                SphygmoCor = SphygmoCor.ToString(),
                IsQualityControlSelected = IsQualityControlSelected,
                IsQualityControlAdded = IsQualityControlSelected.ToString(),
                QCReviewPeriodStart = QualityControl.SelectedQualityStartTime,
                QCReviewPeriodEnd = QualityControl.SelectedQualityEndTime,
                ReadingCapturePercent = QualityControl.ScheduledReadingCaptured.ToString(),
                ReadingCapturePerHour = QualityControl.ReadingCapturedPerHour.ToString(),
                HoursReading = QualityControl.HourContaingingReading.ToString(),
                Arm = ArmMeasured,
                Dominant = Dominant.ToString(),
                DoseResponseSequences = new Collection<LANDENEXDoseResponseSequence>(doseResponseSequences)
            };
        }

        private ProgramConfigurationTemplate BuildTemplate(string templateName)
        {
            // BrachialBPonly is stored as the inverse of SphygmoCor. Building the dose-response
            // list also normalizes the bound rows in place.
            return new ProgramConfigurationTemplate
            {
                TemplateName = templateName,
                AwakeTimeHour = Standard.AwakeTimeHour,
                AwakeTimeBrachialBPInterval = Standard.AwakeTimeBBPInterval,
                AwakeTimeCentralBPInterval = Standard.AwakeTimeCBPInterval,
                SleepTimeHour = Standard.SleepTimeHour,
                SleepTimeBrachialBPInterval = Standard.SleepTimeBBPInterval,
                SleepTimeCentralBPInterval = Standard.SleepTimeCBPInterval,
                MinTimeBetweenReading = SelectedInterval,
                IntervalType = IntervalType,
                ArmMeasured = ArmMeasured,
                Dominant = Dominant,
                StartStudyInFiveMinutes = StartStudyInFiveMinutes,
                SphygmoCor = SphygmoCor,
                BrachialBPonly = !SphygmoCor,
                MaxPressure = MaxPressure,
                RetryAttempts = RetryAttempts,
                ManualReadings = ManualReadings,
                AudibleAlerts = AudibleAlerts,
                EventMarking = EventMarking,
                DayNightButton = DayNightButton,
                DisplayResults = DisplayResults,
                IsQualityControlAdded = IsQualityControlSelected,
                QCReviewPeriodStartTime = QualityControl.SelectedQualityStartTime,
                QCReviewPeriodEndTime = QualityControl.SelectedQualityEndTime,
                ScheduledReadingCaptured = QualityControl.ScheduledReadingCaptured,
                ReadingCapturedPerHour = QualityControl.ReadingCapturedPerHour,
                HourContaingingReading = QualityControl.HourContaingingReading,
                LANDENEXAdditionalTimePeriods = BuildAdditionalTimePeriods(),
                DoseResponseSequences = BuildDoseResponseSequences()
            };
        }

        private void ApplyTemplate(ProgramConfigurationTemplate template)
        {
            TemplateName = template.TemplateName;
            Standard.AwakeTimeHour = template.AwakeTimeHour;
            Standard.AwakeTimeBBPInterval = template.AwakeTimeBrachialBPInterval;
            Standard.AwakeTimeCBPInterval = template.AwakeTimeCentralBPInterval;
            Standard.SleepTimeHour = template.SleepTimeHour;
            Standard.SleepTimeBBPInterval = template.SleepTimeBrachialBPInterval;
            Standard.SleepTimeCBPInterval = template.SleepTimeCentralBPInterval;
            SelectedInterval = template.MinTimeBetweenReading;
            IntervalType = template.IntervalType;
            ArmMeasured = template.ArmMeasured;
            Dominant = template.Dominant;
            StartStudyInFiveMinutes = template.StartStudyInFiveMinutes;
            // SphygmoCor is on only when the template is not marked brachial-only and the feature
            // is configured. A null BrachialBPonly counts as not brachial-only.
            SphygmoCor = template.BrachialBPonly != true && _configuration.Features.CentralBloodPressure;
            MaxPressure = template.MaxPressure;
            RetryAttempts = template.RetryAttempts;
            ManualReadings = template.ManualReadings;
            AudibleAlerts = template.AudibleAlerts;
            EventMarking = template.EventMarking;
            DayNightButton = template.DayNightButton;
            DisplayResults = template.DisplayResults;
            IsQualityControlSelected = template.IsQualityControlAdded;
            // QC values the template leaves null keep their current values.
            QualityControl.SelectedQualityStartTime = template.QCReviewPeriodStartTime ?? QualityControl.SelectedQualityStartTime;
            QualityControl.SelectedQualityEndTime = template.QCReviewPeriodEndTime ?? QualityControl.SelectedQualityEndTime;
            QualityControl.ScheduledReadingCaptured = template.ScheduledReadingCaptured ?? QualityControl.ScheduledReadingCaptured;
            QualityControl.ReadingCapturedPerHour = template.ReadingCapturedPerHour ?? QualityControl.ReadingCapturedPerHour;
            QualityControl.HourContaingingReading = template.HourContaingingReading ?? QualityControl.HourContaingingReading;

            // The period rows are rebuilt, with Id and ColorIndex numbered from 1 in template
            // order.
            Standard.AdditionalTimePeriods.Clear();
            int id = 0;
            foreach (LANDENEXAdditionalTimePeriod period in template.LANDENEXAdditionalTimePeriods ?? new List<LANDENEXAdditionalTimePeriod>())
            {
                var additionalTimePeriod = new AdditionalTimePeriod(TimeIntervals.IntervalCollection, Standard.CBPVisibility)
                {
                    Id = ++id,
                    ColorIndex = id,
                    SequenceName = period.SequenceName,
                    TimeSlice = new TimeRange { DtStart = ToDateTime(period.StartTime), DtEnd = ToDateTime(period.EndTime) }
                };
                // The central choices derive from the brachial interval, so the brachial value is
                // set and the list refreshed before the central value is assigned.
                additionalTimePeriod.BrachialInterval.IntervalValue = period.BrachialBPInterval;
                additionalTimePeriod.RefreshCentralIntervalCollection();
                additionalTimePeriod.CentralInterval.IntervalValue = period.CentralBPInterval;
                Standard.AdditionalTimePeriods.Add(additionalTimePeriod);
            }

            DoseResponseSequences.Clear();
            foreach (LANDENEXDoseResponseSequence sequence in template.DoseResponseSequences ?? new List<LANDENEXDoseResponseSequence>())
            {
                // The template's own sequence objects are added as they are, so editing a row
                // edits the object the template returned.
                DoseResponseSequences.Add(sequence);
            }
        }
    }
}
