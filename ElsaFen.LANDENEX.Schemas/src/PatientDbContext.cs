/*
 * Reads and writes patient and study (PatientProgram) rows. Every public method opens its own
 * short-lived LANDENEXEntities context using the connection string resolved once in the constructor.
 * Deleting patients and studies sets Deleted to "Y" rather than removing rows, and most reads keep
 * only rows whose Deleted is "N". SavePatient and CreateOrSavePatient copy input fields onto
 * tracked entities and call SaveGroupName, so a new group name is added as a Group row in the same
 * SaveChanges. DeleteStudy, SavePatient, CreateOrSavePatient, GetReasonsForTest and
 * GetPatientByLandenexPatientID wrap failures in LANDENEXDbContextException, while the remaining methods let
 * exceptions pass unwrapped.
 */
namespace ElsaFen.LANDENEX.Schemas
{
    using ElsaFen.LANDENEX.CommonFunctions;
    using ElsaFen.LANDENEX.Model.DBContextOperationContracts;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>
    /// Patient DB Context.
    /// </summary>
    public class PatientDbContext : IPatientDbContext
    {
        /// <summary>
        /// N.
        /// </summary>
        private const string N = "N";

        /// <summary>
        /// Y.
        /// </summary>
        private const string Y = "Y";

        /// <summary>
        /// Connection string.
        /// </summary>
        private readonly string connectionString;

        /// <summary>
        /// Initializes a new instance of the <see cref="PatientDbContext"/> class.
        /// </summary>
        public PatientDbContext()
        {
            // Resolved once per instance and reused by every method, each of which opens and
            // disposes its own LANDENEXEntities, so no context or change tracking carries over between
            // calls.
            this.connectionString = ConnectionStringHelper.ConnectionString("LANDENEXModel", "LANDENEX");
        }

        /// <summary>
        /// Deletes the study.
        /// </summary>
        /// <param name="studyIds">The study ids.</param>
        /// <returns></returns>
        public bool DeleteStudy(IEnumerable<long> studyIds)
        {
            try
            {
                using (var entities = new LANDENEXEntities(this.connectionString))
                {
                    foreach (var studyId in studyIds)
                    {
                        // All IDs are flagged in one context and saved by a single SaveChanges;
                        // First throws when an ID has no study, the catch wraps it, and because
                        // the save is never reached none of the list is stored.
                        var study = entities.PatientPrograms.First(s => s.PatientProgramID == studyId);
                        study.Deleted = Y;
                    }

                    // True when at least one row was written; an empty ID list reaches this point
                    // with no changes and returns false.
                    return entities.SaveChanges() > 0;
                }
            }
            catch (Exception exc)
            {
                throw new DataComponents.LANDENEXDbContextException(exc);
            }
        }

