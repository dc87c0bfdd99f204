namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// One row of the audit trail as shown to the user.
    /// </summary>
    public class LandenexAuditTrail
    {
        public string UserId { get; set; }

        public string UserName { get; set; }

        public string ActionDate { get; set; }

        public string AuditEvent { get; set; }

        public string PatientId { get; set; }

        public string PatientName { get; set; }

        public string StudyName { get; set; }

        public string PropertyName { get; set; }

        public string OldValue { get; set; }

        public string NewValue { get; set; }
    }
}
