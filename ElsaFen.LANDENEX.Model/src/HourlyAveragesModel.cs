/*
 * Loads a patient's studies from the ABPM study database context and replaces each study's
 * encrypted start and end dates with readable date strings before returning the same list.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ElsaFen.LANDENEX.CommonFunctions;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Encrypter.Factory;
using ElsaFen.LANDENEX.Model.DBContextFactory;
using ElsaFen.LANDENEX.Model.DBContextOperationContracts;

namespace ElsaFen.LANDENEX.Model
{
    /// <summary>
    /// Hourly Average Model
    /// </summary>
    public class HourlyAveragesModel : IHourlyAveragesModel
    {
        #region Private Members
        private readonly IABPMStudyDBContext m_ABMPStudyContext;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public HourlyAveragesModel()
        {
            m_ABMPStudyContext = DbContextFactory.GetABPMStudyDBContext();
        }
        #endregion

        #region Public Member Function

        /// <summary>
        /// Get All Previous Patients (Studies)
        /// </summary>
        /// <param name="patientId">Patient Id</param>
        /// <returns>Patient Studies List</returns>
        public IList<PatientStudy> GetPatientStudiesByPatient(long patientId)
        {
            try
            {
                var cultureInfo = Thread.CurrentThread.CurrentUICulture;
                var allPatientStudies = m_ABMPStudyContext.GetPatientStudiesByPatientId(patientId);
                foreach (var patientStudy in allPatientStudies)
                {
                    var encrypter = EncrypterFactory.GetDatabaseEncrypter();
                    // Each stored date is encrypted text of a whole number: it is decrypted,
                    // parsed with long.Parse, turned into a DateTime by BPDataConverter and
                    // formatted in the thread's current UI culture, then written back over the
                    // encrypted value. Text that does not parse makes long.Parse throw, which the
                    // catch below wraps in LANDENEXModelException, so one bad study fails the
                    // whole call.
                    var startDate = BPDataConverter.GetDateTimeWithRespectToReference(long.Parse(encrypter.Decrypt(patientStudy.StartDate)));
                    patientStudy.StartDate = startDate.ToString(cultureInfo);
                    var endDate = BPDataConverter.GetDateTimeWithRespectToReference(long.Parse(encrypter.Decrypt(patientStudy.EndDate)));
                    patientStudy.EndDate = endDate.ToString(cultureInfo);
                }
                // The list returned is the one from the context, changed in place; an empty list
                // comes back unchanged.
                return allPatientStudies;
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception dalException)
            {
                throw new LANDENEXModelException(dalException);
            }
        }

        #endregion

    }
}
