/*
 * Stores blood-pressure studies through an Entity Framework context that uses one connection
 * string, read in the constructor. SavePatientProgram and SaveImportStudy both open the context's
 * connection and begin a transaction. They resolve physicians through UpdatePhysicianInfo, which
 * may insert a physician and save inside that transaction. They save the study row first to get
 * its generated ID, then attach readings, event codes, encrypted time periods and monitor
 * settings, and commit after a final SaveChanges that reports rows or follows a saved new study. The time-slice methods and
 * GetPatientMonitorConfiguration each use a short-lived context of their own, every public method
 * wraps failures in LANDENEXDbContextException, and NotifyProgress reports per-item progress through
 * RetrieveDataProgessChanged.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Dapper;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Encrypter.Encrypter;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Model.DBContextOperationContracts;
using ElsaFen.LANDENEX.Schemas.Extensions;
using ElsaFen.LANDENEX.CommonFunctions;
using ElsaFen.LANDENEX.Encrypter.Factory;

namespace ElsaFen.LANDENEX.Schemas
{
    /// <summary>
    /// An instance holds only the connection string and the event subscribers. Each method creates
    /// and disposes its own LANDENEXEntities, so no tracked entity carries over from one call to the
    /// next.
    /// </summary>
    public class PatientProgramDBContext : IPatientProgramDBContext
    {
        /// <summary>
        /// Value written to the Deleted column of every row inserted here. SavePatientProgram loads
        /// an existing study only when its Deleted column equals this value.
        /// </summary>
        private const string NO = "N";
        /// <summary>
        /// Resolved once in the constructor and passed to every LANDENEXEntities the methods create.
        /// </summary>
        private readonly string connectionString;
        /// <summary>
        /// Raised synchronously by NotifyProgress, and only from SavePatientProgram;
        /// SaveImportStudy never raises it. Handlers run while the transaction is open, so a
        /// handler that throws aborts the save, and the catch rolls the transaction back.
        /// </summary>
        public event EventHandler<RetrieveDataEventArgs> RetrieveDataProgessChanged;

        public PatientProgramDBContext()
        {
            // The helper is asked for the connection string by two names; the constructor itself
            // does no database work.
            connectionString =
                ElsaFen.LANDENEX.CommonFunctions.ConnectionStringHelper.ConnectionString("LANDENEXModel", "LANDENEX");
        }

        /// <summary>
        /// Inserts a new study or updates an existing one inside a single transaction. Insert
        /// happens when PatientProgramID is not positive or no live row has that ID; otherwise the
        /// existing row is updated. Returns the study ID for an insert, and 0 for an update.
        /// </summary>
        public long SavePatientProgram(LANDENEXPatientProgram landenexPatientProgramRaw, string userId)
        {
            // Holds the row count from the final SaveChanges only; the commit depends on it being
            // positive unless a new study row was saved.
            var result = 0;
            long patientProgramID = 0;
            // Declared outside the try so the catch can roll it back; it is still null if the work
            // fails before BeginTransaction, and then nothing is rolled back.
            DbTransaction pdbTransaction = null;
            // All later reads use the object returned by the CreateLANDENEXPatientProgram extension,
            // not the raw argument.
            var landenexPatientProgram = landenexPatientProgramRaw.CreateLANDENEXPatientProgram();
            try
            {
                PatientProgram patientProgram = null;
                using (var context = new LANDENEXEntities(connectionString))
                {
                    // The connection is opened by hand so that every SaveChanges below, including
                    // those inside UpdatePhysicianInfo, runs on it under the transaction begun
                    // next.
                    context.Connection.Open();
                    pdbTransaction = context.Connection.BeginTransaction();
                    // Starts as true, so a missing ID also takes the insert path. Example: ID 42
                    // whose row has a Deleted value other than "N" finds nothing, and a brand-new
                    // study row is created.
                    var isNew = true;
                    if (landenexPatientProgram.PatientProgramID > 0)
                    {
                        // Matches on both the ID and the live-row flag; the first match becomes
                        // the study to update.
                        var oldPatientProgram = context.PatientPrograms.Where(e => e.PatientProgramID == landenexPatientProgram.PatientProgramID && e.Deleted == NO).ToList();
                        if (oldPatientProgram.Any())
                        {
                            patientProgram = oldPatientProgram.FirstOrDefault();
                            isNew = false;
                        }
                    }

                    // Physicians are resolved before the study is built because a new study needs
                    // their IDs. Each call may insert a physician and save it in this transaction.
                    // A null result becomes a null foreign key through the ?. operator. On the
                    // update path these results are not assigned to the study.
                    var interpretingPhysician = UpdatePhysicianInfo(landenexPatientProgram.InterpretingPhysician, context);
                    var referringPhysician = UpdatePhysicianInfo(landenexPatientProgram.ReferringPhysician, context);
                    
                    // Only the insert path sets test reason, physicians, interpretations, history,
                    // notes and study identifiers. An update leaves those columns as stored and
                    // stamps only ModifiedBy and ModifiedOn.
                    if (isNew)
                    {
                        // Set the values...
                        patientProgram = new PatientProgram
                                            {
                                                CreatedBy = userId,
                                                CreatedOn = DateTime.UtcNow,
                                                TestReason = landenexPatientProgram.TestReason,
                                                InterpretingPhysicianID = interpretingPhysician?.PhysicianID,
                                                ReferringPhysicianID = referringPhysician?.PhysicianID,
                                                PhysicianIntepretations = landenexPatientProgram.PhysicianIntepretations,
                                                History = landenexPatientProgram.History,

                                                Note1 = landenexPatientProgram.Note1,
                                                Note2 = landenexPatientProgram.Note2,
                                                SiteNumber = landenexPatientProgram.SiteNumber,
                                                StudyName = landenexPatientProgram.StudyName,
                                                StudyNumber = landenexPatientProgram.StudyNumber,
                                                StudyReference = landenexPatientProgram.StudyReference
                                            };

                    }
                    else
                    {
                        // Always true when isNew is false, because isNew is cleared only after a
                        // row was found.
                        if (patientProgram != null)
                        {
                            // Set the values...
                            patientProgram.ModifiedBy = userId;
                            patientProgram.ModifiedOn = DateTime.UtcNow;
                        }
                    }

                    if (patientProgram != null)
                    {
                        // From here on, the patient ID, QC review values, threshold type and awake
                        // and sleep times are overwritten on both insert and update.
                        patientProgram.PatientID = landenexPatientProgram.LandenexPatientID;

                        patientProgram.QCReadingCapturePerHoure = landenexPatientProgram.QCReadingCapturePercent;
                        patientProgram.QCReadingCapturePercent = landenexPatientProgram.QCReadingCapturePercent;
                        patientProgram.QCReviewPeriodEnd = landenexPatientProgram.QCReviewPeriodEnd;
                        patientProgram.QCReviewPeriodStart = landenexPatientProgram.QCReviewPeriodStart;
                        patientProgram.ThresholdType = landenexPatientProgram.ThresholdType;
                        patientProgram.AwakeTime = landenexPatientProgram.AwakeTime;
                        patientProgram.SleepTime = landenexPatientProgram.SleepTime;

                        #region NewlyAssoiatedData

                        // A new study is saved at once so the database generates PatientProgramID.
                        // Waveform rows, event codes and time periods below take that ID as a
                        // plain value, so they cannot be built before this save.
                        if (isNew)
                        {
                            patientProgram.Deleted = NO;
                            context.AddToPatientPrograms(patientProgram);
                            context.SaveChanges();
                            patientProgramID = patientProgram.PatientProgramID;
                        }

                        // Both reading lists must be non-null, since Count is read without a
                        // check; a null list throws, and the save rolls back. Each brachial or
                        // central reading raises one progress event of 1 against this total.
                        // Example: 30 brachial and 20 central readings raise 50 events, each
                        // carrying maximum 50.
                        var totalProgress = landenexPatientProgram.BrachialBPData.Count +
                                            landenexPatientProgram.CentralBPData.Count;

                        if (landenexPatientProgram.BrachialBPData.Count > 0)
                        {
                            // New readings go into the study's navigation collection, so Entity
                            // Framework sets their foreign key when the final SaveChanges writes
                            // them.
                            if (isNew)
                            {
                                foreach (var bpData in landenexPatientProgram.BrachialBPData)
                                {
                                    patientProgram.PatientProgramBrachialBPdatas.Add(
                                        bpData.CreatePatientProgramBrachialBPdata());
                                    NotifyProgress("SavePatientProgram", 1, totalProgress);
                                }
                            }
                            else
                            {
                                // On update, each incoming reading is matched to a stored one by
                                // PatientProgramBPDataID, and only diary comment, event code, tag
                                // and checksum change. An incoming reading with no match is
                                // skipped rather than added, but it still raises a progress event.
                                foreach (var bpData in landenexPatientProgram.BrachialBPData)
                                {
                                    var patientProgramBrachialBPdata =
                                        patientProgram.PatientProgramBrachialBPdatas.FirstOrDefault(
                                            e =>
                                                e.PatientProgramBrachialBPDataID ==
                                                bpData.PatientProgramBPDataID);
                                    if (patientProgramBrachialBPdata != null)
                                    {
                                        patientProgramBrachialBPdata.DiaryComment = bpData.DiaryComment;
                                        patientProgramBrachialBPdata.EventCode = bpData.EventCode;
                                        patientProgramBrachialBPdata.IsTagged = bpData.IsTagged;
                                        patientProgramBrachialBPdata.Checksum = bpData.Checksum;
                                    }
                                    NotifyProgress("SavePatientProgram", 1, totalProgress);
                                }
                            }
                        }


                        if (landenexPatientProgram.CentralBPData.Count > 0)
                        {
                            if (isNew)
                            {
                                foreach (var bpData in landenexPatientProgram.CentralBPData)
                                {
                                    patientProgram.PatientProgramCentralBPDatas.Add(
                                        bpData.CreatePatientProgramCentralBPData());
                                    NotifyProgress("SavePatientProgram", 1, totalProgress);
                                }
                            }
                            else
                            {
                                // On update, central readings change only their diary comment and
                                // tag; event code and checksum are not copied for them.
                                foreach (var bpData in landenexPatientProgram.CentralBPData)
                                {
                                    PatientProgramCentralBPData patientProgramBrachialBPdata = null;
                                    // Walks the collection by position and stops at the first ID
                                    // match. If nothing matches, the variable stays null and the
                                    // reading is left alone.
                                    for (var i = 0; i < patientProgram.PatientProgramCentralBPDatas.Count; i++)
                                    {
                                        if (patientProgram.PatientProgramCentralBPDatas.ElementAt(i)
                                                .PatientProgramCentralBPDataID ==
                                            bpData.PatientProgramBPDataID)
                                        {
                                            patientProgramBrachialBPdata =
                                                patientProgram.PatientProgramCentralBPDatas.ElementAt(i);
                                            break;
                                        }
                                    }

                                    if (patientProgramBrachialBPdata != null)
                                    {
                                        patientProgramBrachialBPdata.DiaryComment = bpData.DiaryComment;
                                        patientProgramBrachialBPdata.IsTagged = bpData.IsTagged;
                                    }

                                    NotifyProgress("SavePatientProgram", 1, totalProgress);
                                }
                            }
                        }

                        // Waveform rows are written only when inserting; an update ignores any
                        // waveform data passed in.
                        if (isNew && landenexPatientProgram.CentralWaveformData != null &&
                            landenexPatientProgram.CentralWaveformData.Count > 0)
                        {
                            // Starts a new progress phase: the maximum switches to the waveform
                            // count, and an event with increment 0 announces it.
                            totalProgress = landenexPatientProgram.CentralWaveformData.Count;
                            NotifyProgress("SavePatientProgram", 0, totalProgress);

                            // Each waveform row is saved on its own. Example: 200 rows mean 200
                            // SaveChanges round trips inside the transaction, followed by 200
                            // progress events of 1 against maximum 200.
                            foreach (var bpData in landenexPatientProgram.CentralWaveformData)
                            {
                                context.AddToPatientProgramCentralWaveformBPDatas(
                                    bpData.CreatePatientProgramCentralWaveformBPData(patientProgramID));
                                context.SaveChanges();
                                NotifyProgress("SavePatientProgram", 1, totalProgress);
                            }
                        }

                        #region Processing New Object Collection

                        // Event codes are handled on both paths and start their own progress
                        // phase. On insert, new rows are created with the new study's ID. On
                        // update, each code is looked up by study ID and Index, and only SymbolId
                        // changes. A code with no stored match is ignored. Each code costs one
                        // query.
                        if (landenexPatientProgram.BPDataEventCodes != null && landenexPatientProgram.BPDataEventCodes.Count > 0)
                        {
                            totalProgress = landenexPatientProgram.BPDataEventCodes.Count;
                            NotifyProgress("SavePatientProgram", 0, totalProgress);
                            foreach (var bpEE in landenexPatientProgram.BPDataEventCodes)
                            {
                                if (isNew)
                                {
                                    context.AddToPatientProgramEventCodes(
                                        bpEE.CreatePatientProgramEventCode(patientProgramID));
                                }
                                else
                                {
                                    var eventCode = bpEE;
                                    // The lookup reads the database through the context, one query
                                    // per code, and matches on study ID and Index together.
                                    var programEventCode =
                                        context.PatientProgramEventCodes.FirstOrDefault(item => item.PatientProgramID == patientProgram.PatientProgramID & item.Index == eventCode.Index);
                                    if (programEventCode != null)
                                    {
                                        programEventCode.SymbolId = bpEE.SymbolId;
                                    }
                                }
                                NotifyProgress("SavePatientProgram", 1, totalProgress);
                            }
                        }

                        // Additional time periods are stored only on insert. Every field is turned
                        // into text with ToString and encrypted before storage, so the columns
                        // hold ciphertext, and readers must decrypt and parse the text those
                        // ToString calls produced.
                        if (isNew && landenexPatientProgram.AdditionalTimePeriods != null &&
                            landenexPatientProgram.AdditionalTimePeriods.Count > 0)
                        {
                            totalProgress = landenexPatientProgram.AdditionalTimePeriods.Count;
                            NotifyProgress("SavePatientProgram", 0, totalProgress);
                            // A single encrypter from the factory is reused for every period in
                            // this save.
                            IValueEncrypter encrypter = EncrypterFactory.GetDatabaseEncrypter(); 
                            foreach (var timePeriod in landenexPatientProgram.AdditionalTimePeriods)
                            {
                                var patientProgramAdditionalTimePeriod = new PatientProgramAdditionalTimePeriod
                                {
                                    PatientProgramID = patientProgramID,
                                    BrachialBPInterval = encrypter.Encrypt(timePeriod.BrachialBPInterval.ToString()),
                                    CentralBPInterval = encrypter.Encrypt(timePeriod.CentralBPInterval.ToString()),
                                    StartTime = encrypter.Encrypt(timePeriod.StartTime.ToString()),
                                    EndTime = encrypter.Encrypt(timePeriod.EndTime.ToString()),
                                    SequenceName = encrypter.Encrypt(timePeriod.SequenceName)
                                };

                                context.AddToPatientProgramAdditionalTimePeriods(
                                    patientProgramAdditionalTimePeriod);
                                NotifyProgress("SavePatientProgram", 1, totalProgress);
                            }
                        }

                        // Monitor settings and dose-response sequences are written only on insert.
                        // An update leaves the existing configuration and sequence rows untouched.
                        if (isNew && landenexPatientProgram.MonitorConfigurationSettings != null)
                        {
                            // If the conversion yields null, no configuration row is added, but
                            // the dose-response sequences below are still saved.
                            var patientProgramMonitorConfiguration = ConvertMonitorConfigurationSetting(landenexPatientProgram.MonitorConfigurationSettings);
                            if (patientProgramMonitorConfiguration != null)
                            {
                                patientProgramMonitorConfiguration.CreatedBy = userId;
                                patientProgramMonitorConfiguration.CreatedOn = DateTime.UtcNow;
                                // Both keys are set by hand because the row is added to the
                                // context directly, not through the study's navigation collection.
                                // PatientID comes from LandenexPatientID, the same source as the
                                // study's.
                                patientProgramMonitorConfiguration.PatientProgramId = patientProgram.PatientProgramID;
                                patientProgramMonitorConfiguration.PatientID = landenexPatientProgram.LandenexPatientID;
                                patientProgramMonitorConfiguration.Deleted = NO;
                                context.AddToPatientProgramMonitorConfigurations(patientProgramMonitorConfiguration);
                            }

                            #region Save DoseResponse Sequences

                            // Each sequence becomes one row holding only its duration plus audit
                            // fields, linked to the study by ID.
                            if (landenexPatientProgram.MonitorConfigurationSettings.DoseResponseSequences != null && landenexPatientProgram.MonitorConfigurationSettings.DoseResponseSequences.Count > 0)
                            {
                                foreach (var sequence in landenexPatientProgram.MonitorConfigurationSettings.DoseResponseSequences)
                                {
                                    var patientProgramSequence = new PatientProgramDoseResponseSequence();
                                    patientProgramSequence.Duration = sequence.DoseResponseDuration;
                                    patientProgramSequence.CreatedBy = userId;
                                    patientProgramSequence.CreatedOn = DateTime.UtcNow;
                                    patientProgramSequence.PatientProgramId = patientProgram.PatientProgramID;
                                    patientProgramSequence.Deleted = NO;
                                    context.AddToPatientProgramDoseResponseSequences(patientProgramSequence);
                                }

                            }

                            #endregion
                        }

                        #endregion

                        #endregion
                    }


                    // Writes everything still pending: readings, event codes, time periods,
                    // configuration and sequence rows, and any update-path changes. The count
                    // covers only this call, not the earlier saves of the study, physicians or
                    // waveforms.
                    result = context.SaveChanges();

                    // Commit happens when at least one row was written here or a new study row
                    // was saved above.
                    if (result > 0 || isNew)
                    {
                        pdbTransaction.Commit();
                    }
                }
            }
            catch (Exception eX)
            {
                // Rolls back whatever the failed step had written, then rethrows the original
                // error wrapped in LANDENEXDbContextException.
                if (pdbTransaction != null)
                {
                    pdbTransaction.RollbackUnlessEnded();
                }
                throw new LANDENEXDbContextException(eX);
            }

            // On the update path patientProgramID is never assigned, so a successful update also
            // returns 0; only a successful insert returns the new ID.
            return patientProgramID;
        }

        /// <summary>
        /// To add special time slice
        /// </summary>
        public bool AddTimeSlice(LANDENEXTimeSlice newTimeSlice, long patientProgramId)
        {
            // Inserts one time-slice row for the given study. RecordID is stored exactly as the
            // caller supplies it, so the caller owns the identifier that UpdateTimeSlice and
            // DeleteTimeSlice later search by. Nothing checks that the study exists or that the
            // slice overlaps no other.
            try
            {
                using (var entities = new LANDENEXEntities(connectionString))
                {
                    var timeSliceInfo = new PatientProgramTimeSlice
                    {
                        PatientProgramID = patientProgramId,
                        TimeSliceName = newTimeSlice.TimeSliceName,
                        StartTime = newTimeSlice.StartTime,
                        EndTime = newTimeSlice.EndTime,
                        RecordID = newTimeSlice.RecordID
                    }; 
                    entities.AddToPatientProgramTimeSlice(timeSliceInfo);
                    // True when SaveChanges reports at least one written row.
                    return entities.SaveChanges() > 0;
                }
            }
            catch (Exception eX)
            {
                throw new LANDENEXDbContextException(eX);
            }
        }

        /// <summary>
        /// Update special time slice
        /// </summary>
        public bool UpdateTimeSlice(LANDENEXTimeSlice existingTimeSlice, long patientProgramId)
        {
            // Finds the slice by RecordID alone, since patientProgramId plays no part in the
            // lookup. RecordID therefore has to be unique across all studies for the right row to
            // be found. Returns false when no row has that RecordID.
            try
            {
                using (var entities = new LANDENEXEntities(connectionString))
                {
                    var updatedTimeSlice = entities.PatientProgramTimeSlice.FirstOrDefault(x => x.RecordID == existingTimeSlice.RecordID);
                    if (updatedTimeSlice == null)
                        return false;
                    updatedTimeSlice.TimeSliceName = existingTimeSlice.TimeSliceName;
                    updatedTimeSlice.StartTime = existingTimeSlice.StartTime;
                    updatedTimeSlice.EndTime = existingTimeSlice.EndTime;
                    // Writes back the same RecordID the row was matched on, so the identifier
                    // never changes here.
                    updatedTimeSlice.RecordID = existingTimeSlice.RecordID; 
                    return entities.SaveChanges() > 0;
                }
            }
            catch (Exception eX)
            {
                throw new LANDENEXDbContextException(eX);
            }
        }


        /// <summary>
        /// Delete special time slice
        /// </summary>
        public bool DeleteTimeSlice(LANDENEXTimeSlice existingTimeSlice, long patientProgramId)
        {
            // Looks up the slice by RecordID only, as UpdateTimeSlice does, and returns false when
            // none exists. Otherwise it marks the row for removal and deletes it with SaveChanges.
            try
            {
                using (var entities = new LANDENEXEntities(connectionString))
                {
                    var deletedTimeSlice = entities.PatientProgramTimeSlice.FirstOrDefault(x => x.RecordID == existingTimeSlice.RecordID);
                    if (deletedTimeSlice == null)
                        return false;
                    entities.DeleteObject(deletedTimeSlice); 
                    return entities.SaveChanges() > 0;
                }
            }
            catch (Exception eX)
            {
                throw new LANDENEXDbContextException(eX);
            }
        }


        /// <summary>
        /// To retrive monitor configure settings by ProgramId
        /// </summary>
        public LANDENEXMonitorConfigurationSettings GetPatientMonitorConfiguration(long programId)
        {
            // Created up front and returned unchanged when the study has no configuration row, so
            // callers always get an object with default values, never null.
            var monitorSettings = new LANDENEXMonitorConfigurationSettings();
            try
            {

                using (var entities = new LANDENEXEntities(connectionString))
                {
                    // Takes the first configuration row for the study. With several rows and no
                    // ordering, which one is returned depends on the database.
                    var monitorConfigurationSettings = entities.PatientProgramMonitorConfigurations.FirstOrDefault(x =>x.PatientProgramId == programId);
                    if (monitorConfigurationSettings == null)
                        return monitorSettings;
                    monitorSettings.IsQualityControlAdded = monitorConfigurationSettings.IsQualityControlAdded;
                    monitorSettings.QCReviewPeriodStart = monitorConfigurationSettings.QCReviewPeriodStart;
                    monitorSettings.QCReviewPeriodEnd = monitorConfigurationSettings.QCReviewPeriodEnd;
                    // Property names differ between the two sides:
                    // ScheduledReadingCapturedPercent, ReadingsRequiredPerHour and
                    // HoursContainingValidReadings map to ReadingCapturePercent,
                    // ReadingCapturePerHour and HoursReading.
                    monitorSettings.ReadingCapturePercent = monitorConfigurationSettings.ScheduledReadingCapturedPercent;
                    monitorSettings.ReadingCapturePerHour = monitorConfigurationSettings.ReadingsRequiredPerHour;
                    monitorSettings.HoursReading = monitorConfigurationSettings.HoursContainingValidReadings;
                    monitorSettings.ScheduledReadingCapturedResult = monitorConfigurationSettings.ScheduledReadingCapturedResult;
                    monitorSettings.HoursContainingValidReadingsResult = monitorConfigurationSettings.HoursContainingValidReadingsResult;
                    monitorSettings.ReadingsRequiredPerHourResult = monitorConfigurationSettings.ReadingsRequiredPerHourResult;
                    // A null checksum flag reads as true, so a row saved without this value counts
                    // as matched.
                    monitorSettings.QualityControlChecksumMatched = monitorConfigurationSettings.QualityControlChecksumMatched ?? true;
                }
            }
            catch(Exception eX)
            {
                throw new LANDENEXDbContextException(eX);
            }
            return monitorSettings;
        }

        /// <summary>
        /// To Convert monitor configurate setting data to patientConfiguration entity
        /// </summary>
        static PatientProgramMonitorConfiguration ConvertMonitorConfigurationSetting(LANDENEXMonitorConfigurationSettings landenexMonitorConfigurationSettings)
        {
           // Delegates to the extension method. Both callers check the result for null before
           // using it.
           return landenexMonitorConfigurationSettings.CreatePatientProgramMonitorConfiguration();
        }

        public bool SaveImportStudy(long patientId, IList<LANDENEXPatientProgram> landenexPatientPrograms, string userId)
        {
            // Imports every study in the list for one patient, always as new rows whatever IDs
            // they carry. Each study runs in its own transaction, begun on the one shared open
            // connection, so studies committed before a later failure stay saved. Returns the
            // outcome of the last study's final SaveChanges, or false for an empty list.
            DbTransaction pdbTransaction = null;
            try
            {

                var result = false;
                using (var context = new LANDENEXEntities(connectionString))
                {
                    context.Connection.Open();

                    // Per study the order is physicians, pre-study readings, the study row saved
                    // for its ID, readings, waveforms, event codes, encrypted periods,
                    // configuration, then the final save and commit.
                    foreach (var pp in landenexPatientPrograms)
                    {
                        var landenexPatientProgram = pp.CreateLANDENEXPatientProgram();
                        pdbTransaction = context.Connection.BeginTransaction();
                        // Physicians are resolved only when present; otherwise the study's
                        // physician IDs stay null.
                        long? referringPhysicianId = null;
                        if (landenexPatientProgram.ReferringPhysician != null)
                        {
                            var referringPhysician = UpdatePhysicianInfo(landenexPatientProgram.ReferringPhysician, context);
                            if (referringPhysician != null)
                            {
                                referringPhysicianId = referringPhysician.PhysicianID;
                            }
                        }

                        long? interpretingPhysicianId = null;
                        if (landenexPatientProgram.InterpretingPhysician != null)
                        {
                            var interpretingPhysician = UpdatePhysicianInfo(landenexPatientProgram.InterpretingPhysician, context);
                            if (interpretingPhysician != null)
                            {
                                interpretingPhysicianId = interpretingPhysician.PhysicianID;
                            }
                        }

                        // Pre-study readings are added with no study ID passed here. They are
                        // written by the SaveChanges that saves the study row. Only the import
                        // path stores them.
                        if (landenexPatientProgram.LandenexPreStudyBpReadings != null)
                        {
                            foreach (var preStudyBP in landenexPatientProgram.LandenexPreStudyBpReadings)
                            {
                                context.AddToPatientProgramPreStudyBPReadings(preStudyBP.CreatePatientProgramPreStudyBPReading());
                            }
                        }
                        // Unlike SavePatientProgram, the import also copies current medication,
                        // SpoonedState and the threshold awake and sleep times. The study and the
                        // configuration row below both take patientId from the parameter.
                        var clinicalApp = new PatientProgram
                        {
                        PatientID = patientId,

                        CreatedBy = userId,
                        CreatedOn = DateTime.UtcNow,

                        TestReason = landenexPatientProgram.TestReason,
                        Note1 = landenexPatientProgram.Note1,
                        Note2 = landenexPatientProgram.Note2,
                        SiteNumber = landenexPatientProgram.SiteNumber,
                        StudyName = landenexPatientProgram.StudyName,
                        StudyNumber = landenexPatientProgram.StudyNumber,
                        PhysicianIntepretations = landenexPatientProgram.PhysicianIntepretations,
                        History = landenexPatientProgram.History,
                        CurrentMedication = landenexPatientProgram.CurrentMedication,
                        ReferringPhysicianID = referringPhysicianId,
                        InterpretingPhysicianID = interpretingPhysicianId,
                        SpoonedState = landenexPatientProgram.SpoonedState,

                        StudyReference = landenexPatientProgram.StudyReference
                        };

                        // The object was just constructed, so this block runs for every study.
                        if (clinicalApp != null)
                        {
                            clinicalApp.QCReadingCapturePerHoure = landenexPatientProgram.QCReadingCapturePercent;
                            clinicalApp.QCReadingCapturePercent = landenexPatientProgram.QCReadingCapturePercent;
                            clinicalApp.QCReviewPeriodEnd = landenexPatientProgram.QCReviewPeriodEnd;
                            clinicalApp.QCReviewPeriodStart = landenexPatientProgram.QCReviewPeriodStart;
                            clinicalApp.ThresholdType = landenexPatientProgram.ThresholdType;
                            clinicalApp.AwakeTime = landenexPatientProgram.AwakeTime;
                            clinicalApp.SleepTime = landenexPatientProgram.SleepTime;
                            clinicalApp.ThresholdAwakeTime = landenexPatientProgram.ThresholdAwakeTime;
                            clinicalApp.ThresholdSleepTime = landenexPatientProgram.ThresholdSleepTime;
                            clinicalApp.Deleted = NO;
                            context.AddToPatientPrograms(clinicalApp);

                            // Saves the study, plus any pending physicians and pre-study readings,
                            // so PatientProgramID is generated before the rows that need it are
                            // built.
                            context.SaveChanges();
                            var patientProgramId = clinicalApp.PatientProgramID;

                            // Both reading lists must be non-null because Count is read unchecked.
                            // The readings are attached through the navigation collections and
                            // written by the final SaveChanges.
                            if (landenexPatientProgram.BrachialBPData.Count > 0)
                            {
                                foreach (var bpData in landenexPatientProgram.BrachialBPData)
                                {
                                    clinicalApp.PatientProgramBrachialBPdatas.Add(bpData.CreatePatientProgramBrachialBPdata());
                                }
                            }

                            if (landenexPatientProgram.CentralBPData.Count > 0)
                            {
                                foreach (var bpData in landenexPatientProgram.CentralBPData)
                                {
                                    clinicalApp.PatientProgramCentralBPDatas.Add(bpData.CreatePatientProgramCentralBPData());
                                }
                            }

                            if (landenexPatientProgram.CentralWaveformData != null && landenexPatientProgram.CentralWaveformData.Count > 0)
                            {
                                // As in SavePatientProgram, each waveform row is saved separately,
                                // one round trip per row.
                                foreach (var bpData in landenexPatientProgram.CentralWaveformData)
                                {
                                    context.AddToPatientProgramCentralWaveformBPDatas(bpData.CreatePatientProgramCentralWaveformBPData(patientProgramId));
                                    context.SaveChanges();
                                }
                            }

                            if (landenexPatientProgram.BPDataEventCodes != null && landenexPatientProgram.BPDataEventCodes.Count > 0)
                            {
                                foreach (var eventCodeRow in landenexPatientProgram.BPDataEventCodes)
                                {
                                    // Imported event codes are always inserted as new rows under
                                    // the new study ID.
                                    context.AddToPatientProgramEventCodes(eventCodeRow.CreatePatientProgramEventCode(patientProgramId));
                                }
                            }

                            if (landenexPatientProgram.AdditionalTimePeriods != null && landenexPatientProgram.AdditionalTimePeriods.Count > 0)
                            {
                                // Time periods are encrypted as text exactly as in
                                // SavePatientProgram, so both paths store them in the same form.
                                IValueEncrypter encrypter = EncrypterFactory.GetDatabaseEncrypter();
                                foreach (var timePeriod in landenexPatientProgram.AdditionalTimePeriods)
                                {
                                    var patientProgramAdditionalTimePeriod = new PatientProgramAdditionalTimePeriod
                                                                             {
                                                                                 PatientProgramID = patientProgramId,
                                                                                 BrachialBPInterval =encrypter.Encrypt(timePeriod.BrachialBPInterval.ToString()),
                                                                                 CentralBPInterval =encrypter.Encrypt( timePeriod.CentralBPInterval.ToString()),
                                                                                 StartTime = encrypter.Encrypt(timePeriod.StartTime.ToString()),
                                                                                 EndTime = encrypter.Encrypt(timePeriod.EndTime.ToString()),
                                                                                 SequenceName = encrypter.Encrypt(timePeriod.SequenceName)
                                                                             };

                                    context.AddToPatientProgramAdditionalTimePeriods(patientProgramAdditionalTimePeriod);
                                }
                            }

                            // The import stores the configuration row but no dose-response
                            // sequences, which only SavePatientProgram writes.
                            if (landenexPatientProgram.MonitorConfigurationSettings != null)
                            {
                                var patientProgramMonitorConfiguration = ConvertMonitorConfigurationSetting(landenexPatientProgram.MonitorConfigurationSettings);
                                if (patientProgramMonitorConfiguration != null)
                                {
                                    patientProgramMonitorConfiguration.CreatedBy = userId;
                                    patientProgramMonitorConfiguration.CreatedOn = DateTime.UtcNow;
                                    patientProgramMonitorConfiguration.PatientProgramId = clinicalApp.PatientProgramID;
                                    patientProgramMonitorConfiguration.PatientID = patientId;
                                    patientProgramMonitorConfiguration.Deleted = NO;
                                    context.AddToPatientProgramMonitorConfigurations(patientProgramMonitorConfiguration);
                                }
                            }
                        }

                        // Overwritten for each study, so after the loop it reflects only the last
                        // study. Each study is committed after its final save, even one that
                        // writes no rows.
                        result = context.SaveChanges() > 0;
                        if (clinicalApp != null)
                        {
                            pdbTransaction.Commit();
                        }
                    }
                    return result;
                }
            }
            catch (Exception eX)
            {
                if (pdbTransaction != null)
                {
                    pdbTransaction.RollbackUnlessEnded();
                }
                throw new LANDENEXDbContextException(eX);
            }
        }

        /// <summary>
        /// Finds a physician whose first, middle and last names all equal the input's, or creates
        /// one. Returns null when the input is null, has no name, or no context is given. A new
        /// physician is saved at once on the caller's context, inside the caller's transaction, so
        /// PhysicianID is ready for the study.
        /// </summary>
        private static Physician UpdatePhysicianInfo(LANDENEXPhysician physician, LANDENEXEntities context)
        {
            Physician physicianInfo;
            try
            {
                if (physician == null || physician.ContainsAtLeastOneName() == false || context == null)
                    return null;
                // Null name parts are replaced with empty strings on the caller's own object, so
                // the query compares against empty text rather than null. Example: first "A",
                // middle null, last "B" matches only a stored row whose MiddleName is empty.
                if (physician.FirstName == null)
                    physician.FirstName = string.Empty;

                if (physician.MiddleName == null)
                    physician.MiddleName = string.Empty;

                if (physician.LastName == null)
                    physician.LastName = string.Empty;

                // The Equals calls become SQL equality, so whether letter case matters follows the
                // database's collation.
                physicianInfo = context.Physicians.FirstOrDefault(
                    c =>
                        c.FirstName.Equals(physician.FirstName)
                        && c.MiddleName.Equals(physician.MiddleName)
                        && c.LastName.Equals(physician.LastName));
                if (physicianInfo == null)
                {
                    physicianInfo = new Physician
                    {
                        FirstName = physician.FirstName,
                        MiddleName = physician.MiddleName,
                        LastName = physician.LastName
                    };
                    context.AddToPhysicians(physicianInfo);
                    context.SaveChanges();
                }
                else
                {
                    // These assignments write back the names the query matched on, so an existing
                    // physician differs only if the comparison ignored letter case. They are saved
                    // later by the caller's SaveChanges.
                    physicianInfo.FirstName = physician.FirstName;
                    physicianInfo.MiddleName = physician.MiddleName;
                    physicianInfo.LastName = physician.LastName;
                }
            }
            catch (Exception eX)
            {
                // Callers also wrap exceptions, so a failure here reaches their callers as an
                // LANDENEXDbContextException wrapping another LANDENEXDbContextException.
                throw new LANDENEXDbContextException(eX);
            }
            return physicianInfo;
        }

        /// <summary>
        /// Notify progress...
        /// </summary>
        /// <param name="operationInProgress">message tag</param>
        /// <param name="percentage">progress</param>
        /// <param name="maxProgress">max progress or count</param>
        private void NotifyProgress(string operationInProgress, double percentage, double maxProgress)
        {
            // Copying the delegate to a local first means a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            var raisedEvent = RetrieveDataProgessChanged;
            if (raisedEvent != null)
            {
                // Despite its name, percentage carries an increment, not a percentage.
                // SavePatientProgram passes 1 per processed item and 0 at the start of each phase,
                // with maxProgress as that phase's total, so subscribers add the increments up
                // themselves. Message is always null.
                raisedEvent(this,
                    new RetrieveDataEventArgs
                    {
                        OperationInProgress = operationInProgress,
                        PercentageOfProgress = percentage,
                        Message = null,
                        MaximumProgress = maxProgress
                    });
            }
        }
    }
}
