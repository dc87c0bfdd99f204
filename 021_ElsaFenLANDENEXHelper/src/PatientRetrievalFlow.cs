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
        Import
    }
}
