/*
 * Keeps one shared, process-wide copy of the opened ABPM study so that several views work on the
 * same readings, thresholds and time slices. Assigning LANDENEXPatientProgram runs ReadData at
 * once. ReadData turns the program's raw brachial, central and waveform records into display-ready
 * readings, loads thresholds from ABPMStudyModel, rebuilds time slices and dose-response
 * sequences, and keeps a snapshot for the audit trail. Edits that views make to readings (tags,
 * comments, event codes) go back into the program's raw records and the BPRecord lists through
 * UpdatePatientProgramData and UpdateBPRecords, and GetAuditTrail compares them with the snapshot.
 * Time slices are kept in memory and written through ABPMStudyModel, and TimeSlicesUpdated is
 * raised after each change.
 */
namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using ElsaFen.LANDENEX.ABPMStudy.Properties;
    using ElsaFen.LANDENEX.CommonFunctions;
    using ElsaFen.LANDENEX.DataComponents;
    using ElsaFen.LANDENEX.Domain.Helpers;
    using ElsaFen.LANDENEX.Helper;
    using ElsaFen.LANDENEX.Localization;
    using ElsaFen.LANDENEX.Model;
    using ElsaFen.LANDENEX.Graph;

    /// <summary>
    /// Helper Class for ABP Study - shared data between views
    /// </summary>
    public class ABPStudyDataHelper : IABPStudyDataHelper
    {
        /// <summary>
        /// The dirty flag
        /// </summary>
        private bool m_IsDirty;

        /// <summary>
        /// The singleton Object
        /// </summary>
        private static ABPStudyDataHelper m_ABPStudyDataHelper;

        /// <summary>
        /// Backing field that only the LANDENEXPatientProgram setter writes, and that setter then
        /// runs ReadData. ReadData, UpdatePatientProgramData and both converter wrappers read this
        /// field directly, so all of them need a program to be loaded first.
        /// </summary>
        private LANDENEXPatientProgram m_LANDENEXPatientProgram;

        /// <summary>
        /// The show custom encryption import warning
        /// </summary>
        private bool m_ShowCustomEncryptionImportWarning;

        /// <summary>
        /// The show new time slice confirmation window
        /// </summary>
        private bool m_ShowNewTimeSliceConfirmationWindow;

        /// <summary>
        /// The brachial threshold
        /// </summary>
        private BPThreshold m_BrachialThreshold;

        /// <summary>
        /// The central threshold
        /// </summary>
        private BPThreshold m_CentralThreshold;

        /// <summary>
        /// Initializes a new instance of the <see cref="ABPStudyDataHelper" /> class.
        /// Constructor
        /// </summary>
        private ABPStudyDataHelper()
        {
            // All collections start empty so that members such as HasCentralBloodPressureReadings
            // work before any program is loaded. The thresholds are assigned through their
            // properties. The BrachialThreshold setter copies the new threshold's standard into
            // SelectedBrachialBPStandard, and no program exists yet to receive it.
            this.BrachialBPDataReadings = new List<BPRecord>();
            this.CentralBPDataReadings = new List<BPRecord>();
            this.TimeSlices = new List<TimeSlice>();
            this.AdditionalTimePeriods = new List<TimeRange>();
            this.GlobalBrachialThreshold = new BPThreshold();
            this.BrachialThreshold = new BPThreshold();
            this.CentralThreshold = new BPThreshold();
            this.PediatricThreshold = new BPThreshold();
            this.ValidBrachialBPDataReadings = new List<BPRecord>();

            // Both prompt preferences are read once, here. After that only the property setters
            // write them back, and this instance never reads them from the store again.
            using (var abpStudyModel = new ABPMStudyModel())
            {
                this.m_ShowNewTimeSliceConfirmationWindow = abpStudyModel.GetPromptBeforeTimeSliceCreation();
                this.m_ShowCustomEncryptionImportWarning = abpStudyModel.GetPromptBeforeCustomEncryptionImport();
            }
        }

        #region Events

        /// <summary>
        /// Raised through OnSettingsUpdated, which the IsDirty setter calls on every assignment,
        /// including assignments of an unchanged value.
        /// </summary>
        public event EventHandler SettingsUpdated;

        /// <summary>
        /// Event for Time Slices updated
        /// </summary>
        public event EventHandler TimeSlicesUpdated;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets data object for entire Patient Program
        /// </summary>
        public LANDENEXPatientProgram LANDENEXPatientProgram
        {
            get
            {
                return this.m_LANDENEXPatientProgram;
            }

            // The value must not be null, because ReadData reads its collections straight away. If
            // ReadData fails, the field has already been replaced and the failure reaches the
            // caller as LANDENEXHelperException.
            set
            {
                this.m_LANDENEXPatientProgram = value;
                this.ReadData();
            }
        }

        /// <summary>
        /// Display readings that ReadData rebuilds on each load, one per brachial record, in source
        /// order. Views edit them in place, and UpdatePatientProgramData and UpdateBPRecords copy
        /// those edits back by SrNo.
        /// </summary>
        public BPDataReadings BPData { get; set; }

        /// <summary>
        /// Set by BPData.Clone() right after ReadData has built every reading. GetAuditTrail uses
        /// it as the source of old values for tag and comment changes.
        /// </summary>
        public BPDataReadings AuditBPData { get; set; }

        /// <summary>
        /// Rebuilt by ReadData from the program's waveform data. It is empty when the program has
        /// none.
        /// </summary>
        public CentralWaveformDataReadings CentralWaveformBpDataReadings { get; private set; }

        /// <summary>
        /// Built in ReadData after the thresholds are loaded. Assigning a new threshold later does
        /// not rebuild it.
        /// </summary>
        public BPDataPointCollectionBuilder BPDataPointCollectionBuilder { get; private set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether this instance is reference study selected.
        /// </summary>
        public bool IsReferenceStudySelected { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show custom encryption import warning].
        /// </summary>
        public bool ShowCustomEncryptionImportWarning
        {
            get
            {
                return this.m_ShowCustomEncryptionImportWarning;
            }

            // Each assignment writes the flag at once through a fresh ABPMStudyModel, which is
            // disposed right after the write.
            set
            {
                this.m_ShowCustomEncryptionImportWarning = value;
                using (var abpStudyModel = new ABPMStudyModel())
                {
                    abpStudyModel.SetPromptBeforeCustomEncryptionImport(this.m_ShowCustomEncryptionImportWarning);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether [show new time slice confirmation window].
        /// </summary>
        public bool ShowNewTimeSliceConfirmationWindow
        {
            get
            {
                return this.m_ShowNewTimeSliceConfirmationWindow;
            }

            // Written through immediately in the same way as ShowCustomEncryptionImportWarning,
            // using a new model instance per assignment.
            set
            {
                this.m_ShowNewTimeSliceConfirmationWindow = value;
                using (var abpStudyModel = new ABPMStudyModel())
                {
                    abpStudyModel.SetPromptBeforeTimeSliceCreation(this.m_ShowNewTimeSliceConfirmationWindow);
                }
            }
        }
        #endregion

        #region Singleton instance

        /// <summary>
        /// The sync lock
        /// </summary>
        private static readonly object syncLock = new object();

        /// <summary>
        /// Gets the get instance.
        /// </summary>
        public static ABPStudyDataHelper Instance
        {
            get
            {
                // Every access takes the lock, even after the instance exists. Concurrent first
                // calls therefore get the same object. The inner lock on the same object is
                // re-entered by the thread that already holds it, because Monitor locks are
                // reentrant.
                lock (syncLock)
                {
                    if (ABPStudyDataHelper.m_ABPStudyDataHelper == null)
                    {
                        lock (syncLock)
                        {
                            // The constructor is private, so this is the only place an instance is
                            // created. Constructing it reads the prompt settings from the study
                            // model, which means the first access to Instance touches the store.
                            ABPStudyDataHelper.m_ABPStudyDataHelper = new ABPStudyDataHelper();
                        }
                    }

                    return ABPStudyDataHelper.m_ABPStudyDataHelper;
                }
            }
        }

        public long ComparisionStudyID
        {
            get; set;
        }

        public BPThreshold BrachialDefaultThreshold { get; set; }

        public BPThreshold BrachialJNC7AHAThreshold { get; set; }

        public BPThreshold BrachialESHThreshold { get; set; }

        public BPDataReading SelectedBPDataReading { get; set; }

        public DosageResponseSequence SelectedDoseResponseSequence { get; set; }

        /// <summary>
        /// Replaced by ReadData and UpdateDosageResponseSequences. It stays null until a program
        /// that has event codes is loaded.
        /// </summary>
        public Collection<DosageResponseSequence> DosageResponseSequences { get; private set; }

        /// <summary>
        /// BPRecord lists that SetPatientProgramBpData builds through BPDataConverter. They are
        /// separate from BPData, and UpdateBPRecords keeps their tag, event code and comment in
        /// step with it.
        /// </summary>
        public List<BPRecord> BrachialBPDataReadings { get; set; }
        public List<BPRecord> CentralBPDataReadings { get; set; }

        /// <summary>
        /// Gets a value indicating whether [has central blood pressure readings].
        /// </summary>
        public bool HasCentralBloodPressureReadings
        {
            // Looks at the BPRecord list that SetPatientProgramBpData fills, not at the central
            // values inside BPData. It therefore stays false until that method has run, even when
            // ReadData has found central data.
            get
            {
                return this.CentralBPDataReadings.Any();
            }
        }

        public bool IsPaediatric { get; set; }

        /// <summary>
        /// SetPatientProgramBpData sets AwakeTime and AsleepTime. It prefers the program's
        /// threshold awake and sleep times when they are non-empty and falls back to the plain
        /// awake and sleep times otherwise.
        /// </summary>
        public DateTime AwakeTime { get; set; }
        public DateTime AsleepTime { get; set; }

        /// <summary>
        /// Gets or sets the time slice.
        /// </summary>
        /// <value>List of Time Slices</value>
        public List<TimeSlice> TimeSlices { get; private set; }

        /// <summary>
        /// Gets or sets the additional time periods.
        /// </summary>
        /// <value>The additional time periods.</value>
        public List<TimeRange> AdditionalTimePeriods { get; set; }

        /// <summary>
        /// Gets or sets the brachial threshold.
        /// </summary>
        /// <value>The brachial threshold.</value>
        public BPThreshold BrachialThreshold
        {
            get
            {
                return this.m_BrachialThreshold;
            }

            // When a program is loaded, the new value is pushed into it. A null value still clears
            // the program's brachial threshold but leaves SelectedBrachialBPStandard unchanged.
            // ReadData assigns through this setter, so loading a program also updates the selected
            // standard.
            set
            {
                this.m_BrachialThreshold = value;
                if (this.LANDENEXPatientProgram != null)
                {
                    this.LANDENEXPatientProgram.BrachialThreshold = this.m_BrachialThreshold;
                }

                if (this.m_BrachialThreshold != null)
                {
                    this.SelectedBrachialBPStandard = this.m_BrachialThreshold.BrachialBPStandard;
                }
            }
        }

        public BPThreshold GlobalBrachialThreshold { get; set; }

        /// <summary>
        /// Gets or sets the central threshold.
        /// </summary>
        /// <value>The central threshold.</value>
        public BPThreshold CentralThreshold
        {
            get
            {
                return this.m_CentralThreshold;
            }

            // Pushed into the loaded program like BrachialThreshold, but no standard is
            // synchronised.
            set
            {
                this.m_CentralThreshold = value;
                if (this.LANDENEXPatientProgram != null)
                {
                    this.LANDENEXPatientProgram.CentralThreshold = this.m_CentralThreshold;
                }
            }
        }

        public BPThreshold PediatricThreshold { get; set; }

        public List<BPRecord> ValidBrachialBPDataReadings { get; set; }

        public bool UseGlobalThresholds { get; set; }

        /// <summary>
        /// ReadData sets this to true, then copies IsAwake from the central threshold when one is
        /// present and IsAwake has a value.
        /// </summary>
        public bool UseCentralAwake { get; set; }

        public MonitorConfiguration MonitorConfiguration { get; set; }

        /// <summary>
        /// Gets or sets the height in centimeters.
        /// </summary>
        /// <value>
        /// The height in centimeters.
        /// </value>
        public int HeightInCentimeters { get; set; }

        /// <summary>
        /// Gets or sets the gender.
        /// </summary>
        /// <value>
        /// The gender.
        /// </value>
        public GenderEnum Gender { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is dirty.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return this.m_IsDirty;
            }

            // Every set raises SettingsUpdated. Subscribers are therefore notified when the flag
            // is cleared and when the same value is assigned again.
            set
            {
                this.m_IsDirty = value;
                this.OnSettingsUpdated(new EventArgs());
            }
        }

        /// <summary>
        /// Gets or sets the comparision study brachial bp data readings.
        /// </summary>
        public List<BPRecord> ComparisionStudyBrachialBPDataReadings { get; set; }

        /// <summary>
        /// Gets or sets the comparision study date.
        /// </summary>
        /// <value>
        /// The comparision study date.
        /// </value>
        public DateTime ComparisionStudyDate { get; set; }

        /// <summary>
        /// Gets or sets the selected brachial bp standard.
        /// </summary>
        /// <value>
        /// The selected brachial bp standard.
        /// </value>
        public BrachialBPStandard SelectedBrachialBPStandard { get; set; }

        /// <summary>
        /// Gets or sets the comparision central bp data readings.
        /// </summary>
        /// <value>
        /// The comparision central bp data readings.
        /// </value>
        public List<BPRecord> ComparisionStudyCentralBPDataReadings { get; set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// Runs from the LANDENEXPatientProgram setter. It builds BPData from the program's
        /// brachial records one at a time and joins central values by RecordId. It then loads
        /// thresholds, waveforms, time slices and dose-response sequences in that order. Any
        /// exception is wrapped in LANDENEXHelperException, and the properties already reassigned
        /// before the failure keep their new values.
        /// </summary>
        private void ReadData()
        {
            try
            {
                this.BPData = new BPDataReadings();
                var bpDataConverter = new BPDataConverter();
                foreach (AWPBPData item in this.m_LANDENEXPatientProgram.BrachialBPData)
                {
                    // Sets the flag on the program's own source record. SetEventTag later receives
                    // it as the checksum argument.
                    item.Checksum = true;

                    var bpdata = new BPDataReading
                    {
                        SrNo = item.RecordId,
                        Comment = item.DiaryComment
                    };

                    // The number shown for a reading is the record id plus a suffix for some
                    // reading types. For example, record 12 gives "12+" for LoadFlag, "12r" for
                    // PNS and "12" otherwise.
                    bpdata.Number = this.GetNumber(bpdata.SrNo, item.ReadingType);

                    // BP Values
                    double doubleValue;
                    // These parses use the current culture. Text that cannot be parsed, including
                    // empty text, leaves the numeric field as it was. The raw strings are still
                    // copied into the Display fields below.
                    if (double.TryParse(item.Diastolic, out doubleValue))
                    {
                        bpdata.BrachialDiaValue = doubleValue;
                    }

                    if (double.TryParse(item.Systolic, out doubleValue))
                    {
                        bpdata.BrachialSysValue = doubleValue;
                    }

                    if (double.TryParse(item.HeartRate, out doubleValue))
                    {
                        bpdata.HeartRate = doubleValue;
                    }

                    if (double.TryParse(item.PulsePressure, out doubleValue))
                    {
                        bpdata.PulsePressure = doubleValue;
                    }

                    if (double.TryParse(item.MeanArterialPressure, out doubleValue))
                    {
                        bpdata.BrachialMAPValue = doubleValue;
                    }

                    bpdata.BrachialDiaValueDisplay = item.Diastolic;
                    bpdata.BrachialSysValueDisplay = item.Systolic;
                    bpdata.HeartRateDisplay = item.HeartRate;
                    bpdata.BrachialMAPDisplay = item.MeanArterialPressure;
                    // Only text equal to "TRUE" in any letter case marks the reading as tagged and
                    // gives it the "*" marker. "false", empty text and anything else all give an
                    // untagged reading with empty TaggedContent.
                    if (!string.IsNullOrEmpty(item.IsTagged) &&
                        item.IsTagged.ToString().ToUpper() == "TRUE")
                    {
                        bpdata.IsTagged = Convert.ToBoolean(item.IsTagged);
                        bpdata.TaggedContent = Convert.ToBoolean(item.IsTagged) ? "*" : string.Empty;
                    }
                    else
                    {
                        bpdata.IsTagged = false;
                        bpdata.TaggedContent = string.Empty;
                    }

                    ReadingType readingType;
                    // A reading type that cannot be parsed leaves BPReadingType at whatever the
                    // new reading held.
                    if (Enum.TryParse(item.ReadingType, out readingType))
                    {
                        bpdata.BPReadingType = readingType;
                    }

                    bpdata.ReadingDateTime = item.ReadingDate.StringToDate();
                    bpdata.ReadingEndDateTime = item.ReadingEndDate.StringToDate();

                    // This runs after the Display strings above are set, so that a zero systolic
                    // or diastolic value replaces them with the converter's dash values.
                    if (bpdata.BrachialSysValue.Equals(0) || bpdata.BrachialDiaValue.Equals(0))
                    {
                        bpDataConverter.SetDashDisplayValueForBrachialParameters(bpdata);
                    }

                    //// Central BP
                    var centralBpData = this.m_LANDENEXPatientProgram.CentralBPData.FirstOrDefault(x => x.RecordId == bpdata.SrNo);
                    // Only the first central record with the same RecordId is used. Unlike the
                    // brachial values, the central values go through double.Parse, so non-numeric
                    // central text throws and stops the whole load.
                    if (centralBpData != null)
                    {
                        bpdata.CentralSysValue = double.Parse(centralBpData.Systolic);
                        bpdata.CentralDiaValue = double.Parse(centralBpData.Diastolic);
                        bpdata.CAP = double.Parse(centralBpData.AugmentationPressure);
                        bpdata.AIx = double.Parse(centralBpData.AugmentationIndex);
                        bpdata.AIx_75 = double.Parse(centralBpData.AugmentationIndex75);
                        bpdata.CPP = double.Parse(centralBpData.PulsePressure);
                        bpdata.CIndex = centralBpData.cIndex;
                        bpdata.CentralHeartRate = double.Parse(centralBpData.HeartRate);

                        // The central Display strings are filled only when both central and both
                        // brachial pressures are non-zero. Any zero among the four switches the
                        // central display to dashes instead.
                        if (bpdata.CentralSysValue.Equals(0)
                            || bpdata.CentralDiaValue.Equals(0)
                            || bpdata.BrachialSysValue.Equals(0)
                            || bpdata.BrachialDiaValue.Equals(0))
                        {
                            bpDataConverter.SetDashDisplayValueForCentralParameters(bpdata);
                        }
                        else
                        {
                            // The heart rate is shown from the parsed number rather than the raw
                            // text, so text such as "72.0" is displayed as "72".
                            bpdata.CentralHeartRateDisplay = Convert.ToString(bpdata.CentralHeartRate);

                            bpdata.CentralDiaValueDisplay = centralBpData.Diastolic;
                            bpdata.CentralSysValueDisplay = centralBpData.Systolic;
                            // A raw text of "9999" in any of these five fields is shown as "NC".
                            // Any other text is shown exactly as stored.
                            bpdata.CAPDisplay = centralBpData.AugmentationPressure == "9999" ? "NC" : centralBpData.AugmentationPressure;
                            bpdata.Alx_75Display = centralBpData.AugmentationIndex75 == "9999" ? "NC" : centralBpData.AugmentationIndex75;
                            bpdata.AlxDisplay = centralBpData.AugmentationIndex == "9999" ? "NC" : centralBpData.AugmentationIndex;
                            bpdata.CPPDisplay = centralBpData.PulsePressure == "9999" ? "NC" : centralBpData.PulsePressure;
                            bpdata.CMAPDisplay = centralBpData.MeanArterialPressure == "9999" ? "NC" : centralBpData.MeanArterialPressure;
                        }

                        // The central error code is copied whether the central values were shown
                        // or replaced with dashes.
                        bpdata.CentralErrorCode = centralBpData.ErrorCode;
                    }
                    else
                    {
                        // A reading with no matching central record gets blank central values,
                        // which differ from the dash values used when a central record exists with
                        // zero pressures.
                        bpDataConverter.SetBlankDisplayValueForCentralParameters(bpdata);
                    }

                    // Error Code
                    int eventCodeValue;
                    // Only a positive integer error code is handled, so "0", empty or non-numeric
                    // text skips this block. SetEventTag must leave a numeric EC, because it is
                    // parsed again right away. The localized description then replaces the diary
                    // comment set above.
                    if (int.TryParse(item.ErrorCode, out eventCodeValue) && eventCodeValue > 0)
                    {
                        bpDataConverter.SetEventTag(eventCodeValue, bpdata, item.Checksum, this.m_LANDENEXPatientProgram.BPDataEventCodes);
                        var eventCode = int.Parse(bpdata.EC);
                        var codeDescription = this.GetEventCodeDescription(eventCode);

                        bpdata.Comment = codeDescription;
                    }

                    // Error Tag
                    if (item.Tag == "!")
                    {
                        // A source tag of "!" applies the error display values after the
                        // event-code step, so they override any display strings set earlier.
                        BPDataConverter.SetDisplayValuesForError(bpdata);
                    }
                    
                    // DoseResponse, VenousOcclusion and SelfCalibration readings get the localized
                    // "Dosage" comment only when no comment exists yet. A diary comment or an
                    // event-code description therefore takes precedence.
                    if (this.IsDoseResponseReading(item.ReadingType))
                    {
                        var dosage = LocalizationManager.Instance().Translate("Dosage", "Dosage", typeof(Resources)).ToString();
                        if (string.IsNullOrEmpty(bpdata.Comment))
                        {
                            bpdata.Comment = dosage;
                        }
                    }

                    this.BPData.Add(bpdata);
                }

                // The snapshot is taken after every reading is built, so later edits in BPData
                // show up as differences in GetAuditTrail.
                this.AuditBPData = this.BPData.Clone();

                bpDataConverter = null;

                // The same threshold-first rule as in SetPatientProgramBpData: a non-empty
                // threshold time is used, otherwise the program's plain awake or sleep time.
                this.BPData.AwakeTime = !string.IsNullOrEmpty(this.m_LANDENEXPatientProgram.ThresholdAwakeTime)
                                            ? this.m_LANDENEXPatientProgram.ThresholdAwakeTime.StringToDate()
                                            : this.m_LANDENEXPatientProgram.AwakeTime.StringToDate();
                this.BPData.SleepTime = !string.IsNullOrEmpty(this.m_LANDENEXPatientProgram.ThresholdSleepTime)
                                            ? this.m_LANDENEXPatientProgram.ThresholdSleepTime.StringToDate()
                                            : this.m_LANDENEXPatientProgram.SleepTime.StringToDate();

                //// BP target 
                using (var abpStudyModel = new ABPMStudyModel())
                {
                    // The thresholds are assigned through their properties, so they are pushed
                    // into the program and the brachial standard is synchronised. Because the
                    // constructor is private and only Instance calls it, Instance here is this
                    // same object.
                    this.BrachialThreshold = abpStudyModel.GetBPThresholds(Instance.LANDENEXPatientProgram.LandenexPatientID);
                    this.CentralThreshold = abpStudyModel.GetCentralBPThresholds(Instance.LANDENEXPatientProgram.LandenexPatientID);
                }
                this.UseCentralAwake = true;
                if (this.CentralThreshold != null && this.CentralThreshold.IsAwake.HasValue)
                {
                    this.UseCentralAwake = this.CentralThreshold.IsAwake.Value;
                }

                // Takes the thresholds loaded just above. Changing the order of these steps would
                // build the points with the previous program's thresholds.
                this.BPDataPointCollectionBuilder = new BPDataPointCollectionBuilder(this.BPData, this.m_LANDENEXPatientProgram.CentralBPData, this.BrachialThreshold, this.CentralThreshold);

                this.CentralWaveformBpDataReadings = new CentralWaveformDataReadings();

                if (this.m_LANDENEXPatientProgram.CentralWaveformData != null)
                {
                    foreach (var item in this.m_LANDENEXPatientProgram.CentralWaveformData)
                    {
                        // Every header field is parsed with the current culture. Text that is out
                        // of range for the target type, such as "300" for a byte field, throws
                        // OverflowException. That stops the load and is reported as
                        // LANDENEXHelperException.
                        var centralBPData = new CentralWaveformBPData
                        {
                            Index = (ushort)item.Index,
                            Year = byte.Parse(item.Year),
                            Month = byte.Parse(item.Month),
                            Day = byte.Parse(item.Day),
                            Hour = byte.Parse(item.Hour),
                            Min = byte.Parse(item.Min),
                            Sec = byte.Parse(item.Sec),
                            Retry = byte.Parse(item.Retry),
                            Spare = byte.Parse(item.Spare),
                            Systolic = ushort.Parse(item.Systolic),
                            Diastolic = ushort.Parse(item.Diastolic),
                            CentralSystolic = ushort.Parse(item.CentralSystolic),
                            CentralDaistolic = ushort.Parse(item.CentralDaistolic),
                            CentralPulsePressure = ushort.Parse(item.CentralPulsePressure),
                            CentralAugmentationPressure = short.Parse(item.CentralAugmentationPressure),
                            CentralAugmentationIndex = short.Parse(item.CentralAugmentationIndex),
                            CentralAugmentationIndex75 = short.Parse(item.CentralAugmentationIndex75),
                            CentralMeanAttrialPressure = ushort.Parse(item.CentralMeanAttrialPressure),
                            CentralHeartRate = ushort.Parse(item.CentralHeartRate),
                            CentralQualityControl = byte.Parse(item.CentralQualityControl),
                            CentralErrorCode = byte.Parse(item.CentralErrorCode),
                            CentralDebugCode = ushort.Parse(item.CentralDebugCode),
                            Spare2 = byte.Parse(item.Spare2),
                            Spare3 = byte.Parse(item.Spare3),
                            Checksum = ushort.Parse(item.Checksum)
                        };

                        // Both sample collections are created even when the source lists are null,
                        // so consumers always get a collection rather than null.
                        centralBPData.MeasuredBrachialCuffWaveform = new Collection<float>();
                        centralBPData.CentralAveragePressurePulse = new Collection<float>();
                        if (item.MeasuredBrachialCuffWaveform != null)
                        {
                            foreach (var i in item.MeasuredBrachialCuffWaveform)
                            {
                                // Commas are turned into dots and the text is parsed with the
                                // invariant culture, so "1,5" and "1.5" both give 1.5 whatever the
                                // machine's culture is.
                                var dataInFloat = float.Parse(i.Replace(',', '.'), CultureInfo.InvariantCulture);
                                centralBPData.MeasuredBrachialCuffWaveform.Add(dataInFloat);
                            }
                        }

                        if (item.CentralAveragePressurePulse != null)
                        {
                            foreach (var i in item.CentralAveragePressurePulse)
                            {
                                var dataInFloat = float.Parse(i.Replace(',', '.'), CultureInfo.InvariantCulture);
                                // Only samples greater than zero are kept for the central average
                                // pulse. This list can therefore be shorter than the source, while
                                // the brachial cuff waveform keeps every sample.
                                if (dataInFloat > 0)
                                {
                                    centralBPData.CentralAveragePressurePulse.Add(dataInFloat);
                                }
                            }
                        }

                        this.CentralWaveformBpDataReadings.Add(centralBPData);
                    }
                }

                // The list is replaced rather than cleared, so a list obtained from TimeSlices
                // before this load no longer belongs to the helper.
                this.TimeSlices = new List<TimeSlice>();
                if (this.m_LANDENEXPatientProgram.TimeSlices != null && this.m_LANDENEXPatientProgram.TimeSlices.Count > 0)
                {
                    foreach (var item in this.m_LANDENEXPatientProgram.TimeSlices)
                    {
                        var timeSlice = new TimeSlice
                        {
                            PatientProgramTimeSliceID = item.PatientProgramTimeSliceID,
                            TimeSliceId = item.RecordID,
                            TimeSliceName = item.TimeSliceName,
                            StartDateTime = item.StartTime.StringToDate(),
                            EndDateTime = item.EndTime.StringToDate()
                        };
                        this.TimeSlices.Add(timeSlice);
                    }
                }

                var patientProgramModel = new PatientProgramModel();

                // DosageResponseSequences(s)
                if (this.DosageResponseSequences != null)
                {
                    // The old collection is emptied before it is replaced, so anyone still holding
                    // it sees it empty. When the program has no event codes, this cleared
                    // collection stays assigned, or null on a first load.
                    this.DosageResponseSequences.Clear();
                }

                // The sequences are derived from the program's event codes together with the
                // BPData built above, so this step has to come after the readings loop. The legend
                // items then use the thresholds loaded earlier.
                if (this.LANDENEXPatientProgram.BPDataEventCodes != null)
                {
                    // Dosage Response Sequence (MM7 - 44)
                    this.DosageResponseSequences = PatientProgramModel.GetDosageResponseSequences(this.LANDENEXPatientProgram.BPDataEventCodes, this.BPData);
                    PatientProgramModel.AddBpLoadLegendItem(this.DosageResponseSequences, this.BrachialThreshold, this.CentralThreshold);
                    PatientProgramModel.AddMaxChangeLegendItem(this.DosageResponseSequences);
                }
            }
            catch (Exception expObj)
            {
                // Every failure in the load, model exceptions included, is wrapped here.
                throw new LANDENEXHelperException(expObj);
            }
        }

        /// <summary>
        /// Looks for the code's name in PermanentTagEventCode first, then ManualEventCodes, then
        /// ErroneousEventCode, and translates the first name found. A code defined in none of them
        /// returns its digits. A null translation also falls back to the digits.
        /// </summary>
        private string GetEventCodeDescription(int code)
        {
            string localizedTranslation = code.ToString();
            var localizationData = new LocalizationData();
            var eventType = Enum.GetName(typeof(PermanentTagEventCode), code);
            // Enum.GetName returns null for a value the enum does not define, so this test means
            // "the code has a name here".
            if (string.IsNullOrEmpty(eventType).Equals(false))
            {
                localizedTranslation = localizationData.GetLocalizedValue(eventType, eventType, typeof(Resources));
            }
            else
            {
                eventType = Enum.GetName(typeof(ManualEventCodes), code);
                if (string.IsNullOrEmpty(eventType).Equals(false))
                {
                    localizedTranslation = localizationData.GetLocalizedValue(eventType, eventType, typeof(Resources));
                }
                else
                {
                    eventType = Enum.GetName(typeof(ErroneousEventCode), code);
                    if (string.IsNullOrEmpty(eventType).Equals(false))
                    {
                        localizedTranslation = localizationData.GetLocalizedValue(eventType, eventType, typeof(Resources));
                    }
                }
            }

            return localizedTranslation ?? code.ToString();
        }

        /// <summary>
        /// True only for the DoseResponse, VenousOcclusion and SelfCalibration reading types. Text
        /// that cannot be parsed gives false.
        /// </summary>
        private bool IsDoseResponseReading(string readingType)
        {
            var isDoseResponse = false;

            ReadingType type;
            if (Enum.TryParse(readingType, out type))
            {
                if (type.Equals(ReadingType.DoseResponse)
                    || type.Equals(ReadingType.VenousOcclusion)
                    || type.Equals(ReadingType.SelfCalibration))
                {
                    isDoseResponse = true;
                }
            }

            return isDoseResponse;
        }

        /// <summary>
        /// Updates the patient program data.
        /// </summary>
        public void UpdatePatientProgramData()
        {
            // Copies edits from BPData back into the program's raw records, matched by SrNo
            // against RecordId. Brachial records get the comment, tag and event code, and central
            // records get only the tag. IsTagged is stored as bool text ("True" or "False"), which
            // the case-insensitive check in ReadData reads back correctly on the next load.
            try
            {
                foreach (BPDataReading dataReading in this.BPData)
                {
                    // Each reading scans both raw lists, so the cost grows with the number of
                    // readings times the number of records.
                    var brachialBpData = this.m_LANDENEXPatientProgram.BrachialBPData.Where(p => p.RecordId == dataReading.SrNo).FirstOrDefault();
                    var centralBpData = this.m_LANDENEXPatientProgram.CentralBPData.Where(p => p.RecordId == dataReading.SrNo).FirstOrDefault();
                    if (brachialBpData != null)
                    {
                        brachialBpData.DiaryComment = dataReading.Comment;
                        brachialBpData.IsTagged = dataReading.IsTagged.ToString();
                        brachialBpData.EventCode = dataReading.EventCode;
                    }

                    if (centralBpData != null)
                    {
                        centralBpData.IsTagged = dataReading.IsTagged.ToString();
                    }
                }
            }
            catch (Exception expObj)
            {
                throw new LANDENEXHelperException(expObj);
            }
        }

        /// <summary>
        /// Returns without changes when no program is loaded. Model exceptions are rethrown
        /// unchanged, and everything else is wrapped in LANDENEXHelperException.
        /// </summary>
        internal void SetPatientProgramBpData()
        {
            try
            {
                if (this.LANDENEXPatientProgram == null)
                {
                    return;
                }

                this.BrachialBPDataReadings = new List<BPRecord>();
                this.CentralBPDataReadings = new List<BPRecord>();

                // Both conversions use the loaded program's event codes, read inside the converter
                // wrappers.
                this.BrachialBPDataReadings = this.ConvertDataToBPRecord(this.LANDENEXPatientProgram.BrachialBPData);
                this.CentralBPDataReadings = this.ConvertToCentralBpRecords(this.LANDENEXPatientProgram.CentralBPData);

                this.AwakeTime = !string.IsNullOrEmpty(this.LANDENEXPatientProgram.ThresholdAwakeTime)
                                     ? this.LANDENEXPatientProgram.ThresholdAwakeTime.StringToDate()
                                     : this.LANDENEXPatientProgram.AwakeTime.StringToDate();

                this.AsleepTime = !string.IsNullOrEmpty(this.LANDENEXPatientProgram.ThresholdSleepTime)
                                      ? this.LANDENEXPatientProgram.ThresholdSleepTime.StringToDate()
                                      : this.LANDENEXPatientProgram.SleepTime.StringToDate();
                // Existing time slices are kept. A list is only created when none exists.
                if (this.TimeSlices == null)
                {
                    this.TimeSlices = new List<TimeSlice>();
                }
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception exObj)
            {
                throw new LANDENEXHelperException(exObj);
            }
        }

        /// <summary>
        /// Converts to central bp records.
        /// </summary>
        /// <param name="landenexCentralBPData">The landenex central bp data.</param>
        /// <returns>List of BP records with Central Data</returns>
        public List<BPRecord> ConvertToCentralBpRecords(IList<LANDENEXCentralBPData> landenexCentralBPData)
        {
            // Uses the event codes of the loaded program, not of the records passed in, so a
            // program must be loaded even when converting another study's data.
            var bpDataConverter = new BPDataConverter();
            return bpDataConverter.ConvertToCentralBpRecords(landenexCentralBPData, this.m_LANDENEXPatientProgram.BPDataEventCodes);
        }

        /// <summary>
        /// Converts to BP record.
        /// </summary>
        /// <param name="bpData">The bp data.</param>
        /// <returns>List of BP record</returns>
        public List<BPRecord> ConvertDataToBPRecord(IList<AWPBPData> bpData)
        {
            // As with the central conversion, the loaded program's event codes are applied to
            // whatever records are passed in.
            var bpDataConverter = new BPDataConverter();
            return bpDataConverter.ConvertDataToBPRecord(bpData, this.m_LANDENEXPatientProgram.BPDataEventCodes);
        }

        /// <summary>
        /// Updates the bp records.
        /// </summary>
        public void UpdateBPRecords()
        {
            // Pushes each reading's edits, matched by SrNo, into four places: the brachial and
            // central BPRecord lists and the program's raw brachial and central records. Only the
            // brachial targets receive the comment, and only the raw central record also receives
            // the error code. Instance is this object, so these are the loaded program's lists.
            IList<AWPBPData> bpData = Instance.LANDENEXPatientProgram.BrachialBPData;
            IList<LANDENEXCentralBPData> centralBPData = Instance.LANDENEXPatientProgram.CentralBPData;
            foreach (BPDataReading dataReading in this.BPData)
            {
                var bpBPRecord = this.BrachialBPDataReadings.FirstOrDefault(x => x.RecordId == dataReading.SrNo);
                if (bpBPRecord != null)
                {
                    bpBPRecord.IsTagged = dataReading.IsTagged;
                    bpBPRecord.EventCode = dataReading.EventCode;
                    bpBPRecord.DiaryComment = dataReading.Comment;
                }

                bpBPRecord = null;
                bpBPRecord = this.CentralBPDataReadings.FirstOrDefault(x => x.RecordId == dataReading.SrNo);
                if (bpBPRecord != null)
                {
                    bpBPRecord.IsTagged = dataReading.IsTagged;
                    bpBPRecord.EventCode = dataReading.EventCode;
                }

                var brachialBPData = bpData.FirstOrDefault(x => x.RecordId == dataReading.SrNo);
                if (brachialBPData != null)
                {
                    brachialBPData.IsTagged = Convert.ToString(dataReading.IsTagged);
                    brachialBPData.EventCode = dataReading.EventCode;
                    brachialBPData.DiaryComment = dataReading.Comment;
                }

                brachialBPData = null;

                var centralBPDataItem = centralBPData.FirstOrDefault(x => x.RecordId == dataReading.SrNo);
                if (centralBPDataItem != null)
                {
                    centralBPDataItem.IsTagged = Convert.ToString(dataReading.IsTagged);
                    centralBPDataItem.EventCode = dataReading.EventCode;
                    centralBPDataItem.ErrorCode = dataReading.ErrorCode;
                }

                centralBPDataItem = null;
            }
        }

        /// <summary>
        /// Gets the audit trail.
        /// </summary>
        /// <returns>Audit Fields List</returns>
        public List<AuditField> GetAuditTrail()
        {
            // Compares each current reading with its snapshot row and records one entry per
            // changed tag and per changed comment. The comparisons ignore letter case, so a
            // comment that changes only in case is not recorded. For example, tagging reading "12"
            // gives Field "Tag#12", OldValue "False" and NewValue "True".
            var auditFields = new List<AuditField>();

            AuditField field = null;
            foreach (BPDataReading bpReading in this.BPData)
            {
                // The snapshot row is found by SrNo. The first match is used.
                var bpRecord = this.AuditBPData.FirstOrDefault(c => c.SrNo.Equals(bpReading.SrNo));

                if (string.Compare(bpRecord.IsTagged.ToString(), bpReading.IsTagged.ToString(), true) != 0)
                {
                    field = new AuditField { Field = "Tag#" + bpReading.Number, NewValue = Convert.ToString(bpReading.IsTagged.ToString()), OldValue = Convert.ToString(bpRecord.IsTagged.ToString()) };
                    auditFields.Add(field);
                }

                if (string.Compare(bpRecord.Comment, bpReading.Comment, true) != 0)
                {
                    field = new AuditField { Field = "Comment#" + bpReading.Number, NewValue = Convert.ToString(bpReading.Comment), OldValue = Convert.ToString(bpRecord.Comment) };
                    auditFields.Add(field);
                }
            }

            return auditFields;
        }

        /// <summary>
        /// Sets the comparision study data.
        /// </summary>
        /// <param name="comparisionStudyDate">The comparision study date.</param>
        /// <param name="comparisionStudyData">The comparision study data.</param>
        /// <param name="centralStudyData">Central study data</param>
        public void SetComparisionStudyData(DateTime comparisionStudyDate, List<AWPBPData> comparisionStudyData, List<LANDENEXCentralBPData> centralStudyData = null)
        {
            // The comparison study's records are converted with the current program's event codes.
            // The comparison readings and date replace any previous comparison data as a set.
            this.ComparisionStudyBrachialBPDataReadings = this.ConvertDataToBPRecord(comparisionStudyData);
            this.ComparisionStudyCentralBPDataReadings = this.ConvertToCentralBpRecords(centralStudyData);
            this.ComparisionStudyDate = comparisionStudyDate;
        }

        /// <summary>
        /// Adds the new time slice.
        /// </summary>
        /// <param name="newTimeSlice">The new time slice.</param>
        public void AddNewTimeSlice(TimeSlice newTimeSlice)
        {
            try
            {
                // A slice is accepted only when its start is not after its end and its trimmed
                // name is not empty. A rejected slice changes nothing, but TimeSlicesUpdated is
                // still raised below.
                if (newTimeSlice.StartDateTime <= newTimeSlice.EndDateTime && !string.IsNullOrEmpty(newTimeSlice.TimeSliceName.Trim()))
                {
                    // This using statement has no braces, so it covers the whole if/else that
                    // follows, and the model is disposed after either branch.
                    using (var abpStudyModel = new ABPMStudyModel())
                    if (this.TimeSlices.Exists(x => x.TimeSliceId == newTimeSlice.TimeSliceId))
                    {
                        // A matching id updates the stored slice, which may be a different object
                        // from the argument. That stored slice is then written to the store.
                        var item = this.TimeSlices.First(x => x.TimeSliceId == newTimeSlice.TimeSliceId);
                        item.TimeSliceName = newTimeSlice.TimeSliceName;
                        item.StartDateTime = newTimeSlice.StartDateTime;
                        item.EndDateTime = newTimeSlice.EndDateTime;
                        abpStudyModel.UpdateTimeSlice(item, this.LANDENEXPatientProgram.PatientProgramID);
                    }
                    else
                    {
                        // A new slice always gets a fresh Guid, replacing whatever id it carried.
                        // It is added to the in-memory list before it is written to the store.
                        newTimeSlice.TimeSliceId = Guid.NewGuid();
                        newTimeSlice.PatientProgramTimeSliceID = this.LANDENEXPatientProgram.PatientProgramID;
                        this.TimeSlices.Add(newTimeSlice);
                        abpStudyModel.AddTimeSlice(newTimeSlice, this.LANDENEXPatientProgram.PatientProgramID);
                    }
                }

                // Raised after both an add and an update, and also when validation rejected the
                // slice.
                this.OnTimeSlicesUpdated(new EventArgs());
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception expObj)
            {
                throw new LANDENEXHelperException(expObj);
            }
        }

        /// <summary>
        /// Deletes the time slice.
        /// </summary>
        /// <param name="timeSliceToDelete">The time slice to delete.</param>
        public void DeleteTimeSlice(TimeSlice timeSliceToDelete)
        {
            try
            {
                // The slice is removed from memory first and then deleted through the model, and
                // the event is raised after both steps.
                this.TimeSlices.Remove(timeSliceToDelete);
                using (var abpStudyModel = new ABPMStudyModel())
                    abpStudyModel.DeleteTimeSlice(timeSliceToDelete, this.LANDENEXPatientProgram.PatientProgramID);
                this.OnTimeSlicesUpdated(new EventArgs());
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception expObj)
            {
                throw new LANDENEXHelperException(expObj);
            }
        }

        /// <summary>
        /// Gets the time slices.
        /// </summary>
        /// <returns>
        /// List of Bind-able Time Slices
        /// </returns>
        public ObservableCollection<TimeSlice> GetTimeSlices()
        {
            // Returns a new collection holding the same items. Adding to or removing from the
            // result does not change TimeSlices, and an empty or null list gives an empty
            // collection.
            var timeSlices = new ObservableCollection<TimeSlice>();
            if (this.TimeSlices != null && this.TimeSlices.Count > 0)
            {
                foreach (var item in this.TimeSlices)
                {
                    timeSlices.Add(item);
                }
            }

            return timeSlices;
        }

        /// <summary>
        /// Called when [settings updated].
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        public void OnSettingsUpdated(EventArgs e)
        {
            // Checking for subscribers first avoids invoking a null delegate when nobody has
            // subscribed.
            if (this.SettingsUpdated != null)
            {
                this.SettingsUpdated(this, e);
            }
        }

        /// <summary>
        /// Called when [time slices updated].
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        public void OnTimeSlicesUpdated(EventArgs e)
        {
            if (this.TimeSlicesUpdated != null)
            {
                this.TimeSlicesUpdated(this, e);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Gets the events only for the BP data points.
        /// </summary>
        /// <returns>
        /// A collection of BP data readings containing only data points.
        /// </returns>
        public IEnumerable<BPDataReading> GetEventsOnly()
        {
            // Builds a fresh, unattached reading for each program event code whose value is
            // between 0 and 120 and whose year, month and day are all positive. Hour, minute and
            // second are not checked, so out-of-range values make the DateTime constructor throw
            // to the caller. A program must be loaded.
            var bpConverter = new BPDataConverter();
            var eventReadingsOnly = new Collection<BPDataReading>();
            if (this.LANDENEXPatientProgram.BPDataEventCodes != null)
            {
                foreach (var item in this.LANDENEXPatientProgram.BPDataEventCodes)
                {
                    if (item.Code >= 0 && item.Code <= 120)
                    {
                        if (item.Year > 0 && item.Month > 0 && item.Day > 0)
                        {
                            var data = new BPDataReading
                            {
                                Number = string.Empty,
                                ReadingDateTime = new DateTime(item.Year, item.Month, item.Day, item.Hour, item.Minute, item.Second),
                                IsEvent = true
                            };

                            var isPermanentTag = Enum.IsDefined(typeof(PermanentTagEventCode), item.Code);
                            var isErroneousEventCode = Enum.IsDefined(typeof(ErroneousEventCode), item.Code);
                            var isEventCodeX = Enum.IsDefined(typeof(EventCodeX), item.Code);
                            // EventCodeX codes are tagged "r" followed by the code, so code N
                            // gives "rN". Other codes get "!", "*" or an empty tag from
                            // GetEventCodeTag.
                            data.TaggedContent = isEventCodeX ? string.Format("{0}{1}", "r", item.Code.ToString()) : GetEventCodeTag(item.Code);
                            data.EventCode = item.Code.ToString();
                            data.EC = item.Code.ToString();
                            data.EventMarkerSymbolId = item.SymbolId;
                            data.IsErroneousEventCode = isPermanentTag || isErroneousEventCode;

                            var isReplacedBeatCode = item.Code == (int)PermanentTagEventCode.InvalidSystolicReadingPrecedingBeat;
                            var isReplacedALxCode = item.Code == (int)PermanentTagEventCode.InvalidALxReadingPrecedingBeat;
                            var is85BeatCode = item.Code == (int)EventCodeX.Include85thBeat;
                            var is75BeatCode = item.Code == (int)EventCodeX.Include75thBeat;

                            // Error-type codes and the four special beat codes get an error
                            // message as their comment. Other events get the translated name of
                            // their marker symbol, taken from SymbolId when it is set and
                            // otherwise mapped from the code by the converter.
                            if (data.IsErroneousEventCode || isReplacedBeatCode || isReplacedALxCode || is85BeatCode || is75BeatCode)
                            {
                                data.Comment = this.GetErrorCodeMessage(item.Code);
                            }
                            else
                            {
                                EventMarkerSymbol eventMarkerType;
                                if (!item.SymbolId.HasValue)
                                {
                                    eventMarkerType = BPDataConverter.GetEventMarkerSymbol(item.Code);
                                }
                                else
                                {
                                    eventMarkerType = ((EventMarkerSymbol)item.SymbolId.Value);
                                }

                                data.Comment = LocalizationManager.Instance().Translate(eventMarkerType.ToString(), eventMarkerType.ToString(), typeof(Resources)).ToString();
                            }

                            // Events carry no pressures, so both the brachial and central displays
                            // are blanked.
                            bpConverter.SetBlankDisplayValueForBrachialParameters(data);
                            bpConverter.SetBlankDisplayValueForCentralParameters(data);
                            eventReadingsOnly.Add(data);
                        }
                    }
                }
            }

            return eventReadingsOnly;
        }

        /// <summary>
        /// Merges the current readings with freshly built events into one list ordered by time.
        /// </summary>
        public BPDataReadings GetReadingsAndEvents()
        {
            var readingAndEvents = new BPDataReadings();
            var temp = new BPDataReadings();

            foreach (BPDataReading reading in this.BPData)
            {
                readingAndEvents.Add(reading);
            }

            foreach (BPDataReading eventReading in this.GetEventsOnly())
            {
                // GetEventsOnly creates new objects on each call, so this shift applies once per
                // result and never accumulates.
                if (eventReading.EventCode == ((int) PermanentTagEventCode.InvalidSystolicReadingPrecedingBeat).ToString())	
                {
                    // Display the tag for this code 6 seconds later, so the event can represent 
                    // the exact bp reading.
                    eventReading.ReadingDateTime = eventReading.ReadingDateTime.AddSeconds(6);
                }

                readingAndEvents.Add(eventReading);
            }

            // OrderBy is a stable sort. At equal times, readings therefore stay ahead of events,
            // and events keep the order they had in GetEventsOnly.
            foreach (BPDataReading item in readingAndEvents.OrderBy(item => item.ReadingDateTime))
            {
                temp.Add(item);
            }

            return temp;
        }

        /// <summary>
        /// Recomputes the sequences and legend items from the current BPData and thresholds, for
        /// use after either has changed. It expects DosageResponseSequences to be set already,
        /// which ReadData does when event codes exist. Clearing the old collection first means
        /// earlier holders see it empty.
        /// </summary>
        public void UpdateDosageResponseSequences()
        {
            if (this.LANDENEXPatientProgram.BPDataEventCodes != null)
            {
                var patientProgramModel = new PatientProgramModel();
                // DosageResponseSequences(s)
                this.DosageResponseSequences.Clear();
                // Dosage Response Sequence (MM7 - 44)
                this.DosageResponseSequences = PatientProgramModel.GetDosageResponseSequences(this.LANDENEXPatientProgram.BPDataEventCodes, this.BPData);
                PatientProgramModel.AddBpLoadLegendItem(this.DosageResponseSequences, this.BrachialThreshold, this.CentralThreshold);
                PatientProgramModel.AddMaxChangeLegendItem(this.DosageResponseSequences);
            }
        }

        /// <summary>
        /// Gets the error code message.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns>System error description message</returns>
        private string GetErrorCodeMessage(int code)
        {
            // Uses the same lookup order as GetEventCodeDescription: permanent tags, then manual
            // codes, then erroneous codes. It falls back to the code's digits when no name is
            // found or the translation is null.
            var translation = code.ToString();
            var localizationData = new LocalizationData();
            var eventName = Enum.GetName(typeof(PermanentTagEventCode), code);
            if (string.IsNullOrEmpty(eventName).Equals(false))
            {
                translation = localizationData.GetLocalizedValue(eventName, eventName, typeof(Resources));
            }
            else
            {
                eventName = Enum.GetName(typeof(ManualEventCodes), code);
                if (string.IsNullOrEmpty(eventName).Equals(false))
                {
                    translation = localizationData.GetLocalizedValue(eventName, eventName, typeof(Resources));
                }
                else
                {
                    eventName = Enum.GetName(typeof(ErroneousEventCode), code);
                    if (string.IsNullOrEmpty(eventName).Equals(false))
                    {
                        translation = localizationData.GetLocalizedValue(eventName, eventName, typeof(Resources));
                    }
                }
            }

            return translation ?? code.ToString();
        }

        /// <summary>
        /// Get the event code tags'.
        /// </summary>
        /// <param name="code">Code for the event.</param>
        /// <returns>Get Tags for event codes</returns>
        private string GetEventCodeTag(int code)
        {
            // Permanent tags are checked first, so a code defined in both enums gets "!". Codes in
            // neither get an empty tag.
            string tag = string.Empty;
            if (Enum.IsDefined(typeof(PermanentTagEventCode), code))
            {
                tag = "!";
            }
            else if (Enum.IsDefined(typeof(ErroneousEventCode), code))
            {
                tag = "*";
            }

            return tag;
        }

        /// <summary>
        /// Gets the number.
        /// </summary>
        /// <param name="recordId">The record identifier.</param>
        /// <param name="readingType">Type of the reading.</param>
        /// <returns>Get Reading Number</returns>
        private string GetNumber(int recordId, string readingType)
        {
            // A reading type that cannot be parsed, or any type other than LoadFlag and PNS,
            // leaves just the record id's digits.
            string recordNumber = recordId.ToString();

            ReadingType type;
            if (Enum.TryParse(readingType, out type))
            {
                switch (type)
                {
                    case Helper.ReadingType.LoadFlag:
                        recordNumber = string.Format("{0}{1}", recordNumber, "+");
                        break;
                    case Helper.ReadingType.PNS:
                        recordNumber = string.Format("{0}{1}", recordNumber, "r");
                        break;
                }
            }

            return recordNumber;
        }

        #endregion
    }
}