        /// <summary>
        /// Save the study.
        /// </summary>
        /// <param name="patientWithStudy">The patient with study.</param>
        /// <returns></returns>
        public bool SavePatient(DataComponents.LANDENEXPatientProgram patientWithStudy)
        {
            try
            {
                // A null argument returns false rather than throwing, the same result as a study
                // that is not found.
                if (patientWithStudy == null)
                {
                    return false;
                }

                using (var entities = new LANDENEXEntities(this.connectionString))
                {
                    // The study must match both the patient ID and the study ID, so a study
                    // belonging to a different patient is treated as missing.
                    var patientProgram = entities.PatientPrograms.FirstOrDefault(
                        study => study.PatientID == patientWithStudy.LandenexPatientID && study.PatientProgramID == patientWithStudy.PatientProgramID);

                    if (patientProgram == null)
                    {
                        return false;
                    }

                    patientProgram.TestReason = patientWithStudy.TestReason;
                    // A physician whose ID is null clears the link; any other ID must parse as a
                    // long, so "42" stores 42, while a non-numeric ID makes long.Parse throw and
                    // surfaces as LANDENEXDbContextException.
                    patientProgram.InterpretingPhysicianID = patientWithStudy.InterpretingPhysician?.ID != null
                                                                 ? long.Parse(patientWithStudy.InterpretingPhysician.ID)
                                                                 : (long?)null;
                    patientProgram.ReferringPhysicianID = patientWithStudy.ReferringPhysician?.ID != null
                                                              ? long.Parse(patientWithStudy.ReferringPhysician.ID)
                                                              : (long?)null;
                    patientProgram.Note1 = patientWithStudy.Note1;
                    patientProgram.Note2 = patientWithStudy.Note2;

                    //// Site No, Study No, StudyReference to be updated.
                    patientProgram.SiteNumber = patientWithStudy.SiteNumber;
                    patientProgram.StudyNumber = patientWithStudy.StudyNumber;
                    patientProgram.StudyReference = patientWithStudy.StudyReference;

                    // Patient fields are copied only when the study's navigation property yields a
                    // patient; the study fields set above are saved either way.
                    var patient = patientProgram.Patient;
                    if (patient != null)
                    {
                        patient.PatientID = patientWithStudy.LandenexPatientID;
                        patient.ExternalPatientID = patientWithStudy.ExternalPatientID;
                        patient.FirstName = patientWithStudy.PatientFirstName;
                        patient.MiddleName = patientWithStudy.PatientMiddleName;
                        patient.LastName = patientWithStudy.PatientLastName;
                        patient.Birthdate = patientWithStudy.BirthDate;
                        patient.InsuranceID = patientWithStudy.InsuranceID;
                        patient.Gender = patientWithStudy.Gender;
                        patient.Address1 = patientWithStudy.Address;
                        patient.Phone1 = patientWithStudy.Phone1;
                        patient.Phone2 = patientWithStudy.Phone2;
                        patient.Race = patientWithStudy.Race;
                        patient.Height = patientWithStudy.Height;
                        patient.Weight = patientWithStudy.Weight;
                        patient.Address2 = patientWithStudy.Address2;
                        patient.Address3 = patientWithStudy.Address3;
                        patient.City = patientWithStudy.City;
                        patient.State = patientWithStudy.State;
                        patient.PostalCode = patientWithStudy.PostalCode;
                        patient.Country = patientWithStudy.Country;
                        patient.InsurancStatus = patientWithStudy.InsuranceStatus;
                        patient.GroupName = patientWithStudy.GroupName;
                    }

                    // SaveGroupName returns a new Group only for a non-blank name not yet stored,
                    // so adding it here commits the group with the edits in one SaveChanges; no
                    // creator is recorded on this path.
                    var group = this.SaveGroupName(entities, patientWithStudy.GroupName, null);
                    if (group != null)
                    {
                        entities.AddToGroups(group);
                    }

                    // The change count includes a newly added group row, so a new group alone
                    // makes this true.
                    return entities.SaveChanges() > 0;
                }
            }
            catch (Exception exc)
            {
                throw new DataComponents.LANDENEXDbContextException(exc);
            }
        }

