/*
 * Builds a database-layer copy of a patient program and saves it through the patient program DB
 * context. Almost every free-text, reading and setting field is encrypted on the way, and device
 * date strings are stored as seconds from a reference date. The same class also splits brachial
 * readings into dosage response sequences using event codes 108 and 109 and attaches legend rows
 * for BP load and maximum change. It reads a stored monitor configuration back, decrypting its
 * quality control fields, and decrypts patient names. The two encrypters created in the
 * constructor are the only state the methods share. DB context exceptions pass through unchanged,
 * while other failures are wrapped in LANDENEXModelException.
 */
namespace ElsaFen.LANDENEX.Model
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using ElsaFen.LANDENEX.CommonFunctions;
    using ElsaFen.LANDENEX.DataComponents;
    using ElsaFen.LANDENEX.Domain.Helpers;
    using ElsaFen.LANDENEX.Encrypter.Encrypter;
    using ElsaFen.LANDENEX.Encrypter.Factory;
    using ElsaFen.LANDENEX.Helper;
    using ElsaFen.LANDENEX.Model.DBContextFactory;
    using ElsaFen.LANDENEX.Model.DBContextOperationContracts;

    #endregion Using Directives

    /// <summary>
    /// Model for saving patient programs and calculating patient program summaries.
    /// </summary>
    public class PatientProgramModel : IPatientProgramModel, IDisposable
    {
        #region Constructor

        #region Private Member

        /// <summary>
        /// private member variable of export IValue Encrypter.
        /// </summary>
        private readonly IValueEncrypter exportEncrypter;

        /// <summary>
        /// private member variable of database IValue Encrypter.
        /// </summary>
        private readonly IValueEncrypter databaseEncrypter;

        #endregion

        /// <summary>
        /// Initializes a new instance of the PatientProgramModel class.
        /// </summary>
        public PatientProgramModel()
        {
            // The export encrypter is used only when decrypting patient names in DecryptPatient;
            // stored program data never goes through it.
            this.exportEncrypter = EncrypterFactory.GetExportEncrypter();
            // The database encrypter does every Encrypt call in SavePatientProgram and every
            // Decrypt call in GetPatientMonitorConfiguration, so values written by one can be read
            // back by the other.
            this.databaseEncrypter = EncrypterFactory.GetDatabaseEncrypter();
        }

        #endregion Constructor

        #region ISavePatientProgram Methods

        /// <summary>
        /// This interface method call method to save Patient data and returns LANDENEXPatientProgram id.
        /// </summary>
        /// <param name="landenexPatientProgram">
        /// The landenex patient program.
        /// </param>
        /// <param name="userID">
        /// ID of User.
        /// </param>
        /// <param name="patientProgramMonitor">
        /// PatientProgramMonitor Instance.
        /// </param>
        /// <param name="notifyProgress">
        /// notifying progress as boolean input. If
        /// it's true then notify progress during operation of saving Patient program to
        /// database, otherwise don't notify.
        /// </param>
        /// <returns>
        /// The save Patient program.
        /// </returns>
        public long SavePatientProgram(LANDENEXPatientProgram landenexPatientProgram, string userID, PatientProgramMonitor patientProgramMonitor, bool notifyProgress = false)
        {
            // Any failure while building the copy, including a null argument or a null
            // BrachialBPData or CentralBPData list, ends up in the generic catch below and reaches
            // the caller as LANDENEXModelException. DB context exceptions are the one case let
            // through as they are.
            try
            {
                // Database Layer
                var landenexPatientProgramDbLayer = new LANDENEXPatientProgram
                {
                    PatientProgramRawDataID = landenexPatientProgram.PatientProgramRawDataID,
                    LandenexPatientID = landenexPatientProgram.LandenexPatientID,
                    TestReason = databaseEncrypter.Encrypt(landenexPatientProgram.TestReason),
                    PatientProgramID = landenexPatientProgram.PatientProgramID,
                    PhysicianIntepretations = databaseEncrypter.Encrypt(landenexPatientProgram.PhysicianIntepretations),
                    CurrentMedication = databaseEncrypter.Encrypt(landenexPatientProgram.CurrentMedication),
                    GroupName = databaseEncrypter.Encrypt(landenexPatientProgram.GroupName),
                    History = databaseEncrypter.Encrypt(landenexPatientProgram.History),
                    Note1 = databaseEncrypter.Encrypt(landenexPatientProgram.Note1),
                    Note2 = databaseEncrypter.Encrypt(landenexPatientProgram.Note2),
                    QCReadingCapturePerHour = databaseEncrypter.Encrypt(landenexPatientProgram.QCReadingCapturePerHour),
                    QCReadingCapturePercent = databaseEncrypter.Encrypt(landenexPatientProgram.QCReadingCapturePercent),
                    QCHourContainingReadings
                        = databaseEncrypter.Encrypt(landenexPatientProgram.QCHourContainingReadings),
                    QCReviewPeriodEnd = databaseEncrypter.Encrypt(landenexPatientProgram.QCReviewPeriodEnd),
                    QCReviewPeriodStart = databaseEncrypter.Encrypt(landenexPatientProgram.QCReviewPeriodStart),
                    SiteNumber = databaseEncrypter.Encrypt(landenexPatientProgram.SiteNumber),
                    StudyName = databaseEncrypter.Encrypt(landenexPatientProgram.StudyName),
                    StudyNumber = databaseEncrypter.Encrypt(landenexPatientProgram.StudyNumber),
                    ThresholdType = databaseEncrypter.Encrypt(landenexPatientProgram.ThresholdType),
                    StudyReference = databaseEncrypter.Encrypt(landenexPatientProgram.StudyReference)
                };

                // Only the three name parts are encrypted and written onto the physician object
                // that the new database-layer instance holds; the initializer above assigns no
                // physician. When the source has no referring physician, the copy's physician is
                // left as constructed.
                if (landenexPatientProgram.ReferringPhysician != null)
                {
                    landenexPatientProgramDbLayer.ReferringPhysician.FirstName
                        = databaseEncrypter.Encrypt(landenexPatientProgram.ReferringPhysician.FirstName);
                    landenexPatientProgramDbLayer.ReferringPhysician.MiddleName
                        = databaseEncrypter.Encrypt(landenexPatientProgram.ReferringPhysician.MiddleName);
                    landenexPatientProgramDbLayer.ReferringPhysician.LastName
                        = databaseEncrypter.Encrypt(landenexPatientProgram.ReferringPhysician.LastName);
                }

                // Handled the same way as the referring physician: the three name parts are
                // encrypted only when the source physician is present.
                if (landenexPatientProgram.InterpretingPhysician != null)
                {
                    landenexPatientProgramDbLayer.InterpretingPhysician.FirstName
                        = databaseEncrypter.Encrypt(landenexPatientProgram.InterpretingPhysician.FirstName);
                    landenexPatientProgramDbLayer.InterpretingPhysician.MiddleName
                        = databaseEncrypter.Encrypt(landenexPatientProgram.InterpretingPhysician.MiddleName);
                    landenexPatientProgramDbLayer.InterpretingPhysician.LastName
                        = databaseEncrypter.Encrypt(landenexPatientProgram.InterpretingPhysician.LastName);
                }

                // SleepTime is converted unconditionally: the device string is parsed to a
                // DateTime, then turned into seconds from the converter's reference. The number,
                // not the original string, is what gets encrypted. The same local is reused below
                // for the awake time and both threshold times.
                var awakeTimeSecFromFirstDate
                   = BPDataConverter.GetTotalSecondsFromReference(
                       HelperFunctions.DeviceDateTimeStringToDate(landenexPatientProgram.SleepTime));
                landenexPatientProgramDbLayer.SleepTime = this.databaseEncrypter.Encrypt(awakeTimeSecFromFirstDate);

                // AwakeTime gets the same unconditional parse, convert and encrypt treatment as
                // SleepTime, so an empty awake time reaches the parser instead of being skipped.
                awakeTimeSecFromFirstDate
                    = BPDataConverter.GetTotalSecondsFromReference(
                        HelperFunctions.DeviceDateTimeStringToDate(landenexPatientProgram.AwakeTime));
                landenexPatientProgramDbLayer.AwakeTime = this.databaseEncrypter.Encrypt(awakeTimeSecFromFirstDate);

                // Unlike sleep and awake times, the threshold times are optional.
                var landenexPatientProgramThresholdSleepTime = landenexPatientProgram.ThresholdSleepTime;
                // A null or empty threshold sleep time skips conversion and is passed to Encrypt
                // as it stands. A non-empty one is replaced by its seconds-from-reference value
                // written as a string.
                if (!string.IsNullOrEmpty(landenexPatientProgramThresholdSleepTime))
                {
                    awakeTimeSecFromFirstDate = BPDataConverter.GetTotalSecondsFromReference(
                            HelperFunctions.DeviceDateTimeStringToDate(landenexPatientProgramThresholdSleepTime));
                    landenexPatientProgramThresholdSleepTime = awakeTimeSecFromFirstDate.ToString();
                }
                landenexPatientProgramDbLayer.ThresholdSleepTime = this.databaseEncrypter.Encrypt(landenexPatientProgramThresholdSleepTime);

                // The threshold awake time follows the same rule: it is converted only when
                // non-empty, and the empty or null value itself is still encrypted and stored.
                var landenexPatientProgramThresholdAwakeTime = landenexPatientProgram.ThresholdAwakeTime;
                if (!string.IsNullOrEmpty(landenexPatientProgramThresholdAwakeTime))
                {
                    awakeTimeSecFromFirstDate = BPDataConverter.GetTotalSecondsFromReference(
                            HelperFunctions.DeviceDateTimeStringToDate(landenexPatientProgramThresholdAwakeTime));
                    landenexPatientProgramThresholdAwakeTime = awakeTimeSecFromFirstDate.ToString();
                }
                landenexPatientProgramDbLayer.ThresholdAwakeTime = this.databaseEncrypter.Encrypt(landenexPatientProgramThresholdAwakeTime);

                // The maximum is raised with += so that any progress total the caller already set
                // is kept. For example, 30 brachial and 10 central readings add 40, and each
                // reading then reports one step below. Waveform items are added to the maximum
                // separately, and only when present.
                patientProgramMonitor.MaximumProgress +=
                    landenexPatientProgram.BrachialBPData.Count + landenexPatientProgram.CentralBPData.Count;

                #region Brachial data

                // BrachialBPData is assumed non-null here, since its Count was already read for
                // the progress total.
                if (landenexPatientProgram.BrachialBPData.Count > 0)
                {
                    // Each device reading becomes one AWPBPData row. The ids and the checksum are
                    // copied in plain form, and every measurement, code and comment field is
                    // encrypted.
                    foreach (var gdtProtocolBpData in landenexPatientProgram.BrachialBPData)
                    {
                        // Database Layer
                        var landenexPatientProgramBpData = new AWPBPData
                        {
                            PatientProgramBPDataID = gdtProtocolBpData.PatientProgramBPDataID,
                            RecordId = gdtProtocolBpData.RecordId,
                            AugmentationPressure
                                = this.databaseEncrypter.Encrypt(gdtProtocolBpData.AugmentationPressure),
                            DebugCode = this.databaseEncrypter.Encrypt(gdtProtocolBpData.DebugCode),
                            DiaryComment = this.databaseEncrypter.Encrypt(gdtProtocolBpData.DiaryComment),
                            Diastolic = this.databaseEncrypter.Encrypt(gdtProtocolBpData.Diastolic),
                            ErrorCode = this.databaseEncrypter.Encrypt(gdtProtocolBpData.ErrorCode),
                            EventCode = this.databaseEncrypter.Encrypt(gdtProtocolBpData.EventCode),
                            EventFlag = this.databaseEncrypter.Encrypt(gdtProtocolBpData.EventFlag),
                            HeartRate = this.databaseEncrypter.Encrypt(gdtProtocolBpData.HeartRate),
                            MeanArterialPressure
                                = this.databaseEncrypter.Encrypt(gdtProtocolBpData.MeanArterialPressure),
                            PulsePressure = this.databaseEncrypter.Encrypt(gdtProtocolBpData.PulsePressure),
                            ReadingType = this.databaseEncrypter.Encrypt(gdtProtocolBpData.ReadingType),
                            RetryAttempt = this.databaseEncrypter.Encrypt(gdtProtocolBpData.RetryAttempt),
                            Systolic = this.databaseEncrypter.Encrypt(gdtProtocolBpData.Systolic),
                            IsTagged = this.databaseEncrypter.Encrypt(gdtProtocolBpData.IsTagged),
                            QualityControl = this.databaseEncrypter.Encrypt(gdtProtocolBpData.QualityControl),
                            Checksum = gdtProtocolBpData.Checksum
                        };

                        // The start date is always converted from the device string to seconds
                        // from the reference before encryption, so every brachial reading needs a
                        // parsable ReadingDate.
                        var totalSecondsFromReference
                           = BPDataConverter.GetTotalSecondsFromReference(
                               HelperFunctions.DeviceDateTimeStringToDate(gdtProtocolBpData.ReadingDate));
                        landenexPatientProgramBpData.ReadingDate = this.databaseEncrypter.Encrypt(totalSecondsFromReference);

                        // The end date is optional. When null or empty it is encrypted as is;
                        // otherwise it is stored as the seconds-from-reference number in string
                        // form.
                        var gdtrDataReadingEndDate = gdtProtocolBpData.ReadingEndDate;
                        if (!string.IsNullOrEmpty(gdtrDataReadingEndDate))
                        {
                            totalSecondsFromReference = BPDataConverter.GetTotalSecondsFromReference(
                                    HelperFunctions.DeviceDateTimeStringToDate(gdtProtocolBpData.ReadingEndDate));
                            gdtrDataReadingEndDate = totalSecondsFromReference.ToString();
                        }

                        landenexPatientProgramBpData.ReadingEndDate = this.databaseEncrypter.Encrypt(gdtrDataReadingEndDate);

                        // The reading is added to the BrachialBPData collection that the
                        // database-layer instance holds from construction; no list is created for
                        // it here.
                        landenexPatientProgramDbLayer.BrachialBPData.Add(landenexPatientProgramBpData);
                        // One progress step per saved brachial reading, matching the count added
                        // to MaximumProgress before the loop.
                        patientProgramMonitor.NotifyProgressChanged(1, 0);
                    }
                }
                #endregion

                #region Central data

                // Central readings carry cIndex, AugmentationIndex and AugmentationIndex75, which
                // brachial readings lack, but they have no checksum and no end date.
                if (landenexPatientProgram.CentralBPData.Count > 0)
                {
                    // As with brachial data, RecordId, cIndex and PatientProgramBPDataID stay
                    // unencrypted so they remain usable as plain keys, while all measurements are
                    // encrypted.
                    foreach (var gdtProtocolCentralBpData in landenexPatientProgram.CentralBPData)
                    {
                        // Database Layer
                        var landenexPatientProgramCentralBpData = new LANDENEXCentralBPData
                        {
                            RecordId = gdtProtocolCentralBpData.RecordId,
                            cIndex = gdtProtocolCentralBpData.cIndex,
                            PatientProgramBPDataID = gdtProtocolCentralBpData.PatientProgramBPDataID,
                            AugmentationPressure
                                = this.databaseEncrypter.Encrypt(gdtProtocolCentralBpData.AugmentationPressure),
                            DebugCode = this.databaseEncrypter.Encrypt(gdtProtocolCentralBpData.DebugCode),
                            DiaryComment = this.databaseEncrypter.Encrypt(gdtProtocolCentralBpData.DiaryComment),
                            Diastolic = this.databaseEncrypter.Encrypt(gdtProtocolCentralBpData.Diastolic),
                            ErrorCode = this.databaseEncrypter.Encrypt(gdtProtocolCentralBpData.ErrorCode),
                            EventCode = this.databaseEncrypter.Encrypt(gdtProtocolCentralBpData.EventCode),
                            EventFlag = this.databaseEncrypter.Encrypt(gdtProtocolCentralBpData.EventFlag),
                            HeartRate = this.databaseEncrypter.Encrypt(gdtProtocolCentralBpData.HeartRate),
                            MeanArterialPressure
                                = this.databaseEncrypter.Encrypt(gdtProtocolCentralBpData.MeanArterialPressure),
                            PulsePressure = this.databaseEncrypter.Encrypt(gdtProtocolCentralBpData.PulsePressure),
                            ReadingType = this.databaseEncrypter.Encrypt(gdtProtocolCentralBpData.ReadingType),
                            RetryAttempt = this.databaseEncrypter.Encrypt(gdtProtocolCentralBpData.RetryAttempt),
                            Systolic = this.databaseEncrypter.Encrypt(gdtProtocolCentralBpData.Systolic),
                            AugmentationIndex
                                = this.databaseEncrypter.Encrypt(gdtProtocolCentralBpData.AugmentationIndex),
                            AugmentationIndex75
                                = this.databaseEncrypter.Encrypt(gdtProtocolCentralBpData.AugmentationIndex75),
                            IsTagged = this.databaseEncrypter.Encrypt(gdtProtocolCentralBpData.IsTagged),
                            QualityControl = this.databaseEncrypter.Encrypt(gdtProtocolCentralBpData.QualityControl),
                        };

                        // Only the reading start date is converted to seconds from the reference
                        // and encrypted; central readings store no end date.
                        var totalSecondsFromReference
                            = BPDataConverter.GetTotalSecondsFromReference(
                                HelperFunctions.DeviceDateTimeStringToDate(gdtProtocolCentralBpData.ReadingDate));
                        landenexPatientProgramCentralBpData.ReadingDate = this.databaseEncrypter.Encrypt(totalSecondsFromReference);

                        // One step per central reading, keeping the reported progress in line with
                        // the maximum set before the brachial loop.
                        landenexPatientProgramDbLayer.CentralBPData.Add(landenexPatientProgramCentralBpData);
                        patientProgramMonitor.NotifyProgressChanged(1, 0);
                    }
                }
                #endregion

                #region CentralWaveformData data

                // Waveform data is the only reading list checked for null. A null or empty list
                // leaves the database-layer property at its default, and no progress is added for
                // it.
                if (landenexPatientProgram.CentralWaveformData != null && landenexPatientProgram.CentralWaveformData.Count > 0)
                {
                    // The maximum grows by the waveform count only now, just before the steps that
                    // use it are reported.
                    patientProgramMonitor.MaximumProgress += landenexPatientProgram.CentralWaveformData.Count;

                    // A fresh list replaces whatever the new database-layer instance held, and it
                    // is filled only with converted items.
                    landenexPatientProgramDbLayer.CentralWaveformData = new List<LANDENEXCentralWaveformBPData>();

                    foreach (var it in landenexPatientProgram.CentralWaveformData)
                    {
                        // Date parts and measurements are encrypted one field at a time, and here
                        // the checksum is encrypted too, unlike the brachial checksum. The two
                        // pulse data members are handed over without encryption.
                        var waveformDbLayer = new LANDENEXCentralWaveformBPData
                        {
                            Index = it.Index,
                            Year = this.databaseEncrypter.Encrypt(it.Year),
                            Month = this.databaseEncrypter.Encrypt(it.Month),
                            Day = this.databaseEncrypter.Encrypt(it.Day),
                            Hour = this.databaseEncrypter.Encrypt(it.Hour),
                            Min = this.databaseEncrypter.Encrypt(it.Min),
                            Sec = this.databaseEncrypter.Encrypt(it.Sec),
                            Retry = this.databaseEncrypter.Encrypt(it.Retry),
                            Spare = this.databaseEncrypter.Encrypt(it.Spare),
                            Systolic = this.databaseEncrypter.Encrypt(it.Systolic),
                            Diastolic = this.databaseEncrypter.Encrypt(it.Diastolic),
                            CentralSystolic = this.databaseEncrypter.Encrypt(it.CentralSystolic),
                            CentralDaistolic = this.databaseEncrypter.Encrypt(it.CentralDaistolic),
                            CentralPulsePressure = this.databaseEncrypter.Encrypt(it.CentralPulsePressure),
                            CentralAugmentationPressure = this.databaseEncrypter.Encrypt(it.CentralAugmentationPressure),
                            CentralAugmentationIndex = this.databaseEncrypter.Encrypt(it.CentralAugmentationIndex),
                            CentralAugmentationIndex75 = this.databaseEncrypter.Encrypt(it.CentralAugmentationIndex75),
                            CentralMeanAttrialPressure = this.databaseEncrypter.Encrypt(it.CentralMeanAttrialPressure),
                            CentralHeartRate = this.databaseEncrypter.Encrypt(it.CentralHeartRate),
                            CentralQualityControl = this.databaseEncrypter.Encrypt(it.CentralQualityControl),
                            CentralErrorCode = this.databaseEncrypter.Encrypt(it.CentralErrorCode),
                            CentralDebugCode = this.databaseEncrypter.Encrypt(it.CentralDebugCode),
                            Spare2 = this.databaseEncrypter.Encrypt(it.Spare2),
                            Spare3 = this.databaseEncrypter.Encrypt(it.Spare3),
                            Checksum = this.databaseEncrypter.Encrypt(it.Checksum),
                            MeasuredBrachialData = it.MeasuredBrachialData,
                            CentralAveragePressurePulseData = it.CentralAveragePressurePulseData
                        };
                        // Progress is reported before the item is added. Either order gives the
                        // same total, because nothing between the two steps can fail apart from
                        // the Add itself.
                        patientProgramMonitor.NotifyProgressChanged(1, 0);

                        landenexPatientProgramDbLayer.CentralWaveformData.Add(waveformDbLayer);
                    }
                }
                #endregion

                // Event codes are assigned as they stand, with no encryption.
                landenexPatientProgramDbLayer.BPDataEventCodes = landenexPatientProgram.BPDataEventCodes;

                #region Additional Time Periods For Monitor Configuration setting
                // Extra time periods are copied field by field into new SpecialTimePeriod objects
                // with no encryption. A null or empty source leaves the database-layer list unset.
                if (landenexPatientProgram.AdditionalTimePeriods != null && landenexPatientProgram.AdditionalTimePeriods.Count > 0)
                {
                    landenexPatientProgramDbLayer.AdditionalTimePeriods = new List<SpecialTimePeriod>();

                    foreach (var additionalTimePeriod in landenexPatientProgram.AdditionalTimePeriods)
                    {
                        landenexPatientProgramDbLayer.AdditionalTimePeriods.Add(new SpecialTimePeriod()
                        {
                            SequenceName = additionalTimePeriod.SequenceName,
                            StartTime = additionalTimePeriod.StartTime,
                            EndTime = additionalTimePeriod.EndTime,
                            BrachialBPInterval = additionalTimePeriod.BrachialBPInterval,
                            CentralBPInterval = additionalTimePeriod.CentralBPInterval,
                            IsAwakeTime = additionalTimePeriod.IsAwakeTime
                        });
                    }
                }
                #endregion Additional Time Periods For Monitor Configuration Setting

                #region Monitor Configuration setting
                // When the program has no monitor configuration, the database-layer copy keeps
                // whatever configuration it was constructed with.
                var gdtMonitorConfigurationSettings = landenexPatientProgram.MonitorConfigurationSettings;
                if (gdtMonitorConfigurationSettings != null)
                {
                    // Version, the quality control result flags, DoseResponseSequences and
                    // QualityControlChecksumMatched are copied plainly. Every other setting,
                    // including device model, serial number and firmware versions, is encrypted.
                    // GetPatientMonitorConfiguration later decrypts only a subset of these.
                    landenexPatientProgramDbLayer.MonitorConfigurationSettings = new LANDENEXMonitorConfigurationSettings()
                    {
                        Version = gdtMonitorConfigurationSettings.Version,
                        AdvanceType = this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.AdvanceType),
                        AudibleAlerts = this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.AudibleAlerts),
                        DayNightButton = this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.DayNightButton),
                        DisplayResults = this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.DisplayResults),
                        EventMarking = this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.EventMarking),
                        HoursReading = this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.HoursReading),
                        IntervalType = this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.IntervalType),
                        IsQualityControlAdded
                            = this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.IsQualityControlAdded),
                        ManualReading = this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.ManualReading),
                        MaxPressure = this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.MaxPressure),
                        MinTimeBetweenReading
                            = this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.MinTimeBetweenReading),
                        Note1 = this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.Note1),
                        Note2 = this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.Note2),
                        ProgramTemplateName
                            = this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.ProgramTemplateName),
                        QCReviewPeriodEnd
                            = this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.QCReviewPeriodEnd),
                        QCReviewPeriodStart
                            = this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.QCReviewPeriodStart),
                        ReadingCapturePercent
                            = this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.ReadingCapturePercent),
                        ReadingCapturePerHour
                            = this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.ReadingCapturePerHour),
                        RetryAttempts = this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.RetryAttempts),
                        SiteNumber = this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.SiteNumber),
                        StudyNumber = this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.StudyNumber),
                        TimeZoneDiff = this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.TimeZoneDiff),
                        StartStudyInFiveMinutes =
                            this.databaseEncrypter.Encrypt(
                                gdtMonitorConfigurationSettings.StartStudyInFiveMinutes),

                        SphygmoCor = this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.SphygmoCor),

                        // Quality Control Results
                        ScheduledReadingCapturedResult = gdtMonitorConfigurationSettings.ScheduledReadingCapturedResult,
                        ReadingsRequiredPerHourResult = gdtMonitorConfigurationSettings.ReadingsRequiredPerHourResult,
                        HoursContainingValidReadingsResult = gdtMonitorConfigurationSettings.HoursContainingValidReadingsResult,
                        DoseResponseSequences = gdtMonitorConfigurationSettings.DoseResponseSequences,
                        QualityControlChecksumMatched
                            = gdtMonitorConfigurationSettings.QualityControlChecksumMatched,

                        // Device Configuration Readings
                        DeviceModel = this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.DeviceModel),
                        DeviceSerialNumber =
                            this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.DeviceSerialNumber),
                        FirmwareVersionUI =
                            this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.FirmwareVersionUI),
                        FirmwareVersionBP =
                            this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.FirmwareVersionBP),
                        FirmwareVersionCBP =
                            this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.FirmwareVersionCBP),
                        FirmwareVersionSafety =
                            this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.FirmwareVersionSafety),
                        CbpLockoutPeriod = this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.CbpLockoutPeriod),
                        IsCbpEnabledStatus = this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.IsCbpEnabledStatus),
                        IsIncludeCbpStatus = this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.IsIncludeCbpStatus),
                        BluetoothEnabledStatus = this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.BluetoothEnabledStatus),
                        IsCbpPeriodLockout = this.databaseEncrypter.Encrypt(gdtMonitorConfigurationSettings.IsCbpPeriodLockout)
                    };
                }
                #endregion

                // A DB context is obtained from the factory on each save, so no context is kept on
                // this model between calls.
                var db = DbContextFactory.GetPatientProgramDBcontext();

                // Need to monitor progress in this operation
                if (notifyProgress)
                {
                    // The monitor's handler is attached only for this save, so database progress
                    // events reach the monitor just when the caller asked for them.
                    db.RetrieveDataProgessChanged += patientProgramMonitor.PatientProgramDBcontextRetrieveDataProgessChanged;
                }

                // The database layer assigns and returns the program id; the model returns it
                // unchanged.
                var landenexPatientProgramId = db.SavePatientProgram(landenexPatientProgramDbLayer, userID);

                if (notifyProgress)
                {
                    // The handler is detached after the save returns, so the monitor does not stay
                    // subscribed to this context past the call.
                    db.RetrieveDataProgessChanged -= patientProgramMonitor.PatientProgramDBcontextRetrieveDataProgessChanged;
                }

                return landenexPatientProgramId;
            }
            catch (LANDENEXDbContextException)
            {
                // DB context exceptions are rethrown unchanged so callers can tell database
                // failures apart from model failures.
                throw;
            }
            catch (Exception ex)
            {
                // Every other exception, including ones from encryption or date parsing, is
                // wrapped so callers see one model exception type.
                throw new LANDENEXModelException(ex);
            }
        }

        #endregion ISavePatientProgram Methods

        #region PatientProgramSummary Calculations

        /// <summary>
        /// Gets DosageResponseSequences list based on brachial event codes.
        /// </summary>
        /// <param name="eventCodes">
        /// LANDENEXEventCode instances.
        /// </param>
        /// <param name="bpData">
        /// Collection of BpDataReadings.
        /// </param>
        /// <returns>
        /// Collection of DosageResponseSequence objects.
        /// </returns>
        public static Collection<DosageResponseSequence> GetDosageResponseSequences(IEnumerable<LANDENEXEventCode> eventCodes, IEnumerable<BPDataReading> bpData)
        {
            // Builds one sequence per code 108 event in time order. Each sequence's end comes from
            // the first code 109 event after its start, or from the next start, or from the last
            // reading. The readings in each window are then gathered and counts, duration and
            // percentage are computed.
            try
            {
                // Sequences are added in start order, so their position in the collection matches
                // their SequenceId.
                var dosageResponseSequenceCollection = new Collection<DosageResponseSequence>();

                // This is the count variable assigned to each DosageResponseSequence
                var count = 1;

                // One statistics model is used for every sequence in the call and is passed into
                // FillDosageSequence.
                var statisticsModel = new StatisticsCalculationsModel();

                var eventCodeList = eventCodes.ToList();
                // Start events are sorted by their date parts from year down to second, because
                // code 108 events may arrive in any order.
                var sequenceStartEvents = eventCodeList.Where(item => item.Code == 108).OrderBy(x => x.Year)
                                                                  .ThenBy(x => x.Month)
                                                                  .ThenBy(x => x.Day)
                                                                  .ThenBy(x => x.Hour)
                                                                  .ThenBy(x => x.Minute)
                                                                  .ThenBy(x => x.Second);
                // End events are sorted the same way, which lets FirstOrDefault below return the
                // earliest end that qualifies.
                var sequenceEndEvents = eventCodeList.Where(item => item.Code == 109).OrderBy(x => x.Year)
                                                                  .ThenBy(x => x.Month)
                                                                  .ThenBy(x => x.Day)
                                                                  .ThenBy(x => x.Hour)
                                                                  .ThenBy(x => x.Minute)
                                                                  .ThenBy(x => x.Second);

                // Holds Current index we are in the bpData list
                var currentIndex = 0;

                var sequenceStarts = sequenceStartEvents.ToList();
                var sequenceEnds = sequenceEndEvents.ToList();
                var bpDataList = bpData.ToList();

                // Example: starts at 10:00 and 12:00 with one end at 11:30 give 10:00 to 11:30 and
                // 12:00 to the last reading's end. Without the 11:30 end, the first sequence runs
                // 10:00 to 12:00.
                for (var i = 0; i < sequenceStarts.Count; i++)
                {
                    var currentEvent = sequenceStarts.ElementAt(i);
                    var startDateTime = new DateTime(currentEvent.Year, currentEvent.Month, currentEvent.Day, currentEvent.Hour, currentEvent.Minute, currentEvent.Second);

                    var nextEventIndex = i + 1;

                    DateTime endDateTime;
                    // For every start except the last, an end event counts only if it lies
                    // strictly after this start and no later than the next start. With no such
                    // end, the next start's time closes the sequence, so sequences never overlap.
                    if (nextEventIndex < sequenceStarts.Count)
                    {
                        var nextEvent = sequenceStarts.ElementAt(nextEventIndex);
                        var nextEventStartTime = new DateTime(nextEvent.Year, nextEvent.Month, nextEvent.Day,
                            nextEvent.Hour, nextEvent.Minute, nextEvent.Second);
                        var firstSequenceEnd = sequenceEnds.FirstOrDefault(x => new DateTime(x.Year, x.Month, x.Day, x.Hour, x.Minute, x.Second) > startDateTime &&
                                                                                  new DateTime(x.Year, x.Month, x.Day, x.Hour, x.Minute, x.Second) <= nextEventStartTime);
                        endDateTime = firstSequenceEnd != null ? new DateTime(firstSequenceEnd.Year, firstSequenceEnd.Month, firstSequenceEnd.Day, firstSequenceEnd.Hour, firstSequenceEnd.Minute, firstSequenceEnd.Second) : nextEventStartTime;
                    }
                    else
                    {
                        // The last start takes the first end event after it. Without one, it runs
                        // to the end time of the last reading, and an empty reading list makes
                        // Last throw, which reaches the caller as LANDENEXModelException.
                        var firstSequenceEnd = sequenceEnds.FirstOrDefault(x => new DateTime(x.Year, x.Month, x.Day, x.Hour, x.Minute, x.Second) > startDateTime);
                        endDateTime = firstSequenceEnd != null ? new DateTime(firstSequenceEnd.Year, firstSequenceEnd.Month, firstSequenceEnd.Day, firstSequenceEnd.Hour, firstSequenceEnd.Minute, firstSequenceEnd.Second) : bpDataList.Last().ReadingEndDateTime;
                    }

                    // Post-increment numbers the sequences 1, 2, 3 and so on, following start
                    // order.
                    var sequence = new DosageResponseSequence { SequenceId = count++, StartTime = startDateTime, EndTime = endDateTime };

                    // FillDosageSequence fills the sequence's readings and counts and returns the
                    // index where the next sequence's search begins.
                    currentIndex = FillDosageSequence(sequence, bpDataList, statisticsModel, currentIndex);
                    dosageResponseSequenceCollection.Add(sequence);
                }

                // This pass runs after every sequence is filled, and it only derives values from
                // what FillDosageSequence stored.
                foreach (var sequence in dosageResponseSequenceCollection)
                {
                    // A null reading list counts as zero valid readings rather than throwing.
                    sequence.ValidNumberOfReadingsInSequence = sequence.DosageResponseReadings?.Count ?? 0;
                    var sequenceDuration = sequence.EndTime.Subtract(sequence.StartTime);
                    // The hh custom format prints only the hours part of the TimeSpan, so 25 hours
                    // 30 minutes appears as 01:30 and the whole days are not shown.
                    sequence.Duration = sequenceDuration.ToString(@"hh\:mm");
                    // Integer division truncates: 7 valid readings out of 9 gives 700 / 9 = 77. A
                    // sequence with no readings gets 0 instead of dividing by zero.
                    sequence.PercentageOfValidNumberOfReadingsInSequence = sequence.TotalNumberOfReadingsInSequence == 0 ? 0 : (sequence.ValidNumberOfReadingsInSequence * 100) / sequence.TotalNumberOfReadingsInSequence;
                }

                return dosageResponseSequenceCollection;
            }
            catch (LANDENEXDbContextException)
            {
                // DB context exceptions pass through unchanged, and everything else is wrapped,
                // matching SavePatientProgram.
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        /// Collects the readings for one sequence window, keeps the valid ones as the sequence's
        /// DosageResponseReadings, records the total count, and returns the reading index for the
        /// next sequence.
        /// </summary>
        private static int FillDosageSequence(
            DosageResponseSequence dosageResponseSequence,
            IEnumerable<BPDataReading> bpData,
            StatisticsCalculationsModel statisticsModel, int bpDataIndex)
        {
            // When the window contains no readings, the caller's index is returned unchanged.
            var currentIndex = bpDataIndex;

            // The start is rebuilt from its date parts, which drops any fraction of a second
            // before the window search.
            var startDateTime = new DateTime(dosageResponseSequence.StartTime.Year, dosageResponseSequence.StartTime.Month, dosageResponseSequence.StartTime.Day, dosageResponseSequence.StartTime.Hour, dosageResponseSequence.StartTime.Minute, dosageResponseSequence.StartTime.Second);
            var endDateTime = dosageResponseSequence.EndTime;

            // The search starts at bpDataIndex rather than at the beginning of the list, so it
            // depends on readings being in time order across sequences.
            var totalReadings = statisticsModel.GetTotalDosageReadings(bpData, startDateTime, endDateTime, bpDataIndex, out startDateTime);
            // Only the valid subset is stored as the sequence's readings. The total count, set
            // below, includes invalid readings too, and GetDosageResponseSequences compares the
            // two to get the valid percentage.
            dosageResponseSequence.DosageResponseReadings = statisticsModel.GetValidDosageReadings(totalReadings);

            var lastReading = totalReadings.LastOrDefault();
            if (lastReading != null)
            {
                // SrNo is treated as a one-based position: a last reading with SrNo 15 gives index
                // 14, which the caller passes as bpDataIndex for the next sequence.
                currentIndex = lastReading.SrNo - 1;
            }

            // This total, not the valid count, is the denominator later used for the
            // valid-readings percentage.
            dosageResponseSequence.TotalNumberOfReadingsInSequence = totalReadings.Count;

            return currentIndex;
        }

        /// <summary>
        /// Assign BPLoad legend item for all the sequences.
        /// </summary>
        /// <param name="dosageResponseSequences">
        /// The dosage response sequences.
        /// </param>
        /// <param name="brachialThreshold">
        /// The brachial Threshold.
        /// </param>
        /// <param name="centralThreshold">
        /// The Central Threshold.
        /// </param>
        public static void AddBpLoadLegendItem(IEnumerable<DosageResponseSequence> dosageResponseSequences, BPThreshold brachialThreshold, BPThreshold centralThreshold)
        {
            // Each sequence's legend list is cleared first, so this must run before
            // AddMaxChangeLegendItem, which only appends. Running it again rebuilds the BP load
            // row instead of adding a second one.
            foreach (var sequence in dosageResponseSequences)
            {
                sequence.LegendItems.Clear();

                // A legend item is added even when too few readings exist to compute a load; in
                // that case it carries only its label.
                var legendItem = new SequenceLegendItem { Label = "BP Load (%)" };

                // Loads are computed only for three or more valid readings, which also keeps the
                // brachial calculations from dividing by zero. DosageResponseReadings must not be
                // null here.
                if (sequence.DosageResponseReadings.Count > 2)
                {
                    // Brachial systolic and diastolic loads are whole-number percentages turned
                    // into strings, while central systolic already comes back as a string and may
                    // be "--".
                    legendItem.SysValue = CalculateBpLoadForSys(sequence.DosageResponseReadings, brachialThreshold).ToString();
                    legendItem.DiaValue = CalculateBpLoadForDia(sequence.DosageResponseReadings, brachialThreshold).ToString();
                    legendItem.CentralSysValue = CalculateBpLoadForCentralSys(sequence.DosageResponseReadings, centralThreshold);
                }

                sequence.LegendItems.Add(legendItem);
            }
        }

        /// <summary>
        /// Add max change legend Item to all the sequences.
        /// </summary>
        /// <param name="dosageResponseSequences">
        /// DosageResponseSequences instance.
        /// </param>
        public static void AddMaxChangeLegendItem(IEnumerable<DosageResponseSequence> dosageResponseSequences)
        {
            // One statistics model serves all sequences.
            var model = new StatisticsCalculationsModel();

            // The row is appended after whatever legend items the sequence already has, normally
            // the BP load row from AddBpLoadLegendItem.
            foreach (var sequence in dosageResponseSequences)
            {
                // Max change is computed over the Y values of each series' data points.
                // SysDataPoints, DiaDataPoints and CSysDataPoints must all be non-null.
                var maxChangeSys = model.CalculateMaxChange(new Collection<double>(sequence.SysDataPoints.Select(p => p.Y).ToList()));
                var maxChangeDia = model.CalculateMaxChange(new Collection<double>(sequence.DiaDataPoints.Select(p => p.Y).ToList()));
                var maxChangeCSys = model.CalculateMaxChange(new Collection<double>(sequence.CSysDataPoints.Select(p => p.Y).ToList()));
                var graphLegendItem = new SequenceLegendItem
                {
                    Label = "Max Change (mmHg)",
                    SysValue = maxChangeSys.Equals(double.MinValue) ? string.Empty : maxChangeSys.ToString(),
                    DiaValue = maxChangeDia.Equals(double.MinValue) ? string.Empty : maxChangeDia.ToString(),
                    CentralSysValue = maxChangeCSys.Equals(double.MinValue) ? string.Empty : maxChangeCSys.ToString()
                };
                sequence.LegendItems.Add(graphLegendItem);
            }
        }
        #endregion PatientProgramSummary Calculations

        #region GetMonitorConfigurationSettings
        /// <summary>
        /// Read Patient monitor configuration settings.
        /// </summary>
        /// <param name="programId">
        /// Program Id property.
        /// </param>
        /// <returns>
        /// The LANDENEX Monitor Configuration Settings
        /// </returns>
        public LANDENEXMonitorConfigurationSettings GetPatientMonitorConfiguration(long programId)
        {
            // Reads the stored configuration through a new DB context, decrypts the quality
            // control fields, builds the three quality control results, and derives the selected
            // flag.
            try
            {
                var monitorConfigurationSettings = DbContextFactory.GetPatientProgramDBcontext().GetPatientMonitorConfiguration(programId);
                // A program with no stored configuration returns null instead of an empty settings
                // object.
                if (monitorConfigurationSettings == null)
                {
                    return null;
                }

                // Only these six fields are decrypted. The other encrypted settings, such as
                // device model and firmware versions, stay in their stored form on the returned
                // object.
                monitorConfigurationSettings.IsQualityControlAdded
                    = this.databaseEncrypter.Decrypt(monitorConfigurationSettings.IsQualityControlAdded);
                monitorConfigurationSettings.QCReviewPeriodStart
                    = this.databaseEncrypter.Decrypt(monitorConfigurationSettings.QCReviewPeriodStart);
                monitorConfigurationSettings.QCReviewPeriodEnd
                    = this.databaseEncrypter.Decrypt(monitorConfigurationSettings.QCReviewPeriodEnd);
                monitorConfigurationSettings.ReadingCapturePercent
                   = this.databaseEncrypter.Decrypt(monitorConfigurationSettings.ReadingCapturePercent);
                monitorConfigurationSettings.ReadingCapturePerHour
                    = this.databaseEncrypter.Decrypt(monitorConfigurationSettings.ReadingCapturePerHour);
                monitorConfigurationSettings.HoursReading = this.databaseEncrypter.Decrypt(monitorConfigurationSettings.HoursReading);

                // This must follow the decryption above, because the results are parsed from the
                // decrypted percentage, per-hour and hours strings.
                monitorConfigurationSettings.QualityControlResults = GetQualityControlResults(monitorConfigurationSettings);

                bool isQCAdded;
                // The flag is true only when the decrypted text parses as boolean true, for
                // example "True" or "true". Null, empty or any other text leaves it false.
                monitorConfigurationSettings.IsQualityControlSelected = bool.TryParse(monitorConfigurationSettings.IsQualityControlAdded, out isQCAdded) && isQCAdded;

                return monitorConfigurationSettings;
            }
            catch (LANDENEXDbContextException)
            {
                // DB context exceptions pass through unchanged, and others are wrapped.
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        /// Quality control results
        /// </summary>
        /// <param name="monitorConfigurationSettings">
        /// The monitor configuration settings.
        /// </param>
        /// <returns>
        /// Quality control
        /// </returns>
        private static List<QualityControlResult> GetQualityControlResults(
            LANDENEXMonitorConfigurationSettings monitorConfigurationSettings)
        {
            // Always returns three results in a fixed order: overall percentage, readings per
            // hour, then hours containing readings.
            try
            {
                var qualityControlResults = new List<QualityControlResult>();

                int readingCapturePercentage;
                // TryParse's result is ignored, so a missing or non-numeric setting becomes 0
                // instead of failing.
                int.TryParse(monitorConfigurationSettings.ReadingCapturePercent, out readingCapturePercentage);

                int readingCapturePerHour;
                int.TryParse(monitorConfigurationSettings.ReadingCapturePerHour, out readingCapturePerHour);

                int hourContainingReadings;
                // The HoursReading setting supplies the value for the
                // hours-containing-valid-readings parameter.
                int.TryParse(monitorConfigurationSettings.HoursReading, out hourContainingReadings);

                qualityControlResults.Add(new QualityControlResult
                {
                    QualityControlParameter = QualityControlParameter.MinimumOverallPercentageOfValidReadings,
                    QualityControlParameterValue = readingCapturePercentage,
                    IsCriteriaSatisfied = monitorConfigurationSettings.ScheduledReadingCapturedResult ?? false
                });

                qualityControlResults.Add(new QualityControlResult
                {
                    QualityControlParameter = QualityControlParameter.MinimumNumberOfValidReadingsRequiredPerHour,
                    QualityControlParameterValue = readingCapturePerHour,
                    IsCriteriaSatisfied = monitorConfigurationSettings.ReadingsRequiredPerHourResult ?? false
                });

                qualityControlResults.Add(new QualityControlResult
                {
                    QualityControlParameter = QualityControlParameter.MinimumNumberOfHoursContainingValidReadings,
                    QualityControlParameterValue = hourContainingReadings,
                    IsCriteriaSatisfied = monitorConfigurationSettings.HoursContainingValidReadingsResult ?? false
                });

                return qualityControlResults;
            }
            catch (Exception ex)
            {
                // Any failure here is wrapped; GetPatientMonitorConfiguration then rethrows it
                // wrapped once more, since it is not a DB context exception.
                throw new LANDENEXModelException(ex);
            }
        }
        #endregion GetMonitorConfigurationSettings

        #region IDisposable Methods

        /// <summary>
        /// Releases resources held by the model.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion
        #region Patient
        /// <summary>
        /// Decrypt LANDENEX Patient
        /// </summary>
        /// <param name="patient">
        /// The patient object
        /// </param>
        public LANDENEXPatient DecryptPatient(LANDENEXPatient patient)
        {
            // A null patient is returned as null rather than throwing.
            if (patient == null)
            {
                return null;
            }

            patient.ExternalPatientId = patient.ExternalPatientId;
            // Patient names use the export encrypter, not the database encrypter used for program
            // data. The same instance is changed in place and returned. ExternalPatientId is left
            // as it is.
            patient.PatientFirstName = this.exportEncrypter.Decrypt(patient.PatientFirstName);
            patient.PatientMiddleName = this.exportEncrypter.Decrypt(patient.PatientMiddleName);
            patient.PatientLastName = this.exportEncrypter.Decrypt(patient.PatientLastName);

            return patient;
        }
        #endregion Patient

        /// <summary>
        /// Can build BP Load Data
        /// </summary>
        /// <param name="dataReadings">
        /// Data Readings
        /// </param>
        /// <param name="brachialThreshold">
        /// The brachial Threshold.
        /// </param>
        private static int CalculateBpLoadForSys(IReadOnlyCollection<BPDataReading> dataReadings, BPThreshold brachialThreshold)
        {
            // A reading counts toward the load when its brachial systolic value is strictly above
            // the threshold for its own period, awake or asleep.
            var asleepReadings = dataReadings.Where(item => item.IsAwake == false);
            var awakeCount = dataReadings.Where(item => item.IsAwake).Count(e => e.BrachialSysValue > brachialThreshold.AwakeSystolic);
            var asleepCount = asleepReadings.Count(e => e.BrachialSysValue > brachialThreshold.AsleepSystolic);
            // Example: 10 readings with 3 awake and 1 asleep above their thresholds give 4 / 10 *
            // 100 = 40. Decimal division with midpoint rounding away from zero turns 1 of 8 (12.5)
            // into 13. The caller's check for more than two readings keeps the count non-zero.
            return (int)Math.Round((decimal.Divide(awakeCount + asleepCount, dataReadings.Count) * 100), MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Can build BP Load Data
        /// </summary>
        /// <param name="dataReadings">
        /// Data Readings
        /// </param>
        /// <param name="brachialThreshold">
        /// The brachial Threshold.
        /// </param>
        private static int CalculateBpLoadForDia(IReadOnlyCollection<BPDataReading> dataReadings, BPThreshold brachialThreshold)
        {
            // Same rule as the systolic load, applied to brachial diastolic values against the
            // awake and asleep diastolic thresholds.
            var asleepReadings = dataReadings.Where(item => item.IsAwake == false);
            var awakeCount = dataReadings.Where(item => item.IsAwake).Count(e => e.BrachialDiaValue > brachialThreshold.AwakeDiastolic);
            var asleepCount = asleepReadings.Count(e => e.BrachialDiaValue > brachialThreshold.AsleepDiastolic);

            // Rounded away from zero just like the systolic load, so both brachial columns round
            // ties the same way.
            return (int)Math.Round((decimal.Divide(awakeCount + asleepCount, dataReadings.Count) * 100), MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// This event is used to Calculate BP Load for central systolic.
        /// </summary>
        /// <param name="bpDataReading">
        /// List of BP data readings.
        /// </param>
        /// <param name="centralThreshold">
        /// The central Threshold.
        /// </param>
        /// <returns>
        /// The BP Load Of Central.
        /// </returns>
        private static string CalculateBpLoadForCentralSys(IReadOnlyCollection<BPDataReading> bpDataReading, BPThreshold centralThreshold)
        {
            // Both counts start at zero, so a period whose threshold is disabled adds nothing
            // above the threshold while its readings still count in the denominator.
            int awakeCount = 0, asleepCount = 0;

            IList<BPDataReading> validReadings = new List<BPDataReading>();
            if (bpDataReading != null && bpDataReading.Count > 0)
            {
                // Only readings whose central error code is null, whitespace or exactly "0" count,
                // and they form the denominator too. With 6 readings of which 1 has an error, the
                // load is taken over 5.
                validReadings =
                    bpDataReading.Where(
                        c => string.IsNullOrWhiteSpace(c.CentralErrorCode) || Convert.ToString(c.CentralErrorCode) == "0")
                            .ToList();
            }

            // A threshold of -1 or below switches that period off.
            if (centralThreshold.AwakeSystolic > -1)
            {
                awakeCount = validReadings.Where(item => item.IsAwake).Count(e => e.CentralSysValue > centralThreshold.AwakeSystolic);
            }
            if (centralThreshold.AsleepSystolic > -1)
            {
                asleepCount = validReadings.Where(item => item.IsAwake == false).Count(e => e.CentralSysValue > centralThreshold.AsleepSystolic);
            }

            // With no valid readings the result is "--", which also avoids dividing by zero.
            if (validReadings.Count == 0)
            {
                return "--";
            }

            // Example: 5 valid readings with 2 above their thresholds give 40, shown as "40".
            var load = (int)Math.Round((decimal.Divide(awakeCount + asleepCount, validReadings.Count) * 100), MidpointRounding.AwayFromZero);

            // A load of zero is also shown as "--", so "no readings above threshold" looks the
            // same as "no valid readings".
            return load <= 0 ? "--" : Convert.ToString(load);
        }
    }
}
