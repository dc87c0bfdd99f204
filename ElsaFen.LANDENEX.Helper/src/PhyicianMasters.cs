namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// Physician Master (Medication, Frequency, Dosage, Reasons).
    /// </summary>
    public enum PhyicianMasters
    {
        /// <summary>
        /// Medication Master.
        /// </summary>
        Medication,

        /// <summary>
        /// Frequency Master.
        /// </summary>
        Frequency,

        /// <summary>
        /// Dosage Master.
        /// </summary>
        Dosage,

        /// <summary>
        /// Reasons Master.
        /// </summary>
        Reasons,

        // Other name callers use for the dosage list.
        Dosages = Dosage
    }
}
