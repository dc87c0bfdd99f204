/*
 * Reads and writes blood-pressure study data through two entity contexts: the main LANDENEX store
 * holds patient programs, readings, thresholds and pediatric standards, and the LANDENEXSys store
 * holds system and installation parameters. Each public method opens its own short-lived context
 * inside a using block. The class therefore keeps no state beyond two connection strings and two
 * flag strings, and calls need no particular order. GetBPDataByPatientProgramId builds a whole
 * study by copying entity rows into model objects, decrypting selected fields and calling the
 * brachial and central threshold getters, which fall back to the global threshold rows. Failures
 * come out as LANDENEXDbContextException.
 */
using Dapper;
using ElsaFen.LANDENEX.CommonFunctions;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Encrypter;
using ElsaFen.LANDENEX.Encrypter.Factory;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Model.DBContextOperationContracts;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Xml;

namespace ElsaFen.LANDENEX.Schemas
{
    /// <summary>
    /// Implements the study data contract. IDisposable is met by an empty Dispose because no entity
    /// context lives longer than the single call that opened it.
    /// </summary>
    public class ABPMStudyDBContext : IABPMStudyDBContext, IDisposable
    {
        /// <summary>
        /// Installation-parameter key shared by the time-slice prompt getter and setter. A row
        /// created through this key gets an empty description, because the setter passes none.
        /// </summary>
        const string PROMPT_FOR_TIME_SLICE = "PromptForTimeSlice";
        /// <summary>
        /// Installation-parameter key for the custom-encryption import prompt. It is always written
        /// together with the description below, so a row created through this key carries that
        /// text.
        /// </summary>
        const string PROMPT_CUSTOM_ENCRYPTION_IMPORT_KEY = "CustomEncryptionImportWarning";
        /// <summary>
        /// Description stored only when SetInstallationParameter inserts a new row. Updating an
        /// existing row changes its value and leaves its description as it was.
        /// </summary>
        const string PROMPT_CUSTOM_ENCRYPTION_IMPORT_DESCRIPTION = "Show custom encryption warning message before study import";

        /// <summary>
        /// Connection string for LANDENEXEntities, used by every method that touches patient
        /// programs, readings, thresholds or pediatric standards.
        /// </summary>
        readonly string m_ConnectionString;
        /// <summary>
        /// Connection string for LANDENEXSysEntities, used only by the system-parameter lookup in
        /// GetBrachialStandardThresholds and by the installation-parameter getter and setter.
        /// </summary>
        readonly string m_ConnectionStringForLANDENEXSys;
        /// <summary>
        /// Flag text compared against, and written to, the Deleted and
        /// UseBrachialCustom/UseCentralCustom columns and the brachial Threshold.IsGlobal column.
        /// Deleted == N marks a live row, so every read that filters on Deleted keeps only rows
        /// carrying this value.
        /// </summary>
        readonly string N = "N";
        /// <summary>
        /// Flag text meaning "yes": a Threshold row with IsGlobal == Y is the shared global
        /// brachial threshold, and a PatientThreshold with UseBrachialCustom or UseCentralCustom ==
        /// Y makes the threshold getters return the patient's own values.
        /// </summary>
        readonly string Y = "Y";

        /// <summary>
        /// Both connection strings are resolved once here and only read afterwards. No connection
        /// is opened until a method creates an entity context.
        /// </summary>
        public ABPMStudyDBContext()
        {
            m_ConnectionString = ConnectionStringHelper.ConnectionString("LANDENEXModel", "LANDENEX");
            m_ConnectionStringForLANDENEXSys = ConnectionStringHelper.ConnectionString("LANDENEXSysModel", "LANDENEXSys");
        }

        /// <summary>
        /// Works as an existence check for one waveform record of a program. It returns null when
        /// no row matches both the index and the program id, and otherwise returns a fresh object.
        /// </summary>
        public LANDENEXCentralWaveformBPData GetCentralWaveformBPDataByPatientProgramId(long patientProgramId, int index)
        {
            LANDENEXCentralWaveformBPData centralBpDataWaveform = null;
            try
            {
                using (var context = new LANDENEXEntities(m_ConnectionString))
                {
                    // Both conditions must hold on the same row. If several rows match, only the
                    // fact that one exists matters, because nothing from the row is read.
                    if (context.PatientProgramCentralWaveformBPDatas.FirstOrDefault(item => item.Index.Equals(index) && item.PatientProgramID.Equals(patientProgramId)) != null)
                    {
                        // Only the two collections are set, and both start empty. None of the
                        // matching row's column values are copied into the result.
                        centralBpDataWaveform = new LANDENEXCentralWaveformBPData { MeasuredBrachialCuffWaveform = new Collection<string>(), CentralAveragePressurePulse = new Collection<string>() };
                    }

                    context.Dispose();
                }
                // Still null here when the probe found nothing, so callers must handle a null
                // result.
                return centralBpDataWaveform;
            }
            catch (Exception ex)
            {
                // Any database or query failure is rethrown wrapped, so callers only need to catch
                // LANDENEXDbContextException.
                throw new LANDENEXDbContextException(ex);
            }
        }

