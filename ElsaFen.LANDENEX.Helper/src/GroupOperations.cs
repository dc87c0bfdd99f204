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
        Move,

        // Other names callers use for the same operations.
        AddGroup = Add,
        RemoveGroup = Delete,
        RenameGroup = Rename,
        ChangeGroup = Move
    }
}
