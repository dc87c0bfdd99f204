namespace ElsaFen.LANDENEX.Helper
{
    public enum ImportOptions
    {
        File,
        Template,
        V3PatientFile,
    }
    public enum ReadingType
    {
        Manual = 1,
        DosageResponse = 2,
        ManualDosageResponse = 3,
        Scheduled = 4,
        AutoDosageResponse = 6,
        AutoModeRetry = 8,
        Other = 16
    }
}