        /// <summary>
        /// Builds the full study model for one program: patient details, physicians, pre-study
        /// readings, brachial and central readings, waveforms, event codes, time slices, extra time
        /// periods, thresholds and monitor configuration. Central data is included only once the
        /// lockout window has passed.
        /// </summary>
        public LANDENEXPatientProgram GetBPDataByPatientProgramId(long patientProgramId)
        {

            // Created before any lookup so the not-found path below can return it unchanged as an
            // empty model.
            var patientProgram = new LANDENEXPatientProgram();
            // A zero id is rejected before any database work. The throw sits outside the try
            // block, so this ArgumentNullException reaches the caller unwrapped, unlike every
            // later failure.
            if (patientProgramId == 0)
            {
                throw new ArgumentNullException();
            }
            try
            {
                using (var landenexEntity = new LANDENEXEntities(m_ConnectionString))
                {
                    // Deleted programs are treated as absent; only a row whose Deleted flag is N
                    // is loaded.
                    var item = landenexEntity.PatientPrograms.FirstOrDefault(e => e.PatientProgramID == patientProgramId && e.Deleted == N);
                    if (item == null)
                    {
                        // A missing or deleted program yields an empty model rather than null or
                        // an exception, so callers see default property values.
                        return patientProgram;
                    }

                    // One encrypter serves this whole call. It decrypts the monitor-configuration
                    // lockout fields, the first central reading's date and each additional time
                    // period. Every other field is copied in its stored form.
                    var encrypter = EncrypterFactory.GetDatabaseEncrypter();
                    patientProgram.History = item.History;
                    patientProgram.CurrentMedication = item.CurrentMedication;
                    patientProgram.PhysicianIntepretations = item.PhysicianIntepretations;
                    patientProgram.TestReason = item.TestReason;
                    patientProgram.StudyReference = item.StudyReference;

                    // The physician is attached only when the program has an id and the physician
                    // row exists. Otherwise ReferringPhysician keeps whatever value a new
                    // LANDENEXPatientProgram starts with.
                    var referringPhysician = new LANDENEXPhysician();
                    if (item.ReferringPhysicianID.HasValue)
                    {
                        var physicianRecord = landenexEntity.Physicians.FirstOrDefault(c => c.PhysicianID == item.ReferringPhysicianID);
                        if (physicianRecord != null)
                        {
                            referringPhysician.FirstName = physicianRecord.FirstName;
                            referringPhysician.MiddleName = physicianRecord.MiddleName;
                            referringPhysician.LastName = physicianRecord.LastName;
                            patientProgram.ReferringPhysician = referringPhysician;
                        }
                    }
                    // Same rule as the referring physician: the program needs an
                    // InterpretingPhysicianID and a matching Physicians row, or the property is
                    // left untouched.
                    var interpretingPhysician = new LANDENEXPhysician();
                    if (item.InterpretingPhysicianID.HasValue)
                    {
                        var physicianRecord = landenexEntity.Physicians.FirstOrDefault(c => c.PhysicianID == item.InterpretingPhysicianID);
                        if (physicianRecord != null)
                        {
                            interpretingPhysician.FirstName = physicianRecord.FirstName;
                            interpretingPhysician.MiddleName = physicianRecord.MiddleName;
                            interpretingPhysician.LastName = physicianRecord.LastName;
                            patientProgram.InterpretingPhysician = interpretingPhysician;
                        }
                    }
                    if (item.PatientProgramPreStudyBPReadings != null && item.PatientProgramPreStudyBPReadings != null)
                    {
                        // Readings are added in the order the navigation collection yields them,
                        // with no sorting. Add is called on the model's own collection, so this
                        // relies on that collection already existing on a new
                        // LANDENEXPatientProgram.
                        foreach (var reading in item.PatientProgramPreStudyBPReadings)
                        {
                            patientProgram.LandenexPreStudyBpReadings.Add(new LANDENEXPreStudyBPReading
                            {
                                BPReadingAt = reading.BPReadingAt,
                                No = reading.No,
                                Systolic = reading.Systolic,
                                Diastolic = reading.Diastolic,
                                BPReadingDate = reading.BPReadingDate
                            });
                        }
                    }
                    patientProgram.StudyReference = item.StudyReference;
                    patientProgram.Note1 = item.Note1;
                    patientProgram.Note2 = item.Note2;
                    patientProgram.PatientProgramID = item.PatientProgramID;
                    patientProgram.QCReadingCapturePerHour = item.QCReadingCapturePerHoure;
                    patientProgram.QCReadingCapturePercent = item.QCReadingCapturePercent;
                    patientProgram.QCReviewPeriodEnd = item.QCReviewPeriodEnd;
                    patientProgram.QCReviewPeriodStart = item.QCReviewPeriodStart;
                    patientProgram.SiteNumber = item.SiteNumber;
                    patientProgram.StudyName = item.StudyName;
                    patientProgram.StudyNumber = item.StudyNumber;
                    patientProgram.ThresholdAwakeTime = item.ThresholdAwakeTime;
                    patientProgram.ThresholdSleepTime = item.ThresholdSleepTime;
                    patientProgram.ThresholdType = item.ThresholdType;
                    patientProgram.AwakeTime = item.AwakeTime;
                    patientProgram.SleepTime = item.SleepTime;
                    patientProgram.PatientProgramID = item.PatientProgramID;
                    // LandenexPatientID is the key for the two threshold lookups and for the final
                    // Patients query that fills ExternalPatientID.
                    patientProgram.LandenexPatientID = item.PatientID;
                    patientProgram.SpoonedState = item.SpoonedState;
                    // Patient fields are read through the program's Patient navigation while the
                    // context is still open. The threshold fields that follow come from the
                    // Patient row and are separate from the PatientThresholds table used by the
                    // getters below.
                    patientProgram.PatientFirstName = item.Patient.FirstName;
                    patientProgram.PatientMiddleName = item.Patient.MiddleName;
                    patientProgram.PatientLastName = item.Patient.LastName;
                    patientProgram.BirthDate = item.Patient.Birthdate;
                    patientProgram.InsuranceID = item.Patient.InsuranceID;
                    patientProgram.Gender = item.Patient.Gender;
                    patientProgram.Address = item.Patient.Address1;
                    patientProgram.Phone1 = item.Patient.Phone1;
                    patientProgram.Phone2 = item.Patient.Phone2;
                    patientProgram.Race = item.Patient.Race;
                    patientProgram.Height = item.Patient.Height;
                    patientProgram.Weight = item.Patient.Weight;
                    patientProgram.AssuranceId = item.Patient.AssuranceId;
                    patientProgram.Bed = item.Patient.Bed;
                    patientProgram.AwakeSystolicLowThreshold = item.Patient.AwakeSystolicLow;
                    patientProgram.AwakeDiastolicLowThreshold = item.Patient.AwakeDiastolicLow;
                    patientProgram.AsleepSystolicLowThreshold = item.Patient.AsleepSystolicLow;
                    patientProgram.AsleepDiastolicLowThreshold = item.Patient.AsleepDiastolicLow;
                    patientProgram.Physician = item.Patient.Physician;
                    patientProgram.Address1 = item.Patient.Address1;
                    patientProgram.Address2 = item.Patient.Address2;
                    patientProgram.Address3 = item.Patient.Address3;
                    patientProgram.City = item.Patient.City;
                    patientProgram.State = item.Patient.State;
                    patientProgram.PostalCode = item.Patient.PostalCode;
                    patientProgram.Country = item.Patient.Country;
                    patientProgram.InsuranceStatus = item.Patient.InsurancStatus;
                    patientProgram.GroupName = item.Patient.GroupName;

                    // Each getter opens its own context while landenexEntity is still open. Each
                    // returns the patient's custom threshold when flagged, otherwise the global
                    // one, or null when neither exists.
                    patientProgram.BrachialThreshold = GetBrachialBPThreshold(patientProgram.LandenexPatientID);
                    patientProgram.CentralThreshold = GetCentralBPThreshold(patientProgram.LandenexPatientID);

                    // Brachial readings are sorted by RecordID ascending before copying. An empty
                    // ReadingEndDate falls back to ReadingDate, so a reading with end date "" and
                    // start date X ends up with X for both.
                    if (item.PatientProgramBrachialBPdatas.Count > 0)
                    {
                        item.PatientProgramBrachialBPdatas.OrderBy(p => p.RecordID).ToList().ForEach(e =>
                        {
                            patientProgram.BrachialBPData.Add(new AWPBPData
                            {
                                PatientProgramBPDataID = e.PatientProgramBrachialBPDataID,
                                AugmentationPressure = e.AugmentationPressure,
                                DebugCode = e.DebugCode,
                                DiaryComment = e.DiaryComment,
                                Diastolic = e.Diastolic,
                                ErrorCode = e.ErrorCode,
                                EventCode = e.EventCode,
                                EventFlag = e.EventFlag,
                                HeartRate = e.HeartRate,
                                MeanArterialPressure = e.MeanArterialPressure,
                                PulsePressure = e.PulsePressure,
                                ReadingDate = e.ReadingDate,
                                ReadingEndDate = string.IsNullOrEmpty(e.ReadingEndDate) ? e.ReadingDate : e.ReadingEndDate,
                                ReadingType = e.ReadingType,
                                RetryAttempt = e.RetryAttemp,
                                Systolic = e.Systolic,
                                RecordId = e.RecordID,
                                IsTagged = e.IsTagged,
                                Checksum = e.Checksum,
                                QualityControl = e.QualityControl
                            });
                        });
                    }

                    // Despite its name, true means the central lists below are withheld. It starts
                    // true and is recomputed only when a monitor configuration, central readings
                    // and a lockout period all exist, so a program without a monitor configuration
                    // never gets central or waveform data.
                    bool showCentralBpList = true;
                    // Takes the first non-deleted monitor configuration for this program. Any
                    // further rows are ignored.
                    var ipc = landenexEntity.PatientProgramMonitorConfigurations.FirstOrDefault(e => e.PatientProgramId.Equals(patientProgramId) && e.Deleted.Equals(N));
                    if (ipc != null)
                    {
                        // The settings are copied in stored form, so IsCbpPeriodLockout and
                        // CbpLockoutPeriod are still encrypted here. They are decrypted next.
                        patientProgram.MonitorConfigurationSettings = ConvertToMonitorConfiguration(ipc);
                        // Whether the decrypted IsCbpPeriodLockout is empty decides the format of
                        // CbpLockoutPeriod. When it is empty the period is used as stored;
                        // otherwise the period is decrypted first.
                        string isCbpPeriodLockout = encrypter.Decrypt(patientProgram.MonitorConfigurationSettings.IsCbpPeriodLockout);
                        string lockoutPeriod = string.Empty;
                        if (string.IsNullOrEmpty(isCbpPeriodLockout))
                        {
                            //it will be for the old devices when the lockout period settings are coming only with one property
                            lockoutPeriod = patientProgram.MonitorConfigurationSettings.CbpLockoutPeriod;
                        }
                        else
                        {
                            //It will be for the new device when the lockout period parameters are coming in two properties.
                            lockoutPeriod = encrypter.Decrypt(patientProgram.MonitorConfigurationSettings.CbpLockoutPeriod);
                        }
                        // The lockout test runs only when there is at least one central reading
                        // and the chosen period text is non-empty. In every other case
                        // showCentralBpList stays true.
                        if (item.PatientProgramCentralBPDatas.Count > 0 && !string.IsNullOrEmpty(lockoutPeriod))
                        {
                            // The date comes from the first element the central collection yields,
                            // with no ordering applied. It is decrypted, parsed as a long and
                            // converted by BPDataConverter. A non-numeric decrypted value makes
                            // long.Parse throw, and the catch below wraps that exception.
                            DateTime centralBpDateTime = BPDataConverter.GetDateTimeWithRespectToReference(
                                   long.Parse(encrypter.Decrypt(item.PatientProgramCentralBPDatas.ElementAt(0).ReadingDate)));
                            // Default window of 120 minutes, kept whenever the period text does
                            // not parse as a double. For example, "abc" gives 120 and "90" gives
                            // 90.
                            double lockoutMinutes = 120;
                            double d;
                            if (
                                !string.IsNullOrEmpty(lockoutPeriod)
                                && double.TryParse(lockoutPeriod, out d))
                            {
                                lockoutMinutes = d;
                            }
                            // Worked example: lockout 120 minutes, first reading at 10:00. At
                            // 11:30, 10:00 >= 09:30, so the result is true and central data is
                            // withheld. At 12:30, 10:00 < 10:30, so the result is false and
                            // central data is copied.
                            showCentralBpList = IsCbpPeriodLockout(centralBpDateTime, lockoutMinutes);
                        }
                        // Dose-response sequences are attached only inside the
                        // monitor-configuration branch, because they are stored on
                        // MonitorConfigurationSettings. Only each sequence's Duration is carried
                        // over.
                        if (item.PatientProgramDoseResponseSequences != null)
                        {
                            patientProgram.MonitorConfigurationSettings.DoseResponseSequences = new Collection<LANDENEXDoseResponseSequence>();
                            foreach (var doseResponseSequenc in item.PatientProgramDoseResponseSequences)
                            {
                                patientProgram.MonitorConfigurationSettings.DoseResponseSequences.Add(new LANDENEXDoseResponseSequence
                                {
                                    DoseResponseDuration = doseResponseSequenc.Duration
                                });
                            }
                        }
                    }

                    // Central readings are copied only when the lockout has passed. Unlike the
                    // brachial list they are not sorted. Fields, including the encrypted
                    // ReadingDate, are copied as stored without decryption.
                    if (item.PatientProgramCentralBPDatas.Count > 0 && !showCentralBpList)
                    {
                        item.PatientProgramCentralBPDatas.ToList().ForEach(e =>
                        {
                            patientProgram.CentralBPData.Add(new LANDENEXCentralBPData
                            {
                                PatientProgramBPDataID = e.PatientProgramCentralBPDataID,
                                AugmentationPressure = e.AugmentationPressure,
                                DebugCode = e.DebugCode,
                                DiaryComment = e.DiaryComment,
                                Diastolic = e.Diastolic,
                                ErrorCode = e.ErrorCode,
                                EventFlag = e.EventFlag,
                                HeartRate = e.HeartRate,
                                MeanArterialPressure = e.MeanArterialPressure,
                                PulsePressure = e.PulsePressure,
                                ReadingDate = e.ReadingDate,
                                ReadingType = e.ReadingType,
                                RetryAttempt = e.RetryAttemp,
                                Systolic = e.Systolic,
                                AugmentationIndex = e.AugmentationIndex,
                                AugmentationIndex75 = e.AugmentationIndex_75,
                                RecordId = e.RecordID,
                                cIndex = e.CIndex,
                                IsTagged = e.IsTagged,
                                QualityControl = e.QualityControl
                            });
                        });
                    }

                    // Waveforms use the same lockout gate as the central readings. A new
                    // ObservableCollection is created only when there is something to add, so
                    // without waveforms CentralWaveformData keeps the model's own value.
                    if (item.PatientProgramCentralWaveformBPDatas.Count > 0 && !showCentralBpList)
                    {
                        patientProgram.CentralWaveformData = new ObservableCollection<LANDENEXCentralWaveformBPData>();
                        foreach (var centralBpDataWaveform in item.PatientProgramCentralWaveformBPDatas)
                        {
                            var landenexCentralWaveformBpData =
                                new LANDENEXCentralWaveformBPData
                                {
                                    Index = centralBpDataWaveform.Index,
                                    Year = centralBpDataWaveform.Year,
                                    Month = centralBpDataWaveform.Month,
                                    Day = centralBpDataWaveform.Day,
                                    Hour = centralBpDataWaveform.Hour,
                                    Min = centralBpDataWaveform.Min,
                                    Sec = centralBpDataWaveform.Sec,
                                    Retry = centralBpDataWaveform.Retry,
                                    Spare = centralBpDataWaveform.Spare,
                                    Systolic = centralBpDataWaveform.Systolic,
                                    Diastolic = centralBpDataWaveform.Diastolic,
                                    CentralSystolic = centralBpDataWaveform.CentralSystolic,
                                    CentralDaistolic = centralBpDataWaveform.CentralDaistolic,
                                    CentralPulsePressure = centralBpDataWaveform.CentralPulsePressure,
                                    CentralAugmentationPressure = centralBpDataWaveform.CentralAugmentationPressure,
                                    CentralAugmentationIndex = centralBpDataWaveform.CentralAugmentationIndex,
                                    CentralAugmentationIndex75 = centralBpDataWaveform.CentralAugmentationIndex_75,
                                    CentralMeanAttrialPressure = centralBpDataWaveform.CentralMeanAttrialPressure,
                                    CentralHeartRate = centralBpDataWaveform.CentralHeartRate,
                                    CentralQualityControl = centralBpDataWaveform.CentralQualityControl,
                                    CentralErrorCode = centralBpDataWaveform.CentralErrorCode,
                                    CentralDebugCode = centralBpDataWaveform.CentralDebugCode,
                                    Spare2 = centralBpDataWaveform.Spare2,
                                    Spare3 = centralBpDataWaveform.Spare3,
                                    Checksum = centralBpDataWaveform.Checksum,
                                    MeasuredBrachialData = centralBpDataWaveform.MeasuredBrachialCuffWaveform,
                                    CentralAveragePressurePulseData = centralBpDataWaveform.CentralAveragePressurePulse
                                };
                            patientProgram.CentralWaveformData.Add(landenexCentralWaveformBpData);
                        }
                    }
                    // Event codes are rebuilt into a fresh list. Crc32 is cast to uint, a null
                    // LastBpReadingCount becomes 0, and Data is split on commas with empty entries
                    // dropped, so "12,,7," becomes [12, 7]. A non-integer entry makes int.Parse
                    // throw, and the outer catch wraps that exception.
                    if (item.PatientProgramEventCodes != null && item.PatientProgramEventCodes.Count > 0)
                    {
                        patientProgram.BPDataEventCodes = new List<LANDENEXEventCode>();
                        foreach (var eventCode in item.PatientProgramEventCodes)
                        {
                            patientProgram.BPDataEventCodes.Add(new LANDENEXEventCode
                            {
                                Index = eventCode.Index,
                                Code = eventCode.Code,
                                SubCode = eventCode.SubCode,
                                Crc32 = (uint)eventCode.Crc32,
                                LastBpReadingCount = eventCode.LastBpReadingCount == null ? 0 : eventCode.LastBpReadingCount.Value,
                                DataLength = eventCode.DataLength,
                                Year = eventCode.Year,
                                Month = eventCode.Month,
                                Day = eventCode.Day,
                                Hour = eventCode.Hour,
                                Minute = eventCode.Minute,
                                Second = eventCode.Second,
                                Data = eventCode.Data.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList().Select(int.Parse).ToList(),
                                SymbolId = eventCode.SymbolId
                            });
                        }
                    }

                    // Time slices are copied field by field into a new list. When there are none,
                    // TimeSlices is not assigned and keeps the model's default.
                    if (item.PatientProgramTimeSlice.Count > 0)
                    {
                        patientProgram.TimeSlices = new List<LANDENEXTimeSlice>();
                        foreach (var timeSlice in item.PatientProgramTimeSlice)
                        {
                            patientProgram.TimeSlices.Add(new LANDENEXTimeSlice
                            {
                                PatientProgramTimeSliceID = timeSlice.PatientProgramTimeSliceID,
                                StartTime = timeSlice.StartTime,
                                EndTime = timeSlice.EndTime,
                                TimeSliceName = timeSlice.TimeSliceName,
                                RecordID = timeSlice.RecordID
                            });
                        }
                    }

                    // Each additional period is stored encrypted. Every field is decrypted before
                    // parsing, so a decrypted start of "08:30:00" becomes a TimeSpan of 8 h 30
                    // min. Interval text outside 0–255 or non-numeric makes Byte.Parse throw, and
                    // the outer catch wraps that exception.
                    if (item.PatientProgramAdditionalTimePeriods != null && item.PatientProgramAdditionalTimePeriods.Count > 0)
                    {
                        patientProgram.AdditionalTimePeriods = new List<SpecialTimePeriod>();
                        foreach (var timePeriodSettings in item.PatientProgramAdditionalTimePeriods)
                        {
                            patientProgram.AdditionalTimePeriods.Add(new SpecialTimePeriod()
                            {
                                SequenceName = encrypter.Decrypt(timePeriodSettings.SequenceName),
                                StartTime = TimeSpan.Parse(encrypter.Decrypt(timePeriodSettings.StartTime)),
                                EndTime = TimeSpan.Parse(encrypter.Decrypt(timePeriodSettings.EndTime)),
                                BrachialBPInterval = Byte.Parse(encrypter.Decrypt(timePeriodSettings.BrachialBPInterval)),
                                CentralBPInterval = Byte.Parse(encrypter.Decrypt(timePeriodSettings.CentralBPInterval))
                            });
                        }
                    }

                    //Retrieving External Patient Id
                    Patient patientInformation = landenexEntity.Patients.FirstOrDefault(p => p.PatientID.Equals(patientProgram.LandenexPatientID));
                    // ExternalPatientID comes from a separate Patients query keyed by
                    // LandenexPatientID. When no row matches, the property is left unset and the
                    // rest of the model is still returned.
                    if (patientInformation != null)
                    {
                        patientProgram.ExternalPatientID = patientInformation.ExternalPatientID;
                    }
                }
                // Returned after the context is disposed. Every collection and value has already
                // been copied, so the model holds no entity objects.
                return patientProgram;
            }
            catch (Exception exception)
            {
                // Every failure inside the try, including parse errors in decrypted fields,
                // reaches callers as LANDENEXDbContextException.
                throw new LANDENEXDbContextException(exception);
            }
        }

