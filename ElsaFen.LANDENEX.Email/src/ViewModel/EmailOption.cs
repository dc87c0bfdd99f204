namespace ElsaFen.LANDENEX.Email.ViewModel
{
    /// <summary>
    /// What the e-mail window sends.
    /// </summary>
    public enum EmailOption
    {
        /// <summary>
        /// The study on display.
        /// </summary>
        DisplayedFile,

        /// <summary>
        /// Studies chosen from the database.
        /// </summary>
        FromDatabase,

        /// <summary>
        /// Program templates.
        /// </summary>
        ProgrammingTemplate,

        // Other names callers use for the same options.
        SendDisplayedFile = DisplayedFile,
        SendFromDatabase = FromDatabase,
        EmailProgramTemplate = ProgrammingTemplate
    }
}
