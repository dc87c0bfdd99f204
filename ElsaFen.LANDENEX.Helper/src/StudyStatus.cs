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
        Cancel,

        /// <summary>
        /// Study Status : Save
        /// </summary>
        Save,

        // Other names callers use: listing/viewing studies opens them, the multi-select study
        // list deletes them.
        View = Open,
        StudyList = Open,
        StudyDetailCollection = Delete,
        DeleteStudy = Delete
    }
}