        /// <summary>
        /// Creates or save a patient..
        /// </summary>
        /// <param name="landenexPatient">The landenex patient.</param>
        /// <returns></returns>
        public long CreateOrSavePatient(DataComponents.LANDENEXPatient landenexPatient)
        {
            try
            {
                Patient patient;
                using (var entities = new LANDENEXEntities(this.connectionString))
                {
                    // The lookup ignores Deleted, so the ID of a soft-deleted patient updates that
                    // row instead of creating one; an ID with no row creates a new patient.
                    patient = entities.Patients.FirstOrDefault(c => c.PatientID == landenexPatient.LandenexPatientID);

                    if (patient == null)
                    {
                        // New rows start with Deleted "N" and a UTC creation time; a null or empty
                        // creator is stored as an empty string.
                        patient = new Patient
                                      {
                                          CreatedOn = DateTime.UtcNow,
                                          CreatedBy = string.IsNullOrEmpty(landenexPatient.PatientCreatedBy) ? string.Empty : landenexPatient.PatientCreatedBy,
                                          Deleted = N
                                      };

                        entities.AddToPatients(patient);
                    }
                    else
                    {
                        // Modification fields are stamped only on existing rows, again with an
                        // empty string in place of a missing user.
                        patient.ModifiedOn = DateTime.UtcNow;
                        patient.ModifiedBy = string.IsNullOrEmpty(landenexPatient.PatientModifiedBy) ? string.Empty : landenexPatient.PatientModifiedBy;
                    }

                    // Every field is overwritten from the input on both paths, so a null input
                    // value clears the stored one.
                    patient.FirstName = landenexPatient.PatientFirstName;
                    patient.MiddleName = landenexPatient.PatientMiddleName;
                    patient.LastName = landenexPatient.PatientLastName;
                    patient.Gender = landenexPatient.Gender;
                    patient.Birthdate = landenexPatient.BirthDate;
                    patient.Weight = landenexPatient.Weight;
                    patient.Address1 = landenexPatient.AddressLine1;
                    patient.Address2 = landenexPatient.AddressLine2;
                    patient.Address3 = landenexPatient.AddressLine3;
                    patient.Phone1 = landenexPatient.Phone1;
                    patient.Phone2 = landenexPatient.Phone2;
                    patient.Race = landenexPatient.Race;
                    patient.Height = landenexPatient.Height;
                    patient.InsuranceID = landenexPatient.InsuranceId;
                    patient.City = landenexPatient.City;
                    patient.State = landenexPatient.State;
                    patient.PostalCode = landenexPatient.PostalCode;
                    patient.Country = landenexPatient.Country;
                    patient.InsurancStatus = landenexPatient.InsurancStatus;
                    patient.GroupName = landenexPatient.GroupName;
                    patient.ExternalPatientID = landenexPatient.ExternalPatientId;
                    patient.AssuranceId = landenexPatient.AssuranceId;
                    patient.Bed = landenexPatient.Bed;
                    patient.AwakeSystolicLow = landenexPatient.AwakeSystolicLowThreshold;
                    patient.AwakeDiastolicLow = landenexPatient.AwakeDiastolicLowThreshold;
                    patient.AsleepSystolicLow = landenexPatient.AsleepSystolicLowThreshold;
                    patient.AsleepDiastolicLow = landenexPatient.AsleepDiastolicLowThreshold;
                    patient.Physician = landenexPatient.Physician;

                    // Unlike SavePatient, this passes the creator name, so a group created here
                    // records PatientCreatedBy.
                    var group = this.SaveGroupName(entities, landenexPatient.GroupName, landenexPatient.PatientCreatedBy);
                    if (group != null)
                    {
                        entities.AddToGroups(group);
                    }

                    // The number of rows written is not checked; success is signalled by returning
                    // the ID.
                    entities.SaveChanges();
                }

                // Read after the context is disposed; for a new patient this is the key value
                // present on the entity after SaveChanges.
                return patient.PatientID;
            }
            catch (Exception exc)
            {
                throw new DataComponents.LANDENEXDbContextException(exc);
            }
        }

        /// <summary>
        /// Save the Group Name.
        /// </summary>
        /// <param name="entities">The Entities.</param>
        /// <param name="groupName">The Group Name.</param>
        /// <param name="user">The User.</param>
        /// <returns></returns>
        private Group SaveGroupName(LANDENEXEntities entities, string groupName, string user)
        {
            // Null, empty or whitespace names never create a group.
            if (string.IsNullOrWhiteSpace(groupName))
            {
                return null;
            }

            // Returns an unattached Group for the caller to add, or null when a group of that name
            // is already stored; with "Cardio" stored, "cardio" yields null, while a soft-deleted
            // group of that name does not count, so it is recreated.
            return this.IsGroupExists(entities, groupName)
                ? null
                : new Group { GroupName = groupName, Deleted = N, CreatedBy = user, CreatedOn = DateTime.UtcNow };
        }

        /// <summary>
        /// Determines whether [is group exists] [the specified entities].
        /// </summary>
        /// <param name="entities">The entities.</param>
        /// <param name="groupName">Name of the group.</param>
        /// <returns>
        ///   <c>true</c> if [is group exists] [the specified entities]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsGroupExists(LANDENEXEntities entities, string groupName)
        {
            // Only live groups count, and the comparison ignores case.
            var upperGroupName = groupName.ToUpperInvariant();
            return entities.Groups.Any(group => group.GroupName.ToUpper() == upperGroupName && group.Deleted == N);
        }

