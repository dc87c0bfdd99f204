/*
 * Flat copy of a LANDENEXPatient's demographic fields for the mismatch view.
 * MapFromLANDENEXPatient copies each field one to one and reformats only the birth date.
 */
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Helpers;

namespace ElsaFen.LANDENEX.PatientInformation.ViewModel
{
    /// <summary>
    ///     The demographic fields of a patient as shown side by side in the mismatch view
    /// </summary>
    public class Patient
    {
        /// <summary>
        /// This is the numeric database key, kept apart from the text ExternalPatientId below.
        /// </summary>
        public long LandenexPatientId { get; set; }
        public string ExternalPatientId { get; set; }
        public string PatientFirstName { get; set; }
        public string PatientMiddleName { get; set; }
        public string PatientLastName { get; set; }
        /// <summary>
        /// The birth date is held as text, so a blank source value can be kept exactly as it came.
        /// </summary>
        public string BirthDate { get; set; }
        public string InsuranceId { get; set; }
        public string InsurancStatus { get; set; }
        public string Gender { get; set; }
        public string Race { get; set; }
        /// <summary>
        /// Weight and Height are copied as strings, with no conversion or unit handling.
        /// </summary>
        public string Weight { get; set; }
        public string Height { get; set; }
        public string Phone1 { get; set; }
        public string Phone2 { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string PostalCode { get; set; }

        /// <summary>
        ///     Takes the fields of a patient; the birth date is shown as a short date, like the imported one
        /// </summary>
        public static Patient MapFromLANDENEXPatient(LANDENEXPatient patient)
        {
            // A null patient maps to null, so a caller can map a side that has no patient and test
            // the result.
            if (patient == null)
            {
                return null;
            }

            // Null, empty or whitespace birth dates are passed through untouched and never reach
            // StringToDate. Any other value is parsed by HelperFunctions.StringToDate and
            // rewritten with ToShortDateString, so its layout follows the current culture's short
            // date pattern. Every other field is a straight reference copy.
            return new Patient
            {
                LandenexPatientId = patient.LandenexPatientID,
                ExternalPatientId = patient.ExternalPatientId,
                PatientFirstName = patient.PatientFirstName,
                PatientMiddleName = patient.PatientMiddleName,
                PatientLastName = patient.PatientLastName,
                BirthDate = string.IsNullOrWhiteSpace(patient.BirthDate) ? patient.BirthDate : HelperFunctions.StringToDate(patient.BirthDate).ToShortDateString(),
                InsuranceId = patient.InsuranceId,
                InsurancStatus = patient.InsurancStatus,
                Gender = patient.Gender,
                Race = patient.Race,
                Weight = patient.Weight,
                Height = patient.Height,
                Phone1 = patient.Phone1,
                Phone2 = patient.Phone2,
                AddressLine1 = patient.AddressLine1,
                AddressLine2 = patient.AddressLine2,
                AddressLine3 = patient.AddressLine3,
                City = patient.City,
                State = patient.State,
                Country = patient.Country,
                PostalCode = patient.PostalCode
            };
        }
    }
}
