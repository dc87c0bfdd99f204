namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// The database id and the external id of a patient.
    /// </summary>
    public class PatientIds
    {
        public long LandenexPatientID { get; set; }

        public string ExternalPatientId { get; set; }
    }
}
