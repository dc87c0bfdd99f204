namespace ElsaFen.LANDENEX.Model
{
    /// <summary>
    /// Update patient info view model.
    /// </summary>
    public class PatientInfoEventArgs
    {
        /// <summary>
        /// property for patient name
        /// </summary>
        public string PatientName { get; set; }

        /// <summary>
        /// property for age
        /// </summary>
        public string Age { get; set; }

        /// <summary>
        /// property for study date
        /// </summary>
        public string StudyDate { get; set; }

        /// <summary>
        /// allows updating the external patient id
        /// </summary>
        public string ExternalPatientId { get; set; }
    }
}
