namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// Sections of a named configuration. The member names are the XML element names of the
    /// sections (so each name has its own value).
    /// </summary>
    public enum ConfigSection
    {
        Landenex,
        System,
        Hardware,
        Data,
        Display,
        DiaryComments,
        Email,
        EMAIL,
        Report,
        ReportFormat,
        ReportDetails,
        Export
    }
}