        /// <summary>
        /// Gets the name of the groups.
        /// </summary>
        /// <returns>Collection of group names.</returns>
        public IEnumerable<string> GetGroupNames()
        {
            using (var entities = new LANDENEXEntities(this.connectionString))
            {
                // Only groups with Deleted "N" are listed; ToList runs the query before the
                // context is disposed.
                return entities.Groups.Where(c => c.Deleted == N).Select(g => g.GroupName).ToList();
            }
        }

        /// <summary>
        /// Deletes the patient.
        /// </summary>
        /// <param name="patientCollection">The patient ids.</param>
        /// <returns>Number of patient deleted.</returns>
        public int DeletePatient(Collection<long> patientCollection)
        {
            // Null or empty input returns -1 without opening a context, which is distinct from 0,
            // meaning the save wrote nothing.
            if (patientCollection == null || !patientCollection.Any())
            {
                return -1;
            }

            using (var entities = new LANDENEXEntities(this.connectionString))
            {
                foreach (var patientId in patientCollection)
                {
                    // Unknown IDs are skipped silently; there is no try/catch, so store errors
                    // reach the caller unwrapped.
                    var patient = entities.Patients.FirstOrDefault(c => c.PatientID == patientId);
                    if (patient != null)
                    {
                        patient.Deleted = Y;
                        // Orders are physically removed while the patient and its studies are only
                        // flagged; the list is copied first because DeleteObject also removes each
                        // order from patient.Orders, which cannot change while it is being
                        // enumerated.
                        var patientOrders = patient.Orders.ToList();
                        foreach (var order in patientOrders)
                        {
                            entities.Orders.DeleteObject(order);
                        }

                        patient.PatientPrograms.ToList().ForEach(c => c.Deleted = Y);
                    }
                }

                // Returns the count of state entries written, which includes the patient row, each
                // removed order and each flagged study, so it is not the number of patients.
                return entities.SaveChanges();
            }
        }

        /// <summary>
        /// Gets the reasons for test.
        /// </summary>
        /// <returns>Collection of Reasons.</returns>
        public Collection<string> GetReasonsForTest()
        {
            try
            {
                using (var entities = new LANDENEXEntities(this.connectionString))
                {
                    // Every Reason row is returned in store order, with no Deleted filter.
                    return new Collection<string>(entities.Reasons.Select(reason => reason.Reason1).ToList());
                }
            }
            catch (Exception ex)
            {
                throw new DataComponents.LANDENEXDbContextException(ex);
            }
        }

        /// <summary>
        /// Gets the patient by LANDENEX patient id.
        /// </summary>
        /// <param name="landenexPatientId">The LANDENEX patient id.</param>
        /// <returns>Returns patient detail on the basis of LANDENEX patient id.</returns>
        public DataComponents.LANDENEXPatient GetPatientByLandenexPatientID(long landenexPatientId)
        {
            try
            {
                var landenexPatient = new DataComponents.LANDENEXPatient();
                using (var entities = new LANDENEXEntities(this.connectionString))
                {
                    // Soft-deleted patients are treated as absent.
                    var patient =
                        entities.Patients.FirstOrDefault(
                            x => x.PatientID == landenexPatientId && x.Deleted == N);

                    if (patient == null)
                    {
                        // Absence returns a fresh, unfilled LANDENEXPatient instead of null, so callers
                        // must inspect its fields, such as LandenexPatientID, to tell a miss from a
                        // hit.
                        return landenexPatient;
                    }

                    landenexPatient.LandenexPatientID = patient.PatientID;
                    landenexPatient.ExternalPatientId = patient.ExternalPatientID;
                    landenexPatient.PatientFirstName = patient.FirstName;
                    landenexPatient.PatientMiddleName = patient.MiddleName;
                    landenexPatient.PatientLastName = patient.LastName;
                    landenexPatient.Gender = patient.Gender;
                    landenexPatient.BirthDate = patient.Birthdate;
                    landenexPatient.Height = patient.Height;
                    landenexPatient.Weight = patient.Weight;
                    landenexPatient.AddressLine1 = patient.Address1;
                    landenexPatient.AddressLine2 = patient.Address2;
                    landenexPatient.AddressLine3 = patient.Address3;
                    landenexPatient.City = patient.City;
                    landenexPatient.State = patient.State;
                    landenexPatient.GroupName = patient.GroupName;
                    landenexPatient.PostalCode = patient.PostalCode;
                    landenexPatient.Country = patient.Country;
                    landenexPatient.Phone1 = patient.Phone1;
                    landenexPatient.Phone2 = patient.Phone2;
                    landenexPatient.Race = patient.Race;
                    landenexPatient.InsuranceId = patient.InsuranceID;
                    landenexPatient.InsurancStatus = patient.InsurancStatus;
                    landenexPatient.AssuranceId = patient.AssuranceId;
                    landenexPatient.Bed = patient.Bed;
                    landenexPatient.AwakeSystolicLowThreshold = patient.AwakeSystolicLow;
                    landenexPatient.AwakeDiastolicLowThreshold = patient.AwakeDiastolicLow;
                    landenexPatient.AsleepSystolicLowThreshold = patient.AsleepSystolicLow;
                    landenexPatient.AsleepDiastolicLowThreshold = patient.AsleepDiastolicLow;
                    landenexPatient.Physician = patient.Physician;
                }

                return landenexPatient;
            }
            catch (Exception exc)
            {
                throw new DataComponents.LANDENEXDbContextException(exc);
            }
        }

