/*
 * Sits between callers and the patient database context, encrypting personal patient fields before
 * they are stored and decrypting them after they are read. Both save methods clone the caller's
 * object, encrypt its text fields one by one with the value encrypter and pass the clone to the
 * context. Birth dates are stored as the encrypted text of the number returned by
 * BPDataConverter.GetTotalSecondsFromReference, and the read path turns that number back into a
 * date. Lookups by external id load every stored id pair, decrypt each external id and compare in
 * memory. Deletes, in-use flags and reasons for test pass straight through to the context.
 */
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Helpers;
using ElsaFen.LANDENEX.Domain.Patients.Models;
using ElsaFen.LANDENEX.Encrypter.Encrypter;
using ElsaFen.LANDENEX.Encrypter.Factory;
using ElsaFen.LANDENEX.Model.DBContextFactory;
using ElsaFen.LANDENEX.Model.DBContextOperationContracts;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ElsaFen.LANDENEX.CommonFunctions;
using Thread = System.Threading.Thread;

namespace ElsaFen.LANDENEX.Model
{
    public class PatientModel : IPatientModel
    {
        #region Instance Variables
        /// <summary>
        /// Context that does all database reads and writes; every public method ends in a call to
        /// it.
        /// </summary>
        private readonly IPatientDbContext _patientDbContext;
        /// <summary>
        /// Value encrypter used field by field, both to encrypt on save and to decrypt on read,
        /// including the external id comparison in GetPatientIds.
        /// </summary>
        private readonly IValueEncrypter _encrypter;
        /// <summary>
        /// Object-level decrypter; only GetPatientByExternalId uses it, decrypting the whole
        /// patient in one call instead of field by field.
        /// </summary>
        private readonly IObjectEncrypter _objectEncrypter;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates the PatientModel
        /// </summary>
        /// <returns></returns>
        public static PatientModel Create()
        {
            // The same value encrypter instance is given to the model and wrapped by the
            // ObjectEncrypter, so field-by-field and whole-object decryption work from one
            // encrypter.
            var encrypter = EncrypterFactory.GetDatabaseEncrypter();
            return new PatientModel(DbContextFactory.GetPatientDBContext(), encrypter, new ObjectEncrypter(encrypter));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PatientModel" /> class
        /// </summary>
        /// <param name="patientDbContext">The patient database context</param>
        /// <param name="encrypter">The Encrypter Interface</param>
        /// <param name="objectEncrypter">The Object Decrypter Interface</param>
        public PatientModel(IPatientDbContext patientDbContext, IValueEncrypter encrypter, IObjectEncrypter objectEncrypter)
        {
            // Arguments are stored as given with no null checks, so a missing collaborator only
            // fails when a method first uses it.
            _patientDbContext = patientDbContext;
            _encrypter = encrypter;
            _objectEncrypter = objectEncrypter;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Creates/Saves the patient program information in the database
        /// </summary>
        /// <param name="theLandenexPatientProgram">The Landenex Patient info to be created</param>
        /// <returns>true/false based on success/failure</returns>
        public bool SavePatient(LANDENEXPatientProgram theLandenexPatientProgram)
        {
            // A null program is reported as a failed save rather than an exception, and nothing
            // reaches the database.
            if (theLandenexPatientProgram == null) return false;

            // The caller keeps its readable object; the clone is encrypted and saved.
            theLandenexPatientProgram = theLandenexPatientProgram.Clone();
            // Each personal text field of the clone is overwritten with its encrypted form; any
            // field left out of this list would be saved as plain text.
            theLandenexPatientProgram.PatientFirstName = _encrypter.Encrypt(theLandenexPatientProgram.PatientFirstName);
            theLandenexPatientProgram.PatientMiddleName = _encrypter.Encrypt(theLandenexPatientProgram.PatientMiddleName);
            theLandenexPatientProgram.PatientLastName = _encrypter.Encrypt(theLandenexPatientProgram.PatientLastName);
            // An empty or null birth date skips date parsing and is passed to the encrypter as it
            // is, so the stored value is whatever Encrypt returns for that input.
            if (string.IsNullOrEmpty(theLandenexPatientProgram.BirthDate))
            {
                theLandenexPatientProgram.BirthDate = _encrypter.Encrypt(theLandenexPatientProgram.BirthDate);
            }
            else
            {
                // A non-empty birth date is parsed with StringToDate, turned into the
                // reference-relative number and saved as that number's decimal text, encrypted;
                // GetPatientByLandenexPatientID reverses this with
                // GetDateTimeWithRespectToReference.
                var birthDate = theLandenexPatientProgram.BirthDate.StringToDate();
                theLandenexPatientProgram.BirthDate = _encrypter.Encrypt(BPDataConverter.GetTotalSecondsFromReference(birthDate).ToString());
            }
            theLandenexPatientProgram.InsuranceID = _encrypter.Encrypt(theLandenexPatientProgram.InsuranceID);
            theLandenexPatientProgram.Gender = _encrypter.Encrypt(theLandenexPatientProgram.Gender);
            theLandenexPatientProgram.Address = _encrypter.Encrypt(theLandenexPatientProgram.Address);
            theLandenexPatientProgram.Phone1 = _encrypter.Encrypt(theLandenexPatientProgram.Phone1);
            theLandenexPatientProgram.Phone2 = _encrypter.Encrypt(theLandenexPatientProgram.Phone2);
            theLandenexPatientProgram.Race = _encrypter.Encrypt(theLandenexPatientProgram.Race);
            theLandenexPatientProgram.Height = _encrypter.Encrypt(theLandenexPatientProgram.Height);
            theLandenexPatientProgram.Weight = _encrypter.Encrypt(theLandenexPatientProgram.Weight);
            theLandenexPatientProgram.Note1 = _encrypter.Encrypt(theLandenexPatientProgram.Note1);
            theLandenexPatientProgram.Note2 = _encrypter.Encrypt(theLandenexPatientProgram.Note2);
            theLandenexPatientProgram.SiteNumber = _encrypter.Encrypt(theLandenexPatientProgram.SiteNumber);
            theLandenexPatientProgram.Address1 = _encrypter.Encrypt(theLandenexPatientProgram.Address1);
            theLandenexPatientProgram.Address2 = _encrypter.Encrypt(theLandenexPatientProgram.Address2);
            theLandenexPatientProgram.Address3 = _encrypter.Encrypt(theLandenexPatientProgram.Address3);
            theLandenexPatientProgram.City = _encrypter.Encrypt(theLandenexPatientProgram.City);
            theLandenexPatientProgram.State = _encrypter.Encrypt(theLandenexPatientProgram.State);
            theLandenexPatientProgram.PostalCode = _encrypter.Encrypt(theLandenexPatientProgram.PostalCode);
            theLandenexPatientProgram.Country = _encrypter.Encrypt(theLandenexPatientProgram.Country);
            theLandenexPatientProgram.InsuranceStatus = _encrypter.Encrypt(theLandenexPatientProgram.InsuranceStatus);
            theLandenexPatientProgram.GroupName = _encrypter.Encrypt(theLandenexPatientProgram.GroupName);
            theLandenexPatientProgram.StudyNumber = _encrypter.Encrypt(theLandenexPatientProgram.StudyNumber);
            theLandenexPatientProgram.ExternalPatientID = _encrypter.Encrypt(theLandenexPatientProgram.ExternalPatientID);
            theLandenexPatientProgram.StudyReference = _encrypter.Encrypt(theLandenexPatientProgram.StudyReference);
            theLandenexPatientProgram.TestReason = _encrypter.Encrypt(theLandenexPatientProgram.TestReason);

            // The boolean result of the context's save is returned unchanged.
            return _patientDbContext.SavePatient(theLandenexPatientProgram);
        }

        /// <summary>
        /// Creates/saves the patient
        /// based on the supplied Patient Info Object
        /// </summary>
        /// <param name="landenexPatient">Patient Info Object</param>
        /// <returns>The created/saved patient id</returns>
        public long CreateOrSavePatient(LANDENEXPatient landenexPatient)
        {
            // The caller keeps its readable object; the clone is encrypted and saved.
            landenexPatient = landenexPatient.Clone();
            // Same encryption pass as SavePatient, but over the LANDENEXPatient field set, which
            // includes the bed, the physician and the assurance id.
            landenexPatient.PatientFirstName = _encrypter.Encrypt(landenexPatient.PatientFirstName);
            landenexPatient.PatientMiddleName = _encrypter.Encrypt(landenexPatient.PatientMiddleName);
            landenexPatient.PatientLastName = _encrypter.Encrypt(landenexPatient.PatientLastName);
            landenexPatient.Gender = _encrypter.Encrypt(landenexPatient.Gender);
            // Here the birth date always goes through StringToDate before encryption; there is no
            // separate branch for an empty value as in SavePatient.
            var birthDate = landenexPatient.BirthDate.StringToDate();
            landenexPatient.BirthDate = _encrypter.Encrypt(BPDataConverter.GetTotalSecondsFromReference(birthDate).ToString());
            landenexPatient.Height = _encrypter.Encrypt(landenexPatient.Height);
            landenexPatient.Weight = _encrypter.Encrypt(landenexPatient.Weight);
            landenexPatient.AddressLine1 = _encrypter.Encrypt(landenexPatient.AddressLine1);
            landenexPatient.AddressLine2 = _encrypter.Encrypt(landenexPatient.AddressLine2);
            landenexPatient.AddressLine3 = _encrypter.Encrypt(landenexPatient.AddressLine3);
            landenexPatient.City = _encrypter.Encrypt(landenexPatient.City);
            landenexPatient.State = _encrypter.Encrypt(landenexPatient.State);
            landenexPatient.PostalCode = _encrypter.Encrypt(landenexPatient.PostalCode);
            landenexPatient.Country = _encrypter.Encrypt(landenexPatient.Country);
            landenexPatient.Phone1 = _encrypter.Encrypt(landenexPatient.Phone1);
            landenexPatient.Phone2 = _encrypter.Encrypt(landenexPatient.Phone2);
            landenexPatient.Race = _encrypter.Encrypt(landenexPatient.Race);
            landenexPatient.InsuranceId = _encrypter.Encrypt(landenexPatient.InsuranceId);
            landenexPatient.InsurancStatus = _encrypter.Encrypt(landenexPatient.InsurancStatus);
            landenexPatient.GroupName = _encrypter.Encrypt(landenexPatient.GroupName);
            landenexPatient.ReasonForTest = _encrypter.Encrypt(landenexPatient.ReasonForTest);
            landenexPatient.ExternalPatientId = _encrypter.Encrypt(landenexPatient.ExternalPatientId);
            landenexPatient.AssuranceId = _encrypter.Encrypt(landenexPatient.AssuranceId);
            landenexPatient.Bed = _encrypter.Encrypt(landenexPatient.Bed);
            landenexPatient.Physician = _encrypter.Encrypt(landenexPatient.Physician);

            // The id returned by the context is passed back to the caller; the encrypted clone is
            // not returned.
            return _patientDbContext.CreateOrSavePatient(landenexPatient);
        }
        /// <summary>
        /// Gets the Patient Group Names
        /// </summary>
        /// <returns>List of Group names</returns>
        public IEnumerable<string> GetGroupNames()
        {
            // Group names are stored encrypted, so each is decrypted before being returned.
            var encGroupNames = _patientDbContext.GetGroupNames();
            // ToList runs every decryption now, so the caller gets a finished list and later
            // enumeration does not touch the encrypter again.
            return encGroupNames.Select(group => _encrypter.Decrypt(group)).ToList();
        }

        /// <summary>
        /// Gets the Reasons For Test
        /// </summary>
        /// <returns>List of Reasons For Test</returns>
        public Collection<string> GetReasonsForTest()
        {
            // Reasons for test are returned exactly as the context gives them, with no decryption
            // step.
            return _patientDbContext.GetReasonsForTest();
        }

        /// <summary>
        /// Deletes the Study and its associated tests
        /// from the Database
        /// </summary>
        /// <param name="studyCollection">Study IDs (The Ids will be deleted with all their associated info in the database)</param>
        /// <returns>true/false based on success/failure</returns>
        public bool DeleteStudy(IEnumerable<long> studyCollection)
        {
            // Pass-through; deletion of each study and its related tests is done entirely by the
            // context.
            return _patientDbContext.DeleteStudy(studyCollection);
        }

        /// <summary>
        /// Deletes the Patient and its associated Study from the database
        /// </summary>
        /// <param name="patientCollection">Patient IDs (will be deleted in the database with all their associated info)</param>
        /// <returns>The result of the delete operation</returns>
        public int DeletePatient(Collection<long> patientCollection)
        {
            // Pass-through; the integer result comes straight from the context's delete.
            return _patientDbContext.DeletePatient(patientCollection);
        }

        /// <summary>
        /// Gets the Patient Details based on the externalPatientID
        /// </summary>
        /// <param name="externalPatientId">The External Patient ID</param>
        /// <returns>Patient Info Object containing the Patient Info</returns>
        public LANDENEXPatient GetPatientByExternalId(string externalPatientId)
        {
            // Finds the internal id by decrypting and comparing every stored external id, so the
            // cost grows with the number of patients.
            var patientIds = GetPatientIds(externalPatientId);
            // When no external id matches, an empty LANDENEXPatient is returned rather than null,
            // so callers cannot use null to detect "not found".
            if (patientIds == null)
                return new LANDENEXPatient();

            // The patient is loaded by its internal id and decrypted in place by the object
            // encrypter, not through the field-by-field path in GetPatientByLandenexPatientID.
            var landenexPatient = _patientDbContext.GetPatientByLandenexPatientID(patientIds.LandenexPatientID);
            _objectEncrypter.Decrypt(landenexPatient);
            // A non-empty decrypted birth date is read with DateTime.Parse and reduced to a short
            // date string; both steps use the current culture.
            if(!string.IsNullOrEmpty(landenexPatient.BirthDate))
            {
                landenexPatient.BirthDate = DateTime.Parse(landenexPatient.BirthDate).ToShortDateString();
            }
            // The returned object is the instance loaded from the context and changed in place by
            // the decrypter.
            return landenexPatient;
        }

        /// <summary>
        /// Gets the Patient Details based on the Landenex Patient ID
        /// </summary>
        /// <param name="landenexPatientId">The Landenex Patient ID</param>
        /// <returns>Patient Info Object containing the Patient Info</returns>
        public LANDENEXPatient GetPatientByLandenexPatientID(long landenexPatientId)
        {
            // Any exception raised while loading or decrypting is wrapped in
            // LANDENEXModelException, so callers only need to catch that one type.
            try
            {
                var landenexPatient = _patientDbContext.GetPatientByLandenexPatientID(landenexPatientId);
                // A missing patient gives null here, unlike GetPatientByExternalId, which returns
                // an empty object.
                if (landenexPatient == null)
                    return null;

                // Fields are decrypted in place on the object that the context returned; no clone
                // is made on the read path.
                landenexPatient.ExternalPatientId = _encrypter.Decrypt(landenexPatient.ExternalPatientId);
                landenexPatient.PatientFirstName = _encrypter.Decrypt(landenexPatient.PatientFirstName);
                landenexPatient.PatientMiddleName = _encrypter.Decrypt(landenexPatient.PatientMiddleName);
                landenexPatient.PatientLastName = _encrypter.Decrypt(landenexPatient.PatientLastName);
                landenexPatient.Gender = _encrypter.Decrypt(landenexPatient.Gender);
                long birthdate;
                // The birth date is converted only when the stored value is not blank and its
                // decrypted text parses as a long; otherwise BirthDate keeps its stored text
                // unchanged.
                if (!string.IsNullOrWhiteSpace(landenexPatient.BirthDate) && long.TryParse(_encrypter.Decrypt(landenexPatient.BirthDate), out birthdate))
                {
                    // The reference-relative number is turned back into a DateTime and formatted
                    // with the current thread's culture, so the text depends on the culture of the
                    // calling thread.
                    landenexPatient.BirthDate = BPDataConverter.GetDateTimeWithRespectToReference(birthdate).ToString(Thread.CurrentThread.CurrentCulture);
                }
                landenexPatient.Height = _encrypter.Decrypt(landenexPatient.Height);
                landenexPatient.Weight = _encrypter.Decrypt(landenexPatient.Weight);
                landenexPatient.AddressLine1 = _encrypter.Decrypt(landenexPatient.AddressLine1);
                landenexPatient.AddressLine2 = _encrypter.Decrypt(landenexPatient.AddressLine2);
                landenexPatient.AddressLine3 = _encrypter.Decrypt(landenexPatient.AddressLine3);
                landenexPatient.City = _encrypter.Decrypt(landenexPatient.City);
                landenexPatient.State = _encrypter.Decrypt(landenexPatient.State);
                landenexPatient.PostalCode = _encrypter.Decrypt(landenexPatient.PostalCode);
                landenexPatient.Country = _encrypter.Decrypt(landenexPatient.Country);
                landenexPatient.Phone1 = _encrypter.Decrypt(landenexPatient.Phone1);
                landenexPatient.Phone2 = _encrypter.Decrypt(landenexPatient.Phone2);
                landenexPatient.Race = _encrypter.Decrypt(landenexPatient.Race);
                landenexPatient.InsuranceId = _encrypter.Decrypt(landenexPatient.InsuranceId);
                landenexPatient.InsurancStatus = _encrypter.Decrypt(landenexPatient.InsurancStatus);
                landenexPatient.GroupName = _encrypter.Decrypt(landenexPatient.GroupName);
                landenexPatient.ReasonForTest = _encrypter.Decrypt(landenexPatient.ReasonForTest);
                landenexPatient.AssuranceId = _encrypter.Decrypt(landenexPatient.AssuranceId);
                landenexPatient.Bed = _encrypter.Decrypt(landenexPatient.Bed);
                landenexPatient.AwakeSystolicLowThreshold = landenexPatient.AwakeSystolicLowThreshold;
                landenexPatient.AwakeDiastolicLowThreshold = landenexPatient.AwakeDiastolicLowThreshold;
                landenexPatient.AsleepSystolicLowThreshold = landenexPatient.AsleepSystolicLowThreshold;
                landenexPatient.AsleepDiastolicLowThreshold = landenexPatient.AsleepDiastolicLowThreshold;
                // The physician is decrypted last, matching its position in the encryption list of
                // CreateOrSavePatient.
                landenexPatient.Physician = _encrypter.Decrypt(landenexPatient.Physician);
                return landenexPatient;
            }
            catch (Exception ex)
            {
                // The original exception is passed to the wrapper rather than dropped.
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        /// Check If Patient is In use
        /// </summary>
        /// <param name="patientId">patient Id</param>
        /// <returns>true/false</returns>
        public bool IsPatientInUse(long patientId)
        {
            // Pass-through; the in-use state is read directly from the context.
            return _patientDbContext.IsPatientInUse(patientId);
        }

        /// <summary>
        /// UpdatePatientInUseFlag
        /// </summary>
        /// <param name="value">Flag Value</param>
        /// <param name="patientProgramId">Patient Program Id</param>
        public void UpdatePatientInUseFlag(bool value, long patientProgramId)
        {
            // Pass-through; note the id here is a patient program id, while IsPatientInUse takes a
            // patient id.
            _patientDbContext.UpdatePatientInUseFlag(value, patientProgramId);
        }

        /// <summary>
        /// IsExternalPatientIdUnique
        /// </summary>
        /// <param name="patientId">Patient Id</param>
        /// <param name="externalPatientID">External Patient Id</param>
        /// <returns></returns>
        public bool IsExternalPatientIdUnique(long patientId, string externalPatientID)
        {
            // Uses the same case-insensitive search over decrypted ids as GetPatientByExternalId.
            var patientIds = GetPatientIds(externalPatientID);
            if (patientIds == null)
            {
                // No patient holds this external id, so it is free to use.
                return true;
            }
            // An id already held by the same patient still counts as unique, so editing a patient
            // without changing its id passes. Example: if patient 5 holds "AB12", (5, "ab12")
            // gives true and (7, "ab12") gives false.
            return patientIds.LandenexPatientID == patientId;
        }
        #endregion

        /// <summary>
        /// Returns the first id pair whose decrypted external id equals the argument, ignoring
        /// case, or null if none matches.
        /// </summary>
        private PatientIds GetPatientIds(string externalPatientID)
        {
            // The comparison is done after decryption in memory, because the stored external ids
            // are encrypted; every pair is decrypted until a match is found.
            return _patientDbContext.GetPatientIds().FirstOrDefault(p =>
                                 string.Equals(_encrypter.Decrypt(p.ExternalPatientId),
                                 externalPatientID, StringComparison.OrdinalIgnoreCase));
        }
    }
}
