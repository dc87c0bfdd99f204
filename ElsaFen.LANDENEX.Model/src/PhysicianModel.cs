/*
 * Converts physician records and physician details between the plain form callers use and the
 * encrypted form stored through the physician database context. Reads fetch from the context and
 * decrypt text fields in place. Saves encrypt the same fields in place before handing the object
 * to the context, so the caller's object holds ciphertext afterwards. Pre-study BP reading dates
 * are also reshaped: on save a date string becomes a numeric offset from a reference date and is
 * then encrypted, and on read it is decrypted, parsed as a long and turned back into a date
 * string.
 */
#region Namespace

using System;
using ElsaFen.LANDENEX.AuditTrail;
using ElsaFen.LANDENEX.CommonFunctions;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Helpers;
using ElsaFen.LANDENEX.Encrypter.Encrypter;
using ElsaFen.LANDENEX.Encrypter.Factory;
using ElsaFen.LANDENEX.Model.DBContextFactory;
using ElsaFen.LANDENEX.Model.DBContextOperationContracts;
using System.Linq;

#endregion

namespace ElsaFen.LANDENEX.Model
{
    public class PhysicianModel : IPhysicianModel
    {
        #region Fields

        /// <summary>
        /// The source and sink for every load and save here; it is taken from the factory in the
        /// constructor rather than passed in.
        /// </summary>
        private readonly IPhysicianDbContext physicianDbContext;
        /// <summary>
        /// Encrypter and decrypter
        /// </summary>
        private readonly IValueEncrypter encrypter;

        /// <summary>
        /// The object encrypter
        /// </summary>
        private readonly ObjectEncrypter objectEncrypter;

        /// <summary>
        /// Suspected WhiteCoat Hypertension text
        /// </summary>
        private const string SuspectedWhiteCoatHypertension = "SUSPECTED WHITE COAT HYPERTENSION";

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for physician
        /// </summary>
        public PhysicianModel()
        {
            // The object encrypter wraps the same value encrypter, so whole-object decryption in
            // GetById and the field-by-field calls below use one encrypter instance.
            this.physicianDbContext = DbContextFactory.GetPhysicianDBContext();
            this.encrypter = EncrypterFactory.GetDatabaseEncrypter();
            this.objectEncrypter = new ObjectEncrypter(encrypter);
        }

        #endregion

        #region Method

        /// <summary>
        /// Method to get the pre study bp reading
        /// </summary>
        /// <param name="theLandenexPhysicianDetail">The LANDENEX physician detail</param>
        private void GetPreBpReadings(LandenexPhysicianDetail theLandenexPhysicianDetail)
        {
            // Context exceptions pass through unchanged; anything else, such as a FormatException
            // from long.Parse, is wrapped in LANDENEXModelException.
            try
            {
                //// Decrypt the BP Readings
                if (theLandenexPhysicianDetail != null)
                {
                    // A null or empty collection leaves the detail untouched.
                    if (theLandenexPhysicianDetail.LandenexPreStudyBpReadingCollection != null &&
                                          theLandenexPhysicianDetail.LandenexPreStudyBpReadingCollection.Any())
                    {
                        foreach (var bpReading in theLandenexPhysicianDetail.LandenexPreStudyBpReadingCollection)
                        {
                            // Check if date string is null
                            var bpDate = encrypter.Decrypt(bpReading.BPReadingDate);
                            // When the decrypted date is null or empty, BPReadingDate is not
                            // reassigned and keeps the value it was read with.
                            if (!string.IsNullOrEmpty(bpDate))
                            {
                                // Converting the bpDate to long
                                var longBpReadingDate = long.Parse(bpDate);

                                // Getting date from reference date with respect to ticks calculated
                                bpReading.BPReadingDate =
                                    BPDataConverter.GetDateTimeWithRespectToReference(longBpReadingDate).ToString(System.Threading.Thread.CurrentThread.CurrentCulture);
                            }
                            // Systolic and diastolic are decrypted whether or not the reading had
                            // a date.
                            bpReading.Systolic = encrypter.Decrypt(bpReading.Systolic);
                            bpReading.Diastolic = encrypter.Decrypt(bpReading.Diastolic);
                        }
                    }
                }
            }
            catch (LANDENEXDbContextException)
            {
                // The bare throw keeps the original stack trace.
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXModelException(exception);
            }
        }

