/*
 * Serves an ambulatory blood pressure study screen. It loads a patient program with its readings,
 * decrypts it, and derives awake flags, age and dosage response sequences. It also reads or writes
 * thresholds, prompt flags, awake/asleep times and time slices. The constructor takes both
 * database contexts and the value encrypter from their factories. Reads decrypt a whole loaded
 * object through ObjectEncrypter, while writes encrypt single values with the same encrypter
 * before handing them to a context. Failures reach callers as LANDENEXDbContextException or
 * LANDENEXModelException, depending on the method.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using ElsaFen.LANDENEX.CommonFunctions;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Helpers;
using ElsaFen.LANDENEX.Encrypter.Encrypter;
using ElsaFen.LANDENEX.Encrypter.Factory;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Model.DBContextFactory;
using ElsaFen.LANDENEX.Model.DBContextOperationContracts;

namespace ElsaFen.LANDENEX.Model
{
    /// <summary>
    /// An instance holds its contexts from construction until Dispose, and Dispose drops only the
    /// study context.
    /// </summary>
    public class ABPMStudyModel : IABPMStudyModel, IDisposable
    {
        #region variable

        /// <summary>
        /// Not readonly because Dispose clears it. Every study, threshold, prompt and awake/asleep
        /// call goes through this context.
        /// </summary>
        private IABPMStudyDBContext _abmpStudyContext;
        /// <summary>
        /// Used only by the three time slice methods, which do nothing when the factory returned
        /// null.
        /// </summary>
        private readonly IPatientProgramDBContext patientProgramDBcontext;
        /// <summary>
        /// Encrypts single values on write, and the object encrypter built on it decrypts whole
        /// loaded programs on read, so both directions share one encrypter.
        /// </summary>
        private readonly IValueEncrypter _encrypter;
        private readonly ObjectEncrypter _objectEncrypter;
        #endregion

        #region Constructor

        public ABPMStudyModel()
        {
            _abmpStudyContext = DbContextFactory.GetABPMStudyDBContext();
            patientProgramDBcontext = DbContextFactory.GetPatientProgramDBcontext();
            _encrypter = EncrypterFactory.GetDatabaseEncrypter();
            _objectEncrypter = new ObjectEncrypter(_encrypter); }
        #endregion

        #region IABPMStudyModel Methods

        /// <summary>
        /// Builds the full view of one program in order. It loads and decrypts the program, then
        /// defaults empty threshold times and flags each brachial and central reading as awake or
        /// not. It sorts the brachial readings by RecordId, takes the first one's ReadingDate as
        /// study start, and computes the age from it. Last, it derives dosage response sequences
        /// when event codes exist. Any failure, even a LANDENEXDbContextException from the context,
        /// is wrapped in a new LANDENEXDbContextException.
        /// </summary>
        public LANDENEXPatientProgram
            GetPatientBPbyPatientProgram(long patientProgramId)
        {
            LANDENEXPatientProgram patientProgram;
            try
            {
                patientProgram =
                    _abmpStudyContext.GetBPDataByPatientProgramId(
                        patientProgramId);
                // Runs before any time string is read, because the awake, sleep and reading times
                // are parsed as dates further down.
                _objectEncrypter.Decrypt(patientProgram);
                // An empty threshold time takes the program's own awake or sleep time. The result
                // stays on the returned object, so callers see the threshold actually used for the
                // flags below.
                if(string.IsNullOrEmpty(patientProgram.ThresholdAwakeTime))
                {
                    patientProgram.ThresholdAwakeTime =
                        patientProgram.AwakeTime;
                }
                if(string.IsNullOrEmpty(patientProgram.ThresholdSleepTime))
                {
                    patientProgram.ThresholdSleepTime =
                        patientProgram.SleepTime;
                }
                if(patientProgram.BrachialBPData.Count > 0)
                {
                    foreach(AWPBPData patientProgramBrachialBPData in
                        patientProgram.BrachialBPData)
                    {
                        // IsAwake receives the awake time, the sleep time and the reading's date,
                        // all parsed by StringToDate, and its result is stored on the reading as
                        // text.
                        patientProgramBrachialBPData.IsAwake =
                            HelperFunctions.IsAwake(
                                HelperFunctions.StringToDate(
                                    !string.IsNullOrEmpty(
                                        patientProgram.ThresholdAwakeTime)
                                        ? patientProgram.ThresholdAwakeTime
                                        : patientProgram.AwakeTime),
                                HelperFunctions.StringToDate(
                                    !string.IsNullOrEmpty(
                                        patientProgram.ThresholdSleepTime)
                                        ? patientProgram.ThresholdSleepTime
                                        : patientProgram.SleepTime),
                                HelperFunctions.StringToDate(patientProgramBrachialBPData.ReadingDate)).
                                ToString();
                    }
                    // After sorting by RecordId the first element is the lowest-numbered record,
                    // and its ReadingDate becomes the study start. With no brachial readings,
                    // StudyStartDateDate keeps its loaded value and the age is computed from that.
                    patientProgram.BrachialBPData =
                        (patientProgram.BrachialBPData.OrderBy(
                            p => p.RecordId)).
                            ToList();
                    var _landenexBPData = patientProgram.BrachialBPData.
                        FirstOrDefault();
                    if(_landenexBPData != null)
                    {
                        patientProgram.StudyStartDateDate =
                            _landenexBPData.ReadingDate;
                    }
                }
                // calculate age here.
                patientProgram.Age =
                    CalculateAge(patientProgram.BirthDate, patientProgram.StudyStartDateDate);

                // Central readings are flagged with the same awake and sleep times, but they are
                // not re-sorted and do not affect the study start.
                foreach(LANDENEXCentralBPData patientProgramCentralBPData in
                    patientProgram.CentralBPData)
                {
                    patientProgramCentralBPData.IsAwake =
                        HelperFunctions.IsAwake(
                            HelperFunctions.StringToDate(
                                !string.IsNullOrEmpty(
                                    patientProgram.ThresholdAwakeTime)
                                    ? patientProgram.ThresholdAwakeTime
                                    : patientProgram.AwakeTime),
                            HelperFunctions.StringToDate(
                                !string.IsNullOrEmpty(
                                    patientProgram.ThresholdSleepTime)
                                    ? patientProgram.ThresholdSleepTime
                                    : patientProgram.SleepTime),
                            HelperFunctions.StringToDate(patientProgramCentralBPData.ReadingDate)).
                            ToString();
                }

                // When there are no event codes, DosageResponseSequences is not assigned here and
                // keeps whatever the context loaded.
                if(patientProgram.BPDataEventCodes != null &&
                    patientProgram.BPDataEventCodes.Count > 0)
                {
                    var patientProgramModel = new PatientProgramModel();
                    // The readings are converted to the reading collection form first, because
                    // GetDosageResponseSequences takes the event codes together with that
                    // collection. The PatientProgramModel instance created above is disposed after
                    // the call.
                    var bpDataReadingCollection = new BPDataConverter().ConvertAWPBPDataToBPDataReading(patientProgram);
                    patientProgram.DosageResponseSequences =
                        PatientProgramModel.GetDosageResponseSequences(patientProgram.BPDataEventCodes, bpDataReadingCollection);
                    patientProgramModel.Dispose();
                }
            }
            catch(Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
            return patientProgram;
        }
        

        /// <summary>
        /// Passes the standard straight to the study context. Any failure, including a context
        /// exception, becomes a new LANDENEXDbContextException.
        /// </summary>
        public BPThreshold
            GetStandardBrachialThresholds(
                BrachialBPStandard brachialBPStandard)
        {
            BPThreshold standardBrachialThreshold;

            try
            {
                standardBrachialThreshold =
                    _abmpStudyContext.GetBrachialStandardThresholds(
                        brachialBPStandard);
            }
            catch(Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
            return standardBrachialThreshold;
        }

        /// <summary>
        /// A LANDENEXDbContextException from the context passes through unchanged, and any other
        /// exception is wrapped in one. The matching setter below follows the same pattern.
        /// </summary>
        public bool GetPromptBeforeTimeSliceCreation()
        {
            try
            {
                return _abmpStudyContext.GetPromptBeforeTimeSliceCreation();
            }
            catch(LANDENEXDbContextException)
            {
                throw;
            }
            catch(Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
        }

        /// <summary>
        /// This method has no try block, so whatever the context throws reaches the caller as
        /// thrown. The same holds for the setter of this flag.
        /// </summary>
        public bool GetPromptBeforeCustomEncryptionImport()
        {
            return _abmpStudyContext.GetPromptBeforeCustomEncryptionImport();
        }

        public void SetPromptBeforeTimeSliceCreation(bool showMessage)
        {
            try
            {
                _abmpStudyContext.SetPromptBeforeTimeSliceCreation(showMessage);
            }
            catch(LANDENEXDbContextException)
            {
                throw;
            }
            catch(Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
        }

        public void SetPromptBeforeCustomEncryptionImport(bool showMessage)
        {
            _abmpStudyContext.SetPromptBeforeCustomEncryptionImport(showMessage);
        }

        /// <summary>
        /// Gets the pediatric bp standard
        /// </summary>
        /// <param name="height"> Height </param>
        /// <param name="gender">Gender</param>
        /// <param name="percentile"> Percentile </param>
        /// <returns> pediatric bp standard </returns>
        public PediatricBpStandard GetPediatricBpStandard(double height,
                                                          GenderEnum gender,
                                                          Percentile percentile,
                                                          PediatricBpReference bpReference)
        {
            try
            {
                return
                    _abmpStudyContext.GetPediatricBpStandard(height, gender,
                                                             percentile,
                                                             bpReference);
            }
            catch(LANDENEXDbContextException)
            {
                throw;
            }
            catch(Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
        }

        /// <summary>
        /// Returns the whole years from birth to study date. It returns 0 when the birth date does
        /// not parse, when the study date is empty or unparsable, or when the study date is not
        /// after the birth date. The span is added to DateTime.MinValue, which is year 1, and the
        /// resulting year minus 1 is the age. For example, a span of 3700 days lands in year 11 and
        /// gives 10, while 3600 days lands in year 10 and gives 9.
        /// </summary>
        private int CalculateAge(string birthdate, string studyDate)
        {
            var age = 0;
            DateTime _birthDate;
            // Both dates parse with the current thread culture. A failed parse leaves _birthDate
            // at DateTime.MinValue, which the next check treats as having no birth date.
            DateTime.TryParse(birthdate, Thread.CurrentThread.CurrentCulture, DateTimeStyles.None, out _birthDate);
            if(_birthDate != DateTime.MinValue)
            {
                var _studyDate = DateTime.MinValue;
                if(!string.IsNullOrEmpty(studyDate))
                {
                    // If this parse fails or is skipped, _studyDate stays at MinValue, the span is
                    // negative and the age remains 0.
                    DateTime.TryParse(studyDate, Thread.CurrentThread.CurrentCulture, DateTimeStyles.None, out _studyDate);
                }
                var ts = _studyDate - _birthDate;
                if (ts.Ticks > 0)
                {
                    age = (DateTime.MinValue + ts).Year - 1;
                }
            }
            return age;
        }

        #endregion

        /// <summary>
        /// Add new time slice for a patient program
        /// </summary>
        /// <param name="newTimeSlice">newly created time slice</param>
        /// <param name="patientProgramId">patient program id</param>
        public void AddTimeSlice(TimeSlice newTimeSlice, long patientProgramId)
        {
            try
            {
                // With no program context, each of the three time slice methods returns without
                // saving anything and without raising an error.
                if (patientProgramDBcontext != null)
                {
                    // Changes the caller's TimeSlice: its PatientProgramTimeSliceID is set to the
                    // program id so the converted record carries that id.
                    newTimeSlice.PatientProgramTimeSliceID = patientProgramId;
                    patientProgramDBcontext.AddTimeSlice(ConvertToLANDENEXTimeSlice(newTimeSlice), patientProgramId);
                }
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
        /// Update time slice for a patient program
        /// </summary>
        /// <param name="timeSlice">Time slice</param>
        /// <param name="patientProgramId">patient program id</param>
        public void UpdateTimeSlice(TimeSlice timeSlice, long patientProgramId)
        {
            try
            {
                if (patientProgramDBcontext != null)
                {
                    // Unlike AddTimeSlice, this sends the slice's own PatientProgramTimeSliceID as
                    // it is, with the program id passed separately.
                    patientProgramDBcontext.UpdateTimeSlice(ConvertToLANDENEXTimeSlice(timeSlice), patientProgramId);
                }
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
        /// Delete time slice for a patient program
        /// </summary>
        /// <param name="timeSlice">Time slice</param>
        /// <param name="patientProgramId">patient program id</param>
        public void DeleteTimeSlice(TimeSlice timeSlice, long patientProgramId)
        {
            try
            {
                if (patientProgramDBcontext != null)
                {
                    patientProgramDBcontext.DeleteTimeSlice(ConvertToLANDENEXTimeSlice(timeSlice), patientProgramId);
                }
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception exception)
            {
                // Here any failure other than a context exception, including one raised while
                // converting or encrypting, becomes a LANDENEXModelException. Add and Update wrap
                // the same case as LANDENEXDbContextException.
                throw new LANDENEXModelException(exception);
            }
        }

        /// <summary>
        /// Converts the time slice to an encrypted landenex time slice.
        /// </summary>
        /// <param name="timeSlice">The time slice.</param>
        /// <returns></returns>
        private LANDENEXTimeSlice ConvertToLANDENEXTimeSlice(TimeSlice timeSlice)
        {
            // The two ids are copied as plain values, and only the times and the name are
            // encrypted.
            var landenexTimeSlice = new LANDENEXTimeSlice()
            {
                PatientProgramTimeSliceID = timeSlice.PatientProgramTimeSliceID,
                RecordID = timeSlice.TimeSliceId
            };

            // Start and end are stored as seconds counted from the converter's reference point,
            // then encrypted as numbers. UpdateAwakeAsleepTime stores its times in the same form.
            long tempStartTimeInLong = BPDataConverter.GetTotalSecondsFromReference(timeSlice.StartDateTime);
            landenexTimeSlice.StartTime = _encrypter.Encrypt(tempStartTimeInLong);

            long tempEndTimeInLong = BPDataConverter.GetTotalSecondsFromReference(timeSlice.EndDateTime);
            landenexTimeSlice.EndTime = _encrypter.Encrypt(tempEndTimeInLong);

            landenexTimeSlice.TimeSliceName = _encrypter.Encrypt(timeSlice.TimeSliceName);
            return landenexTimeSlice;
        }

        /// <summary>
        /// Gets the BPThresholds of a given patientID
        /// </summary>
        /// <param name="patientId">patient id</param>
        /// <returns></returns>
        public BPThreshold GetBPThresholds(long patientId)
        {
            try
            {
                // Returns the thresholds stored for this patient. GetCentralBPThresholds reads the
                // patient's central thresholds the same way.
                var bpThresholds = _abmpStudyContext.GetBrachialBPThreshold(patientId);
                return bpThresholds;
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXModelException(exception);
            }
        }

        /// <summary>
        /// Gets the central BPThresholds of a given patientID
        /// </summary>
        /// <param name="patientId">patient id</param>
        /// <returns></returns>
        public BPThreshold GetCentralBPThresholds(long patientId)
        {
            try
            {
                var bpThresholds = _abmpStudyContext.GetCentralBPThreshold(patientId);
                return bpThresholds;
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXModelException(exception);
            }
        }

        /// <summary>
        /// Gets the Global BPThresholds 
        /// </summary>
        /// <returns></returns>
        public BPThreshold GetGlobalBpThresholds()
        {
            try
            {
                // Takes no patient argument and reads the single global brachial threshold set.
                var globalBPThresholds = _abmpStudyContext.GetGlobalBrachialThreshold();
                return globalBPThresholds;
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXModelException(exception);
            }
        }

        /// <summary>
        /// Update Thresholds for a given patient
        /// </summary>
        /// <param name="bpThreshold"></param>
        /// <param name="centralThreshold"></param>
        /// <param name="patientId"></param>
        public void UpdateThresholds(BPThreshold bpThreshold, BPThreshold centralThreshold, long patientId)
        {
            try
            {
                // The logged-in user's id from AuthEngine is recorded with the change, so a user
                // must be logged in. If none is, the resulting exception reaches the caller as a
                // LANDENEXModelException.
                _abmpStudyContext.UpdatePatientThresholds(bpThreshold, centralThreshold, patientId, AuthEngine.Instance.LANDENEXLoggedInUser.UserId);
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXModelException(exception);
            }
        }

        /// <summary>
        /// Updates the awake asleep time.
        /// </summary>
        /// <param name="awakeDateTime">The awake date time.</param>
        /// <param name="asleepDateTime">The asleep date time.</param>
        /// <param name="patientProgramId">The patient program id.</param>
        public void UpdateAwakeAsleepTime(DateTime awakeDateTime, DateTime asleepDateTime, long patientProgramId)
        {
            try
            {
                // Both times are converted and encrypted like time slice bounds. One context call
                // then stores them together with the logged-in user's id.
                long tempAwakeTimeInLong = BPDataConverter.GetTotalSecondsFromReference(awakeDateTime);
                string awakeTime = _encrypter.Encrypt(tempAwakeTimeInLong);

                long tempAsleepTimeInLong = BPDataConverter.GetTotalSecondsFromReference(asleepDateTime);
                string asleepTime = _encrypter.Encrypt(tempAsleepTimeInLong);

                _abmpStudyContext.UpdateAwakeAsleepTime(awakeTime, asleepTime, patientProgramId, AuthEngine.Instance.LANDENEXLoggedInUser.UserId);
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXModelException(exception);
            }
        }

        public void Dispose()
        {
            // Only the study context is released. After this, methods that use it fail, while the
            // time slice methods keep working through the program context.
            _abmpStudyContext = null;
        }
    }
}
