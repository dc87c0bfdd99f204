/*
 * Reads a v3 patient file through the native wrapper and turns it into a LANDENEXPatient plus a
 * PatientData holding one LANDENEXPatientProgram per study. ReadPatientData opens the file and
 * reads the patient-level name, demographics, extra info and both threshold sets. It then walks
 * studies 1 to N, reading each study's sections and blood pressure readings. Every wrapper call
 * returns a ushort status checked with SuccessfullyRead, and any failure after the file opens
 * throws AWPv3PatientFileReaderException, leaving the results partly filled. Study-level values
 * pass through the database encrypter before they are stored, while patient-level fields are kept
 * as read and copied onto every study at the end.
 */
namespace ElsaFen.LANDENEX.Import.Helper
{
    using System;
    using System.Linq;

    using ElsaFen.LANDENEX.DataComponents;

    using ElsaFen.LANDENEX.Domain.Helpers;
    using ElsaFen.LANDENEX.CommonFunctions;
    using ElsaFen.LANDENEX.Domain.Serialization;
    using ElsaFen.LANDENEX.Encrypter;
    using ElsaFen.LANDENEX.Encrypter.Encrypter;
    using ElsaFen.LANDENEX.Encrypter.Factory;
    using ElsaFen.LANDENEX.Helper;
    using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
    using ElsaFen.LANDENEX.Import.Helper.Exceptions;

    public class AWPv3PatientFileReader
    {
        /// <summary>
        /// Both results are replaced with new empty objects at the start of each ReadPatientData
        /// call, so one reader can be reused; they stay empty if the file cannot be opened.
        /// </summary>
        public PatientData ImportedPatientData { get; private set; }
        public LANDENEXPatient ImportedPatient { get; private set; }

        /// <summary>
        /// Passed as the first argument of every wrapper call in this class.
        /// </summary>
        private const int WhichParameter = 0;
        /// <summary>
        /// Lengths of the char buffers handed to the wrapper to fill; each string is read back only
        /// up to its first NUL, and a buffer with no NUL is taken whole.
        /// </summary>
        private const int SmallSizeCharArray = 32;
        private const int MediumSizeCharArray = 64;
        private const int LargeSizeCharArray = 128;
        private const int ExtraLargeSizeCharArray = 255;
        private const int CommentsSizeCharArray = 2048;

        /// <summary>
        /// Brachial thresholds read once per patient and set on every study in
        /// UpdateStudyInfoFromPatient; recreated on each read.
        /// </summary>
        private BPThreshold threshold;
        /// <summary>
        /// Database encrypter taken once from EncrypterFactory; every encrypted study value in a
        /// read goes through it.
        /// </summary>
        private readonly IValueEncrypter encrypter;
        
        public AWPv3PatientFileReader()
        {
            this.encrypter = EncrypterFactory.GetDatabaseEncrypter();
        }

        public void ReadPatientData(string filePath)
        {
            this.ImportedPatientData = new PatientData();
            this.ImportedPatient = new LANDENEXPatient();
            this.threshold = new BPThreshold();

            // Only a ref slot for the study-count call; its value is not used afterwards.
            ushort patientId = 0;
            // The path is passed as a char array with a trailing NUL added.
            ushort landenexFileHandle = AWPv3DllWrapper.LANDENEXFileOpen(WhichParameter, (filePath + "\0").ToCharArray());
            // A failed status or a zero handle returns without throwing, so the caller gets empty
            // ImportedPatientData and ImportedPatient rather than an error.
            if (!landenexFileHandle.SuccessfullyRead() || landenexFileHandle <= 0)
            {
                return;
            }

            // The call's return value is used directly as the number of studies; the buffer it
            // fills is discarded.
            var returnValue = AWPv3DllWrapper.LANDENEXFileGetStudyCount(WhichParameter, ref patientId, new char[ExtraLargeSizeCharArray]);

            // Patient sections and thresholds must be read before UpdateStudyInfoFromPatient,
            // which copies them onto each study that ReadStudyData adds.
            this.ReadPatientName();
            this.ReadPatientDemographics();
            this.ReadPatientExtraInfo();
            this.ReadThresholds();
            this.ReadThresholdsLow();
            this.ReadStudyData(returnValue);

            // Must run last, after every study has been added.
            this.UpdateStudyInfoFromPatient();
        }