        /// <summary>
        /// Method to set the pre study bp reading
        /// </summary>
        /// <param name="theLandenexPhysicianDetail">The LANDENEX physician detail</param>
        private void SetPreBpReadings(LandenexPhysicianDetail theLandenexPhysicianDetail)
        {
            try
            {
                //// Encrypt the BP Readings
                if (theLandenexPhysicianDetail != null)
                {
                    // The rules match GetPreBpReadings: a null or empty collection is skipped.
                    if (theLandenexPhysicianDetail.LandenexPreStudyBpReadingCollection != null && theLandenexPhysicianDetail.LandenexPreStudyBpReadingCollection.Count() > 0)
                    {
                        foreach (var bpReading in theLandenexPhysicianDetail.LandenexPreStudyBpReadingCollection)
                        {
                            // Check if date string is null
                            var bpDate = bpReading.BPReadingDate;
                            if (!string.IsNullOrEmpty(bpDate))
                            {
                                // The date text is parsed with StringToDate and replaced by its
                                // offset from the reference as a numeric string. GetPreBpReadings
                                // reverses this with long.Parse.
                                bpDate = BPDataConverter.GetTotalSecondsFromReference(bpDate.StringToDate()).ToString();
                            }

                            // An empty or null date skips the conversion but is still passed to
                            // Encrypt.
                            bpReading.BPReadingDate = encrypter.Encrypt<string>(bpDate);
                            bpReading.Systolic = encrypter.Encrypt<string>(bpReading.Systolic);
                            bpReading.Diastolic = encrypter.Encrypt<string>(bpReading.Diastolic);
                        }
                    }
                }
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

        #endregion

        #region IPhysicianModel Members

        /// <summary>
        /// Method to get the physician by id
        /// </summary>
        /// <param name="physicianId">The physician id</param>
        /// <returns>The physician</returns>
        public LANDENEXPhysician GetById(long? physicianId)
        {
            // A null id returns null without calling the context.
            if (physicianId == null)
            {
                return null;
            }

            LANDENEXPhysician physician = this.physicianDbContext.GetById(physicianId.Value);
            // Decryption is done in place on the object the context returned.
            objectEncrypter.Decrypt(physician);

            return physician;
        }

        /// <summary>
        /// Method to get the physician details
        /// </summary>
        /// <param name="patientProgramId">The patient program id</param>
        /// <returns>The physician details</returns>
        public LandenexPhysicianDetail GetPhysicianDetails(long patientProgramId)
        {
            try
            {
                // For a patientProgramId of 0 or less, the context is not called and a blank,
                // undecrypted instance is returned.
                LandenexPhysicianDetail thePhysicianDetails = new LandenexPhysicianDetail();
                if (patientProgramId > 0)
                {
                    thePhysicianDetails = this.physicianDbContext.GetPhysicianDetails(patientProgramId);

                    // Decrypting the physician detials
                    thePhysicianDetails.History = this.encrypter.Decrypt(thePhysicianDetails.History);
                    thePhysicianDetails.Reason = this.encrypter.Decrypt(thePhysicianDetails.Reason);
                    // The flag is derived from the decrypted Reason, ignoring case. For example,
                    // "Suspected White Coat Hypertension" gives true, and any other text gives
                    // false, including null, since string.Compare orders null before any string.
                    thePhysicianDetails.IsSuspectedWhiteCoatHypertension = string.Compare(SuspectedWhiteCoatHypertension, thePhysicianDetails.Reason, StringComparison.InvariantCultureIgnoreCase) == 0;

                    // Both physician objects are dereferenced without null checks. If one is null,
                    // the NullReferenceException is wrapped as a LANDENEXModelException.
                    thePhysicianDetails.InterPretingPhysician.FirstName = this.encrypter.Decrypt(thePhysicianDetails.InterPretingPhysician.FirstName);
                    thePhysicianDetails.InterPretingPhysician.MiddleName = this.encrypter.Decrypt(thePhysicianDetails.InterPretingPhysician.MiddleName);
                    thePhysicianDetails.InterPretingPhysician.LastName = this.encrypter.Decrypt(thePhysicianDetails.InterPretingPhysician.LastName);

                    thePhysicianDetails.ReferringPhysician.FirstName = this.encrypter.Decrypt(thePhysicianDetails.ReferringPhysician.FirstName);
                    thePhysicianDetails.ReferringPhysician.MiddleName = this.encrypter.Decrypt(thePhysicianDetails.ReferringPhysician.MiddleName);
                    thePhysicianDetails.ReferringPhysician.LastName = this.encrypter.Decrypt(thePhysicianDetails.ReferringPhysician.LastName);

                    thePhysicianDetails.PhysicianInterpretation = this.encrypter.Decrypt(thePhysicianDetails.PhysicianInterpretation);

                    thePhysicianDetails.PatientCurrentMedication = this.encrypter.Decrypt(thePhysicianDetails.PatientCurrentMedication);

                    // Decrypting prebp readings
                    this.GetPreBpReadings(thePhysicianDetails);
                }
                return thePhysicianDetails;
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
        /// Method to save the physician 
        /// </summary>
        /// <param name="physician">The physician</param>
        public long SavePhysician(LANDENEXPhysician physician)
        {
            // Encrypt physician names
            physician.FirstName = this.encrypter.Encrypt<string>(physician.FirstName);
            // There is no null check or exception wrapping here. The caller's object is left
            // holding encrypted names, so saving the same instance again encrypts them a second
            // time.
            physician.LastName = this.encrypter.Encrypt<string>(physician.LastName);
            physician.MiddleName = this.encrypter.Encrypt<string>(physician.MiddleName);

            // Returns whatever long the context's SavePhysician gives back.
            return physicianDbContext.SavePhysician(physician);
        }

        /// <summary>
        /// Method to save physician details
        /// </summary>
        /// <param name="theLandenexPhysicianDetail">The physician  details</param>
        public void SavePhysician(LandenexPhysicianDetail theLandenexPhysicianDetail)
        {
            try
            {
                // A null detail is ignored and nothing is saved.
                if (theLandenexPhysicianDetail != null)
                {
                    //// Encrypt the bp readings if the suspected whitecoat hypertension is true
                    if (theLandenexPhysicianDetail.IsSuspectedWhiteCoatHypertension)
                    {
                        // Readings are encrypted and date-converted only when the flag is set.
                        // Otherwise they go to the context in whatever form the caller supplied.
                        this.SetPreBpReadings(theLandenexPhysicianDetail);
                    }

                    theLandenexPhysicianDetail.History = this.encrypter.Encrypt<string>(theLandenexPhysicianDetail.History);
                    // Reason is encrypted after the flag has been read. The flag is taken as given
                    // by the caller and is not recomputed from Reason on save.
                    theLandenexPhysicianDetail.Reason = this.encrypter.Encrypt<string>(theLandenexPhysicianDetail.Reason);

                    theLandenexPhysicianDetail.InterPretingPhysician.FirstName = this.encrypter.Encrypt<string>(theLandenexPhysicianDetail.InterPretingPhysician.FirstName);
                    theLandenexPhysicianDetail.InterPretingPhysician.MiddleName = this.encrypter.Encrypt<string>(theLandenexPhysicianDetail.InterPretingPhysician.MiddleName);
                    theLandenexPhysicianDetail.InterPretingPhysician.LastName = this.encrypter.Encrypt<string>(theLandenexPhysicianDetail.InterPretingPhysician.LastName);
                    theLandenexPhysicianDetail.ReferringPhysician.FirstName = this.encrypter.Encrypt<string>(theLandenexPhysicianDetail.ReferringPhysician.FirstName);
                    theLandenexPhysicianDetail.ReferringPhysician.MiddleName = this.encrypter.Encrypt<string>(theLandenexPhysicianDetail.ReferringPhysician.MiddleName);
                    theLandenexPhysicianDetail.ReferringPhysician.LastName = this.encrypter.Encrypt<string>(theLandenexPhysicianDetail.ReferringPhysician.LastName);

                    theLandenexPhysicianDetail.PatientCurrentMedication = this.encrypter.Encrypt<string>(theLandenexPhysicianDetail.PatientCurrentMedication);

                    theLandenexPhysicianDetail.PhysicianInterpretation = this.encrypter.Encrypt<string>(theLandenexPhysicianDetail.PhysicianInterpretation);

                    // The detail passed on, and the caller's own reference, now hold the encrypted
                    // fields.
                    this.physicianDbContext.SavePhysician(theLandenexPhysicianDetail);
                }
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

        #endregion
    }
}
