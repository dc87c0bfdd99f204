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
    /// Values run in declaration order from NewUserCreated at 0 to LANDENEXDatabaseRestore at 42;
    /// ImportV3PatientFile, for example, is 40. The Description text is not always the member name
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
        LANDENEXDatabaseRestore
    }

    /// <summary>
    /// Members are numbered 0 through 10 in declaration order.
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
        Event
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
        Delete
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
        Esig
    }

    /// <summary>
    /// Lists events that are being logged to the audit trail  and activity log
    /// </summary>
    public enum AuditableEvent
    {
        /// <summary>
        /// None takes 0, so UserLogsIn is 1 and the last member is 16. Import carries the label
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
        OutputReportPrintPDFPrintPagePrintPreview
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
        /// Values run from Sys at 0 to Invalid at 13, and any member added before Invalid moves its
        /// value.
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
        PRP1000 = 9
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
        SLICE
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
        MeanAsleepDiastolic
    }

    public enum BpNormalityLevel
    {
        /// <summary>
        /// Values run from Optimal at 1 to Hypertension at 4, and 0 is left unnamed.
        /// </summary>
        Optimal = 1,
        Normal,
        Prehypertensive,
        Hypertension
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
        Soergel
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
        CentralInterval4
    }

    public enum ColorLabel
    {
        /// <summary>
        /// Values run in declaration order from Selectionbartextcolor at 0 to DoseResponseSequence
        /// at 27.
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
        DoseResponseSequence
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
        WP_DEVICE_NOT_CONNECTED     = 31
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