        private void ReadPatientName()
        {
            char[] patientLastName = new char[LargeSizeCharArray];
            var studyLabel = new char[SmallSizeCharArray];

            var result = AWPv3DllWrapper.LANDENEXFileGetPatientName(WhichParameter, patientLastName, studyLabel);
            if (!result.SuccessfullyRead())
            {
                throw new AWPv3PatientFileReaderException("An error occured while reading the patient name.");
            }

            // The Patient ID that originated from the Device in v3 LANDENEX is stored in the studyLabel array
            // the patientInfo array stores the concatenated patient name
            this.ImportedPatient.ExternalPatientId = studyLabel.FromNullTermintedCharArray();
            // NameHelper.Parse splits the single name string into the first, middle and last parts
            // kept on the patient.
            var patientInfo = patientLastName.FromNullTermintedCharArray();
            var patientName = NameHelper.Parse(patientInfo);

            this.ImportedPatient.PatientFirstName = patientName.FirstName;
            this.ImportedPatient.PatientMiddleName = patientName.MiddleName;
            this.ImportedPatient.PatientLastName = patientName.LastName;
        }

        private void ReadPatientDemographics()
        {
            char[] patientHomeAddress = new char[ExtraLargeSizeCharArray];
            char[] patientPhoneNumber1 = new char[SmallSizeCharArray];
            char[] patientRace = new char[SmallSizeCharArray];
            char[] patientGender = new char[SmallSizeCharArray];
            char[] patientAge = new char[SmallSizeCharArray];
            char[] patientHeight = new char[SmallSizeCharArray];
            char[] patientWeight = new char[SmallSizeCharArray];

            var result = AWPv3DllWrapper.LANDENEXFileGetPatientDemographics(
                WhichParameter,
                patientHomeAddress,
                patientPhoneNumber1,
                patientRace,
                patientGender,
                patientAge,
                patientHeight,
                patientWeight);
            if (!result.SuccessfullyRead())
            {
                throw new AWPv3PatientFileReaderException("An error occured while reading the patient demographic information.");
            }

            // These values are stored as read, without encryption.
            this.ImportedPatient.AddressLine1 = patientHomeAddress.FromNullTermintedCharArray();
            this.ImportedPatient.Phone = patientPhoneNumber1.FromNullTermintedCharArray();
            this.ImportedPatient.Race = patientRace.FromNullTermintedCharArray();
            this.ImportedPatient.Gender = patientGender.FromNullTermintedCharArray();
            this.ImportedPatient.Weight = patientWeight.FromNullTermintedCharArray();
            this.ImportedPatient.Height = patientHeight.FromNullTermintedCharArray();

            // The age buffer is parsed as a date, not as a number; HelperFunctions.StringToDate
            // turns it into the birth date.
            var age = patientAge.FromNullTermintedCharArray();
            // An empty age leaves BirthDate unset rather than failing the read.
            if (!age.ContainsData())
            {
                return;
            }

            var birthDate = HelperFunctions.StringToDate(age);
            // BirthDate is stored as the seconds count from GetTotalSecondsFromReference, written
            // as a decimal string.
            var ticks = birthDate.GetTotalSecondsFromReference();
            this.ImportedPatient.BirthDate = ticks.ToString();
        }

        private void ReadPatientExtraInfo()
        {
            char[] insuranceNumber = new char[LargeSizeCharArray];
            char[] bedNumber = new char[LargeSizeCharArray];
            char[] assuranceNumber = new char[LargeSizeCharArray];
            char[] physicianName = new char[LargeSizeCharArray];

            // The wrapper takes the bed buffer before the insurance buffer, which differs from the
            // order of the declarations above.
            var result = AWPv3DllWrapper.LANDENEXFileGetPatientExtraInfo(
                WhichParameter,
                bedNumber, 
                insuranceNumber, 
                assuranceNumber, 
                physicianName);
            if (!result.SuccessfullyRead())
            {
                throw new AWPv3PatientFileReaderException("An error occured while reading the patient extra information.");
            }

            // Kept on the patient as plain text and later copied onto each study.
            this.ImportedPatient.Bed = bedNumber.FromNullTermintedCharArray();
            this.ImportedPatient.InsuranceId = insuranceNumber.FromNullTermintedCharArray();
            this.ImportedPatient.AssuranceId = assuranceNumber.FromNullTermintedCharArray();
            this.ImportedPatient.Physician = physicianName.FromNullTermintedCharArray();
        }

