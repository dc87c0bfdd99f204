namespace ElsaFen.LANDENEX.Helper
{
    public enum ImportOptions
    {
        File,
        Template,
        V3PatientFile,

        // Other names callers use for the same file kinds (each names the import location kept for
        // the user).
        ImportPatientStudy = File,
        SiteData = File,
        ImportTemplate = Template,
        ImportPatientRecord = V3PatientFile
    }
    public enum ReadingType
    {
        Manual = 1,
        DosageResponse = 2,
        ManualDosageResponse = 3,
        Scheduled = 4,
        AutoDosageResponse = 6,
        AutoModeRetry = 8,
        Other = 16,

        // A reading the monitor takes by itself at the programmed interval. It is 0, the value a
        // reading keeps when its stored type is empty or unknown.
        IntervalReading = 0,
        AutoProgrammedReading = IntervalReading,

        // Reading sources reported by the monitor and other reading kinds, stored by name.
        SingleReadingFromBpSetup = 32,
        SingleReadingMomentary = 33,
        ABatch = 34,
        BPSetup = 35,
        TestBP = 36,
        Tonometry = 37,
        PWT = 38,
        VenousOcclusion = 39,
        SelfCalibration = 40,
        LoadFlag = 41,
        PNS = 42,

        // Other names callers use for the same kinds.
        ScheduledReadings = Scheduled,
        DoseResponse = DosageResponse
    }
}
