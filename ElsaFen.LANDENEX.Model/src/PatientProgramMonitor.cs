/*
 * Reads a blood-pressure monitor through a native wrapper in two stages: GetPatientInfoFromMonitor
 * downloads the device configuration and returns patient details, and
 * RetrievePatientProgramFromMonitor then reads readings, event codes, comments and waveforms into
 * a patient program. The program stage reuses the configuration cached by the first stage, so the
 * two must be called in that order on the same instance. Each stage hooks a WPF window so progress
 * messages from the wrapper become RetrieveDataProgessChanged events, then opens the port, wakes
 * the device to learn how many readings it holds, and removes the hook and closes the port in a
 * finally block. Device fields are decoded from fixed offsets of a configuration scratchpad, and
 * awake, asleep and extra time periods are derived from its schedule table. Progress is summed in
 * _progressBarCount and MaximumProgress, and Cancel changes the value the message hook returns.
 */
namespace ElsaFen.LANDENEX.Model
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Interop;

    using ElsaFen.LANDENEX.CommonFunctions;
    using ElsaFen.LANDENEX.DataComponents;
    using ElsaFen.LANDENEX.DeviceCommunication;
    using ElsaFen.LANDENEX.Domain.Helpers;
    using ElsaFen.LANDENEX.Encrypter.Factory;
    using ElsaFen.LANDENEX.Helper;
    using ElsaFen.LANDENEX.Model.Checksum;
    using ElsaFen.LANDENEX.Model.DevicePatientInfo;
    using ElsaFen.LANDENEX.Model.UnusableReadingDates;

    /// <summary>
    /// This class is used for fetching Patient Program, Patient Configuration data from device.
    /// </summary>
    public class PatientProgramMonitor
    {
        #region Attributes and Properties
        /// <summary>
        /// The task update window message sent by the monitor dll.
        /// </summary>
        private const int WmAppTm250TaskUpdate = 1025;

        /// <summary>
        /// The device message id that ends the hook.
        /// </summary>
        private const int DeviceMessage = 16;

        /// <summary>
        /// The error message id that ends the hook.
        /// </summary>
        private const int TM200Error = 3;

        /// <summary>
        /// The wake up status of an activated monitor.
        /// </summary>
        private const ushort MonitorActivated = 1;

        /// <summary>
        /// The battery level reading added to the bp count.
        /// </summary>
        private const int BatteryLevelReading = 6;

        /// <summary>
        /// The hour marking the day transition in the schedule.
        /// </summary>
        private const int DayTransitionHour = 24;

        /// <summary>
        /// The day switch event code.
        /// </summary>
        private const int DaySwitchCode = 112;

        /// <summary>
        /// The night switch event code.
        /// </summary>
        private const int NightSwitchCode = 111;

        /// <summary>
        /// The sequence start event code.
        /// </summary>
        private const int SequenceStartCode = 108;

        /// <summary>
        /// The sequence end event code.
        /// </summary>
        private const int SequenceEndCode = 109;

        /// <summary>
        /// The error code for readings with an invalid date.
        /// </summary>
        private const int InvalidErrorCode = 7;

        /// <summary>
        /// Gets or sets the maximum progress.
        /// </summary>
        /// <value>
        /// The maximum progress.
        /// </value>
        public double MaximumProgress { get; set; } = 20;

        /// <summary>
        /// Attribute for the UNutmegDllWrapper.
        /// </summary>
        private readonly IUNutmegdllWrapper _nutmegdllWrapper;

        /// <summary>
        /// The downloaded configuration
        /// </summary>
        private bool _configurationDownloaded;

        /// <summary>
        /// The downloaded monitor configuration
        /// </summary>
        private TM250Params _downloadedMonitorConfiguration;

        /// <summary>
        /// The source
        /// </summary>
        private HwndSource _src = null;

        /// <summary>
        /// The window handle
        /// </summary>
        private IntPtr _windowHandle;

        /// <summary>
        /// The window int pointer
        /// </summary>
        private IntPtr _windowIntPointer = IntPtr.Zero;

        /// <summary>
        /// The bp count
        /// </summary>
        private int _bpCount;

        /// <summary>
        /// The progress bar count
        /// </summary>
        private double _progressBarCount;

        /// <summary>
        /// Used only by GetCentralWaveformBPData, where it encrypts each waveform and average-pulse
        /// sample before the samples are joined into comma-separated strings.
        /// </summary>
        private readonly Encrypter.Encrypter.IValueEncrypter _databaseEncrypter;
        #endregion

        /// <summary>
        /// Occurs when [retrieve data progess changed].
        /// </summary>
        public event EventHandler<RetrieveDataEventArgs> RetrieveDataProgessChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="PatientProgramMonitor" /> class.
        /// </summary>
        public PatientProgramMonitor()
            : this(new UNutmegdllWrapperFactory())
        {
        }

        /// <summary>
        /// Initializes a new instance with the wrapper the factory chooses (the monitor DLL or
        /// the simulator).
        /// </summary>
        public PatientProgramMonitor(IUNutmegdllWrapperFactory unutmegdllWrapperFactory)
        {
            // The wrapper is created once per instance, and every initialize, port, wake-up,
            // download and read call in this class goes through it.
            _nutmegdllWrapper = unutmegdllWrapperFactory.CreateUNutmegdllWrapper();
            // Fetched at construction, so every waveform conversion done by this instance uses the
            // same database encrypter.
            _databaseEncrypter = EncrypterFactory.GetDatabaseEncrypter();
        }

        #region Patient Configuration fetch methods
        /// <summary>
        /// This method is used for getting the patient Information
        /// </summary>
        /// <param name="selectedPort">Default port name</param>
        /// <param name="handle">Window handle</param>
        /// <param name="isLogEnable"></param>
        /// <returns>
        ///   The patient Information.
        /// </returns>
        public PatientInformationResponse GetPatientInfoFromMonitor(string selectedPort, IntPtr handle, bool isLogEnable)
        {
            // The finally block removes the window hook and closes the port on every exit,
            // including the early null returns and any exception thrown by the wrapper.
            try
            {
                // Cleared before anything else, so a failed attempt leaves
                // RetrievePatientProgramFromMonitor refusing to run until a download succeeds
                // again.
                _configurationDownloaded = false;
                // Initialization installs the message hook before any port activity, so wrapper
                // progress messages are seen from the start; when the wrapper's initialize result
                // is not positive this path returns null without raising an error event.
                if (!InitializeMonitor(handle, isLogEnable))
                {
                    return null;
                }

                // Closing first releases any port left open by an earlier session, so the open
                // below starts from a closed state.
                ClosePortForMonitor();

                // OpenPortForMonitor returns false both when the port text has no usable number
                // and when the wrapper does not report 1 for the open.
                if (!OpenPortForMonitor(selectedPort))
                {
                    // Selecting the "None" entry of SerialPorts is treated as no connection
                    // wanted, so it returns null without raising an error event.
                    if (selectedPort != SerialPorts.None.ToString())
                    {
                        RaiseErrorInRetrieval(RetrieveDataResponseErrorCode.OpenPortFailed);
                    }

                    return null;
                }

                // The result is the count of new records on the device, 0 when there are none, or
                // -1 when the wake-up status was not the activated value.
                var wakeupPatientData = WakeUpMonitor();

                if (wakeupPatientData == 0)
                {
                    // With no readings on the device there is nothing to read, so the download is
                    // skipped and the caller only gets the error event.
                    RaiseErrorInRetrieval(RetrieveDataResponseErrorCode.NoDataInMonitor);
                    return null;
                }

                if (wakeupPatientData == -1)
                {
                    // The port is closed here before returning; the finally block closes it again,
                    // which this path does not depend on.
                    RaiseErrorInRetrieval(RetrieveDataResponseErrorCode.MonitorNotActivated);
                    ClosePortForMonitor();
                    return null;
                }

                // Besides returning the configuration, this caches it in
                // _downloadedMonitorConfiguration and sets _configurationDownloaded, which is the
                // only thing that lets RetrievePatientProgramFromMonitor proceed later.
                TM250Params monitorConfiguration = DownloadMonitorConfiguration();

                // Everything after this point works on the downloaded structure in memory, so the
                // port is no longer needed.
                ClosePortForMonitor();

                // if device model isn't fetched correctly, date time will be zero
                if (monitorConfiguration.clock.year == 0 && monitorConfiguration.clock.month == 0 && monitorConfiguration.clock.day == 0)
                {
                    // A clock of zero year, month and day is taken as a failed read, and an error
                    // event is raised instead of building patient details from an empty structure.
                    RaiseErrorInRetrieval(RetrieveDataResponseErrorCode.PatientInformationFailed);
                    return null;
                }

                // The patient's identity fields are parsed out of the downloaded configuration by
                // the reader service; the same parse is repeated later by GetMonitorConfiguration
                // and RetrieveDataFromMonitor.
                LANDENEXPatient patient = PatientInfoReaderService.Create()
                    .GetPatientInfoFromMonitorConfiguration(monitorConfiguration);

                // BuildResponse copies the identifying fields onto the builder's response, so the
                // caller gets both the builder's data and the raw patient fields.
                return BuildResponse(patient);
            }
            finally
            {
                // The hook is removed before the port is closed, so no further progress messages
                // for this window reach WndProc after the method returns.
                RemoveHook();
                ClosePortForMonitor();
            }
        }

        /// <summary>
        /// Raises the error in retrieval.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        private void RaiseErrorInRetrieval(RetrieveDataResponseErrorCode errorCode)
        {
            // Errors are reported through the progress event rather than by exception, with
            // IsSuccessful false and the specific code in the message.
            RetrieveDataMessage message = new RetrieveDataMessage
            {
                IsSuccessful = false,
                ErrorCode = errorCode
            };

            // With no subscriber attached the error is not reported anywhere, and the caller only
            // sees the null return.
            RetrieveDataProgessChanged?.Invoke(
                this,
                new RetrieveDataEventArgs
                {
                    OperationInProgress = string.Empty,
                    PercentageOfProgress = 0,
                    Message = message
                });
        }

        /// <summary>
        /// Downloads the monitor configuration.
        /// </summary>
        private TM250Params DownloadMonitorConfiguration()
        {
            // The result is kept in a field because the program retrieval step reuses it instead
            // of downloading again.
            _downloadedMonitorConfiguration = _nutmegdllWrapper.DownLoadConfig();
            // Set only after the wrapper call returns, so an exception from DownLoadConfig leaves
            // the flag false.
            _configurationDownloaded = true;
            return _downloadedMonitorConfiguration;
        }

        /// <summary>
        /// Builds the response.
        /// </summary>
        /// <param name="patient">The patient.</param>
        /// <returns></returns>
        private PatientInformationResponse BuildResponse(LANDENEXPatient patient)
        {
            // The builder produces the base response, and the assignments below then overwrite its
            // identifying fields with the patient's values.
            PatientInformationResponse response = new PatientInformationResponseBuilder().GetResponse(patient);

            response.ExternalPatientId = patient.ExternalPatientId;
            response.PatientFirstName = patient.PatientFirstName;
            response.PatientMiddleName = patient.PatientMiddleName;
            response.PatientLastName = patient.PatientLastName;
            response.BirthDate = patient.BirthDate;
            response.SiteNumber = patient.SiteNumber;
            response.StudyNumber = patient.StudyNumber;
            response.StudyReference = patient.StudyReference;
            response.Note1 = patient.Note1;
            response.Note2 = patient.Note2;

            return response;
        }

        #endregion

        #region Common methods

        /// <summary>
        /// Initializes the monitor.
        /// </summary>
        /// <param name="newWindowHandle">The new window handle.</param>
        /// <param name="isLogEnable"></param>
        /// <returns></returns>
        private bool InitializeMonitor(IntPtr newWindowHandle, bool isLogEnable)
        {
            // First progress event of a session, published at 0 with the "Initialize_Dll" key
            // before the wrapper is touched.
            RetrieveDataProgessChanged?.Invoke(
                this,
                new RetrieveDataEventArgs
                {
                    OperationInProgress = "Initialize_Dll",
                    PercentageOfProgress = 0,
                    Message = null
                });

            // Logging is configured before Initalize, so the wrapper's own initialization can
            // already be logged when enabled.
            _nutmegdllWrapper.EnableLogging(isLogEnable);

            // HwndSource.FromHwnd returns null when the handle does not belong to a WPF
            // HwndSource; in that case no hook is added and no wrapper progress reaches WndProc.
            _src = HwndSource.FromHwnd(newWindowHandle);
            _src?.AddHook(WndProc);

            // Stored so WndProc can ignore messages sent to any other window that shares the hook
            // chain.
            _windowHandle = newWindowHandle;
            // Registers the window and the private message id 1025 with the wrapper, which then
            // posts its progress as that message; any result above zero counts as success.
            return _nutmegdllWrapper.Initalize(newWindowHandle, WmAppTm250TaskUpdate) > 0;
        }

        /// <summary>
        /// Hooks the wnd procedure.
        /// </summary>
        /// <param name="hwnd">The HWND.</param>
        /// <param name="msg">The MSG.</param>
        /// <param name="wParam">The w parameter.</param>
        /// <param name="lParam">The l parameter.</param>
        /// <param name="handled">if set to <c>true</c> [handled].</param>
        /// <returns></returns>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Only the registered window and the private task-update message are processed;
            // everything else passes through with the current _windowIntPointer as result.
            if (_windowHandle == hwnd && msg == WmAppTm250TaskUpdate)
            {
                // Progress is computed only when someone listens, so with no subscriber
                // _progressBarCount is not updated from device messages.
                if (RetrieveDataProgessChanged != null)
                {
                    // The wrapper packs the progress value into lParam and the message id into
                    // wParam.
                    var reportingValue = (int)lParam;
                    var messageId = (int)wParam;
                    // SetProgress updates _progressBarCount before the event below reads it, so
                    // the event carries the value from this message.
                    SetProgress(messageId, reportingValue);
                    // Message ids 16 and 3 end the hook; the result value is reset to zero first,
                    // which also clears a pending Cancel value for this message.
                    if (messageId == DeviceMessage || messageId == TM200Error)
                    {
                        _windowIntPointer = IntPtr.Zero;
                        RemoveHook();
                    }

                    // OperationInProgress is the text BPDataConverter maps from the message id,
                    // published with the running count and the current MaximumProgress.
                    RetrieveDataProgessChanged?.Invoke(
                        this,
                        new RetrieveDataEventArgs
                        {
                            OperationInProgress = BPDataConverter.GetMessage(messageId),
                            PercentageOfProgress = _progressBarCount,
                            MaximumProgress = MaximumProgress
                        });
                }

                // After Cancel the result value is 65535, and the message is then marked handled
                // so later hooks in the chain do not process it.
                if (_windowIntPointer == (IntPtr)ushort.MaxValue)
                {
                    handled = true;
                }
            }

            // The window procedure result is IntPtr.Zero normally and 65535 after Cancel, until an
            // end message resets it.
            return _windowIntPointer;
        }

        /// <summary>
        /// Set progress bar value according to message id from TM250
        /// </summary>
        /// <param name="messageId"></param>
        /// <param name="value"></param>
        private void SetProgress(int messageId, double value)
        {
            // The numeric id is turned into a name and parsed back, so only ids that are members
            // of DeviceMessages change the progress.
            DeviceMessages deviceMessage;
            // Enum.GetName returns null for an undefined id and TryParse then fails, so unknown
            // messages leave _progressBarCount unchanged.
            if (!Enum.TryParse(Enum.GetName(typeof(DeviceMessages), messageId), out deviceMessage))
            {
                return;
            }

            switch (deviceMessage)
            {
                case DeviceMessages.TM250_MSG_GLOBALUPDATE:
                    // A global update sets the count directly to the value from lParam rather than
                    // adding to it.
                    _progressBarCount = value;
                    break;
                case DeviceMessages.TM250_MSG_UPDATE_BP_COUNT:
                    // This message ignores its value and uses the wake-up reading count plus the
                    // fixed 6; for example 40 new readings give a count of 46.
                    _progressBarCount = _bpCount + BatteryLevelReading;
                    break;
                case DeviceMessages.MSG_SAVE_SERVICE_RECORD:
                    // Service-record and waveform saving also take the reported value directly as
                    // the new count.
                    _progressBarCount = value;
                    break;
                case DeviceMessages.MSG_SAVE_WAVEFORM_DATA:
                    _progressBarCount = value;
                    break;
            }
        }

        /// <summary>
        /// Opens the port for monitor.
        /// </summary>
        /// <param name="selectedPort">The selected port.</param>
        /// <returns></returns>
        private bool OpenPortForMonitor(string selectedPort)
        {
            // Published with progress 1 of a maximum of 100, replacing the maximum the caller had
            // until device messages arrive.
            RetrieveDataProgessChanged?.Invoke(
                this,
                new RetrieveDataEventArgs
                {
                    OperationInProgress = "Prepare_Connection",
                    PercentageOfProgress = 1,
                    Message = null,
                    MaximumProgress = 100
                });

            ushort portNumber;
            bool validNumber;

            // The telnet choice is matched by its enum name and uses the enum's numeric value as
            // the port number.
            if (selectedPort.Equals(Ports.TelnetPort.ToString()))
            {
                portNumber = (ushort)Ports.TelnetPort;
                validNumber = true;
            }
            else
            {
                // Takes the first run of digits, so "COM12" gives 12; text with no digits gives an
                // empty match and a value above 65535 fails to parse, and both return false.
                validNumber = ushort.TryParse(Regex.Match(selectedPort, @"\d+").Value, out portNumber);
            }

            if (!validNumber)
            {
                return false;
            }

            // The wrapper reports success only as exactly 1; any other value is treated as failure
            // to open.
            return _nutmegdllWrapper.OpenPort(portNumber) == 1;
        }

        /// <summary>
        /// Wakes up monitor.
        /// </summary>
        /// <returns>A value less than or Zero represents wakingup failure</returns>
        private int WakeUpMonitor()
        {
            // Reset before the call so that an exception from the wrapper does not leave a count
            // from an earlier session.
            _bpCount = 0;
            ushort pNewRecordsCount = 0;
            // The wake-up status is returned and the number of new records arrives through the ref
            // parameter.
            ushort wakeupStatus = _nutmegdllWrapper.WakeUpDevice(ref pNewRecordsCount);
            // Status 1 with 57 new records gives 57; any other status gives -1, and the result
            // feeds both GetBpData and the bp-count progress step.
            _bpCount = wakeupStatus == MonitorActivated ? pNewRecordsCount : -1;
            return _bpCount;
        }

        /// <summary>
        /// Closes the port for monitor.
        /// </summary>
        public void ClosePortForMonitor()
        {
            // Public and called several times per session, including from both finally blocks, so
            // closing is repeated on most paths.
            _nutmegdllWrapper.ClosePort();
        }

        /// <summary>
        /// Removes the hook.
        /// </summary>
        private void RemoveHook()
        {
            // Null-conditional because FromHwnd may not have produced a source for the handle.
            _src?.RemoveHook(WndProc);
        }
        #endregion

        /// <summary>
        /// This method gets the patient program data from monitor.
        /// </summary>
        /// <param name="landenexPatientInformation">The landenex patient information.</param>
        /// <param name="selectedPort">Default port name</param>
        /// <param name="handle">Window handle</param>
        /// <param name="isLogEnable"></param>
        /// <returns>
        ///   Patient Program Details from Monitor
        /// </returns>
        public LANDENEXPatientProgram RetrievePatientProgramFromMonitor(
            LandenexPatientInformation landenexPatientInformation,
            string selectedPort,
            IntPtr handle,
            bool isLogEnable)
        {
            // As in the patient-info path, the finally block removes the hook and closes the port
            // however the method exits.
            try
            {
                // This flag is set only by DownloadMonitorConfiguration, so
                // GetPatientInfoFromMonitor must have completed its download on this same instance
                // first.
                if (!_configurationDownloaded)
                {
                    RaiseErrorInRetrieval(RetrieveDataResponseErrorCode.UnKnownError);
                    return null;
                }
                // Unlike the patient-info path, an initialization failure here raises
                // InitializeFailed as well as returning null.
                if (!InitializeMonitor(handle, isLogEnable))
                {
                    ClosePortForMonitor();
                    RaiseErrorInRetrieval(RetrieveDataResponseErrorCode.InitializeFailed);
                    return null;
                }

                ClosePortForMonitor();

                // The port text goes through the same parsing as in the patient-info path, but
                // here a failure always raises OpenPortFailed, including the "None" choice.
                if (!OpenPortForMonitor(selectedPort))
                {
                    ClosePortForMonitor();
                    RaiseErrorInRetrieval(RetrieveDataResponseErrorCode.OpenPortFailed);
                    return null;
                }

                // The wake-up also refreshes _bpCount, which RetrieveDataFromMonitor uses as the
                // number of readings to request.
                int wakeupStatus = WakeUpMonitor();

                // -1 means the wake-up status was not the activated value.
                if (wakeupStatus == -1)
                {
                    ClosePortForMonitor();
                    // State that the monitor isn't activated
                    RaiseErrorInRetrieval(RetrieveDataResponseErrorCode.MonitorNotActivated);
                    return null;
                }

                // Zero new readings is reported here as PatientHasFutureId, while the patient-info
                // path reports the same case as NoDataInMonitor.
                if (wakeupStatus == 0)
                {
                    ClosePortForMonitor();
                    RaiseErrorInRetrieval(RetrieveDataResponseErrorCode.PatientHasFutureId);
                    return null;
                }

                // no need to download again, already downloaded with the patient information
                TM250Params monitorConfiguration = _downloadedMonitorConfiguration;

                // storing the monitor configuration
                MonitorConfigurationParameters monitorConfigurationParameters
                    = GetMonitorConfiguration(monitorConfiguration);
                // Reads readings, events, comments and waveforms through the open port, so it must
                // run after the wake-up and before the port is closed.
                LANDENEXPatientProgram patientProgram = RetrieveDataFromMonitor(monitorConfiguration);
                // Links the program to the caller's patient record by copying its id onto the
                // result.
                patientProgram.LandenexPatientID = landenexPatientInformation.LandenexPatientId;

                // All wrapper reads are done at this point; the remaining steps work only on the
                // cached configuration and the program already built.
                ClosePortForMonitor();

                // Derived from the schedule table of the cached configuration and then stored as
                // device-format date strings.
                TimeRange awakeAsleepTime = GetAwakeAsleepTime(monitorConfiguration.schedule);
                patientProgram.AwakeTime =
                    HelperFunctions.DeviceDateTimeDateToString(awakeAsleepTime.DtStart);
                patientProgram.SleepTime =
                    HelperFunctions.DeviceDateTimeDateToString(awakeAsleepTime.DtEnd);

                // Switch events only exist when the device logged events, so the caller's switch
                // flags and times stay untouched otherwise.
                if (patientProgram.BPDataEventCodes != null && patientProgram.BPDataEventCodes.Count > 0)
                {
                    // The last event with code 112 wins, and its hour, minute and second become
                    // the caller's awake time.
                    var lastDayswitchCode =
                        patientProgram.BPDataEventCodes.LastOrDefault(
                            c => c.Code == DaySwitchCode);
                    if (lastDayswitchCode != null)
                    {
                        // The caller's information object is changed in place, so these flags and
                        // times are visible to it after the call.
                        landenexPatientInformation.IsDaySwitch = true;
                        landenexPatientInformation.AwakeTime =
                            new TimeSpan(lastDayswitchCode.Hour, lastDayswitchCode.Minute,
                                lastDayswitchCode.Second);
                    }

                    // Likewise the last event with code 111 sets the caller's asleep time.
                    var lastNightswitchCode =
                        patientProgram.BPDataEventCodes.LastOrDefault(
                            c => c.Code == NightSwitchCode);
                    if (lastNightswitchCode != null)
                    {
                        landenexPatientInformation.IsNightSwitch = true;
                        landenexPatientInformation.AsleepTime =
                            new TimeSpan(lastNightswitchCode.Hour, lastNightswitchCode.Minute,
                                lastNightswitchCode.Second);
                    }
                }

                // Extra time periods come from a separate scratchpad region and the schedule
                // table; see GetAdditionalTimePeriods.
                patientProgram.AdditionalTimePeriods = GetAdditionalTimePeriods(monitorConfiguration);
                // The configuration is passed by ref together with the decoded parameters and the
                // brachial readings converted to BPRecord form with their event codes.
                patientProgram.MonitorConfigurationSettings = MonitorConfigurationMapper.GetMonitorConfigurationSettings(ref monitorConfiguration, monitorConfigurationParameters,
                    ConvertToBPRecords(patientProgram.BrachialBPData, patientProgram.BPDataEventCodes));

                if (patientProgram.CentralBPData != null && patientProgram.CentralBPData.Count > 0)
                {
                    // The first central record in the list is the one compared, in the order
                    // GetPatientProgram appended them.
                    var latestBp = patientProgram.CentralBPData.FirstOrDefault();
                    if (latestBp != null)
                    {
                        // Its reading date string is parsed back to a DateTime.
                        DateTime latestCentralBp = HelperFunctions.DeviceDateTimeStringToDate(latestBp.ReadingDate);
                        double cbpLockoutPeriod = monitorConfigurationParameters.CbpLockoutPeriod;
                        // The flag is "True" when that reading falls inside the lockout window;
                        // with a 15-minute lockout a reading taken 10 minutes ago gives "True" and
                        // one taken 20 minutes ago gives "False".
                        patientProgram.MonitorConfigurationSettings.IsCbpPeriodLockout = (latestCentralBp >= DateTime.Now.AddMinutes(-cbpLockoutPeriod)).ToString();
                    }
                }

                patientProgram.ReferringPhysician = landenexPatientInformation.ReferringPhysician;
                patientProgram.InterpretingPhysician = landenexPatientInformation.InterpretingPhysician;
                // Blank or whitespace reasons are stored as an empty string, so the program never
                // carries only whitespace here.
                patientProgram.TestReason = string.IsNullOrWhiteSpace(landenexPatientInformation.TestReason)
                    ? string.Empty
                    : landenexPatientInformation.TestReason;

                // Programmed times are recorded only when a switch event was found, so the caller
                // holds both the programmed and the switched times together.
                if (landenexPatientInformation.IsDaySwitch || landenexPatientInformation.IsNightSwitch)
                {
                    // TimeOfDay drops the date part that GetDateTime attached.
                    landenexPatientInformation.ProgrammedAwakeTime = awakeAsleepTime.DtStart.TimeOfDay;
                    landenexPatientInformation.ProgrammedAsleepTime = awakeAsleepTime.DtEnd.TimeOfDay;
                }

                ClosePortForMonitor();
                // The port is closed just before the return and again in the finally block.
                return patientProgram;
            }
            finally
            {
                // The hook installed by InitializeMonitor is removed whether the program was built
                // or not.
                RemoveHook();
                ClosePortForMonitor();
            }
        }


        /// <summary>
        /// Gets the monitor configuration.
        /// </summary>
        /// <param name="monitorConfiguration">The monitor configuration.</param>
        /// <returns>
        ///   <br />
        /// </returns>
        private static MonitorConfigurationParameters GetMonitorConfiguration(TM250Params monitorConfiguration)
        {
            // Each device field below is built by concatenating characters from fixed offsets of
            // the scratchpad, one character per array element.
            MonitorConfigurationParameters monitorConfigurationParameters = new MonitorConfigurationParameters();

            // Site and study number as programmed with the patient.
            LANDENEXPatient patient = PatientInfoReaderService.Create().GetPatientInfoFromMonitorConfiguration(monitorConfiguration);
            // Site and study numbers come from the same patient parse used by the patient-info
            // path.
            monitorConfigurationParameters.SiteNumber = patient.SiteNumber;
            monitorConfigurationParameters.StudyNumber = patient.StudyNumber;

            // staring offset for device data in PAW file
            int start = 792;
            // Characters 792 to 806 form the model name.
            int lengthOfData = 15;
            string monitorModel = string.Empty;
            for (int i = 0; i < lengthOfData; i++)
            {
                monitorModel = monitorModel + monitorConfiguration.TO250ScratchpadEx[i + start];
            }

            // Every "\0" and "ÿ" character is removed, so those characters do not appear in the
            // stored value.
            monitorModel = monitorModel.Replace("\0", string.Empty).Replace("ÿ", string.Empty);
            monitorConfigurationParameters.DeviceModel = monitorModel;

            // Serial number of the monitor.
            start = 807;
            // Characters 807 to 826 form the serial number, cleaned the same way.
            lengthOfData = 20;
            string deviceSerialNumberValue = string.Empty;
            for (int i = 0; i < lengthOfData; i++)
            {
                deviceSerialNumberValue = deviceSerialNumberValue + monitorConfiguration.TO250ScratchpadEx[i + start];
            }

            deviceSerialNumberValue = deviceSerialNumberValue.Replace("\0", string.Empty).Replace("ÿ", string.Empty);
            monitorConfigurationParameters.DeviceSerialNumber = deviceSerialNumberValue;

            // Firmware version of user interface of the monitor.
            start = 827;
            // Characters 827 to 836 form the user-interface firmware version.
            lengthOfData = 10;
            string firmwareVersionUiValue = string.Empty;
            for (int i = 0; i < lengthOfData; i++)
            {
                firmwareVersionUiValue = firmwareVersionUiValue + monitorConfiguration.TO250ScratchpadEx[i + start];
            }

            firmwareVersionUiValue = firmwareVersionUiValue.Replace("\0", string.Empty).Replace("ÿ", string.Empty);
            monitorConfigurationParameters.FirmwareVersionUI = firmwareVersionUiValue;

            // Firmware version of brachial bp of the monitor.
            start = 837;
            // Characters 837 to 846 form the brachial firmware version.
            lengthOfData = 10;
            string firmwareVersionBpValue = string.Empty;
            for (int i = 0; i < lengthOfData; i++)
            {
                firmwareVersionBpValue = firmwareVersionBpValue + monitorConfiguration.TO250ScratchpadEx[i + start];
            }

            firmwareVersionBpValue = firmwareVersionBpValue.Replace("\0", string.Empty).Replace("ÿ", string.Empty);
            monitorConfigurationParameters.FirmwareVersionBP = firmwareVersionBpValue;

            // Firmware version of central bp of the monitor.
            start = 847;
            // Characters 847 to 856 form the central firmware version.
            lengthOfData = 10;
            string firmwareVersionCbpValue = string.Empty;
            for (int i = 0; i < lengthOfData; i++)
            {
                firmwareVersionCbpValue = firmwareVersionCbpValue + monitorConfiguration.TO250ScratchpadEx[i + start];
            }

            firmwareVersionCbpValue = firmwareVersionCbpValue.Replace("\0", string.Empty).Replace("ÿ", string.Empty);
            monitorConfigurationParameters.FirmwareVersionCBP = firmwareVersionCbpValue;

            // Firmware version of safety of the monitor.
            start = 857;
            // Characters 857 to 866 form the safety firmware version.
            lengthOfData = 10;
            string firmwareVersionSafetyValue = string.Empty;
            for (int i = 0; i < lengthOfData; i++)
            {
                firmwareVersionSafetyValue = firmwareVersionSafetyValue + monitorConfiguration.TO250ScratchpadEx[i + start];
            }

            firmwareVersionSafetyValue = firmwareVersionSafetyValue.Replace("\0", string.Empty).Replace("ÿ", string.Empty);
            monitorConfigurationParameters.FirmwareVersionSafety = firmwareVersionSafetyValue;

            //The min time period between cBP reads (0/1/5/10/15/30 min) 
            start = 867;
            // Two characters at 867 and 868 are read, but only the first one left after cleaning
            // is used.
            lengthOfData = 2;
            string cbpLockoutPeriodValue = string.Empty;
            for (int i = 0; i < lengthOfData; i++)
            {
                cbpLockoutPeriodValue = cbpLockoutPeriodValue + monitorConfiguration.TO250ScratchpadEx[i + start];
            }
            cbpLockoutPeriodValue = cbpLockoutPeriodValue.Replace("\0", string.Empty).Replace("ÿ", string.Empty);
            if (cbpLockoutPeriodValue.Length > 0)
            {
                // The character's numeric code becomes the lockout period, not its digit value; a
                // character with code 15 gives 15, while the character "1" would give 49.
                monitorConfigurationParameters.CbpLockoutPeriod = cbpLockoutPeriodValue[0];
            }


            // Is CbpStatus included or not (0-YES, 1-NO)
            start = 869;
            lengthOfData = 1;
            string cbpStatusValue = string.Empty;
            for (int i = 0; i < lengthOfData; i++)
            {
                cbpStatusValue = cbpStatusValue + monitorConfiguration.TO250ScratchpadEx[i + start];
            }

            // ASCII encoding gives one byte per character and turns any character above 127 into
            // "?", which is the byte GetStatusType then looks up.
            if (System.Text.Encoding.ASCII.GetBytes(cbpStatusValue).Length > 0)
            {
                // A byte that is not a member of the enum leaves the enum's default value; see
                // GetStatusType.
                monitorConfigurationParameters.IsIncludeCbpStatus = GetStatusType(System.Text.Encoding.ASCII.GetBytes(cbpStatusValue)[0]);
            }

            //Is Cbp Enabled or not (0-Partially setup, 1-Not Setup, 2-Completely setup)
            start = 870;
            lengthOfData = 1;
            string cbpEnabledValue = string.Empty;
            for (int i = 0; i < lengthOfData; i++)
            {
                cbpEnabledValue = cbpEnabledValue + monitorConfiguration.TO250ScratchpadEx[i + start];
            }
            if (System.Text.Encoding.ASCII.GetBytes(cbpEnabledValue).Length > 0)
            {
                // Character 870 is mapped to a status the same way as the character at 869.
                monitorConfigurationParameters.IsCbpEnabledStatus =
                    GetStatusType(System.Text.Encoding.ASCII.GetBytes(cbpEnabledValue)[0]);
            }

            //Is Bluetooth Enabled or not (0-No, 1-Yes, 255-Unknown)
            start = 871;
            lengthOfData = 1;
            string bluetoothEnabledStatus = string.Empty;
            for (int i = 0; i < lengthOfData; i++)
            {
                bluetoothEnabledStatus = bluetoothEnabledStatus + monitorConfiguration.TO250ScratchpadEx[i + start];
            }
            if (System.Text.Encoding.ASCII.GetBytes(bluetoothEnabledStatus).Length > 0)
            {
                // The character code is compared directly: 0 gives "No", 255 gives "UnKnown", and
                // any other value, such as 1, gives "Included".
                monitorConfigurationParameters.BluetoothEnabledStatus =
                    bluetoothEnabledStatus[0] == 0
                        ? "No"
                        : (bluetoothEnabledStatus[0] == 255
                            ? "UnKnown"
                            : "Included");
            }

            // if QC section exists
            // NOTE: WE ONLY SET QUALIITY CONTROL IF IT IS AVAILABLE.
            // THERE IS NO INFORMATION WHEN THIS IS NOT AVAILABLE.
            if (monitorConfiguration.TO250ScratchpadEx[528] == 'Y')
            {
                // Quality-control fields are filled only when character 528 is "Y"; otherwise they
                // keep their defaults.
                monitorConfigurationParameters.IsQualityControlSelected = true;
                //Quality Control data start
                start = 528;
                // Reads characters 528 to 635, which includes the "Y" marker.
                lengthOfData = 108; // 9 + 2 + 5 + 5 + 5 + 5 + 5 + 3 + 64 (does not divise evenly)
                string quality = string.Empty;
                for (int i = start; i < start + lengthOfData; i++)
                {
                    quality = quality + monitorConfiguration.TO250ScratchpadEx[i];
                }
                // The checksum result is stored, but the fields below are parsed whether or not it
                // matched.
                bool isQualityValid = new ChecksumValidator().Validate(quality);
                monitorConfigurationParameters.QualityControlChecksumMatched = isQualityValid;
                if (!string.IsNullOrWhiteSpace(quality))
                {
                    // Dropping the first character removes the "Y" marker before splitting on "#";
                    // for example "Yaaa#bbb#80#3#20" gives start "aaa", end "bbb" and the counts
                    // 80, 3 and 20.
                    string[] qualityData = quality.Remove(0, 1).Split(new[] { '#' });
                    // With fewer than five pieces none of the quality-control fields are set.
                    if (qualityData.Length >= 5)
                    {
                        monitorConfigurationParameters.QCReviewPeriodStart = qualityData[0].Replace("\0", "");
                        monitorConfigurationParameters.QCReviewPeriodEnd = qualityData[1].Replace("\0", "");
                        // int.Parse throws a FormatException for a piece that is not a number
                        // after removing "\0", and that exception leaves
                        // RetrievePatientProgramFromMonitor through its finally block.
                        monitorConfigurationParameters.ScheduledReadingsCaptured =
                            int.Parse(qualityData[2].Replace("\0", ""));
                        monitorConfigurationParameters.ReadingsCapturedPerHour =
                            int.Parse(qualityData[3].Replace("\0", ""));
                        monitorConfigurationParameters.HoursContainingReadings =
                            int.Parse(qualityData[4].Replace("\0", ""));
                    }
                }
            }

            return monitorConfigurationParameters;
        }

        /// <summary>
        /// Gets the type of the status.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns></returns>
        private static CbpEnableAndSetupStatus GetStatusType(byte source)
        {
            // The byte is mapped by member name; a value with no member makes TryParse fail and
            // return the enum's zero value.
            Enum.TryParse(Enum.GetName(typeof(CbpEnableAndSetupStatus), source), out CbpEnableAndSetupStatus cbpEnableAndSetupStatus);
            return cbpEnableAndSetupStatus;
        }

        /// <summary>
        /// Converts the device LANDENEX bp data to normal BP records
        /// </summary>
        /// <param name="awpbpData">
        /// The landenex bp data.
        /// </param>
        /// <param name="eventCodes">
        /// The event Codes.
        /// </param>
        /// <returns>Normalized BP Records</returns>
        public List<BPRecord> ConvertToBPRecords(IEnumerable<AWPBPData> awpbpData, IEnumerable<LANDENEXEventCode> eventCodes)
        {
            // Builds one BPRecord per reading, in the order the readings are given.
            List<BPRecord> bpRecords = new List<BPRecord>();
            // One-based position of the reading, matched against the LastBpReadingCount of the
            // event codes.
            int index = 1;

            foreach (AWPBPData landenexBpData in awpbpData)
            {
                BPRecord bpR = new BPRecord { RecordId = landenexBpData.RecordId };
                int intValue;
                // Each TryParse that fails leaves intValue at 0, so a non-numeric field becomes 0
                // instead of throwing.
                int.TryParse(landenexBpData.Systolic, out intValue);
                bpR.Systolic = intValue;
                int.TryParse(landenexBpData.Diastolic, out intValue);
                bpR.Diastolic = intValue;
                int.TryParse(landenexBpData.HeartRate, out intValue);
                bpR.HeartRate = intValue;
                int.TryParse(landenexBpData.PulsePressure, out intValue);
                bpR.PulsePressure = intValue;
                int.TryParse(landenexBpData.MeanArterialPressure, out intValue);
                bpR.MeanArterialPressure = intValue;
                int.TryParse(landenexBpData.AugmentationPressure, out intValue);
                bpR.AugmentationPressure = intValue;
                int.TryParse(landenexBpData.ErrorCode, out intValue);
                bpR.ErrorCode = intValue;
                int.TryParse(landenexBpData.DiaryComment, out intValue);
                // The diary comment is copied as text, not as a number.
                bpR.DiaryComment = landenexBpData.DiaryComment;

                // Parses the device-format reading date string produced in GetPatientProgram.
                bpR.ReadingDateTime = HelperFunctions.DeviceDateTimeStringToDate(landenexBpData.ReadingDate);

                // The first event whose LastBpReadingCount equals the position is attached; for
                // example the third reading gets an event whose count is 3, and a null event list
                // attaches none.
                LANDENEXEventCode eventCode = eventCodes?.FirstOrDefault(x => x.LastBpReadingCount == index);
                if (eventCode != null)
                {
                    bool isErroneous = Enum.IsDefined(typeof(ErroneousEventCode), eventCode.Code);
                    bool isPermanentTagEvent = Enum.IsDefined(typeof(PermanentTagEventCode), eventCode.Code);
                    // A record is flagged when its code is defined in either the erroneous or the
                    // permanent-tag enum.
                    bpR.IsErroneousEventCode = isErroneous || isPermanentTagEvent;
                    bpR.EventCode = eventCode.Code.ToString();
                }
                // A code of "0" is cleared to an empty string, so that code is shown as no event
                // at all.
                if (bpR.EventCode == "0")
                {
                    bpR.EventCode = string.Empty; // to show the data in resubmission screen
                }
                bpRecords.Add(bpR);
                index++;
            }

            return bpRecords;
        }

        /// <summary>
        /// Gets the Awake Asleep Time
        /// </summary>
        /// <param name="schedule">The schedule.</param>
        /// <returns></returns>
        private static TimeRange GetAwakeAsleepTime(IList<TM250ScheduleTableEntry> schedule)
        {
            // Both ends start at midnight of the current UTC date and stay there unless a
            // transition is found.
            TimeRange timeRange = new TimeRange { DtStart = GetDateTime(0, 0), DtEnd = GetDateTime(0, 0) };

            // An hour of 24 in the first entry ends the schedule immediately, and the method
            // returns without scanning further.
            if (schedule[0].hour == DayTransitionHour)
            {
                if (schedule[0].flags == 0)
                {
                    timeRange.DtEnd = GetDateTime(DayTransitionHour, 0);
                }
                else
                {
                    timeRange.DtStart = GetDateTime(DayTransitionHour, 0);
                }

                return timeRange;
            }

            // The scan looks at most at 26 entries, stopping early at the first entry whose hour
            // is 24.
            const int MaximumScheduleTableEntries = 26;
            for (int i = 1; i <= MaximumScheduleTableEntries - 1; i++)
            {
                // Compares each entry with the one before it; for example [07:00 flags 0, 22:00
                // flags 1, 24:00 flags 0] gives DtEnd 07:00 from the first pair and DtStart 22:00
                // from the second.
                CheckForDayOrNightTransition(timeRange, schedule[i - 1], schedule[i]);
                if (schedule[i].hour == DayTransitionHour)
                {
                    // The entry with hour 24 is also compared with entry 0 to close the cycle;
                    // with equal flags, as in the example above, nothing changes.
                    CheckForDayOrNightTransition(timeRange, schedule[i], schedule[0]);
                    break;
                }
            }

            return timeRange;
        }

        /// <summary>
        /// Checks for day transition.
        /// </summary>
        /// <param name="awakeAsleepTime">The awake asleep time.</param>
        /// <param name="previous">The previous.</param>
        /// <param name="next">The next.</param>
        private static void CheckForDayOrNightTransition(TimeRange awakeAsleepTime, TM250ScheduleTableEntry previous, TM250ScheduleTableEntry next)
        {
            // Equal flags mean no change of state between the two entries, so neither time is set.
            if (previous.flags == next.flags)
            {
                return;
            }

            if (next.flags == 0)
            {
                // The earlier entry's time is stored as the start when the next entry's flags are
                // 0, and as the end otherwise.
                awakeAsleepTime.DtStart = GetDateTime((int)previous.hour, (int)previous.minutes);
            }
            else
            {
                awakeAsleepTime.DtEnd = GetDateTime((int)previous.hour, (int)previous.minutes);
            }
        }

        /// <summary>
        /// Gets the date time.
        /// </summary>
        /// <param name="hour">The hour.</param>
        /// <param name="minute">The minute.</param>
        /// <returns></returns>
        private static DateTime GetDateTime(int hour = 0, int minute = 0)
        {
            // Hour 24 is folded to 0 because the DateTime constructor accepts only hours 0 to 23.
            if (hour == DayTransitionHour)
            {
                hour = 0;
            }

            // The result always carries the current UTC date, so only its time of day is
            // meaningful to callers.
            return new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day, hour, minute, 0);
        }

        /// <summary>
        /// Builds extra time periods from scratchpad characters 636 to 791, using schedule indices
        /// when the checksum is valid and adjacent schedule entries otherwise.
        /// </summary>
        private static List<SpecialTimePeriod> GetAdditionalTimePeriods(TM250Params monitorConfiguration)
        {
            string quality = string.Empty;
            // Characters 636 to 791 are concatenated, 156 characters in all.
            for (int i = 636; i < 792; i++)
            {
                quality = quality + monitorConfiguration.TO250ScratchpadEx[i];
            }

            var additionalTimePeriods = new List<SpecialTimePeriod>();
            int index = 0;

            // The checksum decides between reading schedule indices from the text and building
            // periods straight from the schedule table.
            bool result = new ChecksumValidator().Validate(quality);
            if (result)
            {
                string[] additionalTimeEndIndices = quality.Split(new[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
                // Only pieces that parse as integers are kept, each taking the value TryParse
                // wrote into the captured index; for example "#3#5#8#10#" gives [3, 5, 8, 10].
                List<int> additionalTimeIndices = additionalTimeEndIndices.Where(s => int.TryParse(s, out index)).Select(s => index).ToList();
                // The first pair gives two periods, one from the first index to the second and one
                // back again, so [3, 5, 8, 10] gives 3 to 5 and 5 to 3.
                if (additionalTimeIndices.Count >= 2)
                {
                    additionalTimePeriods.Add(GetValueInScheduleAtIndex(monitorConfiguration.schedule, additionalTimeIndices[0], additionalTimeIndices[1]));
                    additionalTimePeriods.Add(GetValueInScheduleAtIndex(monitorConfiguration.schedule, additionalTimeIndices[1], additionalTimeIndices[0]));
                    // The first two indices are then dropped, leaving [8, 10] for the loop below.
                    additionalTimeIndices = additionalTimeIndices.Skip(2).ToList();
                }

                if (additionalTimeIndices.Count <= 0)
                {
                    return additionalTimePeriods;
                }

                // The remaining indices are taken in pairs, so [8, 10] gives a period from entry 8
                // to entry 10, and an odd trailing index is ignored.
                for (int i = 0; i < additionalTimeIndices.Count - 1; i += 2)
                {
                    int startTimeIndex = -1;
                    int endTimeIndex = -1;

                    if (additionalTimeIndices.Count > i)
                    {
                        startTimeIndex = additionalTimeIndices[i];
                    }

                    if (additionalTimeIndices.Count > i + 1)
                    {
                        endTimeIndex = additionalTimeIndices[i + 1];
                    }

                    if (startTimeIndex != -1 && endTimeIndex != -1)
                    {
                        // Each pair becomes a period with start and end times and intervals taken
                        // from the schedule entries; see GetValueInScheduleAtIndex.
                        additionalTimePeriods.Add(
                            GetValueInScheduleAtIndex(monitorConfiguration.schedule, startTimeIndex, endTimeIndex));
                    }
                }
            }
            else
            {
                string[] additionalTimeEndIndices = quality.Split(new[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
                // With two or fewer "#" pieces the result is the empty list.
                if (additionalTimeEndIndices.Length <= 2)
                {
                    return additionalTimePeriods;
                }

                // Otherwise each adjacent pair of schedule entries becomes a period, except that
                // any pair where either entry is 00:00 is skipped.
                for (int i = 0; i < monitorConfiguration.schedule.Length - 1; i++)
                {
                    if (monitorConfiguration.schedule[i].hour == 0 && monitorConfiguration.schedule[i].minutes == 0)
                    {
                        continue;
                    }

                    if (monitorConfiguration.schedule[i + 1].hour == 0 && monitorConfiguration.schedule[i + 1].minutes == 0)
                    {
                        continue;
                    }

                    SpecialTimePeriod additionalTimePeriod = new SpecialTimePeriod
                    {
                        StartTime = new TimeSpan(
                            monitorConfiguration.schedule[i].hour,
                            monitorConfiguration.schedule[i].minutes,
                            0),
                        EndTime = new TimeSpan(
                            monitorConfiguration.schedule[i + 1].hour,
                            monitorConfiguration.schedule[i + 1].minutes,
                            0)
                    };
                    additionalTimePeriods.Add(additionalTimePeriod);
                }

            }

            return additionalTimePeriods;
        }

        /// <summary>
        /// Gets the value in schedule at index.
        /// </summary>
        /// <param name="tM250ScheduleTableEntry">The tm 250 schedule table entry.</param>
        /// <param name="index">The index.</param>
        /// <param name="endTimeIndex">The end time index.</param>
        /// <returns></returns>
        private static SpecialTimePeriod GetValueInScheduleAtIndex(IReadOnlyList<TM250ScheduleTableEntry> tM250ScheduleTableEntry, int index, int endTimeIndex)
        {
            SpecialTimePeriod useTime = new SpecialTimePeriod();
            // An index of -1 or past the end produces a period with only Time set to zero.
            if (index == -1 || index >= tM250ScheduleTableEntry.Count)
            {
                useTime.Time = new TimeSpan(0, 0, 0);
            }
            else if (index < tM250ScheduleTableEntry.Count)
            {
                TM250ScheduleTableEntry item = tM250ScheduleTableEntry[index];
                // The start time comes from the entry at the index, ignoring its flags.
                useTime.StartTime = new TimeSpan(item.hour, item.minutes, 0);

                // When the end index is -1 or out of range, the period has a start time but no end
                // time or intervals.
                if (endTimeIndex == -1 || endTimeIndex >= tM250ScheduleTableEntry.Count)
                {
                    return useTime;
                }

                var endTimeItem = tM250ScheduleTableEntry[endTimeIndex];
                useTime.EndTime = new TimeSpan(endTimeItem.hour, endTimeItem.minutes, 0);

                // The end entry's interval plus one is converted to text by BPDataConverter; text
                // that does not parse as a byte leaves BrachialBPInterval unset.
                if (byte.TryParse(BPDataConverter.GetBrachialTimeInterval((byte)(endTimeItem.interval + 1)), out byte bpInterval))
                {
                    useTime.BrachialBPInterval = bpInterval;
                }

                // The central interval uses the same incremented interval together with the
                // entry's central interval byte.
                if (byte.TryParse(BPDataConverter.GetCentralTimeInterval((byte)(endTimeItem.interval + 1), endTimeItem.cbpInterval), out byte cbpInterval))
                {
                    useTime.CentralBPInterval = cbpInterval;
                }
            }

            return useTime;
        }

        /// <summary>
        /// Retrieve Bp data, Event Codes, Comments from monitor and build the patient program from them
        /// </summary>
        private LANDENEXPatientProgram RetrieveDataFromMonitor(TM250Params monitorConfiguration)
        {
            // Get bp readings data
            var bpRecords = _nutmegdllWrapper.GetBpData((ushort)_bpCount);

            // Get Event Codes
            var eventCodes = _nutmegdllWrapper.GetEventCodes();
            // Each event adds one step to the maximum, and the new maximum is published without
            // advancing progress.
            MaximumProgress += eventCodes.Count;
            // Adding 0 with the new maximum only refreshes the progress bar's range.
            NotifyProgressChanged(0, MaximumProgress);
            var landenexEventCodes = GetEventCodes(eventCodes, monitorConfiguration.schedule);

            // Comments
            var tM250Comments = _nutmegdllWrapper.GetComments();
            // Each comment likewise raises the maximum before being converted.
            MaximumProgress += tM250Comments.Count;
            NotifyProgressChanged(0, MaximumProgress);
            // Only the reading-comment part of each device comment is kept for matching with
            // readings.
            IList<TM250ReadingComment> comments = new List<TM250ReadingComment>();
            foreach (TM250Comment tM250Comment in tM250Comments)
            {
                comments.Add(tM250Comment.ReadingComment);
            }

            // Readings, normalized events and comments are combined into the program here.
            var patientProgram = GetPatientProgram(bpRecords, landenexEventCodes, comments);

            // Waveform data is read before the null check below, so this wrapper call happens
            // whether or not a program was built.
            var centralWaveformData = _nutmegdllWrapper.GetCBpWaveFormData();

            if (patientProgram == null)
            {
                return null;
            }

            foreach (var waveformRec in centralWaveformData)
            {
                // Each waveform record adds its average-pulse count plus waveform count plus one;
                // two records with 64 and 200 samples add 2 × 265 = 530 steps, matching the
                // per-sample and per-record steps in GetCentralWaveformBPData.
                MaximumProgress += waveformRec.cAvgPulse.Length + waveformRec.Waveform.Length + 1;
            }

            NotifyProgressChanged(0, MaximumProgress);

            // An empty waveform list gives an empty collection instead of calling the converter.
            patientProgram.CentralWaveformData = centralWaveformData.Count <= 0 ? new List<LANDENEXCentralWaveformBPData>()
                : GetCentralWaveformBPData(centralWaveformData);

            // GetPatientProgram sets StudyReference to an empty string, so it is filled here from
            // a fresh parse of the configuration.
            patientProgram.StudyReference =
                PatientInfoReaderService.Create()
                    .GetPatientInfoFromMonitorConfiguration(monitorConfiguration)
                    .StudyReference;

            return patientProgram;
        }

        /// <summary>
        /// Gets the event codes.
        /// </summary>
        /// <param name="eventCodes">The event codes.</param>
        /// <param name="schedule"></param>
        /// <returns></returns>
        private IList<LANDENEXEventCode> GetEventCodes(IEnumerable<TM250Event> eventCodes, IList<TM250ScheduleTableEntry> schedule)
        {
            // Result list that also receives synthetic sequence-end events, so it can be longer
            // than the device's event list.
            IList<LANDENEXEventCode> normalizedEventCodes = new List<LANDENEXEventCode>();

            // Each device event is copied field by field, with the one-byte year expanded to a
            // full year by GetYear and the raw data bytes widened to ints.
            IList<LANDENEXEventCode> landenexEventCodes = eventCodes.Select(
                tm250Event =>
                    new LANDENEXEventCode
                    {
                        Index = tm250Event.Index,
                        Code = tm250Event.DeviceData.Code,
                        SubCode = tm250Event.DeviceData.SubCode,
                        Crc32 = tm250Event.DeviceData.Crc32,
                        DataLength = tm250Event.DeviceData.DataLength,
                        LastBpReadingCount = tm250Event.DeviceData.LastBpReadingCount,
                        Year = GetYear(tm250Event.DeviceData.DateTime.Year),
                        Month = tm250Event.DeviceData.DateTime.Month,
                        Day = tm250Event.DeviceData.DateTime.Day,
                        Hour = tm250Event.DeviceData.DateTime.Hour,
                        Minute = tm250Event.DeviceData.DateTime.Minute,
                        Second = tm250Event.DeviceData.DateTime.Second,
                        Data = tm250Event.DeviceData.Data.Select(b => (int)b).ToList(),
                        IsNormalized = false
                    }).ToList();

            // State for the walk below: whether a sequence is open, how many sequences were seen,
            // how many events were inserted, and where the open sequence started.
            bool isSequenceCodeStarted = false;
            int sequenceId = -1;
            int normalizedIndexesCount = 0;
            int startSequenceEventIndex = -1;

            for (int index = 0; index < landenexEventCodes.Count; index++)
            {
                var eventCode = landenexEventCodes[index];
                // A start event arriving while a sequence is still open first gets a synthetic end
                // event inserted before it, timed from the open sequence's start event.
                if (eventCode.Code == SequenceStartCode)
                {
                    // The sequence id counts start events from 0, so the inserted end for the
                    // previous sequence uses the id one lower.
                    sequenceId++;
                    if (isSequenceCodeStarted)
                    {
                        // Events at indices 1:start, 2:other, 3:start, 4:end come out as 1, 2, 3
                        // for the inserted end, then 4 and 5, because each later index is shifted
                        // by the number of inserts so far.
                        normalizedIndexesCount++;
                        var endEventDateTime = GetEndEventDateTime(landenexEventCodes[startSequenceEventIndex], sequenceId - 1, schedule);
                        normalizedEventCodes.Add(new LANDENEXEventCode
                        {
                            Index = index + normalizedIndexesCount,
                            Code = SequenceEndCode,
                            SubCode = 0,
                            Crc32 = 0,
                            DataLength = 0,
                            LastBpReadingCount = 0,
                            Year = endEventDateTime.Year,
                            Month = endEventDateTime.Month,
                            Day = endEventDateTime.Day,
                            Hour = endEventDateTime.Hour,
                            Minute = endEventDateTime.Minute,
                            Second = endEventDateTime.Second,
                            Data = new List<int>(),
                            IsNormalized = true,
                        });
                    }

                    isSequenceCodeStarted = true;
                    startSequenceEventIndex = index;
                    // One progress step is added per sequence start.
                    NotifyProgressChanged(1, 0);
                }
                else if (landenexEventCodes[index].Code == SequenceEndCode)
                {
                    // A real end event closes the sequence, so no synthetic end is needed for it.
                    isSequenceCodeStarted = false;
                }

                // Every original event keeps its order and has its index moved up by the inserts
                // made before it.
                eventCode.Index = eventCode.Index + normalizedIndexesCount;
                normalizedEventCodes.Add(eventCode);
            }

            // When the last sequence was closed by a real end event, no trailing insert is needed.
            if (!isSequenceCodeStarted)
            {
                return normalizedEventCodes;
            }

            normalizedIndexesCount++;
            // The trailing end uses the current sequence id and the last open start event.
            var sequenceEndEventDateTime = GetEndEventDateTime(landenexEventCodes[startSequenceEventIndex], sequenceId, schedule);
            // Its index is one more than the number of events already collected, which places it
            // after the last one.
            normalizedEventCodes.Add(new LANDENEXEventCode
            {
                Index = normalizedEventCodes.Count + 1,
                Code = SequenceEndCode,
                SubCode = 0,
                Crc32 = 0,
                DataLength = 0,
                LastBpReadingCount = 0,
                Year = sequenceEndEventDateTime.Year,
                Month = sequenceEndEventDateTime.Month,
                Day = sequenceEndEventDateTime.Day,
                Hour = sequenceEndEventDateTime.Hour,
                Minute = sequenceEndEventDateTime.Minute,
                Second =sequenceEndEventDateTime.Second,
                Data = new List<int>(),
                IsNormalized = true,
            });
            return normalizedEventCodes;
        }

        /// <summary>
        /// Gets the central waveform bp data.
        /// </summary>
        /// <param name="centralWaveformData">The central waveform data.</param>
        /// <returns></returns>
        private IList<LANDENEXCentralWaveformBPData> GetCentralWaveformBPData(IReadOnlyCollection<TcbpDataflashReadingRec> centralWaveformData)
        {
            // Returns an empty list for null or empty input rather than null.
            List<LANDENEXCentralWaveformBPData> landenexCentralWaveformBPs = new List<LANDENEXCentralWaveformBPData>();

            if (centralWaveformData == null || centralWaveformData.Count <= 0)
            {
                return landenexCentralWaveformBPs;
            }

            foreach (TcbpDataflashReadingRec tcbpDataflashReadingRec in centralWaveformData)
            {
                // Every numeric field is stored as text using the default ToString of its type.
                var landenexCentralWaveformBP = new LANDENEXCentralWaveformBPData
                {
                    Index = tcbpDataflashReadingRec.Index,
                    Year = tcbpDataflashReadingRec.Year.ToString(),
                    Month = tcbpDataflashReadingRec.Month.ToString(),
                    Day = tcbpDataflashReadingRec.Day.ToString(),
                    Hour = tcbpDataflashReadingRec.Hour.ToString(),
                    Min = tcbpDataflashReadingRec.Min.ToString(),
                    Sec = tcbpDataflashReadingRec.Sec.ToString(),
                    Retry = tcbpDataflashReadingRec.Retry.ToString(),
                    Spare = tcbpDataflashReadingRec.Spare.ToString(),
                    Systolic = tcbpDataflashReadingRec.SYS.ToString(),
                    Diastolic = tcbpDataflashReadingRec.DIA.ToString(),
                    CentralSystolic = tcbpDataflashReadingRec.cSYS.ToString(),
                    CentralDaistolic = tcbpDataflashReadingRec.cDIA.ToString(),
                    CentralPulsePressure = tcbpDataflashReadingRec.cPP.ToString(),
                    CentralAugmentationPressure = tcbpDataflashReadingRec.cAP.ToString(),
                    CentralAugmentationIndex = tcbpDataflashReadingRec.cAIx.ToString(),
                    CentralAugmentationIndex75 = tcbpDataflashReadingRec.cAIx75.ToString(),
                    CentralMeanAttrialPressure = tcbpDataflashReadingRec.cMAP.ToString(),
                    CentralHeartRate = tcbpDataflashReadingRec.cHR.ToString(),
                    CentralQualityControl = tcbpDataflashReadingRec.cQC.ToString(),
                    CentralErrorCode = tcbpDataflashReadingRec.cEC.ToString(),
                    CentralDebugCode = tcbpDataflashReadingRec.cDC.ToString(),
                    Spare2 = tcbpDataflashReadingRec.Spare2.ToString(),
                    Spare3 = tcbpDataflashReadingRec.Spare3.ToString(),
                    Checksum = tcbpDataflashReadingRec.Checksum.ToString()
                };

                StringBuilder measuredWaveFormData = new StringBuilder();
                StringBuilder avgPressPulseData = new StringBuilder();

                if (tcbpDataflashReadingRec.cAvgPulse.Length != 0)
                {
                    // The collection is created empty; the sample values go into the comma-joined
                    // string property below.
                    landenexCentralWaveformBP.CentralAveragePressurePulse = new Collection<string>();

                    foreach (var avgPulse in tcbpDataflashReadingRec.cAvgPulse)
                    {
                        // Each sample has its four bytes reversed, is written with the invariant
                        // culture, then encrypted, so the stored list holds encrypted values
                        // rather than plain numbers.
                        var encryptedAvgPressurePulse = _databaseEncrypter.Encrypt(OrderBytes(avgPulse).ToString(CultureInfo.InvariantCulture));
                        avgPressPulseData.Append(encryptedAvgPressurePulse);
                        avgPressPulseData.Append(",");
                        NotifyProgressChanged(1, 0);
                    }
                    // Removes the trailing comma, so samples a, b, c give "a,b,c"; the length
                    // check above guarantees at least one sample.
                    landenexCentralWaveformBP.CentralAveragePressurePulseData = avgPressPulseData.ToString().Remove(avgPressPulseData.Length - 1);
                }

                if (tcbpDataflashReadingRec.Waveform.Length != 0)
                {
                    landenexCentralWaveformBP.MeasuredBrachialCuffWaveform = new Collection<string>();
                    foreach (var waveformItem in tcbpDataflashReadingRec.Waveform)
                    {
                        var encryptedWaveformItem = _databaseEncrypter.Encrypt(OrderBytes(waveformItem).ToString(CultureInfo.InvariantCulture));
                        measuredWaveFormData.Append(encryptedWaveformItem);
                        measuredWaveFormData.Append(",");
                        NotifyProgressChanged(1, 0);
                    }
                    // The measured waveform is joined the same way, one progress step per sample.
                    landenexCentralWaveformBP.MeasuredBrachialData = measuredWaveFormData.ToString().Remove(measuredWaveFormData.Length - 1);
                }
                // One more step per record, matching the "+ 1" counted in RetrieveDataFromMonitor.
                NotifyProgressChanged(1, 0);
                landenexCentralWaveformBPs.Add(landenexCentralWaveformBP);
            }
            return landenexCentralWaveformBPs;
        }

        /// <summary>
        /// This method is used to fetch the Patient Program Data from TM 250 Monitor
        /// </summary>
        /// <param name="bpRecords">The bp records.</param>
        /// <param name="eventCodes">The event codes.</param>
        /// <param name="readingComments">The reading comments.</param>
        /// <returns>Returns the Patient Program Data</returns>
        private static LANDENEXPatientProgram GetPatientProgram(
            IReadOnlyCollection<TM250BPRec> bpRecords,
            IList<LANDENEXEventCode> eventCodes,
            IList<TM250ReadingComment> readingComments)
        {
            // A null reading list returns a program with its defaults and no readings, not null.
            LANDENEXPatientProgram patientProgram = new LANDENEXPatientProgram();
            if (bpRecords == null)
            {
                return patientProgram;
            }

            patientProgram.PhysicianIntepretations = string.Empty;
            patientProgram.CurrentMedication = string.Empty;
            // A new program starts in the unassigned group with empty text fields and raw data id
            // 1.
            patientProgram.GroupName = Helper.GroupsDto.Unassigned.Key;
            patientProgram.History = string.Empty;
            patientProgram.Note1 = string.Empty;
            patientProgram.Note2 = string.Empty;
            patientProgram.QCReadingCapturePerHour = string.Empty;
            patientProgram.QCReadingCapturePercent = string.Empty;
            patientProgram.QCReviewPeriodEnd = string.Empty;
            patientProgram.QCReviewPeriodStart = string.Empty;
            patientProgram.SiteNumber = string.Empty;
            patientProgram.StudyName = string.Empty;
            patientProgram.StudyNumber = string.Empty;
            patientProgram.StudyReference = string.Empty;
            patientProgram.ThresholdAwakeTime = string.Empty;
            patientProgram.ThresholdSleepTime = string.Empty;
            patientProgram.ThresholdType = string.Empty;
            patientProgram.PatientProgramRawDataID = 1;
            // One converter is used for the event tags of every reading.
            BPDataConverter bpDataConverter = new BPDataConverter();

            foreach (TM250BPRec bpRecord in bpRecords)
            {
                // Record ids are one-based, built from the device's zero-based index.
                AWPBPData landenexBpData = new AWPBPData { RecordId = bpRecord.Index + 1 };
                landenexBpData.Systolic = bpRecord.BbpData.sys.ToString();
                landenexBpData.Diastolic = bpRecord.BbpData.dia.ToString();
                landenexBpData.HeartRate = bpRecord.BbpData.hrt.ToString();
                landenexBpData.MeanArterialPressure = bpRecord.BbpData.mean.ToString();
                // Pulse pressure is computed here as systolic minus diastolic; 135 and 85 give 50.
                landenexBpData.PulsePressure = (bpRecord.BbpData.sys - bpRecord.BbpData.dia).ToString();
                landenexBpData.ReadingType = GetReadingType(bpRecord.Source);
                landenexBpData.ErrorCode = bpRecord.BbpData.err_code.ToString();
                string invalidErrorCode = InvalidErrorCode.ToString();
                // A start time that is not a valid date overwrites the device error code with 7
                // and leaves ReadingDate unset.
                if (GetFormattedDateTime(bpRecord.StartTime, out DateTime readingStartDateTime))
                {
                    landenexBpData.ReadingDate = HelperFunctions.DeviceDateTimeDateToString(readingStartDateTime);
                }
                else
                {
                    landenexBpData.ErrorCode = invalidErrorCode;
                }

                // An invalid end time does the same, so either bad time marks the reading with
                // error 7.
                if (GetFormattedDateTime(bpRecord.EndTime, out DateTime readingEndDateTime))
                {
                    landenexBpData.ReadingEndDate = HelperFunctions.DeviceDateTimeDateToString(readingEndDateTime);
                }
                else
                {
                    landenexBpData.ErrorCode = invalidErrorCode;
                }

                // The tag state is derived from the final error code, including the 7 set above.
                landenexBpData.IsTagged = BPDataConverter.GetEventTag(Convert.ToInt32(landenexBpData.ErrorCode)).ToString();
                landenexBpData.Checksum = bpRecord.BbpData.crc_good > 0;
                // Event tags are computed only for positive error codes, using the checksum flag
                // and the normalized event codes.
                if (int.TryParse(landenexBpData.ErrorCode, out int code) && code > 0)
                {
                    landenexBpData.Tag = bpDataConverter.SetEventTagForBpData(code, landenexBpData, landenexBpData.Checksum, eventCodes);
                }

                // Comments are matched on the device's zero-based index, while ConvertToBPRecords
                // matches events on one-based positions.
                TM250ReadingComment[] selectedReadingComments = readingComments.Where(
                                                x => x.LastBpReadingCount == bpRecord.Index).ToArray();

                if (selectedReadingComments.Any())
                {
                    // Only the first matching comment is used, and only its first data byte.
                    TM250ReadingComment selectedReadingComment = selectedReadingComments.First();
                    // Enum.Parse accepts any numeric text, so a byte with no member of
                    // DeviceDiaryComments becomes its number as text.
                    landenexBpData.DiaryComment = ((DeviceDiaryComments)Enum.Parse(
                        typeof(DeviceDiaryComments),
                        selectedReadingComment.Data[0].ToString())).ToString();
                }

                patientProgram.BrachialBPData.Add(landenexBpData);
                // A central record is added only when the device marks the central part valid with
                // 1.
                if (bpRecord.IsCbpValid == 1)
                {
                    var cbpRecord = new LANDENEXCentralBPData
                    {
                        RecordId = bpRecord.Index + 1,
                        cIndex = bpRecord.CbpData.cIndex,
                        Systolic = bpRecord.CbpData.cSYS.ToString(),
                        Diastolic = bpRecord.CbpData.cDIA.ToString(),
                        MeanArterialPressure = bpRecord.CbpData.cMAP.ToString(),
                        PulsePressure = bpRecord.CbpData.cPP.ToString(),
                        HeartRate = bpRecord.CbpData.cHR.ToString(),
                        AugmentationPressure = bpRecord.CbpData.cAP.ToString(),
                        AugmentationIndex = bpRecord.CbpData.cAIx.ToString(),
                        AugmentationIndex75 = bpRecord.CbpData.cAIxAt75.ToString(),
                        ErrorCode = bpRecord.CbpData.cEC.ToString(),
                    };

                    // The central reading takes the brachial start time; an invalid one sets the
                    // central error code to 7.
                    if (GetFormattedDateTime(bpRecord.StartTime, out DateTime readingDateTime))
                    {
                        cbpRecord.ReadingDate = HelperFunctions.DeviceDateTimeDateToString(readingDateTime);
                    }
                    else
                    {
                        cbpRecord.ErrorCode = invalidErrorCode;
                    }

                    patientProgram.CentralBPData.Add(cbpRecord);
                }
            }

            // Reading dates that could not be used are replaced after all readings are collected,
            // using the current time; see FixUnusableReadingDate.
            FixUnusableReadingDate(patientProgram);

            if (eventCodes != null && eventCodes.Count > 0)
            {
                // With no events, BPDataEventCodes keeps whatever value the program's constructor
                // gave it.
                patientProgram.BPDataEventCodes = eventCodes;
            }

            return patientProgram;
        }

        /// <summary>
        /// Gets the type of the reading.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns></returns>
        private static string GetReadingType(byte source)
        {
            string readingType;
            // Each known source byte maps to its enum name, and any other byte gives an empty
            // string.
            switch (source)
            {
                case (byte)ReadingType.SingleReadingFromBpSetup:
                    readingType = ReadingType.SingleReadingFromBpSetup.ToString();
                    break;
                case (byte)ReadingType.AutoProgrammedReading:
                    readingType = ReadingType.AutoProgrammedReading.ToString();
                    break;
                case (byte)ReadingType.ScheduledReadings:
                    readingType = ReadingType.ScheduledReadings.ToString();
                    break;
                case (byte)ReadingType.SingleReadingMomentary:
                    readingType = ReadingType.SingleReadingMomentary.ToString();
                    break;
                case (byte)ReadingType.ABatch:
                    readingType = ReadingType.ABatch.ToString();
                    break;
                case (byte)ReadingType.BPSetup:
                    readingType = ReadingType.BPSetup.ToString();
                    break;
                case (byte)ReadingType.TestBP:
                    readingType = ReadingType.TestBP.ToString();
                    break;
                default:
                    readingType = string.Empty;
                    break;
            }

            return readingType;
        }

        /// <summary>
        /// Gets the formatted date time.
        /// </summary>
        /// <param name="readingTime">The reading time.</param>
        /// <param name="dateTime"> The reading Date Time.</param>
        /// <returns>bool.</returns>
        private static bool GetFormattedDateTime(TM250ReadingTime readingTime, out DateTime dateTime)
        {
            // The one-byte year is expanded first, so the range checks apply to the full year.
            int year = GetYear(readingTime.Year);
            // The checks run in order, so DaysInMonth is called only with a month already known to
            // be 1 to 12; day 31 in month 4 fails here instead of making the DateTime constructor
            // throw.
            if (year >= 1
                && year <= 9999
                && readingTime.Month >= 1
                && readingTime.Month <= 12
                && readingTime.Day >= 1
                && readingTime.Day <= DateTime.DaysInMonth(year, readingTime.Month)
                && readingTime.Hour >= 0
                && readingTime.Hour < 24
                && readingTime.Minute >= 0
                && readingTime.Minute < 60
                && readingTime.Second >= 0
                && readingTime.Second < 60)
            {
                // Valid times are marked as UTC.
                dateTime = new DateTime(year, readingTime.Month, readingTime.Day, readingTime.Hour, readingTime.Minute, readingTime.Second, DateTimeKind.Utc);

                return true;
            }

            // Invalid input returns false with MinValue, which callers treat as error code 7.
            dateTime = DateTime.MinValue;
            return false;
        }

        /// <summary>
        /// Gets the end event date time.
        /// </summary>
        /// <param name="landenexEventCode">The landenex event code.</param>
        /// <param name="sequenceStartId">The sequence start id.</param>
        /// <param name="schedule">The schedule.</param>
        /// <returns></returns>
        private static DateTime GetEndEventDateTime(LANDENEXEventCode landenexEventCode, int sequenceStartId, IList<TM250ScheduleTableEntry> schedule)
        {
            // The schedule entry read is 26 plus the sequence id, so sequence 1 reads entry 27.
            int startingIndex = 26 + sequenceStartId; // sequence starting index   
            // Built from the start event's own fields; a start event with an invalid date makes
            // this constructor throw.
            var readingStartTime = new DateTime(landenexEventCode.Year, landenexEventCode.Month, landenexEventCode.Day, landenexEventCode.Hour, landenexEventCode.Minute,
                                                     landenexEventCode.Second);
            int startIntervalTime = 0;
            // When the schedule has no entry at that index, zero hours are added and the end
            // equals the start event's time.
            if (schedule.Count > startingIndex)
            {
                startIntervalTime = schedule[startingIndex].hour;
            }
            // The entry's hour value is added as whole hours; an hour of 3 makes the end three
            // hours after the start event.
            readingStartTime = readingStartTime.AddHours(startIntervalTime);
            return readingStartTime;
        }

        /// <summary>
        /// Gets the year.
        /// </summary>
        /// <param name="year">The year.</param>
        /// <returns></returns>
        private static int GetYear(byte year)
        {
            // Combines the current UTC century with the byte, so 7 becomes the seventh year of the
            // current century.
            return (DateTime.UtcNow.Year / 100) * 100 + year;
        }

        /// <summary>
        /// Orders the bytes.
        /// </summary>
        /// <param name="original">The original.</param>
        /// <returns></returns>
        private static float OrderBytes(float original)
        {
            // Reverses the four bytes of the float to switch byte order; bytes [A, B, C, D] become
            // [D, C, B, A].
            var bytesOriginal = BitConverter.GetBytes(original);
            return BitConverter.ToSingle(new[] { bytesOriginal[3], bytesOriginal[2], bytesOriginal[1], bytesOriginal[0] }, 0);
        }

        private static void FixUnusableReadingDate(LANDENEXPatientProgram landenexPatientProgram)
        {
            // One UnusableReadingDate instance is passed to both the brachial and the central
            // fixer.
            var unusableReadingDate = new UnusableReadingDate();
            // The current local time, in device string format, is what both fixers receive as the
            // device time.
            string deviceTime = HelperFunctions.DeviceDateTimeDateToString((DateTime.Now));
            new BpDataUnusableReadingDate(unusableReadingDate).FixBpDataDates(landenexPatientProgram.BrachialBPData, deviceTime);
            new CentralBpDataUnusableReadingDate(unusableReadingDate).FixCentralBpDataDates(landenexPatientProgram.CentralBPData, deviceTime);
        }

        /// <summary>
        /// Raises an event if the monitor has been connected (if there is a handler attached to the event)
        /// </summary>
        /// <param name="progressBarCountAdded">How much progress in the progress bar has been added</param>
        /// <param name="newMaximumProgress">New Maximum progress</param>
        public void NotifyProgressChanged(double progressBarCountAdded, double newMaximumProgress)
        {
            // With no subscriber the count is not advanced either, so skipped steps are never
            // added later.
            if (RetrieveDataProgessChanged == null)
            {
                return;
            }

            // Progress is cumulative; callers pass the increment, and 0 only republishes the
            // maximum.
            _progressBarCount = _progressBarCount + progressBarCountAdded;
            // Published under the "SavePatientProgram" key with whatever maximum the caller
            // passes, which may differ from MaximumProgress.
            RetrieveDataProgessChanged(
                this,
                new RetrieveDataEventArgs
                {
                    OperationInProgress = "SavePatientProgram",
                    PercentageOfProgress = _progressBarCount,
                    Message = null,
                    MaximumProgress = newMaximumProgress
                });
        }

        /// <summary>
        /// Handles Progress changed event from Database operations for storing patient program.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RetrieveDataEventArgs"/> instance containing the event data.</param>
        public void PatientProgramDBcontextRetrieveDataProgessChanged(object sender, RetrieveDataEventArgs e)
        {
            if (RetrieveDataProgessChanged == null)
            {
                return;
            }

            // The database context reports its own maximum and step, which are added to this
            // instance's totals; at 20 of 50, an event with 5 and 10 gives 25 of 60.
            MaximumProgress += e.MaximumProgress;

            // The database step is added to the same counter that device messages and conversion
            // steps use.
            _progressBarCount = _progressBarCount + e.PercentageOfProgress;
            RetrieveDataProgessChanged(
                this,
                new RetrieveDataEventArgs
                {
                    OperationInProgress = e.OperationInProgress,
                    PercentageOfProgress = _progressBarCount,
                    Message = null,
                    MaximumProgress = MaximumProgress
                });
        }

        /// <summary>
        /// Sets the value WndProc returns for the task-update message, which also marks that
        /// message handled; an end message (16 or 3) resets it to zero.
        /// </summary>
        public void Cancel()
        {
            _windowIntPointer = new IntPtr(ushort.MaxValue);
        }
    }
}
