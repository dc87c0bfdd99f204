namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// Outcome of matching the patient of a retrieved or imported study against the database.
    /// </summary>
    public enum PatientInformationResponseCode
    {
        NoPatientFound,
        OnePatientFound,

        // Other names callers use for the same outcomes.
        NoMatchingPatientFound = NoPatientFound,
        OneMatchingPatientFound = OnePatientFound
    }

    /// <summary>
    /// The patient details of a retrieved or imported study and the database patient matched to it.
    /// </summary>
    public class PatientInformationResponse
    {
        public string ExternalPatientId { get; set; }

        public string PatientFirstName { get; set; }

        public string PatientMiddleName { get; set; }

        public string PatientLastName { get; set; }

        public string BirthDate { get; set; }

        public string SiteNumber { get; set; }

        public string StudyNumber { get; set; }

        public string StudyReference { get; set; }

        public string Note1 { get; set; }

        public string Note2 { get; set; }

        public LANDENEXPatient FoundPatient { get; set; }

        public PatientInformationResponseCode ResponseCode { get; set; }
    }
}
