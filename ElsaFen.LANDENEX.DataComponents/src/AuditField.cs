namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// One changed field of an audited action: its name with the value before and after.
    /// </summary>
    public class AuditField
    {
        public string Field { get; set; }

        public string OldValue { get; set; }

        public string NewValue { get; set; }
    }
}