        /// <summary>
        /// Fills the threshold field; if all four values come back zero they are replaced with the
        /// global brachial threshold in UpdateStudyInfoFromPatient.
        /// </summary>
        private void ReadThresholds()
        {
            ushort awakeSystolic = 0;
            ushort awakeDiastolic = 0;
            ushort asleepSystolic = 0;
            ushort asleepDiastolic = 0;

            var result = AWPv3DllWrapper.LANDENEXFileGetThresholds(
                WhichParameter,
                ref awakeSystolic, 
                ref awakeDiastolic, 
                ref asleepSystolic, 
                ref asleepDiastolic);
            if (!result.SuccessfullyRead())
            {
                throw new AWPv3PatientFileReaderException("An error occured while reading the thresholds.");
            }

            this.threshold.AwakeSystolic = awakeSystolic;
            this.threshold.AwakeDiastolic = awakeDiastolic;
            this.threshold.AsleepSystolic = asleepSystolic;
            this.threshold.AsleepDiastolic = asleepDiastolic;
        }

        /// <summary>
        /// Unlike the main thresholds, the low thresholds go onto the patient and reach the studies
        /// only through UpdateStudyInfoFromPatient, with no fallback for zeros.
        /// </summary>
        private void ReadThresholdsLow()
        {
            ushort awakeSystolicLow = 0;
            ushort awakeDiastolicLow = 0;
            ushort asleepSystolicLow = 0;
            ushort asleepDiastolicLow = 0;

            var result = AWPv3DllWrapper.LANDENEXFileGetThresholdsLow(
                WhichParameter,
                ref awakeSystolicLow, 
                ref awakeDiastolicLow, 
                ref asleepSystolicLow, 
                ref asleepDiastolicLow);
            if (!result.SuccessfullyRead())
            {
                throw new AWPv3PatientFileReaderException("An error occured while reading the thresholds low.");
            }

            this.ImportedPatient.AwakeSystolicLowThreshold = awakeSystolicLow;
            this.ImportedPatient.AwakeDiastolicLowThreshold = awakeDiastolicLow;
            this.ImportedPatient.AsleepSystolicLowThreshold = asleepSystolicLow;
            this.ImportedPatient.AsleepDiastolicLowThreshold = asleepDiastolicLow;
        }

        /// <summary>
        /// Studies are numbered from 1 to studyCount inclusive, so a count of 0 adds no study. Each
        /// section reader throws on a failed call, so one bad section aborts the whole import, with
        /// earlier studies already added.
        /// </summary>
        private void ReadStudyData(ushort studyCount)
        {
            for (ushort studyIndex = 1; studyIndex <= studyCount; studyIndex++)
            {
                // Each study gets its own new CentralThreshold object.
                var patientProgram = new LANDENEXPatientProgram
                {
                    CentralThreshold = new BPThreshold()
                };

                this.ReadStudyReason(patientProgram, studyIndex);
                this.ReadMedications(patientProgram, studyIndex);
                this.ReadDoctorComments(patientProgram, studyIndex);
                this.ReadClinicalInterpretations(patientProgram, studyIndex);
                this.ReadPhysiciansInformation(patientProgram, studyIndex);
                this.ReadStudyTimes(patientProgram, studyIndex);
                this.ReadMonitorConfiguration(patientProgram, studyIndex);
                this.ReadBPData(patientProgram, studyIndex);
                this.ReadSpoonedState(patientProgram, studyIndex);

                // A study is added only after all of its sections have been read.
                this.ImportedPatientData.Studies.Add(patientProgram);
            }
        }

        private void ReadStudyReason(LANDENEXPatientProgram patientProgram, ushort studyIndex)
        {
            // The indication code filled in by the call is not kept; only the free-text reason is
            // stored, encrypted.
            ushort indication = 0;
            char[] otherIndication = new char[LargeSizeCharArray];

            var result = AWPv3DllWrapper.LANDENEXFileGetStudyReason(WhichParameter, studyIndex, ref indication, otherIndication);
            if (!result.SuccessfullyRead())
            {
                throw new AWPv3PatientFileReaderException(string.Format("An error occured while reading the study reason for study {0}.", studyIndex));
            }

            patientProgram.TestReason = this.encrypter.Encrypt(otherIndication.FromNullTermintedCharArray());
        }