        /// <summary>
        /// Returns true while dateTime is no older than lockoutPeriod minutes before the local
        /// clock's now. For example, with a 60-minute period and now at 14:00, 13:15 gives true and
        /// 12:55 gives false.
        /// </summary>
        private bool IsCbpPeriodLockout(DateTime dateTime, double lockoutPeriod)
        {
            return dateTime >= DateTime.Now.AddMinutes(-lockoutPeriod);
        }

        /// <summary>
        /// Copies a stored monitor configuration into the model type field by field, with no
        /// decryption. A null QualityControlChecksumMatched becomes true, and every other value is
        /// carried over as it is.
        /// </summary>
        private LANDENEXMonitorConfigurationSettings ConvertToMonitorConfiguration(PatientProgramMonitorConfiguration patientProgramMonitorConfiguration)
        {
            var monitorConfigSettings = new LANDENEXMonitorConfigurationSettings
            {
                Version = patientProgramMonitorConfiguration.Version,
                AdvanceType = patientProgramMonitorConfiguration.AdvanceType,
                AudibleAlerts = patientProgramMonitorConfiguration.AudibleAlerts,
                DayNightButton = patientProgramMonitorConfiguration.DayNightButton,
                DisplayResults = patientProgramMonitorConfiguration.DisplayResults,
                EventMarking = patientProgramMonitorConfiguration.EventMarking,
                HoursReading = patientProgramMonitorConfiguration.HoursContainingValidReadings,
                IntervalType = patientProgramMonitorConfiguration.IntervalType,
                QualityControlChecksumMatched = patientProgramMonitorConfiguration.QualityControlChecksumMatched ?? true,
                IsQualityControlAdded = patientProgramMonitorConfiguration.IsQualityControlAdded,
                ManualReading = patientProgramMonitorConfiguration.ManualReading,
                MaxPressure = patientProgramMonitorConfiguration.MaxPressure,
                MinTimeBetweenReading = patientProgramMonitorConfiguration.MinTimeBetweenReading,
                QCReviewPeriodEnd = patientProgramMonitorConfiguration.QCReviewPeriodEnd,
                QCReviewPeriodStart = patientProgramMonitorConfiguration.QCReviewPeriodStart,
                ReadingCapturePercent = patientProgramMonitorConfiguration.ScheduledReadingCapturedPercent,
                ReadingCapturePerHour = patientProgramMonitorConfiguration.ReadingsRequiredPerHour,
                RetryAttempts = patientProgramMonitorConfiguration.RetryAttempts,
                SiteNumber = patientProgramMonitorConfiguration.SiteNumber,
                StudyNumber = patientProgramMonitorConfiguration.StudyNumber,
                TimeZoneDiff = patientProgramMonitorConfiguration.TimeZoneDiff,
                ScheduledReadingCapturedResult = patientProgramMonitorConfiguration.ScheduledReadingCapturedResult,
                HoursContainingValidReadingsResult = patientProgramMonitorConfiguration.HoursContainingValidReadingsResult,
                ReadingsRequiredPerHourResult = patientProgramMonitorConfiguration.ReadingsRequiredPerHourResult,
                DeviceModel = patientProgramMonitorConfiguration.DeviceModel,
                DeviceSerialNumber = patientProgramMonitorConfiguration.DeviceSerialNumber,
                FirmwareVersionBP = patientProgramMonitorConfiguration.FirmwareVersionBP,
                FirmwareVersionCBP = patientProgramMonitorConfiguration.FirmwareVersionCBP,
                FirmwareVersionUI = patientProgramMonitorConfiguration.FirmwareVersionUI,
                FirmwareVersionSafety = patientProgramMonitorConfiguration.FirmwareVersionSafety,
                CbpLockoutPeriod = patientProgramMonitorConfiguration.CbpLockoutPeriod,
                StartStudyInFiveMinutes = patientProgramMonitorConfiguration.StartStudyInFiveMinutes,
                SphygmoCor = patientProgramMonitorConfiguration.SphygmoCor,
                IsIncludeCbpStatus = patientProgramMonitorConfiguration.IsIncludeCbpStatus,
                IsCbpEnabledStatus = patientProgramMonitorConfiguration.IsCbpEnabledStatus,
                BluetoothEnabledStatus = patientProgramMonitorConfiguration.BluetoothEnabledStatus,
                IsCbpPeriodLockout = patientProgramMonitorConfiguration.IsCbpPeriodLockout
            };

            // The caller owns the returned object and decrypts the lockout fields itself.
            // DoseResponseSequences is left for GetBPDataByPatientProgramId to fill.
            return monitorConfigSettings;
        }

