/*
 * Declares value sets that are passed between the program's parts, with no logic or state of their
 * own. Some enums attach DescriptionAttribute text from System.ComponentModel, which gives a
 * readable label apart from the member name and can be read through reflection. Most members take
 * implicit values from their declaration order, so inserting or reordering members changes the
 * integer behind every later member. The enums with explicit values keep their numbers whatever
 * the order. Where two enums share member names, their integers differ, so converting between them
 * has to go by name rather than by cast.
 */
using System;
using System.ComponentModel;

namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// Values run in declaration order from NewUserCreated at 0 to LANDENEXDatabaseRestore at 42,
    /// then the later events; ImportV3PatientFile, for example, is 40. The Description text is not always the member name
    /// with spaces: UserLoginAttemptsExceeded has the singular label "attempt exceeded".
    /// </summary>
    public enum LANDENEXEvent
    {
        [Description("New user created")]
        NewUserCreated,
		[Description("User role changed")]
        UserRoleChanged,
		[Description("User deleted")]
        UserDeleted,
		[Description("User password reset")]
        UserPasswordReset,
		[Description("User login settings changed")]
        UserLoginSettingsChanged,
		[Description("User login successful")]
        UserLoginSuccessful,
		[Description("User login failed")]
        UserLoginFailed,
		[Description("User login attempt exceeded")]
        UserLoginAttemptsExceeded,
        [Description("New monitor configuration programmed")]
        NewMonitorConfigurationProgrammed,
        [Description("New template created")]
        NewTemplateCreated,
        [Description("Monitor configuration template opened")]
        MonitorConfigurationTemplateOpened,
        [Description("Monitor configuration template edited")]
        MonitorConfigurationTemplateEdited,
        [Description("Monitor configuration template deleted")]
        MonitorConfigurationTemplateDeleted,
        [Description("New configuration created")]
        NewConfigurationCreated,
        [Description("Configuration deleted")]
        ConfigurationDeleted,
        [Description("Configuration saved")]
        ConfigurationSaved,
        [Description("SQL server not available")]
        SQLServerNotAvailable,
        /// <summary>
        /// EditStudy is 17 here but 2 in AuditableEvent, and UserLogsIn is 32 here but 1 there, so
        /// an integer cast between the two enums lands on a different event.
        /// </summary>
        [Description("Edit study")]
        EditStudy,
        [Description("Move patient")]
        MovePatient,
        [Description("Delete patient")]
        DeletePatient,
        [Description("Change awake/asleep times")]
        ChangeAwakeAsleepTime,
        [Description("Change thresholds")]
        ChangeThresholds,
        [Description("Open study")]
        OpenStudy,
        [Description("Close LANDENEX V4")]
        CloseLANDENEX,
        [Description("Retrieve study")]
        RetrieveStudy,
        [Description("Program study Successful")]
        ProgramStudySuccessful,
        [Description("Program study Failed")]
        ProgramStudyFailed,
        [Description("Report pdf")]
        ReportPdf,
        [Description("Report print")]
        ReportPrint,
        [Description("Report print page")]
        ReportPrintPage,
        [Description("Report print preview")]
        ReportPreviewPrint,
        [Description("User logs In")]
        UserLogsIn,
        [Description("Export Displayed file")]
        ExportDisplayedFile,
        [Description("Export from database")]
        ExportFromDatabase,
        [Description("Export template")]
        ExportTemplate,
        [Description("Email displayed file")]
        EmailDisplayedFile,
        [Description("Email from database")]
        EmailFromDatabase,
        [Description("Email template")]
        EmailTemplate,
        [Description("Import template")]
        ImportTemplate,
        [Description("Import study")]
        ImportStudy,
        [Description("Import LANDENEX v3 Patient file")]
        ImportV3PatientFile,
        // BackUp and Restore
        [Description("LANDENEX Database(s) backup done")]
        LANDENEXDatabaseBackup,
        [Description("LANDENEX Database(s) restored")]
        LANDENEXDatabaseRestore,
        [Description("Application started")]
        AppStarted,
        [Description("Report generated")]
        ReportGenerated,
        [Description("Saved report generated")]
        SavedReportGenerated,

        // Other names callers use for the same events; each repeats the Description of its value,
        // so the text logged is the same whichever name the value prints as.
        [Description("Open study")]
        Study = OpenStudy,
        [Description("Close LANDENEX V4")]
        ApplicationExit = CloseLANDENEX,
        [Description("Export Displayed file")]
        ExportFile = ExportDisplayedFile,
        [Description("Email displayed file")]
        EmailFile = EmailDisplayedFile,
        [Description("Email template")]
        EmailProgramTemplate = EmailTemplate,
        [Description("Export template")]
        ExportProgramTemplate = ExportTemplate,
        [Description("Import LANDENEX v3 Patient file")]
        ImportPatientFiles = ImportV3PatientFile,
        [Description("Import study")]
        ImportPatientStudy = ImportStudy,
        [Description("Retrieve study")]
        RetrieveData = RetrieveStudy,
        [Description("Change awake/asleep times")]
        LANDENEX0020 = ChangeAwakeAsleepTime,
        [Description("Change thresholds")]
        LANDENEX0021 = ChangeThresholds,
        [Description("New user created")]
        ManageUsersNewUserCreated = NewUserCreated,
        [Description("User deleted")]
        ManageUsersUserDeleted = UserDeleted,
        [Description("User password reset")]
        ManageUsersUserPasswordReset = UserPasswordReset,
        [Description("User role changed")]
        ManageUsersUserRoleUpdated = UserRoleChanged,
        [Description("User login settings changed")]
        ManageUsersAuthenticationSettingsChanged = UserLoginSettingsChanged,
        [Description("Report pdf")]
        ReportExported = ReportPdf
    }

    /// <summary>
    /// Members are numbered 0 through 10 in declaration order, then the later items.
    /// </summary>
    public enum AbpDataLegendItem
    {
        Brachial,
        Central,
        ThresholdLine,
        Hr,
        Cpp,
        MorningSurge,
        DoseResposne,
        BloodPressure,
        AreaAboveThreshold,
        AreaBelowThreshold,
        Event,

        AreaOfThreshold,

        // Other names callers use for the same legend items.
        SysDia = Brachial,
        HR = Hr,
        CentralPulsePressure = Cpp,
        AreaBpAboveThreshold = AreaAboveThreshold,
        AreaBpBelowThreshold = AreaBelowThreshold,
        SdMrs = MorningSurge,
        DoseResponse = DoseResposne,
        EventMarker = Event
    }

    /// <summary>
    /// None is 0, so it is the value that default(ActionType) and any unassigned field of this type
    /// hold.
    /// </summary>
    public enum ActionType
    {
        None,
        Add,
        Modify,
        Delete,
        Close,
        View,
        Success,
        UserAccess,

        // Other names callers use for the same actions.
        Added = Add,
        Modified = Modify,
        Updated = Modify,
        Removed = Delete
    }

    /// <summary>
    /// Left is 0 and Right is 1. ArmMeasuredCollection puts None at 0 and starts the arms at 1, so
    /// a cast from this enum to that one turns Left into None and Right into LeftNonDominant.
    /// </summary>
    public enum ArmMeasured
    {
        Left,
        Right
    }

    public enum ArmMeasuredCollection
    {
        None,
        LeftNonDominant,
        RightNonDominant,
        LeftDominant,
        RightDominant
    }

    /// <summary>
    ///  Mode to display Confirm Change Dialog 
    /// </summary>
    public enum AuditMode
    {
        //Do not show Confirm Change dialog, do not show Reason list dialog  
        Silent,
        //Show Confirm Change dialog, do not show Reason list dialog
        Interactive,
        //Show Confirm Change dialog and Reason list dialog
        Esig,
        //A change made by the user, recorded without dialogs
        Change
    }

    /// <summary>
    /// Lists events that are being logged to the audit trail  and activity log
    /// </summary>
    public enum AuditableEvent
    {
        /// <summary>
        /// None takes 0, so UserLogsIn is 1 and OutputReportPrintPDFPrintPagePrintPreview is 16; the
        /// events added later follow it. Import carries the label
        /// "Import Study" although its name is shorter.
        /// </summary>
        [Description("None")]
        None,
        [Description("User Logs In")]
        UserLogsIn,
        [Description("Edit Study")]
        EditStudy,
        [Description("Change Thresholds")]
        ChangeThresholds,
        [Description("Change AwakeAsleep Times")]
        ChangeAwakeAsleepTimes,
        [Description("Move Patient")]
        MovePatient,
        [Description("Delete Patient")]
        DeletePatient,
        [Description("Import Study")]
        Import,
        [Description("Program Study")]
        ProgramStudy,
        [Description("Retrieve Study")]
        RetrieveStudy,
        [Description("Create User")]
        CreateUser,
        [Description("Change User Access Level")]
        ChangeUserAccessLevel,
        [Description("Delete User")]
        DeleteUser,
        [Description("Reset Password")]
        ResetPassword,
        [Description("Change UsePassword Setting")]
        ChangeUsePasswordSetting,
        [Description("Change AutoLogoff Setting")]
        ChangeAutoLogoffSetting,
        /// <summary>
        /// This label repeats the member name without spaces, so any text built from the
        /// description shows it run together.
        /// </summary>
        [Description("OutputReportPrintPDFPrintPagePrintPreview")]
        OutputReportPrintPDFPrintPagePrintPreview,
        [Description("Study Name Changed")]
        StudyNameChanged,
        [Description("Change In Study Filename")]
        ChangeInStudyFilename,
        [Description("Patient Demographics Edited")]
        PatientDemographicsEdited,
        [Description("Associated Annotated Event Codes Edited")]
        AssociatedAnnotatedEventCodesEdited,
        [Description("Dosage Procedure Programmed")]
        DosageProcedureProgrammed,
        [Description("Patient Merged")]
        PatientMerged,
        [Description("Study Deleted")]
        StudyDeleted,
        [Description("User Enabled")]
        UserEnabled,

        // Other names callers use for the same events (the value is what is stored). Each repeats
        // the Description of its value, as the name a value prints as may be any of its names.
        [Description("User Logs In")]
        UserLogon = UserLogsIn,
        [Description("Edit Study")]
        StudyPropertiesEdited = EditStudy,
        [Description("Edit Study")]
        AttributeChanged = EditStudy,
        [Description("Change Thresholds")]
        ThresholdChange = ChangeThresholds,
        [Description("Change Thresholds")]
        ABPMThreshold = ChangeThresholds,
        [Description("Change AwakeAsleep Times")]
        Awake_AsleepTimes = ChangeAwakeAsleepTimes,
        [Description("Move Patient")]
        PatientTransferred = MovePatient,
        [Description("Delete Patient")]
        PatientsDeleted = DeletePatient,
        [Description("Retrieve Study")]
        Retrieve = RetrieveStudy,
        [Description("Retrieve Study")]
        RetrieveStudySuccess = RetrieveStudy,
        [Description("Create User")]
        UserNameAdded = CreateUser,
        [Description("Create User")]
        UserAddedByAdministrator = CreateUser,
        [Description("Delete User")]
        UserNameRemoved = DeleteUser,
        [Description("Delete User")]
        UserDisabled = DeleteUser,
        [Description("Change User Access Level")]
        UserAccessLevelUpdated = ChangeUserAccessLevel,
        [Description("Reset Password")]
        UserPasswordUpdated = ResetPassword,
        [Description("Change UsePassword Setting")]
        UsePasswordEnableUpdated = ChangeUsePasswordSetting,
        [Description("Change AutoLogoff Setting")]
        AutoLogoffSettingsUpdated = ChangeAutoLogoffSetting,
        [Description("OutputReportPrintPDFPrintPagePrintPreview")]
        AuditedReport = OutputReportPrintPDFPrintPagePrintPreview,
        [Description("Associated Annotated Event Codes Edited")]
        AbpmEvents = AssociatedAnnotatedEventCodesEdited
    }

    /// <summary>
    /// The produce output options from F4 format using the report processor
    /// </summary>
    public enum LandenexReportPages                                                                                      
    {
        Summary,
        PatientInformation,
        Statistics,
        Edited,
        MonitorConfiguration
    }

    /// <summary>
    /// All the parmaters that are recirded by ABPM device.
    /// </summary>
    public enum BPParameters
    {
        /// <summary>
        /// Values run from Sys at 0 to Invalid at 13, then the later parameters; any member added
        /// before Invalid moves its value.
        /// </summary>
        Sys,
        Dia,
        Hr,
        Map,
        PP,
        PRP,
        cSys,
        cDia,
        cAIX,
        cAIX75,
        cAP,
        cPP,
        cMap,
        Invalid,
        CIndex,
        CentralHR,
        EmptyValue,
        AverageHeartRate,
        MaxHeartRate,
        MinHeartRate,
        AverageMAP,
        MaxMAP,
        MinMAP,
        NWREP,
        Lookback,
        AveragePulsePressure,

        // Other names callers use for the same parameters.
        SYS = Sys,
        Systolic = Sys,
        BrachialSys = Sys,
        DIA = Dia,
        Diastolic = Dia,
        BrachialDia = Dia,
        HR = Hr,
        HeartRate = Hr,
        BrachialHR = Hr,
        MAP = Map,
        Mean = Map,
        BrachialMAP = Map,
        Pp = PP,
        BrachialPP = PP,
        cSYS = cSys,
        CSystolic = cSys,
        CentralSys = cSys,
        cDIA = cDia,
        CDiastolic = cDia,
        CentralDia = cDia,
        AiX = cAIX,
        AIx = cAIX,
        CAugmentationIndex = cAIX,
        AiX75 = cAIX75,
        AIx_75 = cAIX75,
        CAugmentationIndex75 = cAIX75,
        AP = cAP,
        CAugmentationPressure = cAP,
        CPulsePressure = cPP,
        CentralPP = cPP,
        cMAP = cMap,
        CMeanArterialPressure = cMap,
        CentralMAP = cMap
    }

    public enum BPStatisticType
    {
        /// <summary>
        /// Numbering starts at 1, so 0, the default of an unassigned field, names no member and
        /// Enum.IsDefined returns false for it.
        /// </summary>
        Systolic = 1,
        Diastolic = 2,
        HeartRate = 3,
        PulsePressure = 4,
        MeanArterialPressure = 5,
        AugmentationIndex = 6,
        AugmentationIndex75 = 7,
        AugmentationPressure = 8,
        PRP1000 = 9,
        // The averages BPDataConverter.GetStatisticsType gives for a BP parameter: the statistic of the same value
        // (a central reading's heart rate is its HeartRate); the cIndex has no statistic of its own, so it gets an unused number.
        AvgSys = Systolic,
        AvgDia = Diastolic,
        AvgBrachialHR = HeartRate,
        AvgCentralHR = HeartRate,
        AvgMAP = MeanArterialPressure,
        AvgPP = PulsePressure,
        AvgAIx = AugmentationIndex,
        AvgAIx_75 = AugmentationIndex75,
        AvgcIndex = 20,

        SBPLoad = Systolic,
        DBPLoad = Diastolic,

        // Other names callers use for the same statistics.
        SYS = Systolic,
        Sys = Systolic,
        DIA = Diastolic,
        Dia = Diastolic,
        HR = HeartRate,
        MAP = MeanArterialPressure,
        Mean = MeanArterialPressure,
        cAIx = AugmentationIndex,
        cAIx75 = AugmentationIndex75,
        AugmentationIndex_75 = AugmentationIndex75,
        AugmentationIndexAt75BPM = AugmentationIndex75,
        cAP = AugmentationPressure,
        PRP = PRP1000
    }

    public enum BPType
    {
        /// <summary>
        /// Central is implicitly 2, one past Brachial, and 0 again names no member.
        /// </summary>
        Brachial = 1,
        Central
    }

    public enum Band
    {
        /// <summary>
        /// Values run from Day at 0 to SLICE at 5.
        /// </summary>
        Day,
        NIGHTBAND,
        DOSERESPONSE,
        WHITECOAT,
        SURGE,
        SLICE,

        // Other name callers use for the night band.
        NightBand = NIGHTBAND
    }

    public enum BpClasses
    {
        /// <summary>
        /// After the explicit 1, values follow declaration order, which does not keep systolic and
        /// diastolic in one pattern: MeanAwakeDiastolic is 3 and MeanAwakeSystolic 4, but
        /// MeanAsleepSystolic is 5 and MeanAsleepDiastolic 6.
        /// </summary>
        Mean24HrSystolic = 1,
        Mean24HrDiastolic,
        MeanAwakeDiastolic,
        MeanAwakeSystolic,
        MeanAsleepSystolic,
        MeanAsleepDiastolic,

        // Other names callers use for the same means: the JNC and ESH models name them by period, the
        // summary statements by the class of each statement (24-hour systolic, 24-hour diastolic,
        // daytime systolic, daytime diastolic, night-time systolic, night-time diastolic in turn).
        Systolic = Mean24HrSystolic,
        Diastolic = Mean24HrDiastolic,
        Awake_Systolic = MeanAwakeSystolic,
        Awake_Diastolic = MeanAwakeDiastolic,
        Asleep_Systolic = MeanAsleepSystolic,
        Asleep_Diastolic = MeanAsleepDiastolic,
        Systolic24Hour = Mean24HrSystolic,
        Diastolic24Hour = Mean24HrDiastolic,
        SystolicAwake = MeanAwakeSystolic,
        DiastolicAwake = MeanAwakeDiastolic,
        SystolicAsleep = MeanAsleepSystolic,
        DiastolicAsleep = MeanAsleepDiastolic,
        BpClass24Hr = Mean24HrSystolic,
        BpClassDaytime = Mean24HrDiastolic,
        BpClassHypertension = MeanAwakeSystolic,
        BpClassOptimal = MeanAwakeDiastolic,
        BpClassSuboptimal = MeanAsleepSystolic,
        BpClassNighttime = MeanAsleepDiastolic
    }

    public enum BpNormalityLevel
    {
        /// <summary>
        /// Values run from Optimal at 1 to Hypertension at 4, and 0 is left unnamed.
        /// </summary>
        Optimal = 1,
        Normal,
        Prehypertensive,
        Hypertension,

        // Other names the summary models use for the highest level.
        Hypertensive = Hypertension,
        High = Hypertension,
        Elevated = Hypertension
    }

    public enum BrachialBPStandard
    {
        /// <summary>
        /// Default is 0 and None is 3, so a field left at its default reads as Default, not None.
        /// </summary>
        Default,
        JNC7AHA,
        ESH,
        None,
        Wuhl,
        Soergel,

        BP_ABPM_Guildline,
        Canadian_Hypertension_Society,

        // Other names callers use for the same standards (a standard is stored by name and any of
        // its names parses back to the same value); custom thresholds follow no standard.
        JNC7_AHA = JNC7AHA,
        Pedriatric_Wuhl = Wuhl,
        Pediatric_Soergel = Soergel,
        Custom = None
    }

    public enum CentralBPStandard
    {
        /// <summary>
        /// This set has no None or Default member, so cSYS at 0 is what an unassigned field holds.
        /// </summary>
        cSYS,
        cPP,
        cAP,
        cAIx
    }

    public enum CentralBpOptions
    {
        /// <summary>
        /// Each Description gives the option a readable label in place of the short member name.
        /// </summary>
        [Description("Central pulse pressure")]
        Cpp,
        [Description("Central Diastolic")]
        CDia
    }

    public enum CentralInterval
    {
        /// <summary>
        /// The four intervals take the values 0 to 3, one less than the digit in each name;
        /// CentralInterval3 is 2.
        /// </summary>
        CentralInterval1,
        CentralInterval2,
        CentralInterval3,
        CentralInterval4,

        // Other names callers use for the same intervals.
        First = CentralInterval1,
        Second = CentralInterval2,
        Third = CentralInterval3,
        Forth = CentralInterval4
    }

    public enum ColorLabel
    {
        /// <summary>
        /// Values run in declaration order from Selectionbartextcolor at 0 to DoseResponseSequence
        /// at 27, then the later labels.
        /// </summary>
        Selectionbartextcolor,
        Selectionfillcolor,
        Systolictextcolor,
        Systolicabackgroundcolor,
        Diastolictextcolor,
        Diastolicfillcolor,     // colours for study curve
        BPline,
        AreaaboveBPthreshold,
        BPthreshold,
        Heartline,
        Thresholdline,          // end colours for study curve
        BPbar,
        Grid,
        Sleepperiod,
        Whitecoatperiod,
        Morningsurgeshading,
        Eventmarkers,
        Syshourlyavg,
        Diahourlyavg,
        HRhourlyavg,
        MAPhourlyavg,
        Pulsepressurehourlyavg,
        PRPper1000hourlyavg,
        CentralSysHourlyAvg,
        CentralDiaHourlyAvg,
        CentralPPHourlyAvg,
        CentralPulsePressure,
        DoseResponseSequence,

        // Labels of the colour settings used by the graphs and legends. Callers compare a stored
        // label with ToString() of these, so each has its own value.
        sysBPLine,
        diaBPLine,
        PPLine,
        PPRLine,
        MAPLine,
        BrachialHeartRateLine,
        CentralSysApplanationLine,
        CentralDiaApplanationLine,
        CentralPulsePressureApplanationLine,
        ThresholdLine,
        PressurePoints,
        WhiteCoatPeriod,
        SelectionBarText,
        SelectionBarBackground,
        SytolicText,
        SystolicBackground,
        DiastolicText,
        DiastolicBackground,
        Threshold,
        Diabrachial,
        HeartRate,
        AreaDuetoThresholds,
        AreaSYS,
        AreaDIAS,
        MorningSurge,
        EventMarker,
        AboveThreshold,
        BelowThreshold
    }

    /// <summary>
    /// [Flags] does not assign values, so members take implicit values 0 through 13 in declaration
    /// order, with Sitting at 0.
    /// </summary>
    [Flags]
    public enum DeviceDiaryComments
    {
        Sitting,
        Standing,
        LyingDown,
        Talking,
        Relaxing,
        Eating,
        Walking,
        Driving,
        FeelingStressed,
        Headache,
        Dizziness,
        HeartFlutters,
        Pain,
        Other
    }

    public enum DeviceMessages
    {
        /// <summary>
        /// Values are explicit, so reordering the members leaves their numbers unchanged. The
        /// values 8, 9 and 27 to 29 name no member; casting one of them yields an unnamed value for
        /// which Enum.IsDefined returns false.
        /// </summary>
        WP_DOWNLOAD_BP              = 1,
        WP_DOWNLOAD_PARAM           = 2,
        WP_DOWNLOAD_COMPLETE        = 3,
        WP_UPLOAD_PARAM             = 4,
        WP_UPLOAD_COMPLETE          = 5,
        WP_WAKEUP_DETECTED          = 6,
        WP_WAKING_UP                = 7,                            // bunch of internal errors
        WP_UNKNOWN_REPLY            = 10,
        WP_COMMAND_ERROR            = 11,
        WP_NO_SUCH_COMMAND          = 12,
        WP_INTERNAL_TIMEOUT         = 13,
        WP_BAD_CHECKSUM             = 14,
        WP_TIMEOUT                  = 15,
        WP_ABORT                    = 16,
        WP_CID_MISMATCH             = 17,
        WP_USB_DISCONNECT           = 18,
        WP_USB_CONNECT              = 19,
        WP_USB_REOPEN               = 20,
        WP_READ_SCRATCHPAD          = 21,
        WP_WRITE_SCRATCHPAD         = 22,
        WP_READ_SCRATCHPAD_EX       = 23,               
        WP_WRITE_SCRATCHPAD_EX      = 24,
        WP_DATAFLASH_COUNT          = 25,
        WP_DOWNLOAD_DATAFLASH       = 26,
        WP_DEVICE_DRIVER_NOT_FOUND  = 30,
        WP_DEVICE_NOT_CONNECTED     = 31,
        // Messages of the device layer that BPDataConverter.GetMessage maps to texts; the project holds no
        // numbers for them, so they take the next free ones.
        WP_DATA_DOWNLOAD            = 32,
        WP_WAITING_BTN              = 33,
        ABPM_UPLOAD_FAILED          = 34,
        ABPM_DOWNLOAD_FAILED        = 35,
        ABPM_CLEAR_ERROR_FAILED     = 36,
        ABPM_PROG_FAILED            = 37,
        ABPM_UPLOAD_SUCCESS         = 38,
        USER_CANCEL                 = 39,
        DEVICE_CID_MISMATCH         = 40,
        WP_DEVICE_DISCONNECTED      = 41,
        WP_PARAM_DOWNLOAD_WIRED     = 42,
        WP_PARAM_DOWNLOAD_WIRELESS  = 43,
        WP_ALL_DATA_RECEIVE         = 44,
        WP_DOWNLOAD_QUICK_READING   = 45,
        WP_DOWNLOAD_QUICK_READINGS  = 46,
        // Messages the patient-program monitor uses for its progress; numbers likewise assumed.
        TM250_MSG_GLOBALUPDATE      = 47,
        TM250_MSG_UPDATE_BP_COUNT   = 48,
        MSG_SAVE_SERVICE_RECORD     = 49,
        MSG_SAVE_WAVEFORM_DATA      = 50
    }

    public enum ErroneousEventCode
    {
        /// <summary>
        /// Codes are explicit and not contiguous: 4 and every value from 6 to 86 name no member.
        /// </summary>
        EC_NO_SIGNAL                    = 1,
        EC_ARTIFACT_OR_ERRATIC_SIGNAL   = 2,
        EC_RETRIES_EXCEEDED             = 3,
        EC_RESULT_OUTSIDE_PUBLISHED_RANGE = 5,
        EC_BP_INFLATE_OR_LEAK           = 87
    }

    public enum ErrorCode
    {
        /// <summary>
        /// NO_ERROR is 0 and so is the default value. General failures use 1 to 3, and user and
        /// login outcomes start at 100.
        /// </summary>
        NO_ERROR = 0,
        UNKNOWN_ERROR = 1,
        NO_USER_LOGGED_IN = 2,
        DATABASE_CONNECTION_FAILURE = 3,
        USER_DOES_NOT_EXIST = 100,
        USER_ALREADY_EXISTS = 101,
        INVALID_PASSWORD = 102,
        PASSWORD_CHANGE_CANCELED = 103,
        PASSWORD_CHANGE_REQUIRED = 104,
        LOGIN_CANCELED = 105,

        // Other names callers use for the same outcomes.
        NOERROR = NO_ERROR,
        None = NO_ERROR,
        Success = NO_ERROR,
        GENERIC = UNKNOWN_ERROR,
        Failed = UNKNOWN_ERROR,
        NotELoggedInUser = NO_USER_LOGGED_IN,
        UserNotExists = USER_DOES_NOT_EXIST,
        DuplicateRecord = USER_ALREADY_EXISTS,
        InvalidPassword = INVALID_PASSWORD,
        WrongCredential = INVALID_PASSWORD,
        CANCEL = LOGIN_CANCELED,
        ChangeUserCanceled = LOGIN_CANCELED
    }
}