        private void ReadMedications(LANDENEXPatientProgram patientProgram, ushort studyIndex)
        {
            // Comment-sized buffers are used for the long free-text sections.
            char[] medications = new char[CommentsSizeCharArray];

            var result = AWPv3DllWrapper.LANDENEXFileGetMedications(WhichParameter, studyIndex, medications);
            if (!result.SuccessfullyRead())
            {
                throw new AWPv3PatientFileReaderException(string.Format("An error occured while reading the medications for study {0}.", studyIndex));
            }

            patientProgram.CurrentMedication = this.encrypter.Encrypt(medications.FromNullTermintedCharArray());
        }

        private void ReadDoctorComments(LANDENEXPatientProgram patientProgram, ushort studyIndex)
        {
            char[] bpDisc01 = new char[CommentsSizeCharArray];

            var result = AWPv3DllWrapper.LANDENEXFileGetDrComments(WhichParameter, studyIndex, bpDisc01);
            if (!result.SuccessfullyRead())
            {
                throw new AWPv3PatientFileReaderException(string.Format("An error occured while reading the doctor comments for study {0}.", studyIndex));
            }

            // The doctor comments are stored as PhysicianIntepretations.
            patientProgram.PhysicianIntepretations = this.encrypter.Encrypt(bpDisc01.FromNullTermintedCharArray());
        }

        private void ReadClinicalInterpretations(LANDENEXPatientProgram patientProgram, ushort studyIndex)
        {
            char[] bpDisc08 = new char[CommentsSizeCharArray];

            var result = AWPv3DllWrapper.LANDENEXFileGetClinicalInterp(WhichParameter, studyIndex, bpDisc08);
            if (!result.SuccessfullyRead())
            {
                throw new AWPv3PatientFileReaderException(string.Format("An error occured while reading the clinical interpretations for study {0}.", studyIndex));
            }

            // The clinical interpretations become InterpretiveSummary.
            patientProgram.InterpretiveSummary = this.encrypter.Encrypt(bpDisc08.FromNullTermintedCharArray());
        }

        private void ReadPhysiciansInformation(LANDENEXPatientProgram patientProgram, ushort studyIndex)
        {
            char[] patientProgId = new char[MediumSizeCharArray];
            char[] intepretingPhysicianName = new char[MediumSizeCharArray];

            var result = AWPv3DllWrapper.LANDENEXFileGetPhysicianNames(
                WhichParameter,
                studyIndex,
                patientProgId,
                intepretingPhysicianName);
            if (!result.SuccessfullyRead())
            {
                throw new AWPv3PatientFileReaderException(string.Format("An error occured while reading the physicians information for study {0}.", studyIndex));
            }

            // The v3 patientProgId field holds the referring physician's name
            patientProgram.ReferringPhysician = this.ParsePhysician(patientProgId.FromNullTermintedCharArray());

            // Both names are split and each part is encrypted by ParsePhysician.
            patientProgram.InterpretingPhysician = this.ParsePhysician(intepretingPhysicianName.FromNullTermintedCharArray());
        }

        private void ReadStudyTimes(LANDENEXPatientProgram patientProgram, ushort studyIndex)
        {
            TStudyTimes studyTimes = new TStudyTimes();

            var result = AWPv3DllWrapper.LANDENEXFileGetStudyTimes(WhichParameter, studyIndex, ref studyTimes);
            if (!result.SuccessfullyRead())
            {
                throw new AWPv3PatientFileReaderException(string.Format("An error occured while reading the study times for study {0}.", studyIndex));
            }

            // Only the begin fields are used, with seconds set to 0, and an out-of-range field
            // makes the DateTime constructor throw. A begin time of 14:07 on some day becomes that
            // minute's seconds count from the reference, passed to Encrypt as a long.
            long totalSeconds = new DateTime(
                (int)studyTimes.begin_year,
                (int)studyTimes.begin_month,
                (int)studyTimes.begin_day,
                (int)studyTimes.begin_hour,
                (int)studyTimes.begin_min,
                0).GetTotalSecondsFromReference();
            
            patientProgram.TestDate = this.encrypter.Encrypt(totalSeconds);
        }

