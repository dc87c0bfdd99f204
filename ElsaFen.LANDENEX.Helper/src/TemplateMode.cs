namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// TemplateMode enum.
    /// </summary>
    public enum TemplateMode
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown,

        /// <summary>
        /// Open.
        /// </summary>
        Open,

        /// <summary>
        /// Cancel.
        /// </summary>
        Cancel,

        /// <summary>
        /// Delete.
        /// </summary>
        Delete
    }
}
