/*
 * Stores and reads monitor programs in the LANDENEX database through an Entity Framework object
 * context. It handles two kinds of record: a patient's prescribed program, with its additional
 * time periods and dose response sequences, and named reusable templates, which have the same two
 * kinds of child rows. Rows go through the database encrypter before they are saved and are
 * decrypted after they are read, so a name lookup encrypts the requested name and compares it with
 * the stored value. Each public method opens its own context into the shared landenexEntities
 * field, and the private child-row readers use whatever context that field holds. Writes that span
 * several rows run in one transaction begun on the context's connection, and deleting a template
 * only marks it with Y.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Objects;
using System.Linq;
using ElsaFen.LANDENEX.CommonFunctions;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Encrypter.Encrypter;
using ElsaFen.LANDENEX.Encrypter.Factory;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Model.DBContextOperationContracts;
using ElsaFen.LANDENEX.Domain.Extensions;
using ElsaFen.LANDENEX.Schemas.Extensions;

namespace ElsaFen.LANDENEX.Schemas
{
    public class ProgramMonitorDBContext : IProgramMonitorDBContext
    {
        #region Constants
        /// <summary>
        /// Values stored in the Deleted column: N marks a live row and Y a soft-deleted one. Every
        /// template lookup here filters on N, and new rows are written with N.
        /// </summary>
        private const string N = "N";
        private const string Y = "Y";
        /// <summary>
        /// Key under which SetLastOpenedTemplate stores the ID of the template that was opened
        /// last.
        /// </summary>
        private const string LATEST_OPENED_MONITOR_CONFIGURATION_TEMPLATE = "LatestOpenedMonitorConfigurationTemplate";
        #endregion

        /// <summary>
        /// Not readonly because each public method assigns a fresh context here in its using
        /// statement. After that block the field still refers to the disposed context, and the two
        /// private readers below depend on it being the one just opened.
        /// </summary>
        private LANDENEXEntities landenexEntities;
        private readonly string connectionString;
        /// <summary>
        /// Encrypts and decrypts single values, such as a template name used for a lookup.
        /// </summary>
        private readonly IValueEncrypter valueEncrypter;
        /// <summary>
        /// Encrypts or decrypts a whole entity, built on the same value encrypter as the field
        /// above.
        /// </summary>
        private readonly ObjectEncrypter objectEncrypter;

        /// <summary>
        /// Reads the connection string and the database encrypter once, and the methods build their
        /// contexts and encryption from these.
        /// </summary>
        public ProgramMonitorDBContext()
        {
            connectionString = ConnectionStringHelper.ConnectionString("LANDENEXModel", "LANDENEX");
            valueEncrypter = EncrypterFactory.GetDatabaseEncrypter();
            objectEncrypter = new ObjectEncrypter(valueEncrypter);
        }

        /// <summary>
        /// Inserts a prescribe row for the patient, then one row for each additional time period
        /// and dose response sequence, all linked by the new PrescribeID. It commits and returns
        /// true only when every save reported at least one changed row, and null lists are skipped.
        /// Any exception is rethrown wrapped in LANDENEXDbContextException, after a rollback if a
        /// transaction was begun.
        /// </summary>
        public bool AddNewProgramConfiguration(LANDENEXMonitorConfigurationSettings patientProgramPrescribe,
                                                    IEnumerable<LANDENEXAdditionalTimePeriod> additionalTimePeriods,
                                                    IEnumerable<LANDENEXDoseResponseSequence> doseResponseSequences)
        {
            // Declared outside the try so the catch can reach it; it stays null if the failure
            // happens before BeginTransaction.
            DbTransaction transaction = null;
            try
            {
                // Read before the context opens, so a null LANDENEXPatient throws here and the
                // catch only wraps the exception, because no transaction exists yet. Unlike most
                // fields, ReasonForTest is stored as it is, without StringEmptyIfNull.
                var reasonForTest = patientProgramPrescribe.LANDENEXPatient.ReasonForTest;
                using (landenexEntities = new LANDENEXEntities(connectionString))
                {
                    // The connection is opened by hand so the transaction can be begun on it; the
                    // SaveChanges calls below then run on this open connection.
                    landenexEntities.Connection.Open();
                    transaction = landenexEntities.Connection.BeginTransaction();

                    // CreatedBy is left empty, CreatedOn is set to UTC now and Deleted starts as
                    // N. The source's Arm property lands in the ArmMeasured column.
                    PatientProgramPrescribe patientProgramPrescribeObject = new PatientProgramPrescribe
                    {
                        PatientID = patientProgramPrescribe.LANDENEXPatient.LandenexPatientID,
                        AdvanceType = patientProgramPrescribe.AdvanceType.StringEmptyIfNull(),
                        AudibleAlerts = patientProgramPrescribe.AudibleAlerts.StringEmptyIfNull(),
                        AwakeTimeBrachialBPInterval = patientProgramPrescribe.AwakeTimeBrachialBPInterval.StringEmptyIfNull(),
                        AwakeTimeCentralBPInterval = patientProgramPrescribe.AwakeTimeCentralBPInterval.StringEmptyIfNull(),
                        AwakeTimeHour = patientProgramPrescribe.AwakeTimeHour.StringEmptyIfNull(),
                        DayNightButton = patientProgramPrescribe.DayNightButton.StringEmptyIfNull(),
                        DisplayResults = patientProgramPrescribe.DisplayResults.StringEmptyIfNull(),
                        EventMarking = patientProgramPrescribe.EventMarking.StringEmptyIfNull(),
                        HoursReading = patientProgramPrescribe.HoursReading.StringEmptyIfNull(),
                        IntervalType = patientProgramPrescribe.IntervalType.StringEmptyIfNull(),
                        IsQualityControlAdded = patientProgramPrescribe.IsQualityControlAdded.StringEmptyIfNull(),
                        ManualReading = patientProgramPrescribe.ManualReading.StringEmptyIfNull(),
                        MaxPressure = patientProgramPrescribe.MaxPressure.StringEmptyIfNull(),
                        MinTimeBetweenReading = patientProgramPrescribe.MinTimeBetweenReading.StringEmptyIfNull(),
                        Note1 = patientProgramPrescribe.Note1.StringEmptyIfNull(),
                        Note2 = patientProgramPrescribe.Note2.StringEmptyIfNull(),
                        ProgramTemplateName = patientProgramPrescribe.ProgramTemplateName.StringEmptyIfNull(),
                        QCReviewPeriodEnd = patientProgramPrescribe.QCReviewPeriodEnd.StringEmptyIfNull(),
                        QCReviewPeriodStart = patientProgramPrescribe.QCReviewPeriodStart.StringEmptyIfNull(),
                        ReadingCapturePercent = patientProgramPrescribe.ReadingCapturePercent.StringEmptyIfNull(),
                        ReadingCapturePerHour = patientProgramPrescribe.ReadingCapturePerHour.StringEmptyIfNull(),
                        RetryAttempts = patientProgramPrescribe.RetryAttempts.StringEmptyIfNull(),
                        SiteNumber = patientProgramPrescribe.SiteNumber.StringEmptyIfNull(),
                        SleepTimeBrachialBPInterval = patientProgramPrescribe.SleepTimeBrachialBPInterval.StringEmptyIfNull(),
                        SleepTimeCentralBPInterval = patientProgramPrescribe.SleepTimeCentralBPInterval.StringEmptyIfNull(),
                        SleepTimeHour = patientProgramPrescribe.SleepTimeHour.StringEmptyIfNull(),
                        StudyNumber = patientProgramPrescribe.StudyNumber.StringEmptyIfNull(),
                        TimeZoneDiff = patientProgramPrescribe.TimeZoneDiff.StringEmptyIfNull(),
                        ReasonForTest = reasonForTest,
                        CreatedBy = string.Empty,
                        CreatedOn = DateTime.UtcNow,
                        Deleted = N,
                        ArmMeasured = patientProgramPrescribe.Arm.StringEmptyIfNull(),
                        Dominant = patientProgramPrescribe.Dominant.StringEmptyIfNull(),
                        StartStudyInFiveMinutes = patientProgramPrescribe.StartStudyInFiveMinutes.StringEmptyIfNull(),
                        SphygmoCor = patientProgramPrescribe.SphygmoCor.StringEmptyIfNull()
                    };

                    // Runs the entity through objectEncrypter before it is added, so the values
                    // saved are those the encrypter leaves on the object.
                    objectEncrypter.Encrypt(patientProgramPrescribeObject);

                    landenexEntities.AddToPatientProgramPrescribes(patientProgramPrescribeObject);
                    bool result = false;
                    // The first save has to succeed before any child row is built, because it
                    // inserts the prescribe row, after which PrescribeID holds that row's key. If
                    // it reports no change, result stays false and no child rows are added.
                    if (landenexEntities.SaveChanges() > 0)
                    {
                        long prescribeId = patientProgramPrescribeObject.PrescribeID;
                        result = true;
                        // A null list is skipped, while an empty list adds nothing; neither case
                        // changes result.
                        if (additionalTimePeriods != null)
                        {
                            foreach (var monitorAdditionalTimePeriod in additionalTimePeriods)
                            {
                                PrescribeAdditionalTimePeriod prescribeAdditionalTimePeriod = new PrescribeAdditionalTimePeriod();
                                prescribeAdditionalTimePeriod.SequenceName = monitorAdditionalTimePeriod.SequenceName.StringEmptyIfNull();
                                prescribeAdditionalTimePeriod.BrachialBPInterval = monitorAdditionalTimePeriod.BrachialBPInterval.StringEmptyIfNull();
                                prescribeAdditionalTimePeriod.CentralBPInterval = monitorAdditionalTimePeriod.CentralBPInterval.StringEmptyIfNull();
                                prescribeAdditionalTimePeriod.EndTime = monitorAdditionalTimePeriod.EndTime.StringEmptyIfNull();
                                prescribeAdditionalTimePeriod.StartTime = monitorAdditionalTimePeriod.StartTime.StringEmptyIfNull();
                                prescribeAdditionalTimePeriod.PrescribeID = prescribeId;

                                objectEncrypter.Encrypt(prescribeAdditionalTimePeriod);

                                landenexEntities.AddToPrescribeAdditionalTimePeriods(prescribeAdditionalTimePeriod);

                                // Each child row is saved as soon as it is added. Because &&
                                // short-circuits, once one save reports zero rows, result stays
                                // false and later children are only added here, not saved.
                                // Example: three periods whose saves return 1, 0 and 1 leave
                                // result as true, then false, then false, and the third row waits
                                // for the SaveChanges below.
                                result = result && landenexEntities.SaveChanges(SaveOptions.DetectChangesBeforeSave) > 0;
                            }
                        }

                        if (doseResponseSequences != null)
                        {
                            foreach (var monitorDoseResponseSequence in doseResponseSequences)
                            {
                                PrescribeDoseResponseSequence prescribeDoseResponseSequence = new PrescribeDoseResponseSequence();
                                prescribeDoseResponseSequence.BrachialBPInterval = monitorDoseResponseSequence.BrachialBPInterval.StringEmptyIfNull();
                                prescribeDoseResponseSequence.CentralBPInterval = monitorDoseResponseSequence.CentralBPInterval.StringEmptyIfNull();
                                prescribeDoseResponseSequence.Duration = monitorDoseResponseSequence.Duration.StringEmptyIfNull();
                                prescribeDoseResponseSequence.PrescribeID = prescribeId;

                                objectEncrypter.Encrypt(prescribeDoseResponseSequence);

                                landenexEntities.AddToPrescribeDoseResponseSequences(prescribeDoseResponseSequence);

                                // Same rule as for the time periods: one save that reports zero
                                // rows turns result false for good.
                                result = result && landenexEntities.SaveChanges(SaveOptions.DetectChangesBeforeSave) > 0;
                            }
                        }
                    }

                    // Flushes any rows left pending after result turned false. The commit happens
                    // only when result is true; otherwise false is returned without a commit.
                    landenexEntities.SaveChanges();
                    if (result)
                    {
                        transaction.Commit();
                    }
                    return result;
                }
            }
            catch (Exception exception)
            {
                if (transaction != null)
                {
                    // RollbackUnlessEnded is called only when a transaction was begun; the
                    // original exception is then wrapped and rethrown.
                    transaction.RollbackUnlessEnded();
                }
                throw new LANDENEXDbContextException(exception);
            }
        }

        /// <summary>
        /// Returns the decrypted names of all non-deleted templates.
        /// </summary>
        public IEnumerable<string> GetProgramTemplateNames()
        {
            try
            {
                using (landenexEntities = new LANDENEXEntities(connectionString))
                {
                    // The Deleted filter runs in the database, and ToArray then loads the rows, so
                    // the sort happens in memory. The sort is on the stored, still-encrypted
                    // names, so the returned order follows those values rather than the plain
                    // names.
                    var programTemplateNames = from programTemplate in landenexEntities.ProgramTemplates.Where(x => x.Deleted == N).ToArray().OrderBy(x => x.TemplateName)
                                               select programTemplate.TemplateName;
                    // The Select is lazy, but it works over an in-memory array and the
                    // valueEncrypter field, so names can still be decrypted after the context is
                    // disposed, once for each enumeration.
                    return programTemplateNames.Select(templateName => valueEncrypter.Decrypt(templateName));
                }
            }
            catch (Exception ex)
            {
                throw new LANDENEXDbContextException(ex);
            }
        }

        /// <summary>
        /// Looks up a non-deleted template by name and returns it, decrypted, with its time periods
        /// and dose response sequences. When no template matches, an empty
        /// ProgramConfigurationTemplate is returned instead of null.
        /// </summary>
        public ProgramConfigurationTemplate GetProgramTemplate(string templateName)
        {
            try
            {
                ProgramConfigurationTemplate programTemplate = new ProgramConfigurationTemplate();
                using (landenexEntities = new LANDENEXEntities(connectionString))
                {
                    // The lookup compares ciphertexts, so it finds a row only when encrypting the
                    // same name again gives the value that was stored. A new encrypter comes from
                    // the factory here instead of the valueEncrypter field.
                    string encryptedTemplateName = EncrypterFactory.GetDatabaseEncrypter().Encrypt(templateName);
                    ProgramTemplate result = landenexEntities.ProgramTemplates.
                        FirstOrDefault(x => x.TemplateName == encryptedTemplateName && x.Deleted == N);
                    if (result == null)
                    {
                        return programTemplate; //if result is null programTemplate will be an empty object
                    }
                    // Filled from the still-encrypted entity and decrypted as a whole further
                    // down. The two child lists are read here, while landenexEntities is the
                    // context opened above, and ToList forces those reads and their per-row
                    // decryption before the using block ends.
                    programTemplate = new ProgramConfigurationTemplate()
                    {
                        AwakeTimeBrachialBPInterval = result.AwakeTimeBrachialBPInterval,
                        AwakeTimeCentralBPInterval = result.AwakeTimeCentralBPInterval,
                        AwakeTimeHour = result.AwakeTimeHour,
                        IntervalType = result.IntervalType,
                        MinTimeBetweenReading = result.MinTimeBetweenReading,
                        SleepTimeBrachialBPInterval = result.SleepTimeBrachialBPInterval,
                        SleepTimeCentralBPInterval = result.SleepTimeCentralBPInterval,
                        SleepTimeHour = result.SleepTimeHour,
                        TemplateID = result.TemplateID,
                        TemplateName = result.TemplateName,
                        LANDENEXAdditionalTimePeriods = GetAdditionalTimePeriodForTemplate(result.TemplateID).ToList(),
                        DoseResponseSequences = GetDoseResponseSequencesForTemplate(result.TemplateID).ToList(),
                        Dominant = result.Dominant,
                        StartStudyInFiveMinutes = result.StartStudyInFiveMinutes,
                        ArmMeasured = result.ArmMeasured,
                        AudibleAlerts = result.AudibleAlerts,
                        BrachialBPonly = result.BrachialBPonly,
                        DayNightButton = result.DayNightButton,
                        DisplayResults = result.DisplayResults,
                        EventMarking = result.EventMarking,
                        RetryAttempts = result.RetryAttempts,
                        ManualReadings = result.ManualReadings,
                        MaxPressure = result.MaxPressure,
                        IsQualityControlAdded = result.IsQualityControlAdded
                    };
                    // QC values are copied only when IsQualityControlAdded is true; otherwise they
                    // keep their defaults on the returned object.
                    if(programTemplate.IsQualityControlAdded)
                    {
                        programTemplate.QCReviewPeriodStartTime = result.QCReviewPeriodStartTime;
                        programTemplate.QCReviewPeriodEndTime = result.QCReviewPeriodEndTime;
                        programTemplate.ScheduledReadingCaptured = result.ScheduledReadingCaptured;
                        programTemplate.ReadingCapturedPerHour = result.ReadingCapturedPerHour;
                        programTemplate.HourContaingingReading = result.HourContaingingReading;
                    }

                    // Decrypts the filled object, whose child rows the readers above have already
                    // decrypted one by one.
                    var objEncrypter = new ObjectEncrypter(EncrypterFactory.GetDatabaseEncrypter());
                    objEncrypter.Decrypt(programTemplate);
                }
                return programTemplate;
            }
            catch (Exception ex)
            {
                throw new LANDENEXDbContextException(ex);
            }
        }

        /// <summary>
        /// Creates or updates the non-deleted template with the given name, replaces all its time
        /// periods and dose response sequences with the ones supplied, and commits everything in
        /// one transaction. A new row records loggedInUserId and the time as creator, and an
        /// existing row records them as modifier.
        /// </summary>
        public bool SaveProgramTemplate(ProgramConfigurationTemplate template, string loggedInUserId)
        {
            DbTransaction transaction = null;
            try
            {
                using (landenexEntities = new LANDENEXEntities(connectionString))
                {
                    landenexEntities.Connection.Open();
                    transaction = landenexEntities.Connection.BeginTransaction();

                    string encryptedTemplateName = valueEncrypter.Encrypt(template.TemplateName);
                    ProgramTemplate programTemplate = landenexEntities.ProgramTemplates.FirstOrDefault(x => x.TemplateName == encryptedTemplateName && x.Deleted == N);

                    if (programTemplate == null)
                    {
                        programTemplate = new ProgramTemplate();
                        programTemplate.CreatedBy = loggedInUserId;
                        programTemplate.CreatedOn = DateTime.UtcNow;
                        landenexEntities.AddToProgramTemplates(programTemplate);
                    }
                    else
                    {
                        programTemplate.ModifiedBy = loggedInUserId;
                        programTemplate.ModifiedOn = DateTime.UtcNow;
                    }

                    // Values are set in plain form, and then the whole entity is encrypted before
                    // it is saved.
                    SetTemplateValues(programTemplate, template);
                    objectEncrypter.Encrypt(programTemplate);
                    // Saved before the children so that programTemplate.TemplateID holds the row's
                    // key when the child rows are built.
                    landenexEntities.SaveChanges();

                    long templateId = programTemplate.TemplateID;

                    //To delete all additional time periods for a configuration in case it is modified.
                    if (landenexEntities.ProgramTemplateAddtionalTimePeriods != null)
                    {
                        // The old child rows are only marked for deletion here; they and the new
                        // rows are written together by the SaveChanges at the end. For a new
                        // template the query finds none.
                        foreach (var existingAdditionalTimePeriodForProgramTemplate in
                                        landenexEntities.ProgramTemplateAddtionalTimePeriods.Where(
                                            x => x.TemplateID == programTemplate.TemplateID))
                        {
                            landenexEntities.DeleteObject(existingAdditionalTimePeriodForProgramTemplate);
                        }
                    }

                    if (template.LANDENEXAdditionalTimePeriods != null)
                    {
                        foreach (var additionalTimePeriod in template.LANDENEXAdditionalTimePeriods)
                        {
                            // Null entries in the list are skipped rather than stored.
                            if (additionalTimePeriod != null)
                            {
                                var templateAdditionalTimePeriod = NewTemplateTimePeriod(templateId, additionalTimePeriod);
                                objectEncrypter.Encrypt(templateAdditionalTimePeriod);
                                landenexEntities.AddToProgramTemplateAddtionalTimePeriods(templateAdditionalTimePeriod);
                            }
                        }
                    }

                    //To delete all dose response sequences for a configuration in case it is modified.
                    if (landenexEntities.ProgramTemplateDoseResponseSequences != null)
                    {
                        foreach (var existingDoseResponseSequenceForProgramTemplate in
                                        landenexEntities.ProgramTemplateDoseResponseSequences.Where(
                                            x => x.TemplateID == programTemplate.TemplateID))
                        {
                            landenexEntities.DeleteObject(existingDoseResponseSequenceForProgramTemplate);
                        }
                    }

                    if (template.DoseResponseSequences != null)
                    {
                        foreach (var doseResponseSequence in template.DoseResponseSequences)
                        {
                            // Null entries are skipped here too; each sequence is encrypted before
                            // it is added.
                            if (doseResponseSequence != null)
                            {
                                var sequence = new ProgramTemplateDoseResponseSequence()
                                {
                                    TemplateID = templateId,
                                    BrachialBPInterval =
                                        doseResponseSequence.BrachialBPInterval,
                                    CentralBPInterval = doseResponseSequence.CentralBPInterval,
                                    Duration = doseResponseSequence.Duration
                                };
                                objectEncrypter.Encrypt(sequence);
                                landenexEntities.AddToProgramTemplateDoseResponseSequences(sequence);
                            }
                        }
                    }

                    // True when the final save changed any row, or when the template has a
                    // positive ID, so an update that leaves no child rows still reports success.
                    // Example: an existing template with no old or new children saves 0 rows here,
                    // but a templateId of 5 makes result true.
                    var result = landenexEntities.SaveChanges() > 0 || (templateId > 0);
                    if (result)
                    {
                        transaction.Commit();
                    }
                    return result;
                }
            }
            catch (Exception exception)
            {
                if (transaction != null)
                {
                    transaction.RollbackUnlessEnded();
                }
                throw new LANDENEXDbContextException(exception);
            }
            finally
            {
                // The transaction is disposed whether the method commits, returns false without
                // committing, or fails.
                if (transaction != null)
                {
                    transaction.Dispose();
                }
            }
        }

        /// <summary>
        /// The template's settings on its row; an arm not chosen is stored empty, as the prescribe path stores it.
        /// </summary>
        internal static void SetTemplateValues(ProgramTemplate programTemplate, ProgramConfigurationTemplate template)
        {
            programTemplate.TemplateName = template.TemplateName;
            programTemplate.AwakeTimeBrachialBPInterval = template.AwakeTimeBrachialBPInterval;
            programTemplate.AwakeTimeCentralBPInterval = template.AwakeTimeCentralBPInterval;
            programTemplate.AwakeTimeHour = template.AwakeTimeHour;
            // Saving always marks the row as live, with Deleted set to N.
            programTemplate.Deleted = N;
            programTemplate.IntervalType = template.IntervalType;
            programTemplate.MinTimeBetweenReading = template.MinTimeBetweenReading;
            programTemplate.SleepTimeBrachialBPInterval = template.SleepTimeBrachialBPInterval;
            programTemplate.SleepTimeCentralBPInterval = template.SleepTimeCentralBPInterval;
            programTemplate.SleepTimeHour = template.SleepTimeHour;
            programTemplate.ArmMeasured = template.ArmMeasured.StringEmptyIfNull();
            programTemplate.StartStudyInFiveMinutes = template.StartStudyInFiveMinutes;
            programTemplate.Dominant = template.Dominant;
            programTemplate.AudibleAlerts = template.AudibleAlerts;
            programTemplate.BrachialBPonly = template.BrachialBPonly;
            programTemplate.DayNightButton = template.DayNightButton;
            programTemplate.DisplayResults = template.DisplayResults;
            programTemplate.EventMarking = template.EventMarking;
            programTemplate.RetryAttempts = template.RetryAttempts;
            programTemplate.ManualReadings = template.ManualReadings;
            programTemplate.MaxPressure = template.MaxPressure;
            programTemplate.IsQualityControlAdded = template.IsQualityControlAdded;
            // QC values are written only when the flag is on. When it is off, an existing row
            // keeps whatever QC values it had, while IsQualityControlAdded itself is stored as
            // false.
            if (template.IsQualityControlAdded)
            {
                programTemplate.QCReviewPeriodStartTime = template.QCReviewPeriodStartTime;
                programTemplate.QCReviewPeriodEndTime = template.QCReviewPeriodEndTime;
                programTemplate.ScheduledReadingCaptured = template.ScheduledReadingCaptured;
                programTemplate.ReadingCapturedPerHour = template.ReadingCapturedPerHour;
                programTemplate.HourContaingingReading = template.HourContaingingReading;
            }
        }

        /// <summary>
        /// A special period's row of the template; a period left unnamed is stored with an empty name, as the prescribe path stores it.
        /// </summary>
        internal static ProgramTemplateAddtionalTimePeriod NewTemplateTimePeriod(long templateId, LANDENEXAdditionalTimePeriod additionalTimePeriod)
        {
            // Only SequenceName goes through StringEmptyIfNull; the interval and time values are
            // copied as they are. The row is returned unencrypted, and the caller encrypts it.
            return new ProgramTemplateAddtionalTimePeriod()
            {
                TemplateID = templateId,
                SequenceName = additionalTimePeriod.SequenceName.StringEmptyIfNull(),
                BrachialBPInterval =
                    additionalTimePeriod.BrachialBPInterval,
                CentralBPInterval = additionalTimePeriod.CentralBPInterval,
                StartTime = additionalTimePeriod.StartTime,
                EndTime = additionalTimePeriod.EndTime
            };
        }

        /// <summary>
        /// Reads the template's time periods through landenexEntities, so it must run while a
        /// context is open there, as it is inside GetProgramTemplate. ToList runs the query, but
        /// the Select is lazy, so each row is decrypted and copied only when the result is
        /// enumerated.
        /// </summary>
        private IEnumerable<LANDENEXAdditionalTimePeriod> GetAdditionalTimePeriodForTemplate(long templateId)
        {
            return landenexEntities.ProgramTemplateAddtionalTimePeriods.Where(x => x.TemplateID == templateId).ToList()
                .Select(period =>
                        {
                            objectEncrypter.Decrypt(period);
                            return new LANDENEXAdditionalTimePeriod()
                            {
                                SequenceName = period.SequenceName,
                                BrachialBPInterval = period.BrachialBPInterval,
                                CentralBPInterval = period.CentralBPInterval,
                                StartTime = period.StartTime,
                                EndTime =
                                    period
                                        .EndTime
                            };
                        });
        }

        /// <summary>
        /// Same pattern as the time period reader, for dose response sequences: it needs an open
        /// landenexEntities and decrypts each row only when the result is enumerated.
        /// </summary>
        private IEnumerable<LANDENEXDoseResponseSequence> GetDoseResponseSequencesForTemplate(long templateId)
        {
            return landenexEntities.ProgramTemplateDoseResponseSequences.Where(x => x.TemplateID == templateId).ToList()
                .Select(sequence =>
                        {
                            objectEncrypter.Decrypt(sequence);
                            return new LANDENEXDoseResponseSequence()
                            {
                                BrachialBPInterval = sequence.BrachialBPInterval,
                                CentralBPInterval = sequence.CentralBPInterval,
                                Duration = sequence.Duration
                            };
                        });
        }

        /// <summary>
        /// Soft-deletes the live template with the given name by setting Deleted to Y, leaving its
        /// child rows in place. Returns false when no live template has that name; otherwise it
        /// returns whether the save changed a row.
        /// </summary>
        public bool DeleteProgramTemplate(string templateName)
        {
            try
            {
                string encryptedTemplateName = valueEncrypter.Encrypt(templateName);
                using (landenexEntities = new LANDENEXEntities(connectionString))
                {
                    ProgramTemplate programTemplate = landenexEntities.ProgramTemplates.FirstOrDefault(x => x.TemplateName == encryptedTemplateName && x.Deleted == N);
                    if (programTemplate == null)
                    {
                        return false;
                    }
                    programTemplate.Deleted = Y;
                    return landenexEntities.SaveChanges() > 0;
                }
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
        }

        /// <summary>
        /// Returns the decrypted name of the template whose ID is stored as the last opened one, or
        /// null when that template does not exist or is deleted. Unlike the other methods, it has
        /// no try/catch, so failures surface unwrapped.
        /// </summary>
        public string GetLastOpenedTemplateName()
        {
            long templateId;
            // The ID is read in its own context, which is disposed before the template query runs.
            using (var systemParametersContext = new SystemParametersDBContext())
            {
                templateId = systemParametersContext.GetLastOpenTemplate();
            }

            using (landenexEntities = new LANDENEXEntities(connectionString))
            {
                ProgramTemplate programTemplate = landenexEntities.ProgramTemplates.FirstOrDefault(
                    x => x.TemplateID == templateId && x.Deleted == N);
                if (programTemplate != null)
                {
                    return valueEncrypter.Decrypt(programTemplate.TemplateName);
                }
            }
            return null;
        }

        /// <summary>
        /// Stores the ID as a string under the last-opened key without checking that the template
        /// exists; GetLastOpenedTemplateName later returns null for an ID that matches no live
        /// template.
        /// </summary>
        public void SetLastOpenedTemplate(long templateId)
        {
             new SystemParametersDBContext().SetSystemParameterValue(LATEST_OPENED_MONITOR_CONFIGURATION_TEMPLATE, templateId.ToString()); 
        }
    }
}
