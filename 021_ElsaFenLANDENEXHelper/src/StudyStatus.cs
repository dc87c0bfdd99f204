namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// Study status enum.
    /// </summary>
    public enum StudyStatus
    {
        /// <summary>
        /// Study Status : Open
        /// </summary>
        Open,

        /// <summary>
        /// Study Status : Delete
        /// </summary>
        Delete,

        /// <summary>
        /// Study Status : Cancel
        /// </summary>
        Cancel
    }
}