        /// <summary>
        /// Determines whether the patient is in use or not.
        /// </summary>
        /// <param name="patientId">The patient id.</param>
        /// <returns>True, if patient program in use.</returns>
        public bool IsPatientInUse(long patientId)
        {
            using (var entities = new LANDENEXEntities(this.connectionString))
            {
                // Deleted is not checked, so a soft-deleted patient still reports its stored flag;
                // an unknown ID yields false.
                var patient = entities.Patients.FirstOrDefault(patient1 => patient1.PatientID.Equals(patientId));
                return patient != null && patient.IsInUse;
            }
        }

        /// <summary>
        /// Updates the patient in use flag.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="patientId">The patient id.</param>
        /// <returns>True, if patient updated successfully.</returns>
        public bool UpdatePatientInUseFlag(bool value, long patientId)
        {
            using (var entities = new LANDENEXEntities(this.connectionString))
            {
                // An unknown ID returns false without saving; the flag serves as a per-patient
                // lock that UnlockAllStudies clears in bulk.
                var patient = entities.Patients.FirstOrDefault(patient1 => patient1.PatientID.Equals(patientId));
                if (patient == null)
                {
                    return false;
                }

                patient.IsInUse = value;
                return entities.SaveChanges() > 0;
            }
        }

        /// <summary>
        /// Unlocks all studies.
        /// </summary>
        /// <returns>
        /// True, if operation perform successfully.
        /// </returns>
        public bool UnlockAllStudies()
        {
            using (var entities = new LANDENEXEntities(this.connectionString))
            {
                // Only non-deleted patients are unlocked, so a flag left on a soft-deleted patient
                // stays set.
                var patients = entities.Patients.Where(patient => patient.IsInUse && patient.Deleted == N);
                foreach (var patient in patients)
                {
                    patient.IsInUse = false;
                }

                // False when no patient was locked, since nothing changed.
                return entities.SaveChanges() > 0;
            }
        }

        /// <summary>
        /// Gets the patient ids and external patient ids.
        /// </summary>
        /// <returns>Collection of LANDENEX Patient Id and External Patient Id.</returns>
        public IEnumerable<DataComponents.PatientIds> GetPatientIds()
        {
            using (var entities = new LANDENEXEntities(this.connectionString))
            {
                // The projection runs inside the store query, and ToList materialises it within
                // the using block, so the returned list does not depend on the disposed context.
                return entities.Patients.Where(p => p.Deleted == N)
                    .Select(p => new DataComponents.PatientIds() { LandenexPatientID = p.PatientID, ExternalPatientId = p.ExternalPatientID })
                    .ToList();
            }
        }
    }
}
