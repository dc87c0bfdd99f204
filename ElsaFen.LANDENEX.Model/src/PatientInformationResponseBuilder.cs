using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Patients.Models;

namespace ElsaFen.LANDENEX.Model
{
    /// <summary>
    /// Matches the patient of a retrieved or imported study against the database by external
    /// patient id: a stored patient with that id is the found patient (OnePatientFound); otherwise
    /// the study's own patient is (NoPatientFound).
    /// </summary>
    public class PatientInformationResponseBuilder
    {
        private readonly IPatientModel patientModel;

        public PatientInformationResponseBuilder()
            : this(PatientModel.Create())
        {
        }

        public PatientInformationResponseBuilder(IPatientModel patientModel)
        {
            this.patientModel = patientModel;
        }

        public PatientInformationResponse GetResponse(LANDENEXPatient patient)
        {
            var storedPatient = string.IsNullOrWhiteSpace(patient.ExternalPatientId)
                ? null
                : patientModel.GetPatientByExternalId(patient.ExternalPatientId);
            bool isFound = storedPatient != null && storedPatient.LandenexPatientID > 0;

            return new PatientInformationResponse
            {
                ExternalPatientId = patient.ExternalPatientId,
                PatientFirstName = patient.PatientFirstName,
                PatientMiddleName = patient.PatientMiddleName,
                PatientLastName = patient.PatientLastName,
                BirthDate = patient.BirthDate,
                SiteNumber = patient.SiteNumber,
                StudyNumber = patient.StudyNumber,
                StudyReference = patient.StudyReference,
                Note1 = patient.Note1,
                Note2 = patient.Note2,
                FoundPatient = isFound ? storedPatient : patient,
                ResponseCode = isFound ? PatientInformationResponseCode.OnePatientFound : PatientInformationResponseCode.NoPatientFound
            };
        }
    }
}