        private void ReadMonitorConfiguration(LANDENEXPatientProgram patientProgram, ushort studyIndex)
        {
            ushort mobilOptions = 0;
            TFileO2Config t_o2_cfg;
            t_o2_cfg = new TFileO2Config();

            // Both calls run before either status is checked, and one message covers a failure in
            // either; mobilOptions itself is not stored.
            var resultMobilOptions = AWPv3DllWrapper.LANDENEXFileGetAMUType(WhichParameter, studyIndex, ref mobilOptions);
            var resultMonitorConfig = AWPv3DllWrapper.LANDENEXFileGetFileO2Config(WhichParameter, studyIndex, ref t_o2_cfg);
            if (!resultMobilOptions.SuccessfullyRead() || !resultMonitorConfig.SuccessfullyRead())
            {
                throw new AWPv3PatientFileReaderException(string.Format("An error occured while reading the monitor configuration for study {0}.", studyIndex));
            }

            // Hours and minutes are joined without zero padding, so an hour of 7 and a minute of 5
            // give "7:5".
            patientProgram.MonitorConfigurationSettings = new LANDENEXMonitorConfigurationSettings
            {
                Version = t_o2_cfg.sw_ver.FromNullTermintedCharArray(),
                AwakeTimeHour = string.Format("{0}:{1}", t_o2_cfg.study_start_hour, t_o2_cfg.study_start_min),
                SleepTimeHour = string.Format("{0}:{1}", t_o2_cfg.sleep_start_hour, t_o2_cfg.sleep_start_min),
                MaxPressure = this.encrypter.Encrypt(t_o2_cfg.maxPressure.ToString()),
            };

            // These five properties are not taken from t_o2_cfg; whatever values the new settings
            // object starts with are encrypted in place.
            patientProgram.MonitorConfigurationSettings.IsCbpPeriodLockout = 
                this.encrypter.Encrypt(patientProgram.MonitorConfigurationSettings.IsCbpPeriodLockout);
            patientProgram.MonitorConfigurationSettings.CbpLockoutPeriod =
                this.encrypter.Encrypt(patientProgram.MonitorConfigurationSettings.CbpLockoutPeriod);
            patientProgram.MonitorConfigurationSettings.IsIncludeCbpStatus =
                this.encrypter.Encrypt(patientProgram.MonitorConfigurationSettings.IsIncludeCbpStatus);
            patientProgram.MonitorConfigurationSettings.IsCbpEnabledStatus =
                this.encrypter.Encrypt(patientProgram.MonitorConfigurationSettings.IsCbpEnabledStatus);
            patientProgram.MonitorConfigurationSettings.BluetoothEnabledStatus =
                this.encrypter.Encrypt(patientProgram.MonitorConfigurationSettings.BluetoothEnabledStatus);
            
            // AwakeTime comes from the sleep end time and SleepTime from the sleep start time,
            // each placed on the current UTC date rather than the study date; a sleep end of 6:30
            // gives today's date at 06:30:00.
            var awakeTimeSeconds = new DateTime(
                DateTime.UtcNow.Year,
                DateTime.UtcNow.Month,
                DateTime.UtcNow.Day,
                (int)t_o2_cfg.sleep_end_hour,
                (int)t_o2_cfg.sleep_end_min,
                0).GetTotalSecondsFromReference();

            var asleepTimeSeconds = new DateTime(
                DateTime.UtcNow.Year,
                DateTime.UtcNow.Month,
                DateTime.UtcNow.Day,
                (int)t_o2_cfg.sleep_start_hour,
                (int)t_o2_cfg.sleep_start_min,
                0).GetTotalSecondsFromReference();

            patientProgram.AwakeTime = this.encrypter.Encrypt(awakeTimeSeconds);
            patientProgram.SleepTime = this.encrypter.Encrypt(asleepTimeSeconds);
        }