        /// <summary>
        /// Reads the system-wide brachial threshold table stored as XML under the
        /// BrachialThresholds system parameter. It returns the awake and asleep systolic and
        /// diastolic values for the requested standard. Only Default, JNC7AHA and ESH have matching
        /// tables; any other standard returns a BPThreshold with default values.
        /// </summary>
        public BPThreshold GetBrachialStandardThresholds(BrachialBPStandard brachialBpStandard)
        {
            try
            {
                var brachialThreshold = new BPThreshold();
                using (var landenexSysEntity = new LANDENEXSysEntities(m_ConnectionStringForLANDENEXSys))
                {

                    // Only the first parameter with this exact key is read. When none exists, the
                    // method returns a BPThreshold whose values are all at their defaults.
                    var systemParameter = landenexSysEntity.SystemParameters
                        .FirstOrDefault(x => x.SysParamKey == "BrachialThresholds");
                    if (systemParameter != null)
                    {
                        // The XML is read from the parameter string in memory. Setting XmlResolver
                        // to null stops the reader from resolving external resources named in the
                        // text.
                        var xSet = new XmlTextReader(new System.IO.StringReader(systemParameter.ParamValue));
                        xSet.XmlResolver = null;
                        var ds = new DataSet();
                        // With XmlReadMode.Auto, DataSet infers one table per element name. A
                        // table named DefaultAwake is then matched below as DEFAULTAWAKE, whatever
                        // its letter case in the XML.
                        ds.ReadXml(xSet, XmlReadMode.Auto);

                        // The row-count guard looks only at the first table. Each matched table
                        // below reads Rows[0], so every table it matches must have at least one
                        // row.
                        if (ds.Tables.Count > 0 && ds.Tables[0] != null)
                        {
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                // Every table is visited. For a given standard the awake and
                                // asleep tables fill different fields, so their order in the XML
                                // does not matter.
                                foreach (DataTable dt in ds.Tables)
                                {
                                    int thresholdValue;
                                    // Only the first row's Sys and Dia are read. For example,
                                    // Default with a DefaultAwake row of Sys "135" and Dia "85"
                                    // gives AwakeSystolic 135 and AwakeDiastolic 85.
                                    if (brachialBpStandard == BrachialBPStandard.Default &&
                                        dt.TableName.ToUpper() == "DEFAULTAWAKE")
                                    {
                                        if (dt.Rows[0]["Sys"] != null)
                                        {
                                            // A failed parse sets thresholdValue to 0, and that 0
                                            // is assigned. A DBNull cell passes the null check,
                                            // turns into an empty string and also yields 0.
                                            int.TryParse(dt.Rows[0]["Sys"].ToString(), out thresholdValue);
                                            brachialThreshold.AwakeSystolic = thresholdValue;
                                        }
                                        if (dt.Rows[0]["Dia"] != null)
                                        {
                                            int.TryParse(dt.Rows[0]["Dia"].ToString(), out thresholdValue);
                                            brachialThreshold.AwakeDiastolic = thresholdValue;
                                        }
                                    }
                                    else if (brachialBpStandard == BrachialBPStandard.Default &&
                                        dt.TableName.ToUpper() == "DEFAULTASLEEP")
                                    {
                                        if (dt.Rows[0]["Sys"] != null)
                                        {
                                            int.TryParse(dt.Rows[0]["Sys"].ToString(), out thresholdValue);
                                            brachialThreshold.AsleepSystolic = thresholdValue;
                                        }
                                        if (dt.Rows[0]["Dia"] != null)
                                        {
                                            int.TryParse(dt.Rows[0]["Dia"].ToString(), out thresholdValue);
                                            brachialThreshold.AsleepDiastolic = thresholdValue;
                                        }
                                    }

                                    // Each standard has its own if/else-if pair. At most one pair
                                    // can match a table, and only for the requested standard.
                                    if (brachialBpStandard == BrachialBPStandard.JNC7AHA &&
                                        dt.TableName.ToUpper() == "JNC7AHAAWAKE")
                                    {
                                        if (dt.Rows[0]["Sys"] != null)
                                        {
                                            int.TryParse(dt.Rows[0]["Sys"].ToString(), out thresholdValue);
                                            brachialThreshold.AwakeSystolic = thresholdValue;
                                        }
                                        if (dt.Rows[0]["Dia"] != null)
                                        {
                                            int.TryParse(dt.Rows[0]["Dia"].ToString(), out thresholdValue);
                                            brachialThreshold.AwakeDiastolic = thresholdValue;
                                        }
                                    }
                                    else if (brachialBpStandard == BrachialBPStandard.JNC7AHA &&
                                        dt.TableName.ToUpper() == "JNC7AHAASLEEP")
                                    {
                                        if (dt.Rows[0]["Sys"] != null)
                                        {
                                            int.TryParse(dt.Rows[0]["Sys"].ToString(), out thresholdValue);
                                            brachialThreshold.AsleepSystolic = thresholdValue;
                                        }
                                        if (dt.Rows[0]["Dia"] != null)
                                        {
                                            int.TryParse(dt.Rows[0]["Dia"].ToString(), out thresholdValue);
                                            brachialThreshold.AsleepDiastolic = thresholdValue;
                                        }
                                    }

                                    // ESH tables are handled exactly like the Default and JNC7AHA
                                    // pairs above: only the first row's Sys and Dia are read.
                                    if (brachialBpStandard == BrachialBPStandard.ESH &&
                                        dt.TableName.ToUpper() == "ESHAWAKE")
                                    {
                                        if (dt.Rows[0]["Sys"] != null)
                                        {
                                            int.TryParse(dt.Rows[0]["Sys"].ToString(), out thresholdValue);
                                            brachialThreshold.AwakeSystolic = thresholdValue;
                                        }
                                        if (dt.Rows[0]["Dia"] != null)
                                        {
                                            int.TryParse(dt.Rows[0]["Dia"].ToString(), out thresholdValue);
                                            brachialThreshold.AwakeDiastolic = thresholdValue;
                                        }
                                    }
                                    else if (brachialBpStandard == BrachialBPStandard.ESH &&
                                        dt.TableName.ToUpper() == "ESHASLEEP")
                                    {
                                        if (dt.Rows[0]["Sys"] != null)
                                        {
                                            int.TryParse(dt.Rows[0]["Sys"].ToString(), out thresholdValue);
                                            brachialThreshold.AsleepSystolic = thresholdValue;
                                        }
                                        if (dt.Rows[0]["Dia"] != null)
                                        {
                                            int.TryParse(dt.Rows[0]["Dia"].ToString(), out thresholdValue);
                                            brachialThreshold.AsleepDiastolic = thresholdValue;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The result holds only the values found. A missing table or cell leaves that
                // field at its default.
                return brachialThreshold;
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
        }

        /// <summary>
        /// Lists one entry for each live program of the patient that has at least one brachial
        /// reading. Entries are numbered from 1 in the order the database returns the programs.
        /// </summary>
        public IList<PatientStudy> GetPatientStudiesByPatientId(long patientId)
        {
            try
            {
                IList<PatientStudy> studies = new List<PatientStudy>();
                using (var context = new LANDENEXEntities(m_ConnectionString))
                {
                    // The query is deferred. Count() and the foreach below each send it to the
                    // database.
                    var patientPrograms = context.PatientPrograms.Where(e => e.PatientID == patientId && e.Deleted == N);
                    // A patient with no live programs gets an empty list, never null.
                    if (patientPrograms.Count() == 0)
                    {
                        return studies;
                    }
                    // The counter advances only for programs that are added. Programs A (3
                    // readings), B (none) and C (5 readings) become study 1 and study 2.
                    int i = 1;
                    foreach (var item in patientPrograms)
                    {
                        // Programs with no brachial readings are skipped, because they have no
                        // start or end date to report.
                        int patientProgramBrachialBPdatasCount = item.PatientProgramBrachialBPdatas.Count;
                        if (patientProgramBrachialBPdatasCount == 0)
                        {
                            continue;
                        }

                        // Start and end are the ReadingDate values of the lowest and highest
                        // RecordID, not the earliest and latest dates.
                        var study = new PatientStudy
                                    {
                                        EndDate = item.PatientProgramBrachialBPdatas.OrderBy(p => p.RecordID).Select(p => p.ReadingDate).LastOrDefault(),
                                        StartDate = item.PatientProgramBrachialBPdatas.OrderBy(p => p.RecordID).Select(p => p.ReadingDate).FirstOrDefault(),
                                        PatientProgramId = item.PatientProgramID,
                                        StudyNumber = i
                                    };
                        studies.Add(study);
                        i++;
                    }
                }
                return studies;
            }
            catch (Exception ex)
            {
                throw new LANDENEXDbContextException(ex);
            }
        }

        /// <summary>
        /// Reads a boolean installation flag. A missing row or a value bool.TryParse rejects both
        /// count as true, so "True" and "false" parse, but "0", "no" and "" all give true.
        /// </summary>
        bool GetInstallationParameter(string key)
        {
            try
            {
                using (var landenexSysEntity = new LANDENEXSysEntities(m_ConnectionStringForLANDENEXSys))
                {
                    var rec = landenexSysEntity.InstallationParameters
                        .FirstOrDefault(x => x.ParamKey == key);
                    if (rec != null)
                    {
                        bool val;
                        // bool.TryParse ignores letter case, so values written by
                        // SetInstallationParameter ("True"/"False") round-trip exactly.
                        if (!bool.TryParse(rec.ParamValue, out val))
                        {
                            val = true;
                        }
                        return val;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
        }

        /// <summary>
        /// Inserts or updates one installation flag and saves it in a single SaveChanges. The value
        /// is stored as bool.ToString(), which GetInstallationParameter parses back.
        /// </summary>
        void SetInstallationParameter(string key, bool value, string description = "")
        {
            try
            {
                using (var landenexSysEntity = new LANDENEXSysEntities(m_ConnectionStringForLANDENEXSys))
                {
                    var rec = landenexSysEntity.InstallationParameters
                        .FirstOrDefault(x => x.ParamKey == key);
                    if (rec != null)
                    {
                        // For an existing row only the value changes. The description argument is
                        // used only when a row is created.
                        rec.ParamValue = value.ToString();
                    }
                    else
                    {
                        // A missing key creates a new row holding the key, the value text and the
                        // description, which defaults to empty.
                        landenexSysEntity.InstallationParameters.AddObject(new Schemas.InstallationParameter
                        {
                            ParamKey = key,
                            ParamValue = value.ToString(),
                            ParamDescription = description
                        });
                    }
                    landenexSysEntity.SaveChanges();
                }
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
        }

        /// <summary>
        /// Looks up the pediatric 24-hour, awake and asleep systolic and diastolic standards for a
        /// height band, gender, percentile and reference. The band is chosen by the reference, and
        /// each value is rounded to a whole number.
        /// </summary>
        public PediatricBpStandard GetPediatricBpStandard(double height, GenderEnum gender, Percentile percentile, PediatricBpReference bpReference)
        {
            try
            {
                decimal heightMax = 0;
                decimal heightMin = 0;
                // Percentile is matched by its numeric enum value written as text, and gender and
                // reference by their enum names. These strings must match the table's stored text.
                string percentileValue = Convert.ToString((int)percentile);
                string genderValue = gender.ToString();
                PediatricBpStandard pediatricBpStandard = new PediatricBpStandard();
                string bpRefStd = bpReference.ToString();
                switch (bpReference)
                {
                    // AAP uses the 10 cm band that contains the height: 123.4 gives diff 3.4, min
                    // 120 and max 130. Because the upper bound is exclusive, a height of exactly
                    // 130 falls into 130–140.
                    case PediatricBpReference.AAP:
                        double diff = height % 10;
                        heightMax = Convert.ToDecimal(height + (10 - diff));
                        heightMin = Convert.ToDecimal(height - diff);
                        break;
                    // ESH centres a 9 cm band on the height: 123.4 searches from 118.9 up to, but
                    // not including, 127.9.
                    case PediatricBpReference.ESH:
                        double range = 4.5;
                        heightMax = Convert.ToDecimal(height + range);
                        heightMin = Convert.ToDecimal(height - range);
                        break;
                    // Any other reference leaves both bounds at 0. The query then asks for heights
                    // >= 0 and < 0, matches nothing, and returns an empty standard.
                    default:
                        break;
                }
                using (var context = new LANDENEXEntities(m_ConnectionString))
                {
                    // The band is inclusive at the bottom and exclusive at the top, and
                    // StandardType is compared ignoring case. Each FirstOrDefault below runs this
                    // filter again with its own period condition.
                    var pediatricsBPStandards = context.PediatricsBPStandards.Where(c => c.Gender.Equals(genderValue) && c.Percentile.Equals(percentileValue) && c.Height >= heightMin && c.Height < heightMax && c.StandardType.Equals(bpRefStd, StringComparison.OrdinalIgnoreCase));
                    if (pediatricsBPStandards != null && pediatricsBPStandards.Any())
                    {
                        // The first row whose period is 24Hr, compared ignoring case, supplies the
                        // overall values. When none exists, the overall fields stay at their
                        // defaults.
                        var standard = pediatricsBPStandards.FirstOrDefault(c => c.StatisticTimePeriod.Equals("24Hr", StringComparison.OrdinalIgnoreCase));
                        if (standard != null)
                        {
                            // MidpointRounding.AwayFromZero turns 112.5 into 113 and 112.4 into
                            // 112, rather than rounding halves to even.
                            pediatricBpStandard.StdOverallSystolic = Math.Round(Convert.ToDouble(standard.Systolic), MidpointRounding.AwayFromZero);
                            pediatricBpStandard.StdOverallDiatoslic = Math.Round(Convert.ToDouble(standard.Diastolic), MidpointRounding.AwayFromZero);
                        }
                        standard = pediatricsBPStandards.FirstOrDefault(c => c.StatisticTimePeriod.Equals("Awake", StringComparison.OrdinalIgnoreCase));
                        if (standard != null)
                        {
                            pediatricBpStandard.StdAwakeSystolic = Math.Round(Convert.ToDouble(standard.Systolic), MidpointRounding.AwayFromZero);
                            pediatricBpStandard.StdAwakeDiastolic = Math.Round(Convert.ToDouble(standard.Diastolic), MidpointRounding.AwayFromZero);
                        }
                        standard = pediatricsBPStandards.FirstOrDefault(c => c.StatisticTimePeriod.Equals("Asleep", StringComparison.OrdinalIgnoreCase));
                        if (standard != null)
                        {
                            pediatricBpStandard.StdAsleepSystolic = Math.Round(Convert.ToDouble(standard.Systolic), MidpointRounding.AwayFromZero);
                            pediatricBpStandard.StdAsleepDiastolic = Math.Round(Convert.ToDouble(standard.Diastolic), MidpointRounding.AwayFromZero);
                        }
                    }
                }
                // Statistic periods with no row leave their fields at the default of a new
                // PediatricBpStandard.
                return pediatricBpStandard;
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
        }

        /// <summary>
        /// Returns the patient's own brachial threshold when their PatientThreshold is flagged
        /// custom, otherwise the global one from GetGlobalBrachialThreshold, which may be null.
        /// </summary>
        public BPThreshold GetBrachialBPThreshold(long patientId)
        {
            try
            {
                BPThreshold pBPThreshold = null;
                using (var context = new LANDENEXEntities(m_ConnectionString))
                {

                    // Only a record with UseBrachialCustom == Y counts. A record pointing at the
                    // global row with the flag N falls through to the global lookup.
                    var patientThreshold = context.PatientThresholds.FirstOrDefault(x => x.PatientID == patientId && x.UseBrachialCustom == Y);

                    if (patientThreshold != null)
                    {
                        // The values come from the linked Threshold row. An empty GlobalStandard
                        // means Custom; otherwise the name is parsed ignoring case, so "esh" gives
                        // ESH and an unknown name throws and is wrapped. A null or 0 height
                        // becomes 120, an empty unit becomes Cmkg, and an empty gender becomes M.
                        pBPThreshold = new BPThreshold
                        {
                            IsGlobal = false,
                            AwakeSystolic = patientThreshold.Threshold.AwakeSystolic,
                            AwakeDiastolic = patientThreshold.Threshold.AwakeDiastolic,
                            AsleepSystolic = patientThreshold.Threshold.AsleepSystolic,
                            AsleepDiastolic = patientThreshold.Threshold.AsleepDiastolic,
                            BrachialBPStandard = string.IsNullOrEmpty(patientThreshold.Threshold.GlobalStandard) ?
                                BrachialBPStandard.Custom :
                                ((BrachialBPStandard)Enum.Parse(typeof(BrachialBPStandard), patientThreshold.Threshold.GlobalStandard, true)),
                            HeightInCentimeters = ((int?)patientThreshold.Height == null || (int?)patientThreshold.Height == 0) ? 120 : (int)patientThreshold.Height,
                            Units = string.IsNullOrEmpty(patientThreshold.Unit) ? UnitEnum.Cmkg.ToString() : patientThreshold.Unit,
                            Gender = string.IsNullOrEmpty(patientThreshold.Gender) ? GenderEnum.M.ToString() : patientThreshold.Gender
                        };
                    }
                }
                // The global lookup runs after this context is disposed and opens its own context.
                return pBPThreshold ?? GetGlobalBrachialThreshold();
            }
            catch (LANDENEXDbContextException)
            {
                // Exceptions from GetGlobalBrachialThreshold are already wrapped, so they are
                // rethrown as they are instead of being wrapped a second time.
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
        }

        /// <summary>
        /// Central counterpart of GetBrachialBPThreshold: it returns the patient's custom central
        /// threshold when flagged, otherwise the global central threshold, which may be null.
        /// </summary>
        public BPThreshold GetCentralBPThreshold(long patientId)
        {
            try
            {
                BPThreshold bpThreshold = null;
                using (var context = new LANDENEXEntities(m_ConnectionString))
                {
                    // Only a record with UseCentralCustom == Y counts, and the values come from
                    // its linked CentralThreshold row.
                    var pThreshold = context.PatientThresholds.FirstOrDefault(x => x.PatientID == patientId && x.UseCentralCustom == Y);
                    if (pThreshold != null)
                    {
                        // Central thresholds carry no diastolic values. IsAwake mirrors
                        // IsAwakeActive, an empty gender becomes M, and height and units are not
                        // set.
                        bpThreshold = new BPThreshold
                        {
                            IsGlobal = false,
                            AwakeSystolic = pThreshold.CentralThreshold.CentralAwakeSystolic,
                            AsleepSystolic = pThreshold.CentralThreshold.CentralAsleepSystolic,
                            AwakeCpp = pThreshold.CentralThreshold.CPPAwake,
                            AsleepCpp = pThreshold.CentralThreshold.CPPAsleep,
                            AwakeCap = pThreshold.CentralThreshold.CAPAwake,
                            AsleepCap = pThreshold.CentralThreshold.CAPAsleep,
                            AwakeCaix = pThreshold.CentralThreshold.CAIXAwake,
                            AsleepCaix = pThreshold.CentralThreshold.CAIXAsleep,
                            AwakeCaix75 = pThreshold.CentralThreshold.CAIX75Awake,
                            AsleepCaix75 = pThreshold.CentralThreshold.CAIX75Asleep,
                            IsAwake = pThreshold.CentralThreshold.IsAwakeActive,
                            Gender = string.IsNullOrEmpty(pThreshold.Gender) ? GenderEnum.M.ToString() : pThreshold.Gender
                        };
                    }
                }
                // Same fallback as the brachial getter. The global call opens its own context
                // after this one is disposed.
                return bpThreshold ?? GetGlobalCentralThreshold();
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
        }

        /// <summary>
        /// Returns the single shared brachial threshold marked IsGlobal == Y, or null when none
        /// exists.
        /// </summary>
        public BPThreshold GetGlobalBrachialThreshold()
        {
            try
            {
                BPThreshold bpThreshold = null;
                using (var context = new LANDENEXEntities(m_ConnectionString))
                {
                    // Brachial thresholds mark the global row with the Y text flag, while central
                    // thresholds use a boolean.
                    var threshold = context.Thresholds.FirstOrDefault(x => x.IsGlobal == Y);
                    if (threshold != null)
                    {
                        BrachialBPStandard standard = BrachialBPStandard.Custom;
                        // Enum.TryParse here is case-sensitive and overwrites the Custom starting
                        // value. On failure, for example an empty GlobalStandard, it yields the
                        // enum's zero value.
                        Enum.TryParse(threshold.GlobalStandard, out standard);
                        bpThreshold = new BPThreshold
                        {
                            IsGlobal = true,
                            AwakeSystolic = threshold.AwakeSystolic,
                            AwakeDiastolic = threshold.AwakeDiastolic,
                            AsleepSystolic = threshold.AsleepSystolic,
                            AsleepDiastolic = threshold.AsleepDiastolic,
                        };
                        // The standard is assigned only when the parsed value is not Custom.
                        // Otherwise BrachialBPStandard keeps the default a new BPThreshold starts
                        // with.
                        if (standard != BrachialBPStandard.Custom)
                            bpThreshold.BrachialBPStandard = standard;
                    }
                    // Height, units and gender are not set on the global threshold. Callers
                    // wanting them read the patient record instead.
                    return bpThreshold;
                }
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
        }

        /// <summary>
        /// Returns the shared central threshold marked global, or null when none exists.
        /// </summary>
        public BPThreshold GetGlobalCentralThreshold()
        {
            try
            {
                BPThreshold bpThreshold = null;
                using (var context = new LANDENEXEntities(m_ConnectionString))
                {
                    // CentralThresholds.IsGlobal is a boolean, unlike the Y/N text used by
                    // Thresholds.
                    var centralThreshold = context.CentralThresholds.FirstOrDefault(x => x.IsGlobal.Equals(true));
                    if (centralThreshold != null)
                    {
                        // IsAwake and Gender are not filled here, unlike the patient-specific
                        // central threshold.
                        bpThreshold = new BPThreshold
                        {
                            IsGlobal = true,
                            AwakeSystolic = centralThreshold.CentralAwakeSystolic,
                            AsleepSystolic = centralThreshold.CentralAsleepSystolic,
                            AwakeCpp = centralThreshold.CPPAwake,
                            AsleepCpp = centralThreshold.CPPAsleep,
                            AwakeCap = centralThreshold.CAPAwake,
                            AsleepCap = centralThreshold.CAPAsleep,
                            AwakeCaix = centralThreshold.CAIXAwake,
                            AsleepCaix = centralThreshold.CAIXAsleep,
                            AwakeCaix75 = centralThreshold.CAIX75Awake,
                            AsleepCaix75 = centralThreshold.CAIX75Asleep
                        };
                    }
                    return bpThreshold;
                }
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
        }

        /// <summary>
        /// This saves the BP Threshold but doesn't create a new Global Threshold if the provided threshold matches the Global Threshold
        /// </summary>
        /// <param name="bpThreshold">BP Threshold</param>
        /// <param name="patientId">Patient Id</param>
        /// <param name="loggedInUserId">logged in User id</param>
        public void UpdateThresholds(BPThreshold bpThreshold, long patientId, string loggedInUserId)
        {
            // Brachial thresholds only: a global threshold edits the shared row and turns off the
            // patient's custom flag, while a custom threshold edits or creates the patient's own
            // row. Everything except a newly created Threshold is committed by the final
            // SaveChanges.
            try
            {
                using (var context = new LANDENEXEntities(m_ConnectionString))
                {
                    // The IsGlobal flag on the incoming threshold, not its values, decides which
                    // rows are changed.
                    if (bpThreshold.IsGlobal)
                    {

                        // When no global row exists, no values are stored, but the patient's
                        // custom flag below is still cleared.
                        var threshold = context.Thresholds.FirstOrDefault(x => x.IsGlobal == Y);
                        if (threshold != null)
                        {
                            threshold.AwakeSystolic = bpThreshold.AwakeSystolic;
                            threshold.AwakeDiastolic = bpThreshold.AwakeDiastolic;
                            threshold.AsleepSystolic = bpThreshold.AsleepSystolic;
                            threshold.AsleepDiastolic = bpThreshold.AsleepDiastolic;
                            threshold.ModifiedBy = loggedInUserId;
                            threshold.ModifiedOn = DateTime.UtcNow;
                            // Deleted is reset to N, so a previously deleted global row becomes
                            // live again. The GlobalStandard assignment after it keeps only
                            // JNC7AHA, ESH, BP_ABPM_Guildline and Canadian_Hypertension_Society by
                            // name and stores an empty string for any other standard.
                            threshold.Deleted = N;

                            //Update Global Standard
                            threshold.GlobalStandard = bpThreshold.BrachialBPStandard == BrachialBPStandard.JNC7AHA
                                ? BrachialBPStandard.JNC7AHA.ToString()
                                : bpThreshold.BrachialBPStandard == BrachialBPStandard.ESH
                                    ? BrachialBPStandard.ESH.ToString()
                                    : bpThreshold.BrachialBPStandard == BrachialBPStandard.BP_ABPM_Guildline
                                    ? BrachialBPStandard.BP_ABPM_Guildline.ToString()
                                    : bpThreshold.BrachialBPStandard == BrachialBPStandard.Canadian_Hypertension_Society
                                        ? BrachialBPStandard.Canadian_Hypertension_Society.ToString()
                                        : string.Empty;
                        }

                        //Update Patient custom record
                        var patientThreshold = context.PatientThresholds.FirstOrDefault(x => x.PatientID == patientId);
                        // Only the flag and audit fields change. The record's Threshold link and
                        // stored custom values stay in place, so GetBrachialBPThreshold simply
                        // switches to the global row.
                        if (patientThreshold != null)
                        {
                            patientThreshold.UseBrachialCustom = N;
                            patientThreshold.ModifiedBy = loggedInUserId;
                            patientThreshold.ModifiedOn = DateTime.UtcNow;
                        }
                    }
                    else
                    {
                        // Custom rows keep only two standard names. JNC7AHA or ESH is stored as an
                        // empty string, which GetBrachialBPThreshold later reads back as Custom.
                        var xIfCustom = bpThreshold.BrachialBPStandard.Equals(BrachialBPStandard.BP_ABPM_Guildline)
                            ? BrachialBPStandard.BP_ABPM_Guildline.ToString()
                            : bpThreshold.BrachialBPStandard.Equals(BrachialBPStandard.Canadian_Hypertension_Society)
                                ? BrachialBPStandard.Canadian_Hypertension_Society.ToString()
                                : string.Empty;

                        //Fetch the Patient's BP Threshold
                        var pThreshold = context.PatientThresholds.FirstOrDefault(x => x.PatientID == patientId);
                        // An existing patient record has its linked Threshold edited in place
                        // instead of receiving a new row.
                        if (pThreshold != null)
                        {
                            var threshold = pThreshold.Threshold;
                            if (threshold != null)
                            {
                                threshold.AwakeSystolic = bpThreshold.AwakeSystolic;
                                threshold.AwakeDiastolic = bpThreshold.AwakeDiastolic;
                                threshold.AsleepSystolic = bpThreshold.AsleepSystolic;
                                threshold.AsleepDiastolic = bpThreshold.AsleepDiastolic;
                                threshold.ModifiedBy = loggedInUserId;
                                threshold.ModifiedOn = DateTime.UtcNow;
                                threshold.Deleted = N;
                                threshold.GlobalStandard = xIfCustom;
                            }
                            // The patient is switched to custom thresholds and their height, units
                            // and gender are replaced with the incoming values.
                            pThreshold.UseBrachialCustom = Y;
                            pThreshold.ModifiedBy = loggedInUserId;
                            pThreshold.ModifiedOn = DateTime.UtcNow;
                            pThreshold.Height = bpThreshold.HeightInCentimeters;
                            pThreshold.Unit = bpThreshold.Units;
                            pThreshold.Gender = bpThreshold.Gender;
                        }
                        else
                        {
                            // A patient without a record gets a new non-global Threshold first.
                            // That row is saved straight away so its generated ThresholdID can be
                            // used for the link.
                            long bpThresholdId = 0;
                            var brRecord = new Threshold
                            {
                                AwakeSystolic = bpThreshold.AwakeSystolic,
                                AwakeDiastolic = bpThreshold.AwakeDiastolic,
                                AsleepSystolic = bpThreshold.AsleepSystolic,
                                AsleepDiastolic = bpThreshold.AsleepDiastolic,
                                CreatedBy = loggedInUserId,
                                CreatedOn = DateTime.UtcNow,
                                Deleted = N,
                                IsGlobal = N,
                                GlobalStandard = xIfCustom,

                            };

                            context.AddToThresholds(brRecord);
                            context.SaveChanges();
                            // ThresholdID is read after the save, because the id is generated when
                            // the row is stored. The two saves are separate, so the Threshold row
                            // is already stored when the PatientThreshold is added.
                            bpThresholdId = brRecord.ThresholdID;

                            // The new record is flagged as using custom brachial values.
                            // UseCentralCustom and the central link are not set here.
                            pThreshold = new PatientThreshold
                            {
                                PatientID = patientId,
                                Height = bpThreshold.HeightInCentimeters,
                                Unit = bpThreshold.Units,
                                Gender = bpThreshold.Gender,
                                ThresholdID = bpThresholdId,
                                UseBrachialCustom = Y,
                                CreatedBy = loggedInUserId,
                                CreatedOn = DateTime.UtcNow
                            };
                            context.AddToPatientThresholds(pThreshold);
                        }
                    }
                    // Commits every pending edit from either branch, including the new
                    // PatientThreshold.
                    context.SaveChanges();
                }
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
        }

        /// <summary>
        /// Stores the awake and asleep time strings on a program as given, with UTC audit stamps.
        /// An unknown id does nothing, and deleted programs are not excluded.
        /// </summary>
        public void UpdateAwakeAsleepTime(string awakeTime, string asleepTime, long patientProgramId, string loggedInUserId)
        {
            try
            {
                using (var context = new LANDENEXEntities(m_ConnectionString))
                {
                    var patientProgram = context.PatientPrograms.FirstOrDefault(x => x.PatientProgramID == patientProgramId);
                    if (patientProgram != null)
                    {
                        patientProgram.ThresholdAwakeTime = awakeTime;
                        patientProgram.ThresholdSleepTime = asleepTime;
                        patientProgram.ModifiedOn = DateTime.UtcNow;
                        patientProgram.ModifiedBy = loggedInUserId;
                        context.SaveChanges();
                    }
                }
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
        }

        /// <summary>
        /// This saves both the Brachial BP Threshold and Central BP Threshold but doesn't create a new Global Threshold if the provided threshold matches the Global Threshold
        /// </summary>
        /// <param name="bpThreshold">Brachial BP Threshold</param>
        /// <param name="centralThreshold">Central BP Threshold</param>
        /// <param name="patientId">Patient id</param>
        /// <param name="loggedInUserId">logged in User id</param>
        public void UpdatePatientThresholds(BPThreshold bpThreshold, BPThreshold centralThreshold, long patientId, string loggedInUserId)
        {
            // Saves brachial and central thresholds together. A null argument skips its part. The
            // central part updates the patient record only when the brachial part has already
            // found or created one.
            try
            {
                // Shared between the brachial and central sections. It is set only inside the
                // bpThreshold != null block, so a non-null pRecord also means bpThreshold is
                // non-null.
                PatientThreshold pRecord = null;
                // Stays 0 when no global brachial row exists, and that 0 is what the patient
                // record is then linked to.
                long brachialBPThresholdId = 0;
                long centralBPThresholdId = 0;
                using (var context = new LANDENEXEntities(m_ConnectionString))
                {
                    // With no brachial threshold, pRecord stays null and the central section
                    // cannot link the patient.
                    if (bpThreshold != null)
                    {
                        if (bpThreshold.IsGlobal)
                        {
                            #region Brachial BP Threshold

                            // The global brachial row is edited in place and its id is kept for
                            // linking the patient record.
                            var threshold = context.Thresholds.FirstOrDefault(x => x.IsGlobal == Y);
                            if (threshold != null)
                            {
                                threshold.AwakeSystolic = bpThreshold.AwakeSystolic;
                                threshold.AwakeDiastolic = bpThreshold.AwakeDiastolic;
                                threshold.AsleepSystolic = bpThreshold.AsleepSystolic;
                                threshold.AsleepDiastolic = bpThreshold.AsleepDiastolic;
                                threshold.ModifiedBy = loggedInUserId;
                                threshold.ModifiedOn = DateTime.UtcNow;
                                threshold.Deleted = N;
                                // IsGlobal is set again to keep the row the one
                                // GetGlobalBrachialThreshold finds.
                                threshold.IsGlobal = Y;

                                //Update Global Standard
                                threshold.GlobalStandard = bpThreshold.BrachialBPStandard == BrachialBPStandard.JNC7AHA
                                    ? BrachialBPStandard.JNC7AHA.ToString()
                                    : bpThreshold.BrachialBPStandard == BrachialBPStandard.ESH
                                        ? BrachialBPStandard.ESH.ToString()
                                        : bpThreshold.BrachialBPStandard == BrachialBPStandard.BP_ABPM_Guildline
                                            ? BrachialBPStandard.BP_ABPM_Guildline.ToString()
                                            : bpThreshold.BrachialBPStandard == BrachialBPStandard.Canadian_Hypertension_Society
                                                ? BrachialBPStandard.Canadian_Hypertension_Society.ToString()
                                                : string.Empty;
                                brachialBPThresholdId = threshold.ThresholdID;
                            }

                            // An existing patient record is pointed at the global row with its
                            // custom flag cleared. Height, units and gender are left as they were.
                            pRecord = context.PatientThresholds.FirstOrDefault(x => x.PatientID == patientId);
                            if (pRecord != null)
                            {
                                pRecord.UseBrachialCustom = N;
                                pRecord.ModifiedBy = loggedInUserId;
                                pRecord.ModifiedOn = DateTime.UtcNow;
                                pRecord.ThresholdID = brachialBPThresholdId;
                            }
                            else
                            {
                                // A patient with no record gets one linked to the global row with
                                // the custom flag N. It is added to the context and saved by the
                                // final SaveChanges.
                                pRecord = new PatientThreshold
                                {
                                    PatientID = patientId,
                                    Height = bpThreshold.HeightInCentimeters,
                                    Unit = bpThreshold.Units,
                                    Gender = bpThreshold.Gender,
                                    ThresholdID = brachialBPThresholdId,
                                    UseBrachialCustom = N,
                                    CreatedBy = loggedInUserId,
                                    CreatedOn = DateTime.UtcNow
                                };
                                context.AddToPatientThresholds(pRecord);
                            }
                            #endregion
                        }
                        else
                        {

                            //Created Brachial Custom record
                            var xIfCustom = bpThreshold.BrachialBPStandard.Equals(BrachialBPStandard.BP_ABPM_Guildline)
                                ? BrachialBPStandard.BP_ABPM_Guildline.ToString()
                                : bpThreshold.BrachialBPStandard.Equals(BrachialBPStandard.Canadian_Hypertension_Society)
                                    ? BrachialBPStandard.Canadian_Hypertension_Society.ToString()
                                    : string.Empty;

                            // Custom branch: the patient gets their own non-global Threshold. It
                            // is edited in place when possible and created otherwise.
                            pRecord = context.PatientThresholds.FirstOrDefault(x => x.PatientID == patientId);
                            if (pRecord != null)
                            {
                                var threshold = pRecord.Threshold;
                                // Edits happen in place only on a non-global row, so a patient
                                // record still linked to the shared global row is never
                                // overwritten with that patient's values.
                                if (threshold != null && threshold.IsGlobal == N)
                                {
                                    threshold.AwakeSystolic = bpThreshold.AwakeSystolic;
                                    threshold.AwakeDiastolic = bpThreshold.AwakeDiastolic;
                                    threshold.AsleepSystolic = bpThreshold.AsleepSystolic;
                                    threshold.AsleepDiastolic = bpThreshold.AsleepDiastolic;
                                    threshold.IsGlobal = N;
                                    threshold.ModifiedBy = loggedInUserId;
                                    threshold.ModifiedOn = DateTime.UtcNow;
                                    threshold.Deleted = N;
                                    threshold.GlobalStandard = xIfCustom;

                                    pRecord.UseBrachialCustom = Y;
                                    pRecord.ModifiedBy = loggedInUserId;
                                    pRecord.ModifiedOn = DateTime.UtcNow;
                                    pRecord.Height = bpThreshold.HeightInCentimeters;
                                    pRecord.Unit = bpThreshold.Units;
                                    pRecord.Gender = bpThreshold.Gender;
                                    pRecord.ThresholdID = threshold.ThresholdID;
                                }
                                else
                                {
                                    // The patient's record is linked to the global row or to none,
                                    // so a new non-global Threshold is created and saved to obtain
                                    // its id.
                                    var bpTh = new Threshold
                                        {
                                            AwakeSystolic = bpThreshold.AwakeSystolic,
                                            AwakeDiastolic = bpThreshold.AwakeDiastolic,
                                            AsleepSystolic = bpThreshold.AsleepSystolic,
                                            AsleepDiastolic = bpThreshold.AsleepDiastolic,
                                            CreatedBy = loggedInUserId,
                                            CreatedOn = DateTime.UtcNow,
                                            Deleted = N,
                                            IsGlobal = N,
                                            GlobalStandard = xIfCustom,

                                        };
                                    context.AddToThresholds(bpTh);
                                    // This save also commits any pending edits made so far in this
                                    // call, not only the new Threshold.
                                    context.SaveChanges();

                                    pRecord.UseBrachialCustom = Y;
                                    pRecord.ModifiedBy = loggedInUserId;
                                    pRecord.ModifiedOn = DateTime.UtcNow;
                                    pRecord.Height = bpThreshold.HeightInCentimeters;
                                    pRecord.Unit = bpThreshold.Units;
                                    pRecord.Gender = bpThreshold.Gender;
                                    pRecord.ThresholdID = bpTh.ThresholdID;
                                }
                            }
                            else
                            {
                                // No patient record yet: a custom Threshold is created and saved
                                // for its id, then a new PatientThreshold linked to it is added.
                                long bpThresholdId = 0;
                                var brRecord = new Threshold
                                {
                                    AwakeSystolic = bpThreshold.AwakeSystolic,
                                    AwakeDiastolic = bpThreshold.AwakeDiastolic,
                                    AsleepDiastolic = bpThreshold.AsleepDiastolic,
                                    AsleepSystolic = bpThreshold.AsleepSystolic,
                                    CreatedBy = loggedInUserId,
                                    CreatedOn = DateTime.UtcNow,
                                    Deleted = N,
                                    IsGlobal = N,
                                    GlobalStandard = xIfCustom
                                };
                                context.AddToThresholds(brRecord);
                                context.SaveChanges();
                                bpThresholdId = brRecord.ThresholdID;
                                pRecord = new PatientThreshold
                                {
                                    PatientID = patientId,
                                    Height = bpThreshold.HeightInCentimeters,
                                    Unit = bpThreshold.Units,
                                    Gender = bpThreshold.Gender,
                                    ThresholdID = bpThresholdId,
                                    UseBrachialCustom = Y,
                                    CreatedBy = loggedInUserId,
                                    CreatedOn = DateTime.UtcNow
                                };
                                // The same id assigned in the initializer above, set again
                                // directly from the saved row.
                                pRecord.ThresholdID = brRecord.ThresholdID;
                                context.AddToPatientThresholds(pRecord);
                            }
                        }
                    }
                    // Central thresholds follow the same global and custom split as the brachial
                    // section, but they change the patient record only through pRecord.
                    if (centralThreshold != null)
                    {
                        #region Central BP
                        if (centralThreshold.IsGlobal)
                        {
                            // The global central row is found by its boolean IsGlobal flag.
                            var threshold = context.CentralThresholds.FirstOrDefault(x => x.IsGlobal == true);
                            if (threshold != null)
                            {
                                threshold.CentralAwakeSystolic = centralThreshold.AwakeSystolic;
                                threshold.CentralAsleepSystolic = centralThreshold.AsleepSystolic;
                                threshold.CPPAwake = centralThreshold.AwakeCpp;
                                threshold.CPPAsleep = centralThreshold.AsleepCpp;
                                threshold.CAPAwake = centralThreshold.AwakeCap;
                                threshold.CAPAsleep = centralThreshold.AsleepCap;
                                threshold.CAIXAwake = centralThreshold.AwakeCaix;
                                threshold.CAIXAsleep = centralThreshold.AsleepCaix;
                                threshold.CAIX75Awake = centralThreshold.AwakeCaix75;
                                threshold.CAIX75Asleep = centralThreshold.AsleepCaix75;
                                // When IsAwake compares equal to null, IsAwakeActive is stored as
                                // true; otherwise the incoming value is kept.
                                threshold.IsAwakeActive = centralThreshold.IsAwake.Equals(null) ? true : centralThreshold.IsAwake;
                                threshold.IsGlobal = true;
                                threshold.ModifiedBy = loggedInUserId;
                                threshold.ModifiedOn = DateTime.UtcNow;
                                threshold.Deleted = N;
                            }
                            // Stays 0 when no global central row exists.
                            centralBPThresholdId = threshold != null ? threshold.ThresholdID : 0;

                            // The patient is linked to the global central row only when the
                            // brachial section produced a record and the global row exists.
                            // Otherwise the patient record is left as it is.
                            if (pRecord != null && threshold != null)
                            {
                                pRecord.UseCentralCustom = N;
                                pRecord.ModifiedBy = loggedInUserId;
                                pRecord.ModifiedOn = DateTime.UtcNow;
                                pRecord.CentralThresholdID = centralBPThresholdId;
                            }
                        }
                        else
                        {
                            var xIfCustom = bpThreshold != null && bpThreshold.BrachialBPStandard.Equals(BrachialBPStandard.BP_ABPM_Guildline)
                                ? BrachialBPStandard.BP_ABPM_Guildline.ToString()
                                : bpThreshold != null && bpThreshold.BrachialBPStandard.Equals(BrachialBPStandard.Canadian_Hypertension_Society)
                                    ? BrachialBPStandard.Canadian_Hypertension_Society.ToString()
                                    : string.Empty;

                            // A custom central threshold is saved only for a patient record that
                            // exists here. With no brachial threshold nothing central is stored
                            // for the patient.
                            if (pRecord != null)
                            {
                                var existingThreshold = pRecord.CentralThreshold;
                                // As with brachial rows, only a non-global central row is edited
                                // in place, so the shared global central row keeps its values.
                                if (existingThreshold != null && !existingThreshold.IsGlobal)
                                {
                                    existingThreshold.CentralAwakeSystolic = centralThreshold.AwakeSystolic;
                                    existingThreshold.CentralAsleepSystolic = centralThreshold.AsleepSystolic;
                                    existingThreshold.CPPAwake = centralThreshold.AwakeCpp;
                                    existingThreshold.CPPAsleep = centralThreshold.AsleepCpp;
                                    existingThreshold.CAPAwake = centralThreshold.AwakeCap;
                                    existingThreshold.CAPAsleep = centralThreshold.AsleepCap;
                                    existingThreshold.CAIXAwake = centralThreshold.AwakeCaix;
                                    existingThreshold.CAIXAsleep = centralThreshold.AsleepCaix;
                                    existingThreshold.CAIX75Awake = centralThreshold.AwakeCaix75;
                                    existingThreshold.CAIX75Asleep = centralThreshold.AsleepCaix75;
                                    existingThreshold.IsGlobal = false;
                                    existingThreshold.ModifiedBy = loggedInUserId;
                                    existingThreshold.ModifiedOn = DateTime.UtcNow;
                                    existingThreshold.Deleted = N;
                                    existingThreshold.CreatedBy = existingThreshold.CreatedBy;
                                    existingThreshold.CreatedOn = existingThreshold.CreatedOn;
                                    pRecord.UseCentralCustom = Y;
                                    pRecord.ModifiedBy = loggedInUserId;
                                    pRecord.ModifiedOn = DateTime.UtcNow;
                                    // Height, units and gender come from the brachial threshold.
                                    // The pRecord guard ensures bpThreshold is non-null at this
                                    // point.
                                    pRecord.Height = bpThreshold.HeightInCentimeters;
                                    pRecord.Unit = bpThreshold.Units;
                                    pRecord.Gender = bpThreshold.Gender;
                                    pRecord.CentralThresholdID = existingThreshold.ThresholdID;
                                }
                                else
                                {
                                    // A new non-global central row is created when the record has
                                    // none, or when it is linked to the global one.
                                    var centralTh = new CentralThreshold
                                    {
                                        CentralAsleepSystolic = centralThreshold.AsleepSystolic,
                                        CentralAwakeSystolic = centralThreshold.AwakeSystolic,
                                        CPPAwake = centralThreshold.AwakeCpp,
                                        CPPAsleep = centralThreshold.AsleepCpp,
                                        CAPAwake = centralThreshold.AwakeCap,
                                        CAPAsleep = centralThreshold.AsleepCap,
                                        CAIXAwake = centralThreshold.AwakeCaix,
                                        CAIXAsleep = centralThreshold.AsleepCaix,
                                        CAIX75Awake = centralThreshold.AwakeCaix75,
                                        CAIX75Asleep = centralThreshold.AsleepCaix75,
                                        CreatedBy = loggedInUserId,
                                        CreatedOn = DateTime.UtcNow,
                                        Deleted = N,
                                        IsAwakeActive = centralThreshold.IsAwake.Equals(null) ? true : centralThreshold.IsAwake,
                                        IsGlobal = false
                                    };
                                    context.AddToCentralThresholds(centralTh);
                                    // Saved here so the generated ThresholdID exists before the
                                    // patient record is linked to it.
                                    context.SaveChanges();
                                    pRecord.UseCentralCustom = Y;
                                    pRecord.ModifiedBy = loggedInUserId;
                                    pRecord.ModifiedOn = DateTime.UtcNow;
                                    pRecord.Height = bpThreshold.HeightInCentimeters;
                                    pRecord.Unit = bpThreshold.Units;
                                    pRecord.Gender = bpThreshold.Gender;
                                    pRecord.CentralThresholdID = centralTh.ThresholdID;
                                }
                            }
                        }
                    }
                    #endregion

                    // Commits all remaining brachial and central edits and any new
                    // PatientThreshold in one save.
                    context.SaveChanges();
                }
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
        }

        /// <summary>
        /// Nothing to release: the class holds only strings, and every method disposes its own
        /// entity context.
        /// </summary>
        public void Dispose()
        {

        }


        /// <summary>
        /// Defaults to true when the flag has never been stored or holds text bool.TryParse
        /// rejects.
        /// </summary>
        public bool GetPromptBeforeTimeSliceCreation()
        {
            return GetInstallationParameter(Schemas.ABPMStudyDBContext.PROMPT_FOR_TIME_SLICE);
        }

        /// <summary>
        /// Creates the flag row with an empty description the first time it is set, and only
        /// updates the value after that.
        /// </summary>
        public void SetPromptBeforeTimeSliceCreation(bool showMessage)
        {
            SetInstallationParameter(Schemas.ABPMStudyDBContext.PROMPT_FOR_TIME_SLICE, showMessage);
        }

        /// <summary>
        /// Defaults to true when the flag is missing or unparsable, so the prompt is shown until it
        /// is explicitly turned off.
        /// </summary>
        public bool GetPromptBeforeCustomEncryptionImport()
        {
            return GetInstallationParameter(PROMPT_CUSTOM_ENCRYPTION_IMPORT_KEY);
        }

        /// <summary>
        /// Passes the fixed description so a newly created row carries it. On later calls only the
        /// value changes.
        /// </summary>
        public void SetPromptBeforeCustomEncryptionImport(bool showMessage)
        {
            SetInstallationParameter(PROMPT_CUSTOM_ENCRYPTION_IMPORT_KEY, showMessage, PROMPT_CUSTOM_ENCRYPTION_IMPORT_DESCRIPTION);
        }
    }
}
