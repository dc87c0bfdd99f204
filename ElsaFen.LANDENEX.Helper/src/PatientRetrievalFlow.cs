namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// Retrieve patient details Flow
    /// </summary>
    public enum PatientRetrievalFlow
    {
        /// <summary>
        /// Retrieve
        /// </summary>
        Retrieve,

        /// <summary>
        /// Import
        /// </summary>
        Import,

        /// <summary>
        /// Patient chosen in the select-patient dialog
        /// </summary>
        SelectPatientDialog,

        // Other names callers use for the same flows.
        GetStudy = Retrieve,
        ImportLANDENEXFile = Import
    }
}
