/*
 * Persists program prescriptions and named templates through a database context, builds a day's
 * schedule table from special time periods, and uploads a packed parameter block to the monitor
 * through the unmanaged wrapper. Every storage call rethrows LANDENEXDbContextException unchanged and
 * wraps any other exception in LANDENEXModelException. A device session goes TryInitializeDevice, then
 * UploadProgram: the first hooks the window so WndProc can turn wrapper messages into
 * UploadProgressChanged events, opens the port and wakes the device. Errors, progress and the
 * overwrite question all travel as UploadProgressEventArgs on that one event, so the overwrite
 * answer must be set on ContinueWithUpload inside the handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using NutMeg.WelnoBex;
using ElsaFen.LANDENEX.CommonFunctions;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.DeviceCommunication;
using ElsaFen.LANDENEX.Domain.Helpers;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Model.DBContextFactory;
using ElsaFen.LANDENEX.Model.DBContextOperationContracts;
using ElsaFen.LANDENEX.Model.DBContextOperationContracts.DTO;
using System.Windows.Interop;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Text.RegularExpressions;
using ElsaFen.LANDENEX.Model.DevicePatientInfo;
using System.IO.Ports;
using Newtonsoft.Json;





namespace ElsaFen.LANDENEX.Model
{
    /// <summary>
    /// UploadProgram only works after TryInitializeDevice has returned true, because it relies on
    /// the open port and on src being set; Cancel may be called in between, while messages are
    /// arriving.
    /// </summary>
    public class ProgramMonitorModel : IProgramMonitorModel
    {
        /// <summary>
        /// Comes from DbContextFactory in the constructor rather than from the caller, so only the
        /// wrapper can be swapped in.
        /// </summary>
        private readonly IProgramMonitorDBContext programMonitorDBContext;
        private readonly IUNutmegdllWrapper uNutmegdllWrapper;

        /// <summary>
        /// The handle passed to TryInitializeDllWrapper; WndProc ignores messages for any other
        /// window.
        /// </summary>
        private IntPtr windowHandle;
        /// <summary>
        /// Set from the handle when the device is initialised; the hook is added here and removed
        /// on failure, on transfer end or after upload.
        /// </summary>
        private HwndSource src;
        /// <summary>
        /// Value WndProc hands back to Windows: zero normally, 65535 after Cancel, reset to zero by
        /// a success or failure message.
        /// </summary>
        private IntPtr windowIntPointer = IntPtr.Zero;

        /// <summary>
        /// The wrapper is injected, but the database context is always taken from the factory.
        /// </summary>
        public ProgramMonitorModel(IUNutmegdllWrapper unutmegdllWrapper)
        {
            programMonitorDBContext = DbContextFactory.GetProgramMonitorDBContext();
            uNutmegdllWrapper = unutmegdllWrapper;
        }

        public event EventHandler<UploadProgressEventArgs> UploadProgressChanged;

        public event EventHandler<EventArgs> SphygmoCorNotSupported;

        /// <summary>
        /// Cleared before the overwrite question is raised and read right after it, so a handler
        /// must set it to true while handling the event for the upload to go ahead.
        /// </summary>
        public bool ContinueWithUpload { get; set; }

        /// <summary>
        /// Rebuilt from scratch by CreateOrUpdateScheduleTableEntries and left sorted by Time, with
        /// a 24:00 row always last.
        /// </summary>
        public List<SpecialTimePeriod> ScheduleTableEntries { get; set; }

        /// <summary>
        /// Handlers run synchronously on the calling thread before this returns; with no
        /// subscribers nothing happens.
        /// </summary>
        public void OnUploadProgressChanged(UploadProgressEventArgs e)
        {
            UploadProgressChanged?.Invoke(this, e);
        }

        public void OnSphygmoCorNotSupported(EventArgs e)
        {
            SphygmoCorNotSupported?.Invoke(this, e);
        }

        /// <summary>
        /// Saves prescribe settings
        /// </summary>
        /// <param name="patientProgramPrescribe">Complete information about configuration</param>
        /// <param name="additionalTimePeriods">Time periods for schedule</param>
        /// <param name="doseResponseSequences">A collection of dose-response sequences</param>
        /// <returns>true on success</returns>
        public bool SaveProgramPrescribe(LANDENEXMonitorConfigurationSettings patientProgramPrescribe, IEnumerable<LANDENEXAdditionalTimePeriod> additionalTimePeriods, IEnumerable<LANDENEXDoseResponseSequence> doseResponseSequences)
        {
            // Database-layer exceptions pass through as they are, so callers can tell storage
            // failures from other faults, which arrive wrapped in LANDENEXModelException.
            try
            {
                return programMonitorDBContext.AddNewProgramConfiguration(patientProgramPrescribe, additionalTimePeriods, doseResponseSequences);

            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        /// Returns whatever the context yields for the stored template names, with the same
        /// exception wrapping.
        /// </summary>
        public IEnumerable<string> GetProgramTemplates()
        {
            try
            {
                return programMonitorDBContext.GetProgramTemplateNames();
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        public ProgramConfigurationTemplate GetProgramTemplate(string templateName)
        {
            try
            {
                return programMonitorDBContext.GetProgramTemplate(templateName);
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        public bool SaveProgramTemplate(ProgramConfigurationTemplate programConfigurationTemplate)
        {
            try
            {
                // An empty id is stored when nobody is logged in, so saving a template never needs
                // a user.
                var createdByUserId = string.Empty;

                if (AuthEngine.Instance.LANDENEXLoggedInUser != null)
                    createdByUserId = AuthEngine.Instance.LANDENEXLoggedInUser.UserId;

                return programMonitorDBContext.SaveProgramTemplate(programConfigurationTemplate, createdByUserId);
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        public bool DeleteTemplate(string templateName)
        {
            try
            {
                // A null or empty name returns false without touching the database.
                if (string.IsNullOrEmpty(templateName))
                    return false;

                return programMonitorDBContext.DeleteProgramTemplate(templateName);
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        public ProgramConfigurationTemplate OpenLastTemplate()
        {
            try
            {
                var templateName = programMonitorDBContext.GetLastOpenedTemplateName();

                // Goes through GetProgramTemplate, so null comes back only when no last-opened
                // name is stored.
                return string.IsNullOrEmpty(templateName) ? null : GetProgramTemplate(templateName);
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        public void SetLastOpenTemplate(long templateId)
        {
            try
            {
                programMonitorDBContext.SetLastOpenedTemplate(templateId);
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        /// Runs four steps in order, each only if the one before succeeded: initialise the wrapper
        /// and hook, parse the port, open it, wake the device. The first failure raises an error
        /// event with its own code; the later steps are skipped.
        /// </summary>
        public bool TryInitializeDevice(IntPtr handle, MonitorConfigurationParameters monitorConfigurationParameters, string selectedPort, bool isLogEnable)
        {
            var result = true;
            ushort port = 0;

            if (!TryInitializeDllWrapper(handle, isLogEnable))
            {
                ReportErrorOnUploadConfiguration(DeviceCommunicationResponseErrorCode.DeviceNotFoundOrInitialized);
                result = false;
            }

            if (result && !TryParseSelectedPort(selectedPort, out port))
            {
                ReportErrorOnUploadConfiguration(DeviceCommunicationResponseErrorCode.InvalidPort);
                result = false;
            }

            if (result && !TryToOpenThePort(port))
            {
                ReportErrorOnUploadConfiguration(DeviceCommunicationResponseErrorCode.FailedToOpenPort);
                result = false;
            }

            // A declined overwrite also returns false from TryWakeUpDevice, so it is reported here
            // as FailedToWakeUpDevice; a real wake-up failure raises that error event twice, once
            // inside and once here.
            if (result && !TryWakeUpDevice(monitorConfigurationParameters))
            {
                ReportErrorOnUploadConfiguration(DeviceCommunicationResponseErrorCode.FailedToWakeUpDevice);
                result = false;
            }

            // On any failure the port is closed and the hook removed, so a failed attempt leaves
            // no open port or stray message hook.
            if (!result)
            {
                this.uNutmegdllWrapper.ClosePort();
                this.src.RemoveHook(new HwndSourceHook(this.WndProc));
            }

            return result;
        }

        /// <summary>
        /// Logging is switched on or off before initialisation so that initialisation itself is
        /// covered.
        /// </summary>
        private bool TryInitializeDllWrapper(IntPtr handle, bool isLogEnable)
        {
            uNutmegdllWrapper.EnableLogging(isLogEnable);
            windowHandle = handle;
            src = HwndSource.FromHwnd(handle);
            // The hook is installed before Initalize so that messages posted during the session
            // reach WndProc.
            src.AddHook(WndProc);

            // The number passed here is the message number WndProc filters on, so the two must
            // stay equal.
            var result = uNutmegdllWrapper.Initalize(handle, 1025);
            // Closes the port right after initialisation; TryToOpenThePort reopens it on the
            // chosen port.
            uNutmegdllWrapper.ClosePort();

            // Any positive return from Initalize counts as success; zero or negative fails.
            return result > 0;
        }

        private bool TryParseSelectedPort(string selectedPort, out ushort port)
        {
            // The DialedUp entry is matched by its enum name before any digit parsing, since the
            // name may hold no digits.
            if (selectedPort == Ports.DialedUp.ToString())
            {
                port = (ushort)Ports.DialedUp;
                return true;
            }

            // Takes the first run of digits: "COM3" gives 3, "COM12" gives 12; text with no digits
            // or a value over 65535 makes TryParse fail and returns false.
            return UInt16.TryParse(Regex.Match(selectedPort, @"\d+").Value, out port);
        }

        private bool TryWakeUpDevice(MonitorConfigurationParameters monitorConfigurationParameters)
        {
            ushort bpRecordCount = 0;
            // Only a return of exactly 1 counts; on success bpRecordCount holds the number of
            // readings already on the device.
            if (uNutmegdllWrapper.WakeUpDevice(ref bpRecordCount) != 1)
            {
                ReportErrorOnUploadConfiguration(DeviceCommunicationResponseErrorCode.FailedToWakeUpDevice);
                return false;
            }

            // Raises the event but does not stop the upload; the caller decides what to do.
            if (monitorConfigurationParameters.DeviceRequiresSphymoCor && !uNutmegdllWrapper.IsCbpEnabled())
            {
                OnSphygmoCorNotSupported(new EventArgs());
            }

            // Records already on the device trigger the overwrite question; with none the upload
            // goes ahead without asking.
            if (bpRecordCount > 0)
            {
                ContinueWithUpload = false;
                AskForConfirmation("DoYouWantToOverwrite", bpRecordCount);

                // Still false unless a handler of the confirmation event set it to true while the
                // event was raised.
                if (!ContinueWithUpload)
                    return false;
            }

            return true;
        }

        private bool TryToOpenThePort(ushort port)
        {
            // Only a return of exactly 1 means the port opened.
            return uNutmegdllWrapper.OpenPort(port) == 1;
        }

        
        /// <summary>
        /// Upload protocol to the device
        /// </summary>
        public bool UploadProgram(MonitorConfigurationParameters monitorConfigurationParameters, List<SpecialTimePeriod> additionalTimePeriods, List<int> timePeriodIndexes, IEnumerable<LANDENEXDoseResponseSequence> doseResponseSequence)
        {
            try
            {
                // The scheduler byte is 1 when the study is to start in five minutes, otherwise 0.
                var parameters = new TM250Params { scheduler_on = (byte)(monitorConfigurationParameters.StartStudyInFiveMinutes ? 1 : 0) };
                parameters = new PatientInfoWriter().WritePatientInfo(monitorConfigurationParameters, parameters);

                //write study parameters
                var index = 0;
                // Study parameters are a flat char buffer: a 'Y' or 'N' flag, then, when quality
                // control is on, five '#'-terminated fields (QC start, QC end, scheduled readings,
                // readings per hour, hours), e.g. 14, 1 and 10 end the buffer with "#14#1#10#".
                // Unused chars stay '\0'; text longer than 108 chars throws and surfaces as
                // LANDENEXModelException.
                var studyParamData = new char[108];
                studyParamData[index++] = monitorConfigurationParameters.IsQualityControlSelected ? 'Y' : 'N';
                // The five fields are written only with quality control selected; the flag and the
                // CRC are copied into the scratchpad either way, so with it off the device gets 'N'.
                if(monitorConfigurationParameters.IsQualityControlSelected)
                {
                    var qcStartTime = monitorConfigurationParameters.QCReviewPeriodStart;
                    foreach (char ch in qcStartTime)
                    {
                        studyParamData[index++] = ch;
                    }                    
                    studyParamData[index++] = '#';

                    var qcEndTime = monitorConfigurationParameters.QCReviewPeriodEnd;
                    foreach (char ch in qcEndTime)
                    {
                        studyParamData[index++] = ch;
                    }                       
                    studyParamData[index++] = '#';                        

                    var scheduledReadings = monitorConfigurationParameters.ScheduledReadingsCaptured;
                    var scheduledReadingsStr = scheduledReadings.ToString();
                    foreach (char ch in scheduledReadingsStr)
                    {
                        studyParamData[index++] = ch;
                    }
                    studyParamData[index++] = '#';

                    var numReadings = monitorConfigurationParameters.ReadingsCapturedPerHour;
                    var numReadingsStr = numReadings.ToString();
                    foreach (char ch in numReadingsStr)
                    {
                        studyParamData[index++] = ch;
                    }
                    studyParamData[index++] = '#';

                    var numHours = monitorConfigurationParameters.HoursContainingReadings;
                    var numHoursStr = numHours.ToString();
                    foreach (char ch in numHoursStr)
                    {
                        studyParamData[index++] = ch;
                    }
                    // The last separator does not advance index, since nothing is written after
                    // it.
                    studyParamData[index] = '#';
                }

                studyParamData = HelperFunctions.CalculateCRC(studyParamData, false);

                //write to device uploadParams buffer
                var indexToUploadParamsBuffer = 528;
                // A 108-char buffer written from offset 528 ends just before offset 636, where
                // the time-period index block starts.
                foreach (char ch in studyParamData)
                {
                    parameters.TO250ScratchpadEx[indexToUploadParamsBuffer++] = ch;
                } 

                //write timePeriod Array
                var indexToDownloadTimePeriodArrayBuffer = 636;
                // The time-period indexes are written as decimal text, each ending in '#': indexes
                // 0, 3 and 12 become "0#3#12#", padded with '\0' to 156 chars before the CRC step.
                index = 0;
                var indexArray = new char[156];
                foreach (var indexNum in timePeriodIndexes)
                {
                    var indexNumStr = indexNum.ToString();
                    foreach (char ch in indexNumStr)
                    {
                        indexArray[index++] = ch;
                    }
                    indexArray[index++] = '#';
                }
                // The returned array, not the one built above, is what gets copied into the
                // scratchpad from offset 636.
                indexArray = HelperFunctions.CalculateCRC(indexArray, false);
                foreach (char ch in indexArray)
                {
                    parameters.TO250ScratchpadEx[indexToDownloadTimePeriodArrayBuffer++] = ch;
                }

                //build parameters
                parameters.uploadParams = new TM250UploadParams
                                              {
                                                  buttonA_mode = monitorConfigurationParameters.ManualBpEnable,
                                                  buttonB_mode = monitorConfigurationParameters.DayNightSwitchEnable ? (byte)1 : (byte)0,
                                                  buttonC_mode = monitorConfigurationParameters.EventMarking,
                                                  bp_retry_mode = monitorConfigurationParameters.BpRetry ? (byte)1 : (byte)0,
                                                  cbp_retry_mode = monitorConfigurationParameters.CBpRetry ? (byte)1 : (byte)0,
                                                  dithering_mode = monitorConfigurationParameters.DitheringMode ? (byte)1 : (byte)0,
                                                  display_enable = monitorConfigurationParameters.DisplayResultsEnable ? (byte)1 : (byte)0,
                                                  Minimum_Time_Between_Readings = (byte)monitorConfigurationParameters.MinimumTimeBetweenReadings,
                                                  beeper_mode    = monitorConfigurationParameters.AudibleAlerts ? (byte)1 : (byte)0,
                                                  max_pressure = monitorConfigurationParameters.MaxPressure,
                                                  init_Pressure = monitorConfigurationParameters.InitialPressure,
                                                  config_byte = monitorConfigurationParameters.ConfigByte
                                              };
                
                parameters.downloadParams = new TM250DownloadParams();
                // Thirty entries: 0 to 25 hold time periods (real ones first, then filler), and 26
                // onward hold dose-response sequences.
                parameters.schedule = new TM250ScheduleTableEntry[30];
                
                //set this to zero to make it easier to track indexes
                
                index = 0;  
                // Each period takes the slot equal to its position in the list; more than 26
                // periods spill into the dose-response slots, and more than 30 throw.
                foreach (SpecialTimePeriod additionalTimePeriod in additionalTimePeriods)
                {
                    FillScheduleFromPeriod(ref parameters, index, additionalTimePeriod);
                    index++;
                }

                // Slots left after the real periods get filler entries so the device sees all 26
                // period slots filled.
                if (index < 26)
                {
                    FillEmptyInRemainingSpecialPeriods(index, ref parameters);
                }

                //skip past the time period entries
                index = 26;

                // Sequences start at slot 26, so with 30 slots only four fit; a fifth indexes past
                // the array and surfaces as LANDENEXModelException.
                foreach (LANDENEXDoseResponseSequence landenexDoseResponseSequence in doseResponseSequence)
                {
                    FillScheduleFromDoseResponseSequence(ref parameters, index, landenexDoseResponseSequence);
                    index++;
                }
                
                // The device clock is set from MonitorTime field by field, each cast to UInt16.
                parameters.clock.day = (UInt16)monitorConfigurationParameters.MonitorTime.Day;
                parameters.clock.hour = (UInt16)monitorConfigurationParameters.MonitorTime.Hour;
                parameters.clock.minutes = (UInt16)monitorConfigurationParameters.MonitorTime.Minute;
                parameters.clock.month = (UInt16)monitorConfigurationParameters.MonitorTime.Month;
                parameters.clock.secs = (UInt16)monitorConfigurationParameters.MonitorTime.Second;
                parameters.clock.year = (UInt16)monitorConfigurationParameters.MonitorTime.Year;
                // CRC is zeroed here; nothing in this method computes it.
                parameters.CRC = 0;

                // Returns the wrapper's result; exceptions are wrapped, and the finally block
                // always closes the port and removes the hook, even on success.
                var res = uNutmegdllWrapper.UploadConfig(parameters);
                this.uNutmegdllWrapper.ClosePort();
                return res;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
            finally
            {
                this.uNutmegdllWrapper.ClosePort();
                this.src.RemoveHook(new HwndSourceHook(this.WndProc));
            }
        }

        /// <summary>
        /// Dose-response slots always have flag 1 and whole hours, with minutes fixed at zero.
        /// </summary>
        private static void FillScheduleFromDoseResponseSequence(ref TM250Params parameters, int index, LANDENEXDoseResponseSequence landenexDoseResponseSequence)
        {
            parameters.schedule[index].index = (byte)index;
            // The stored interval indexes are cast straight to byte, without the shift
            // GetBrachialInterval applies to period rows.
            parameters.schedule[index].interval = (byte)landenexDoseResponseSequence.BrachialBPIntervalIndex;
            parameters.schedule[index].cbpInterval = (byte)landenexDoseResponseSequence.CentralBPIntervalIndex;
            // Duration must be a whole number from 0 to 255 held as text; anything else makes
            // byte.Parse throw, which reaches the caller as LANDENEXModelException.
            parameters.schedule[index].hour = byte.Parse(landenexDoseResponseSequence.Duration);
            parameters.schedule[index].flags = 1;
            parameters.schedule[index].good = 1;
            parameters.schedule[index].minutes = 0;
        }

        /// <summary>
        /// Copies one schedule row into a device slot, keeping the slot index equal to its array
        /// position.
        /// </summary>
        private static void FillScheduleFromPeriod(ref TM250Params parameters, int index, SpecialTimePeriod additionalTimePeriod)
        {
            parameters.schedule[index].index = (byte)index;
            // Taken as stored, with no shift; rows built by CreateOrUpdateScheduleTableEntries
            // already hold the value from GetBrachialInterval.
            parameters.schedule[index].interval = additionalTimePeriod.BrachialBPInterval;
            parameters.schedule[index].cbpInterval = additionalTimePeriod.CentralBPInterval;
            // TimeSpan.Hours drops whole days, so days are added back: a 24:00 row has Hours 0 and
            // Days 1 and becomes hour 24.
            parameters.schedule[index].hour = (byte)(additionalTimePeriod.Time.Hours + additionalTimePeriod.Time.Days * 24);
            // Awake rows get flag 0 and asleep rows flag 1.
            parameters.schedule[index].flags = additionalTimePeriod.IsAwakeTime ? (byte)0 : (byte)1;
            parameters.schedule[index].good = 1;
            parameters.schedule[index].minutes = (byte)additionalTimePeriod.Time.Minutes;
        }

        /// <summary>
        /// Fills every slot from index up to 25 with the same filler: interval 255, central
        /// interval 0, hour 24, minutes 0; flags is not set here.
        /// </summary>
        private static void FillEmptyInRemainingSpecialPeriods(int index, ref TM250Params parameters)
        {
            for (; index < 26; index++)
            {
                parameters.schedule[index].index = (byte)index;
                parameters.schedule[index].interval = 255;
                parameters.schedule[index].cbpInterval = 0;
                parameters.schedule[index].hour = 24;
                parameters.schedule[index].good = 1;
                parameters.schedule[index].minutes = 0;
            }
        }

        /// <summary>
        /// Only changes what WndProc returns and whether it marks messages handled; it sends
        /// nothing to the device and does not close the port.
        /// </summary>
        public void Cancel()
        {
            windowIntPointer = (IntPtr)65535;
        }

        /// <summary>
        /// <para>
        /// If additional time period schedule is the first schedule on that day then set awake and asleep
        /// interval.
        /// </para>
        /// <para>
        /// Basically the first column on the schedule table should display whether the specific row falls
        /// in either sleep or awake window.
        /// If the row falls in awake then push the awake interval to the awake interval column. And vice versa.
        /// </para>
        /// </summary>
        public void CreateOrUpdateScheduleTableEntries(List<SpecialTimePeriod> additionalTimePeriods, TimeRange awakeAsleepTime, Collection<int> awakeIntervals, Collection<int> asleepIntervals)
        {
            // Only hour and minute of DtStart (start of awake) and DtEnd (start of asleep) matter
            // to the comparisons below.
            var awakeStartTime = awakeAsleepTime.DtStart;
            var awakeEndTime = awakeAsleepTime.DtEnd;
            // Each collection needs at least two items, [0] the brachial index and [1] the central
            // interval; fewer throws ArgumentOutOfRangeException.
            var awakeBrachialInterval = GetBrachialInterval(awakeIntervals[0]);
            var awakeCbpInterval = (byte)awakeIntervals[1];
            var asleepBrachialInterval = GetBrachialInterval(asleepIntervals[0]);
            var asleepCbpInterval = (byte)asleepIntervals[1];
            // Going by the rows built below, each row's Time marks where a stretch ends and
            // carries that stretch's intervals: the row at awake start holds the asleep intervals
            // and IsAwakeTime false, and a special period's end row holds its own intervals.
            ScheduleTableEntries = new List<SpecialTimePeriod>();
            byte brachialInterval, cbpInterval;
            // These flags record whether a row at awake start or asleep start was already added,
            // so the fallback rows after the loop are not added twice.
            var additionalTimePeriodOnAwakeStart = false;
            var additionalTimePeriodOnAsleepStart = false;

            foreach (SpecialTimePeriod specialTime in additionalTimePeriods)
            {
                var isAwakeOnPeriodStart = HelperFunctions.IsAwake(awakeStartTime, awakeEndTime, specialTime.StartTime);
                var samePeriodAsAwakeStart = IsSameAsAwakeTime(awakeStartTime, specialTime.StartTime);
                var isAwakeOnPeriodEnd = HelperFunctions.IsAwake(awakeStartTime, awakeEndTime, specialTime.EndTime);
                var samePeriodAsAwakeEnd = IsSameAsAwakeTime(awakeStartTime, specialTime.EndTime);
                brachialInterval = GetBrachialInterval(specialTime.BrachialBPInterval);
                cbpInterval = specialTime.CentralBPInterval;

                // A row already at this start time, from an earlier period, is kept and this start
                // row is skipped.
                if (!ScheduleTableEntries.Exists(x => x.Time == specialTime.StartTime))
                {
                    // A period starting when awake starts gets the asleep intervals, since the
                    // stretch ending there is asleep, and marks the awake-start row as done.
                    if (IsSameAsAwakeTime(awakeStartTime, specialTime.StartTime))
                    {
                        ScheduleTableEntries.Add(new SpecialTimePeriod
                        {
                            SequenceName = specialTime.SequenceName, Time = specialTime.StartTime, BrachialBPInterval = asleepBrachialInterval, CentralBPInterval = asleepCbpInterval, IsAwakeTime = isAwakeOnPeriodStart
                        });
                        additionalTimePeriodOnAwakeStart = true;
                    }
                    else if (IsSameAsAsleepTime(awakeEndTime, specialTime.StartTime))
                    {
                        // A period starting when asleep starts gets the awake intervals for the
                        // same reason and marks the asleep-start row as done.
                        ScheduleTableEntries.Add(new SpecialTimePeriod
                        {
                            SequenceName = specialTime.SequenceName, Time = specialTime.StartTime, BrachialBPInterval = awakeBrachialInterval, CentralBPInterval = awakeCbpInterval, IsAwakeTime = isAwakeOnPeriodStart
                        });
                        additionalTimePeriodOnAsleepStart = true;
                    }
                    else
                    {
                        ScheduleTableEntries.Add(new SpecialTimePeriod
                        {
                            SequenceName = specialTime.SequenceName, Time = specialTime.StartTime, BrachialBPInterval = isAwakeOnPeriodStart ? awakeBrachialInterval : asleepBrachialInterval, CentralBPInterval = isAwakeOnPeriodStart ? awakeCbpInterval : asleepCbpInterval, IsAwakeTime = isAwakeOnPeriodStart
                        });
                    }
                }

                // A period that starts asleep: if it runs into the awake window, the awake-start
                // row takes the period's intervals, since the period covers the stretch up to
                // waking, and the end row is marked awake.
                if (!isAwakeOnPeriodStart && !samePeriodAsAwakeStart)
                {
                    if (HelperFunctions.IsAwake(awakeStartTime, awakeEndTime, specialTime.EndTime))
                    {
                        if (!additionalTimePeriodOnAwakeStart)
                        {
                            ScheduleTableEntries.Add(new SpecialTimePeriod {SequenceName = specialTime.SequenceName, Time = new TimeSpan(awakeAsleepTime.DtStart.Hour, awakeAsleepTime.DtStart.Minute, awakeAsleepTime.DtStart.Second), BrachialBPInterval = brachialInterval, CentralBPInterval = cbpInterval, IsAwakeTime = false});
                            additionalTimePeriodOnAwakeStart = true;
                        }

                        ScheduleTableEntries.Add(new SpecialTimePeriod {SequenceName = specialTime.SequenceName, Time = specialTime.EndTime, BrachialBPInterval = brachialInterval, CentralBPInterval = cbpInterval, IsAwakeTime = true});
                    }
                    else if (IsSameAsAwakeTime(awakeStartTime, specialTime.EndTime))
                    {
                        // A period ending exactly at awake start only needs the awake-start row
                        // with its own intervals; no separate end row is added.
                        if (!additionalTimePeriodOnAwakeStart)
                        {
                            ScheduleTableEntries.Add(new SpecialTimePeriod {SequenceName = specialTime.SequenceName, Time = new TimeSpan(awakeAsleepTime.DtStart.Hour, awakeAsleepTime.DtStart.Minute, awakeAsleepTime.DtStart.Second), BrachialBPInterval = brachialInterval, CentralBPInterval = cbpInterval, IsAwakeTime = false});
                            additionalTimePeriodOnAwakeStart = true;
                        }
                    }
                    else if (!HelperFunctions.IsAwake(awakeStartTime, awakeEndTime, specialTime.EndTime) && !ScheduleTableEntries.Exists(x => x.Time == specialTime.EndTime))
                    {
                        ScheduleTableEntries.Add(new SpecialTimePeriod {SequenceName = specialTime.SequenceName, Time = specialTime.EndTime, BrachialBPInterval = brachialInterval, CentralBPInterval = cbpInterval, IsAwakeTime = false});
                    }
                }
                else if (!ScheduleTableEntries.Exists(x => x.Time == specialTime.EndTime))
                {
                    // A period that starts awake, or at awake start, and ends where asleep starts:
                    // the asleep-start row takes the period's intervals.
                    if (IsSameAsAsleepTime(awakeEndTime, specialTime.EndTime))
                    {
                        ScheduleTableEntries.Add(new SpecialTimePeriod {SequenceName = specialTime.SequenceName, Time = new TimeSpan(awakeAsleepTime.DtEnd.Hour, awakeAsleepTime.DtEnd.Minute, awakeAsleepTime.DtEnd.Second), BrachialBPInterval = brachialInterval, CentralBPInterval = cbpInterval, IsAwakeTime = true});
                        additionalTimePeriodOnAsleepStart = true;
                    }
                    else if (isAwakeOnPeriodEnd)
                    {
                        ScheduleTableEntries.Add(new SpecialTimePeriod {SequenceName = specialTime.SequenceName, Time = specialTime.EndTime, BrachialBPInterval = brachialInterval, CentralBPInterval = cbpInterval, IsAwakeTime = true});
                    }
                    else if (!samePeriodAsAwakeEnd)
                    {
                        // A period running from awake into asleep: the asleep-start row takes the
                        // period's intervals unless already added, then the end row is marked
                        // asleep.
                        if (!additionalTimePeriodOnAsleepStart)
                        {
                            ScheduleTableEntries.Add(new SpecialTimePeriod {SequenceName = specialTime.SequenceName, Time = new TimeSpan(awakeAsleepTime.DtEnd.Hour, awakeAsleepTime.DtEnd.Minute, awakeAsleepTime.DtEnd.Second), BrachialBPInterval = brachialInterval, CentralBPInterval = cbpInterval, IsAwakeTime = true});
                            additionalTimePeriodOnAsleepStart = true;
                        }

                        ScheduleTableEntries.Add(new SpecialTimePeriod {SequenceName = specialTime.SequenceName, Time = specialTime.EndTime, BrachialBPInterval = brachialInterval, CentralBPInterval = cbpInterval, IsAwakeTime = false});
                    }
                }
            }

            // With no row at awake start yet, one is added with the asleep intervals, or with the
            // intervals of the first period in list order that covers awake start.
            if (!additionalTimePeriodOnAwakeStart)
            {
                brachialInterval = asleepBrachialInterval;
                cbpInterval = asleepCbpInterval;

                foreach (var specialTime in additionalTimePeriods)
                {
                    if (IsInAdditionalTimePeriod(awakeAsleepTime.DtStart, specialTime))
                    {
                        brachialInterval = GetBrachialInterval(specialTime.BrachialBPInterval);
                        cbpInterval = specialTime.CentralBPInterval;
                        break;
                    }
                }

                ScheduleTableEntries.Add(new SpecialTimePeriod() {Time = new TimeSpan(awakeAsleepTime.DtStart.Hour, awakeAsleepTime.DtStart.Minute, awakeAsleepTime.DtStart.Second), BrachialBPInterval = brachialInterval, CentralBPInterval = cbpInterval, IsAwakeTime = false});
            }

            // Same fallback for asleep start, defaulting to the awake intervals.
            if (!additionalTimePeriodOnAsleepStart)
            {
                brachialInterval = awakeBrachialInterval;
                cbpInterval = awakeCbpInterval;

                foreach (var specialTime in additionalTimePeriods)
                {
                    if (IsInAdditionalTimePeriod(awakeAsleepTime.DtEnd, specialTime))
                    {
                        brachialInterval = GetBrachialInterval(specialTime.BrachialBPInterval);
                        cbpInterval = specialTime.CentralBPInterval;
                        break;
                    }
                }

                ScheduleTableEntries.Add(new SpecialTimePeriod() {Time = new TimeSpan(awakeAsleepTime.DtEnd.Hour, awakeAsleepTime.DtEnd.Minute, awakeAsleepTime.DtEnd.Second), BrachialBPInterval = brachialInterval, CentralBPInterval = cbpInterval, IsAwakeTime = true});
            }

            // The closing 24:00 row takes the intervals of whichever window IsAwake puts 24:00 in,
            // unless a period covers midnight.
            var awake = HelperFunctions.IsAwake(awakeStartTime, awakeEndTime, new TimeSpan(24, 0, 0));
            brachialInterval = awake ? awakeBrachialInterval : asleepBrachialInterval;
            cbpInterval = awake ? awakeCbpInterval : asleepCbpInterval;

            // Only hour and minute are read by IsInAdditionalTimePeriod, so this stands for
            // midnight; the date plays no part.
            var daysLastEntry = new DateTime(2015,1,1,0,0,0,0);
            
            // Where is evaluated lazily and break stops at the first period in list order that
            // covers midnight.
            foreach (var specialTime in additionalTimePeriods.Where(specialTime => IsInAdditionalTimePeriod(daysLastEntry, specialTime)))
            {
                brachialInterval = GetBrachialInterval(specialTime.BrachialBPInterval);
                cbpInterval = specialTime.CentralBPInterval;
                break;
            }

            // Every table ends with this 24:00 row; FillScheduleFromPeriod later turns it into
            // hour 24.
            ScheduleTableEntries.Add(new SpecialTimePeriod { Time = new TimeSpan(24, 0, 0), BrachialBPInterval = brachialInterval, CentralBPInterval = cbpInterval, IsAwakeTime = awake });
            // TimeSpan ordering puts 24:00 after 23:59, so the closing row stays last after
            // sorting.
            ScheduleTableEntries = ScheduleTableEntries.OrderBy(x => x.Time).ToList();
        }

        /// <summary>
        /// Turns the wrapper's posted messages into progress events: wParam is the operation code
        /// and lParam the percentage done.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Messages for other windows or with another number pass through untouched, with
            // handled left as it was.
            if (windowHandle != hwnd || msg != 1025)
                return windowIntPointer;

            int percentageComplete = (int)lParam;
            var operation = (int)wParam;

            // The hook removes itself when a transfer succeeds or fails and resets the return
            // value, so that final message is not marked handled even after Cancel.
            if (operation == (int)ProgramMonitorTransferProgress.TransferSucceeded || operation == (int)ProgramMonitorTransferProgress.TransferFailed)
            {
                windowIntPointer = IntPtr.Zero;
                src.RemoveHook(WndProc);
            }

            // After Cancel, each later message is marked handled and answered with 65535 until the
            // transfer ends.
            if (windowIntPointer == (IntPtr)65535)
                handled = true;

            var args = new UploadProgressEventArgs
            {
                PercentageOfProgress = percentageComplete,
                OperationInProgress = BPDataConverter.GetMessage(operation),
                ResponseErrorCode = DeviceCommunicationResponseErrorCode.NoError,
                IsOperationSuccessful = true
            };

            OnUploadProgressChanged(args);

            // Every matching message is reported as successful progress; failures here travel only
            // in the operation code.
            return windowIntPointer;
        }
        

        /// <summary>
        /// Looks only at hour and minute. For a period within one day the start is excluded and the
        /// end included: 08:00–10:00 gives false at 08:00, true at 09:30 and at 10:00, false at
        /// 10:01.
        /// </summary>
        private static bool IsInAdditionalTimePeriod(DateTime dateTime, SpecialTimePeriod specialTimePeriod)
        {
            // An end earlier than the start means the period wraps past midnight; an equal start
            // and end also goes to the wrapping branch.
            if (specialTimePeriod.StartTime < specialTimePeriod.EndTime)
            {
                // Times before the start, or in the start minute itself, fall outside.
                if (dateTime.Hour <= specialTimePeriod.StartTime.Hours)
                {
                    if (dateTime.Hour != specialTimePeriod.StartTime.Hours || dateTime.Minute <= specialTimePeriod.StartTime.Minutes)
                    {
                        return false;
                    }
                }

                // Reached only when dateTime is after the start; true up to and including the end
                // minute.
                if (dateTime.Hour < specialTimePeriod.EndTime.Hours || (dateTime.Hour == specialTimePeriod.EndTime.Hours && dateTime.Minute < specialTimePeriod.EndTime.Minutes) || (dateTime.Hour == specialTimePeriod.EndTime.Hours && dateTime.Minute == specialTimePeriod.EndTime.Minutes))
                {
                    return true;
                }
            }
            else if (dateTime.Hour > specialTimePeriod.StartTime.Hours || (dateTime.Hour == specialTimePeriod.StartTime.Hours && dateTime.Minute > specialTimePeriod.StartTime.Minutes) 
                                                                            || (dateTime.Hour == specialTimePeriod.StartTime.Hours && dateTime.Minute == specialTimePeriod.StartTime.Minutes)
                                                                            || (dateTime.Hour < specialTimePeriod.EndTime.Hours || (dateTime.Hour == specialTimePeriod.EndTime.Hours && dateTime.Minute < specialTimePeriod.EndTime.Minutes)))
            {
                // Wrapping case: start included, end excluded, e.g. 22:00–06:00 gives true at
                // 23:00 and 00:00 and false at 06:00; with start equal to end every time is
                // inside.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Compares hour and minute only, ignoring seconds and days, so a 24:00 TimeSpan (Hours 0)
        /// matches a midnight awake time.
        /// </summary>
        private static bool IsSameAsAwakeTime(DateTime awakeTime, TimeSpan timeSpan)
        {
            return timeSpan.Hours == awakeTime.Hour && timeSpan.Minutes == awakeTime.Minute;
        }

        private static bool IsSameAsAsleepTime(DateTime asleepTime, TimeSpan timeSpan)
        {
            return timeSpan.Hours == asleepTime.Hour && timeSpan.Minutes == asleepTime.Minute;
        }

        /// <summary>
        /// Turns a stored brachial index into the device value by subtracting one, with index 0
        /// giving 255: 3 gives 2, 1 gives 0, 0 gives 255.
        /// </summary>
        private static byte GetBrachialInterval(int index)
        {
            return index - 1 != -1 ? (byte)(index - 1) : (byte)255;
        }

        /// <summary>
        /// Error events have zero progress, an empty operation text and IsOperationSuccessful
        /// false; ResponseErrorCode says which step failed.
        /// </summary>
        private void ReportErrorOnUploadConfiguration(DeviceCommunicationResponseErrorCode errorCode)
        {
            var args = new UploadProgressEventArgs
                            {
                                OperationInProgress = string.Empty,
                                PercentageOfProgress = 0,
                                IsOperationSuccessful = false,
                                ResponseErrorCode = errorCode
                            };
            OnUploadProgressChanged(args);
        }

        /// <summary>
        /// The confirmation reuses PercentageOfProgress to carry the count of records already on
        /// the device, and sets ConfirmationMessage to the key of the question.
        /// </summary>
        private void AskForConfirmation(string confirmationMessage, ushort bpRecordCount)
        {
            var args = new UploadProgressEventArgs
                            {
                                OperationInProgress = string.Empty,
                                PercentageOfProgress = bpRecordCount,
                                IsOperationSuccessful = false,
                                ConfirmationMessage = confirmationMessage
                            };
            OnUploadProgressChanged(args);
        }
    }
}
