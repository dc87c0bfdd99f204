namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// One row of the patient/group summary: a patient (and one of its studies) with its group.
    /// </summary>
    public class LandenexGroupDetail
    {
        public long PatientId { get; set; }

        public long PatientProgramId { get; set; }

        public int NoStudy { get; set; }

        public string ExternalPatientId { get; set; }

        public string GroupName { get; set; }

        public string PatientFirstName { get; set; }

        public string PatientMiddleName { get; set; }

        public string PatientLastName { get; set; }

        public string PatientBirthdate { get; set; }

        public string StartDate { get; set; }

        public string EndDate { get; set; }

        public string TestDate { get; set; }

        public string StudyName { get; set; }
    }
}