        private void ReadBPData(LANDENEXPatientProgram patientProgram, ushort studyIndex)
        {
            TAccuWinProBPDataEx accuWinProBpDataEx;
            accuWinProBpDataEx = new TAccuWinProBPDataEx();
            
            char[] signature = new char[SmallSizeCharArray];
            ushort awake = 0;

            // The two counts differ only in the third argument, and their sum is taken as the
            // total number of records, fetched by number from 1.
            var brachialValidCount = AWPv3DllWrapper.LANDENEXFileGetBPCount(WhichParameter, studyIndex, 1, 1, 1);
            var brachialInvalidCount = AWPv3DllWrapper.LANDENEXFileGetBPCount(WhichParameter, studyIndex, 0, 1, 1);
            if (!brachialValidCount.SuccessfullyRead() || !brachialInvalidCount.SuccessfullyRead())
            {
                throw new AWPv3PatientFileReaderException(string.Format("An error occured while reading the number of readings for study {0}.", studyIndex));
            }

            // ushort plus ushort yields an int, so the bound is an int; with counts of 40 and 2,
            // records 1 to 42 are read.
            for (ushort recordNumber = 1; recordNumber <= brachialValidCount + brachialInvalidCount; recordNumber++)
            {
                // The same struct and signature buffer are reused for every record; the signature
                // is not stored.
                var resultBpData = AWPv3DllWrapper.LANDENEXFileGetBP(
                    WhichParameter, studyIndex, recordNumber, ref accuWinProBpDataEx, signature);
                if (!resultBpData.SuccessfullyRead())
                {
                    throw new AWPv3PatientFileReaderException(string.Format(
                        "An error occured while reading the blood pressure record #{0} for study {1}.",
                        recordNumber, 
                        studyIndex));
                }

                // The tag is a character ('*' tagged, '!' erroneous), as the monitor's readings keep it.
                string tag = accuWinProBpDataEx.Tag != 0 ? ((char)accuWinProBpDataEx.Tag).ToString() : string.Empty;
                // Fields not filled from the record are set to empty strings and Checksum to
                // false; the measured values are stored as encrypted decimal strings.
                AWPBPData landenexBpData = new AWPBPData
                {
                    AugmentationPressure = string.Empty,
                    DebugCode = string.Empty,
                    DiaryComment = string.Empty,
                    ErrorCode = string.Empty,
                    EventCode = string.Empty,
                    EventFlag = string.Empty,
                    PulsePressure = string.Empty,
                    ReadingType = string.Empty,
                    RetryAttempt = string.Empty,
                    Checksum = false,

                    RecordId = recordNumber,
                    Diastolic = this.encrypter.Encrypt(accuWinProBpDataEx.Dia.ToString()),
                    HeartRate = this.encrypter.Encrypt(accuWinProBpDataEx.Hrt.ToString()),
                    Systolic = this.encrypter.Encrypt(accuWinProBpDataEx.Sys.ToString()),
                    MeanArterialPressure = this.encrypter.Encrypt(accuWinProBpDataEx.Mean.ToString()),
                    QualityControl = this.encrypter.Encrypt(accuWinProBpDataEx.QC.ToString()),
                    Tag = this.encrypter.Encrypt(tag),
                };

                // Year is added to 2000, so 19 becomes 2019; seconds are fixed at 0.
                long totalSeconds = new DateTime(
                    accuWinProBpDataEx.Year + 2000,
                    accuWinProBpDataEx.Month,
                    accuWinProBpDataEx.Day,
                    accuWinProBpDataEx.Hour,
                    accuWinProBpDataEx.Minute,
                    0).GetTotalSecondsFromReference();
                landenexBpData.ReadingDate = this.encrypter.Encrypt(totalSeconds);

                // Both '*' and '!' count as tagged; an empty tag or any other character gives
                // "false".
                var isTagged = tag == "*" || tag == "!" ? "true" : "false";
                landenexBpData.IsTagged = this.encrypter.Encrypt(isTagged);

                // The awake flag needs its own call for each record and is stored as its numeric
                // value in text, encrypted.
                var resultReadingStatus = AWPv3DllWrapper.LANDENEXFileBPIsAwake(WhichParameter, studyIndex, recordNumber, ref awake);
                if (!resultReadingStatus.SuccessfullyRead())
                {
                    throw new AWPv3PatientFileReaderException(string.Format(
                        "An error occured while reading the awake status for record #{0} of study {1}.", 
                        recordNumber, 
                        studyIndex));
                }
                landenexBpData.IsAwake = this.encrypter.Encrypt(awake.ToString());

                patientProgram.BrachialBPData.Add(landenexBpData);
            }
        }

