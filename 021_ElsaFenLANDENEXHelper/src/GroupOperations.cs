namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// Groupb add, delete, rename options.
    /// </summary>
    public enum GroupOperations
    {
        /// <summary>
        /// Add
        /// </summary>
        Add,

        /// <summary>
        /// Delete
        /// </summary>
        Delete,

        /// <summary>
        /// Rename
        /// </summary>
        Rename,

        /// <summary>
        /// Move
        /// </summary>
        Move
    }
}