        private void ReadSpoonedState(LANDENEXPatientProgram patientProgram, ushort studyIndex)
        {
            // The flag is stored as its numeric value in text, encrypted.
            ushort b_spooned = 0;
            var resultSpooned = AWPv3DllWrapper.LANDENEXFileBPIsStudySpooned(WhichParameter, studyIndex, ref b_spooned);
            if (!resultSpooned.SuccessfullyRead())
            {
                throw new AWPv3PatientFileReaderException(string.Format("An error occured while reading the spooned state for study {0}.", studyIndex));
            }

            patientProgram.SpoonedState = this.encrypter.Encrypt(b_spooned.ToString());
        }

        private LANDENEXPhysician ParsePhysician(string name)
        {
            // The empty initial names are overwritten below, so the result holds the encrypted
            // parts from NameHelper.Parse.
            var physician = new LANDENEXPhysician
            {
                FirstName = string.Empty,
                MiddleName = string.Empty,
                LastName = string.Empty,
            };

            var referringPhysicianName = NameHelper.Parse(name);
            physician.FirstName = this.encrypter.Encrypt(referringPhysicianName.FirstName);
            physician.MiddleName = this.encrypter.Encrypt(referringPhysicianName.MiddleName);
            physician.LastName = this.encrypter.Encrypt(referringPhysicianName.LastName);

            return physician;
        }

        /// <summary>
        /// Copies the patient-level fields onto each study, unencrypted, as they were read.
        /// </summary>
        private void UpdateStudyInfoFromPatient()
        {
            foreach (var patientProgram in this.ImportedPatientData.Studies)
            {
                patientProgram.ExternalPatientID = this.ImportedPatient.ExternalPatientId;
                patientProgram.PatientFirstName = this.ImportedPatient.PatientFirstName;
                patientProgram.PatientMiddleName = this.ImportedPatient.PatientMiddleName;
                patientProgram.PatientLastName = this.ImportedPatient.PatientLastName;
                patientProgram.Address1 = this.ImportedPatient.AddressLine1;
                patientProgram.Phone1 = this.ImportedPatient.Phone;
                patientProgram.Race = this.ImportedPatient.Race;
                patientProgram.Gender = this.ImportedPatient.Gender;
                patientProgram.BirthDate = this.ImportedPatient.BirthDate;
                patientProgram.Weight = this.ImportedPatient.Weight;
                patientProgram.Height = this.ImportedPatient.Height;

                patientProgram.InsuranceID = this.ImportedPatient.InsuranceId;
                patientProgram.AssuranceId = this.ImportedPatient.AssuranceId;
                patientProgram.Bed = this.ImportedPatient.Bed;

                patientProgram.AwakeSystolicLowThreshold = this.ImportedPatient.AwakeSystolicLowThreshold;
                patientProgram.AwakeDiastolicLowThreshold = this.ImportedPatient.AwakeDiastolicLowThreshold;
                patientProgram.AsleepSystolicLowThreshold = this.ImportedPatient.AsleepSystolicLowThreshold;
                patientProgram.AsleepDiastolicLowThreshold = this.ImportedPatient.AsleepDiastolicLowThreshold;
                patientProgram.Physician = this.ImportedPatient.Physician;
                
                // When all four read thresholds are zero, the global brachial threshold from
                // ABPStudyDataHelper is used instead; after the first study the field already
                // holds those values, so the check matches again only if they are all zero too.
                if (this.threshold.AwakeSystolic == 0
                    && this.threshold.AwakeDiastolic == 0
                    && this.threshold.AsleepSystolic == 0
                    && this.threshold.AsleepDiastolic == 0)
                {
                    this.threshold.AwakeSystolic = ABPStudyDataHelper.Instance.GlobalBrachialThreshold.AwakeSystolic;
                    this.threshold.AwakeDiastolic = ABPStudyDataHelper.Instance.GlobalBrachialThreshold.AwakeDiastolic;
                    this.threshold.AsleepSystolic = ABPStudyDataHelper.Instance.GlobalBrachialThreshold.AsleepSystolic;
                    this.threshold.AsleepDiastolic = ABPStudyDataHelper.Instance.GlobalBrachialThreshold.AsleepDiastolic;
                }

                // Each study receives the threshold field as it stands after the fallback.
                patientProgram.BrachialThreshold = this.threshold;
            }
        }
    }
}
