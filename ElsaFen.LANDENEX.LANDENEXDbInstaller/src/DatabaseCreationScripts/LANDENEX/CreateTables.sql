-- Tables of the LANDENEX database at schema version 1.0.0, as the data layer's store model (034 LANDENEXModel.ssdl) names them;
-- the columns and tables of later versions are added by the migrations (Migrations/Scripts).
-- Columns marked /*ENCRYPTED*/ are encrypted with Always Encrypted where the server supports it.

USE [LANDENEX];

CREATE TABLE [dbo].[CentralThresholds]
(
    [ThresholdID] bigint IDENTITY(1,1) NOT NULL,
    [CPPAwake] int NOT NULL,
    [CAPAwake] int NOT NULL,
    [CAIXAwake] int NOT NULL,
    [CAIX75Awake] int NOT NULL,
    [CPPAsleep] int NOT NULL,
    [CAPAsleep] int NOT NULL,
    [CAIXAsleep] int NOT NULL,
    [CAIX75Asleep] int NOT NULL,
    [CentralAwakeSystolic] int NOT NULL,
    [CentralAsleepSystolic] int NOT NULL,
    [IsGlobal] bit NOT NULL,
    [IsAwakeActive] bit NULL,
    [CreatedBy] varchar(max) NULL,
    [CreatedOn] datetime NULL,
    [ModifiedBy] varchar(max) NULL,
    [ModifiedOn] datetime NULL,
    [Deleted] varchar(max) NULL,
    CONSTRAINT [PK_CentralThresholds] PRIMARY KEY ([ThresholdID])
);

CREATE TABLE [dbo].[PatientProgramCentralWaveformBPData]
(
    [PatientProgramCentralWaveformBPDataID] bigint IDENTITY(1,1) NOT NULL,
    [PatientProgramID] bigint NOT NULL,
    [Index] int NOT NULL,
    [Year] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [Month] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [Day] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [Hour] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [Min] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [Sec] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [Retry] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [Spare] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [Systolic] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [Diastolic] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [CentralSystolic] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [CentralDaistolic] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [CentralPulsePressure] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [CentralAugmentationPressure] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [CentralAugmentationIndex] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [CentralAugmentationIndex_75] varchar(max) NOT NULL,
    [CentralMeanAttrialPressure] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [CentralHeartRate] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [CentralQualityControl] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [CentralErrorCode] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [CentralDebugCode] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [Spare2] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [Spare3] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [Checksum] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [MeasuredBrachialCuffWaveform] varchar(max) /*ENCRYPTED*/ NULL,
    [CentralAveragePressurePulse] varchar(max) NULL,
    CONSTRAINT [PK_PatientProgramCentralWaveformBPData] PRIMARY KEY ([PatientProgramCentralWaveformBPDataID])
);

CREATE TABLE [dbo].[PatientProgramDoseResponseSequences]
(
    [DoseResponseSequenceID] bigint IDENTITY(1,1) NOT NULL,
    [PatientProgramId] bigint NOT NULL,
    [Duration] int NOT NULL,
    [BrachialBPInterval] int NULL,
    [CentralBPInterval] int NULL,
    [CreatedBy] varchar(max) NOT NULL,
    [CreatedOn] datetime NOT NULL,
    [ModifiedBy] varchar(max) NULL,
    [ModifiedOn] datetime NULL,
    [Deleted] varchar(max) NULL,
    CONSTRAINT [PK_PatientProgramDoseResponseSequences] PRIMARY KEY ([DoseResponseSequenceID])
);

CREATE TABLE [dbo].[Configurations]
(
    [ConfigurationID] bigint IDENTITY(1,1) NOT NULL,
    [ConfigurationName] varchar(max) NOT NULL,
    [ConfigurationType] varchar(max) NOT NULL,
    [CreatedBy] varchar(max) NOT NULL,
    [CreatedOn] datetime NOT NULL,
    [ModifiedBy] varchar(max) NULL,
    [ModifiedOn] datetime NULL,
    [Deleted] varchar(max) NULL,
    CONSTRAINT [PK_Configurations] PRIMARY KEY ([ConfigurationID])
);

CREATE TABLE [dbo].[ConfigurationDetail]
(
    [ConfigurationDetailID] bigint IDENTITY(1,1) NOT NULL,
    [ConfigurationID] bigint NOT NULL,
    [ConfigurationSection] nvarchar(max) NOT NULL,
    [ConfigurationXML] nvarchar(max) NOT NULL,
    CONSTRAINT [PK_ConfigurationDetail] PRIMARY KEY ([ConfigurationDetailID])
);

CREATE TABLE [dbo].[Dosages]
(
    [Dosage] varchar(255) NOT NULL,
    CONSTRAINT [PK_Dosages] PRIMARY KEY ([Dosage])
);

CREATE TABLE [dbo].[Frequencies]
(
    [Frequency] varchar(255) NOT NULL,
    CONSTRAINT [PK_Frequencies] PRIMARY KEY ([Frequency])
);

CREATE TABLE [dbo].[Groups]
(
    [GroupID] bigint IDENTITY(1,1) NOT NULL,
    [GroupName] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [CreatedBy] varchar(max) NULL,
    [CreatedOn] datetime NULL,
    [ModifiedBy] varchar(max) NULL,
    [ModifiedOn] datetime NULL,
    [Deleted] varchar(max) NULL CONSTRAINT [DF_Groups_Deleted] DEFAULT ('N'),
    CONSTRAINT [PK_Groups] PRIMARY KEY ([GroupID])
);

CREATE TABLE [dbo].[Medications]
(
    [Medication] varchar(255) NOT NULL,
    CONSTRAINT [PK_Medications] PRIMARY KEY ([Medication])
);

CREATE TABLE [dbo].[ProgramTemplates]
(
    [TemplateID] bigint IDENTITY(1,1) NOT NULL,
    [TemplateName] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [AwakeTimeHour] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [AwakeTimeBrachialBPInterval] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [AwakeTimeCentralBPInterval] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [SleepTimeHour] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [SleepTimeBrachialBPInterval] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [SleepTimeCentralBPInterval] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [IntervalType] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [MinTimeBetweenReading] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [ArmMeasured] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [Dominant] bit NOT NULL,
    [StartStudyInFiveMinutes] bit NOT NULL,
    [MaxPressure] int NOT NULL,
    [RetryAttempts] bit NOT NULL,
    [ManualReadings] bit NOT NULL,
    [BrachialBPonly] bit NULL,
    [AudibleAlerts] bit NOT NULL,
    [EventMarking] bit NOT NULL,
    [DayNightButton] bit NOT NULL,
    [DisplayResults] bit NOT NULL,
    [IsQualityControlAdded] bit NOT NULL,
    [QCReviewPeriodStartTime] varchar(max) NULL,
    [QCReviewPeriodEndTime] varchar(max) NULL,
    [ScheduledReadingCaptured] int NULL,
    [ReadingCapturedPerHour] int NULL,
    [HourContaingingReading] int NULL,
    [CreatedBy] varchar(max) NOT NULL,
    [CreatedOn] datetime NOT NULL,
    [ModifiedBy] varchar(max) NULL,
    [ModifiedOn] datetime NULL,
    [Deleted] varchar(max) NULL,
    CONSTRAINT [PK_ProgramTemplates] PRIMARY KEY ([TemplateID])
);

CREATE TABLE [dbo].[ProgramTemplateAddtionalTimePeriod]
(
    [AddtionalTimePeriodsID] bigint IDENTITY(1,1) NOT NULL,
    [TemplateID] bigint NOT NULL,
    [RecordID] int NOT NULL,
    [StartTime] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [EndTime] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [BrachialBPInterval] varchar(max) NOT NULL,
    [CentralBPInterval] varchar(max) NOT NULL,
    CONSTRAINT [PK_ProgramTemplateAddtionalTimePeriod] PRIMARY KEY ([AddtionalTimePeriodsID])
);

CREATE TABLE [dbo].[Physicians]
(
    [PhysicianID] bigint IDENTITY(1,1) NOT NULL,
    [FirstName] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [MiddleName] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [LastName] varchar(max) /*ENCRYPTED*/ NOT NULL,
    CONSTRAINT [PK_Physicians] PRIMARY KEY ([PhysicianID])
);

CREATE TABLE [dbo].[PrescribeAdditionalTimePeriod]
(
    [AdditionalTimePeriodsID] bigint IDENTITY(1,1) NOT NULL,
    [PrescribeID] bigint NOT NULL,
    [StartTime] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [EndTime] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [BrachialBPInterval] varchar(max) NOT NULL,
    [CentralBPInterval] varchar(max) NOT NULL,
    CONSTRAINT [PK_PrescribeAdditionalTimePeriod] PRIMARY KEY ([AdditionalTimePeriodsID])
);

CREATE TABLE [dbo].[PrescribeDoseResponseSequence]
(
    [DoseResponseSequencesID] bigint IDENTITY(1,1) NOT NULL,
    [PrescribeID] bigint NOT NULL,
    [Duration] varchar(max) NOT NULL,
    [BrachialBPInterval] varchar(max) NOT NULL,
    [CentralBPInterval] varchar(max) NOT NULL,
    CONSTRAINT [PK_PrescribeDoseResponseSequence] PRIMARY KEY ([DoseResponseSequencesID])
);

CREATE TABLE [dbo].[Patients]
(
    [PatientID] bigint IDENTITY(1,1) NOT NULL,
    [GroupName] varchar(max) /*ENCRYPTED*/ NULL,
    [ExternalPatientID] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [FirstName] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [MiddleName] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [LastName] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [Phone1] varchar(max) /*ENCRYPTED*/ NULL,
    [Phone2] varchar(max) /*ENCRYPTED*/ NULL,
    [Race] varchar(max) /*ENCRYPTED*/ NULL,
    [Gender] varchar(max) /*ENCRYPTED*/ NULL,
    [Birthdate] varchar(max) NULL,
    [Height] varchar(max) /*ENCRYPTED*/ NULL,
    [Weight] varchar(max) /*ENCRYPTED*/ NULL,
    [Address1] varchar(max) /*ENCRYPTED*/ NULL,
    [Address2] varchar(max) /*ENCRYPTED*/ NULL,
    [Address3] varchar(max) /*ENCRYPTED*/ NULL,
    [Address4] varchar(max) NULL,
    [Address5] varchar(max) NULL,
    [Address6] varchar(max) NULL,
    [Address7] varchar(max) NULL,
    [Address8] varchar(max) NULL,
    [Address9] varchar(max) NULL,
    [Address10] varchar(max) NULL,
    [InsuranceID] varchar(max) /*ENCRYPTED*/ NULL,
    [AssuranceId] varchar(max) /*ENCRYPTED*/ NULL,
    [Bed] varchar(max) /*ENCRYPTED*/ NULL,
    [City] varchar(max) /*ENCRYPTED*/ NULL,
    [State] varchar(max) /*ENCRYPTED*/ NULL,
    [PostalCode] varchar(max) /*ENCRYPTED*/ NULL,
    [Country] varchar(max) /*ENCRYPTED*/ NULL,
    [InsurancStatus] varchar(max) /*ENCRYPTED*/ NULL,
    [IsInUse] bit NOT NULL,
    [AwakeSystolicLow] int NULL,
    [AwakeDiastolicLow] int NULL,
    [AsleepSystolicLow] int NULL,
    [AsleepDiastolicLow] int NULL,
    [Physician] varchar(max) /*ENCRYPTED*/ NULL,
    [CreatedBy] varchar(max) NOT NULL,
    [CreatedOn] datetime NOT NULL,
    [ModifiedBy] varchar(max) NULL,
    [ModifiedOn] datetime NULL,
    [Deleted] varchar(max) NULL,
    CONSTRAINT [PK_Patients] PRIMARY KEY ([PatientID])
);

CREATE TABLE [dbo].[PatientPrograms]
(
    [PatientProgramID] bigint IDENTITY(1,1) NOT NULL,
    [PatientID] bigint NOT NULL,
    [TestReason] varchar(max) /*ENCRYPTED*/ NULL,
    [PatientProgramMedicationID] bigint NULL,
    [InterpretingPhysicianID] bigint NULL,
    [ReferringPhysicianID] bigint NULL,
    [PhysicianIntepretations] varchar(max) /*ENCRYPTED*/ NULL,
    [CurrentMedication] varchar(max) /*ENCRYPTED*/ NULL,
    [History] varchar(max) /*ENCRYPTED*/ NULL,
    [ThresholdType] varchar(max) /*ENCRYPTED*/ NULL,
    [ThresholdAwakeTime] varchar(max) /*ENCRYPTED*/ NULL,
    [ThresholdSleepTime] varchar(max) /*ENCRYPTED*/ NULL,
    [AwakeTime] varchar(max) /*ENCRYPTED*/ NULL,
    [SleepTime] varchar(max) /*ENCRYPTED*/ NULL,
    [StudyNumber] varchar(max) /*ENCRYPTED*/ NULL,
    [StudyName] varchar(max) /*ENCRYPTED*/ NULL,
    [SiteNumber] varchar(max) /*ENCRYPTED*/ NULL,
    [Note1] varchar(max) /*ENCRYPTED*/ NULL,
    [Note2] varchar(max) /*ENCRYPTED*/ NULL,
    [IsQualityControlAdded] varchar(max) /*ENCRYPTED*/ NULL,
    [QCReviewPeriodStart] varchar(max) /*ENCRYPTED*/ NULL,
    [QCReviewPeriodEnd] varchar(max) /*ENCRYPTED*/ NULL,
    [QCReadingCapturePercent] varchar(max) /*ENCRYPTED*/ NULL,
    [QCReadingCapturePerHoure] varchar(max) NULL,
    [SpoonedState] varchar(max) /*ENCRYPTED*/ NULL,
    [CreatedBy] varchar(max) NOT NULL,
    [CreatedOn] datetime NOT NULL,
    [ModifiedBy] varchar(max) NULL,
    [ModifiedOn] datetime NULL,
    [Deleted] varchar(max) NULL,
    CONSTRAINT [PK_PatientPrograms] PRIMARY KEY ([PatientProgramID])
);

CREATE TABLE [dbo].[PatientProgramAdditionalTimePeriod]
(
    [PatientProgramAdditionalTimePeriodID] bigint IDENTITY(1,1) NOT NULL,
    [PatientProgramID] bigint NOT NULL,
    [StartTime] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [EndTime] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [BrachialBPInterval] varchar(max) NOT NULL,
    [CentralBPInterval] varchar(max) NOT NULL,
    CONSTRAINT [PK_PatientProgramAdditionalTimePeriod] PRIMARY KEY ([PatientProgramAdditionalTimePeriodID])
);

CREATE TABLE [dbo].[PatientProgramBrachialBPdata]
(
    [PatientProgramBrachialBPDataID] bigint IDENTITY(1,1) NOT NULL,
    [RecordID] int NOT NULL,
    [PatientProgramID] bigint NOT NULL,
    [ReadingType] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [HeartRate] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [Systolic] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [Diastolic] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [PulsePressure] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [AugmentationPressure] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [MeanArterialPressure] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [EventCode] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [ReadingDate] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [ReadingTime] varchar(max) NOT NULL,
    [QualityControl] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [IsTagged] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [RetryAttemp] varchar(max) NOT NULL,
    [ErrorCode] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [DebugCode] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [EventFlag] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [Checksum] bit NOT NULL,
    [ReadingEndDate] varchar(max) /*ENCRYPTED*/ NULL,
    CONSTRAINT [PK_PatientProgramBrachialBPdata] PRIMARY KEY ([PatientProgramBrachialBPDataID])
);

CREATE TABLE [dbo].[PatientProgramCentralBPData]
(
    [PatientProgramCentralBPDataID] bigint IDENTITY(1,1) NOT NULL,
    [RecordID] int NOT NULL,
    [CIndex] int NOT NULL,
    [PatientProgramID] bigint NOT NULL,
    [ReadingDate] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [ReadingTime] varchar(max) NOT NULL,
    [ReadingType] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [HeartRate] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [Systolic] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [Diastolic] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [PulsePressure] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [AugmentationPressure] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [MeanArterialPressure] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [AugmentationIndex] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [AugmentationIndex_75] varchar(max) NOT NULL,
    [QualityControl] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [RetryAttemp] varchar(max) NOT NULL,
    [ErrorCode] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [DebugCode] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [EventFlag] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [IsTagged] varchar(max) /*ENCRYPTED*/ NOT NULL,
    CONSTRAINT [PK_PatientProgramCentralBPData] PRIMARY KEY ([PatientProgramCentralBPDataID])
);

CREATE TABLE [dbo].[PatientProgramEventCode]
(
    [PatientProgramEventCodeID] bigint IDENTITY(1,1) NOT NULL,
    [Index] int NOT NULL,
    [PatientProgramID] bigint NOT NULL,
    [Code] int NOT NULL,
    [SubCode] int NOT NULL,
    [LastBpReadingCount] int NULL,
    [DataLength] int NOT NULL,
    [Crc32] bigint NOT NULL,
    [Year] int NOT NULL,
    [Month] int NOT NULL,
    [Day] int NOT NULL,
    [Hour] int NOT NULL,
    [Minute] int NOT NULL,
    [Second] int NOT NULL,
    [Data] varchar(max) NULL,
    [IsNormalized] bit NOT NULL,
    [SymbolId] int NULL,
    CONSTRAINT [PK_PatientProgramEventCode] PRIMARY KEY ([PatientProgramEventCodeID])
);

CREATE TABLE [dbo].[PatientProgramMedication]
(
    [PatientProgramMedicationID] bigint IDENTITY(1,1) NOT NULL,
    [PatientProgramID] bigint NOT NULL,
    [RecordID] int NULL,
    [Dosage] varchar(max) NULL,
    [Frequency] varchar(max) NULL,
    [Medication] varchar(max) NULL,
    [CurrentMedication] varchar(max) /*ENCRYPTED*/ NULL,
    CONSTRAINT [PK_PatientProgramMedication] PRIMARY KEY ([PatientProgramMedicationID])
);

CREATE TABLE [dbo].[PatientProgramMonitorConfiguration]
(
    [ProgramMonitorConfigSettingsID] bigint IDENTITY(1,1) NOT NULL,
    [PatientProgramId] bigint NOT NULL,
    [PatientID] bigint NULL,
    [SiteNumber] varchar(max) /*ENCRYPTED*/ NULL,
    [StudyNumber] varchar(max) /*ENCRYPTED*/ NULL,
    [IntervalType] varchar(max) /*ENCRYPTED*/ NULL,
    [MinTimeBetweenReading] varchar(max) /*ENCRYPTED*/ NULL,
    [MaxPressure] varchar(max) /*ENCRYPTED*/ NULL,
    [RetryAttempts] varchar(max) /*ENCRYPTED*/ NULL,
    [ManualReading] varchar(max) /*ENCRYPTED*/ NULL,
    [AudibleAlerts] varchar(max) /*ENCRYPTED*/ NULL,
    [EventMarking] varchar(max) /*ENCRYPTED*/ NULL,
    [DayNightButton] varchar(max) /*ENCRYPTED*/ NULL,
    [DisplayResults] varchar(max) /*ENCRYPTED*/ NULL,
    [AdvanceType] varchar(max) /*ENCRYPTED*/ NULL,
    [TimeZoneDiff] varchar(max) /*ENCRYPTED*/ NULL,
    [IsQualityControlAdded] varchar(max) /*ENCRYPTED*/ NULL,
    [QCReviewPeriodStart] varchar(max) /*ENCRYPTED*/ NULL,
    [QCReviewPeriodEnd] varchar(max) /*ENCRYPTED*/ NULL,
    [ScheduledReadingCapturedPercent] varchar(max) NULL,
    [ScheduledReadingCapturedResult] bit NULL,
    [ReadingsRequiredPerHour] varchar(max) NULL,
    [ReadingsRequiredPerHourResult] bit NULL,
    [HoursContainingValidReadings] varchar(max) NULL,
    [HoursContainingValidReadingsResult] bit NULL,
    [StartStudyInFiveMinutes] varchar(max) /*ENCRYPTED*/ NULL,
    [CreatedBy] varchar(max) NOT NULL,
    [CreatedOn] datetime NOT NULL,
    [ModifiedBy] varchar(max) NULL,
    [ModifiedOn] datetime NULL,
    [Deleted] varchar(max) NULL,
    [QualityControlChecksumMatched] bit NULL,
    [DeviceModel] varchar(max) /*ENCRYPTED*/ NULL,
    [DeviceSerialNumber] varchar(max) /*ENCRYPTED*/ NULL,
    [FirmwareVersionUI] varchar(max) /*ENCRYPTED*/ NULL,
    [FirmwareVersionBP] varchar(max) /*ENCRYPTED*/ NULL,
    [FirmwareVersionCBP] varchar(max) /*ENCRYPTED*/ NULL,
    [FirmwareVersionSafety] varchar(max) /*ENCRYPTED*/ NULL,
    [CbpLockoutPeriod] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [IsCbpEnabledStatus] varchar(max) /*ENCRYPTED*/ NULL,
    [IsIncludeCbpStatus] varchar(max) /*ENCRYPTED*/ NULL,
    [BluetoothEnabledStatus] varchar(max) /*ENCRYPTED*/ NULL,
    [IsCbpPeriodLockout] varchar(max) /*ENCRYPTED*/ NULL,
    CONSTRAINT [PK_PatientProgramMonitorConfiguration] PRIMARY KEY ([ProgramMonitorConfigSettingsID])
);

CREATE TABLE [dbo].[PatientProgramPreStudyBPReading]
(
    [PatientProgramPreStudyBPReadingID] bigint IDENTITY(1,1) NOT NULL,
    [PatientProgramID] bigint NOT NULL,
    [BPReadingAt] varchar(max) NOT NULL,
    [No] varchar(max) NOT NULL,
    [Systolic] varchar(max) /*ENCRYPTED*/ NULL,
    [Diastolic] varchar(max) /*ENCRYPTED*/ NULL,
    [BPReadingDate] varchar(max) /*ENCRYPTED*/ NULL,
    [StudyID] varchar(max) NULL,
    [Deleted] varchar(max) NULL,
    CONSTRAINT [PK_PatientProgramPreStudyBPReading] PRIMARY KEY ([PatientProgramPreStudyBPReadingID])
);

CREATE TABLE [dbo].[PatientProgramPrescribe]
(
    [PrescribeID] bigint IDENTITY(1,1) NOT NULL,
    [PatientID] bigint NULL,
    [ProgramTemplateName] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [SiteNumber] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [StudyNumber] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [AwakeTimeHour] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [AwakeTimeBrachialBPInterval] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [AwakeTimeCentralBPInterval] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [SleepTimeHour] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [SleepTimeBrachialBPInterval] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [SleepTimeCentralBPInterval] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [IntervalType] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [MinTimeBetweenReading] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [MaxPressure] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [RetryAttempts] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [ManualReading] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [AudibleAlerts] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [EventMarking] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [DayNightButton] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [DisplayResults] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [AdvanceType] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [TimeZoneDiff] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [Note1] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [Note2] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [ArmMeasured] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [Dominant] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [StartStudyInFiveMinutes] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [IsQualityControlAdded] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [QCReviewPeriodStart] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [QCReviewPeriodEnd] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [ReadingCapturePercent] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [ReadingCapturePerHour] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [HoursReading] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [CreatedBy] varchar(max) NOT NULL,
    [CreatedOn] datetime NOT NULL,
    [ModifiedBy] varchar(max) NULL,
    [ModifiedOn] datetime NULL,
    [Deleted] varchar(max) NULL,
    [ReasonForTest] varchar(max) /*ENCRYPTED*/ NULL,
    CONSTRAINT [PK_PatientProgramPrescribe] PRIMARY KEY ([PrescribeID])
);

CREATE TABLE [dbo].[PatientProgramTimeSlice]
(
    [PatientProgramTimeSliceID] bigint IDENTITY(1,1) NOT NULL,
    [PatientProgramID] bigint NOT NULL,
    [RecordID] uniqueidentifier NOT NULL,
    [TimeSliceName] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [StartTime] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [EndTime] varchar(max) /*ENCRYPTED*/ NOT NULL,
    CONSTRAINT [PK_PatientProgramTimeSlice] PRIMARY KEY ([PatientProgramTimeSliceID])
);

CREATE TABLE [dbo].[PatientThreshold]
(
    [PatientThresholdID] bigint IDENTITY(1,1) NOT NULL,
    [ThresholdID] bigint NOT NULL,
    [CentralThresholdID] bigint NOT NULL,
    [PatientID] bigint NOT NULL,
    [Height] int NULL,
    [Unit] varchar(max) NULL,
    [Gender] varchar(max) /*ENCRYPTED*/ NULL,
    [CreatedBy] varchar(max) NOT NULL,
    [CreatedOn] datetime NOT NULL,
    [ModifiedBy] varchar(max) NULL,
    [ModifiedOn] datetime NULL,
    [UseBrachialCustom] varchar(max) NULL,
    [UseCentralCustom] varchar(max) NULL,
    CONSTRAINT [PK_PatientThreshold] PRIMARY KEY ([PatientThresholdID])
);

CREATE TABLE [dbo].[PediatricsBPStandards]
(
    [Height] decimal(18, 2) NOT NULL,
    [Gender] varchar(255) NOT NULL,
    [StatisticTimePeriod] varchar(255) NOT NULL,
    [Percentile] varchar(255) NOT NULL,
    [Systolic] real NOT NULL,
    [Diastolic] real NOT NULL,
    [StandardType] varchar(max) NULL,
    CONSTRAINT [PK_PediatricsBPStandards] PRIMARY KEY ([Height], [Gender], [StatisticTimePeriod], [Percentile], [Systolic], [Diastolic])
);

CREATE TABLE [dbo].[ProgramTemplateDoseResponseSequence]
(
    [DoseResponseSequencesID] bigint IDENTITY(1,1) NOT NULL,
    [TemplateID] bigint NOT NULL,
    [Duration] varchar(max) NOT NULL,
    [BrachialBPInterval] varchar(max) NOT NULL,
    [CentralBPInterval] varchar(max) NOT NULL,
    CONSTRAINT [PK_ProgramTemplateDoseResponseSequence] PRIMARY KEY ([DoseResponseSequencesID])
);

CREATE TABLE [dbo].[Reasons]
(
    [Reason] varchar(255) NOT NULL,
    CONSTRAINT [PK_Reasons] PRIMARY KEY ([Reason])
);

CREATE TABLE [dbo].[Thresholds]
(
    [ThresholdID] bigint IDENTITY(1,1) NOT NULL,
    [AwakeSystolic] int NOT NULL,
    [AwakeDiastolic] int NOT NULL,
    [AsleepSystolic] int NOT NULL,
    [AsleepDiastolic] int NOT NULL,
    [OverallSystolic] int NOT NULL,
    [OverallDiastolic] int NOT NULL,
    [IsGlobal] varchar(max) NOT NULL,
    [GlobalStandard] varchar(max) NULL,
    [CreatedBy] varchar(max) NOT NULL,
    [CreatedOn] datetime NOT NULL,
    [ModifiedBy] varchar(max) NULL,
    [ModifiedOn] datetime NULL,
    [Deleted] varchar(max) NULL,
    CONSTRAINT [PK_Thresholds] PRIMARY KEY ([ThresholdID])
);

ALTER TABLE [dbo].[PatientProgramDoseResponseSequences] ADD CONSTRAINT [FK_PatientProgramDoseResponseSequences_PatientPrograms] FOREIGN KEY ([PatientProgramId]) REFERENCES [dbo].[PatientPrograms] ([PatientProgramID]);

ALTER TABLE [dbo].[PatientThreshold] ADD CONSTRAINT [FK_PatientThreshold_CentralThreshold] FOREIGN KEY ([CentralThresholdID]) REFERENCES [dbo].[CentralThresholds] ([ThresholdID]);

ALTER TABLE [dbo].[PatientProgramMonitorConfiguration] ADD CONSTRAINT [FK_ProgramMonitorConfigurationSettings_PatientPrograms] FOREIGN KEY ([PatientProgramId]) REFERENCES [dbo].[PatientPrograms] ([PatientProgramID]);

ALTER TABLE [dbo].[ConfigurationDetail] ADD CONSTRAINT [FK__Configura__Confi__4BAC3F29] FOREIGN KEY ([ConfigurationID]) REFERENCES [dbo].[Configurations] ([ConfigurationID]);

ALTER TABLE [dbo].[PatientProgramBrachialBPdata] ADD CONSTRAINT [FK__PatientPr__Patie__4CA06362] FOREIGN KEY ([PatientProgramID]) REFERENCES [dbo].[PatientPrograms] ([PatientProgramID]);

ALTER TABLE [dbo].[PatientProgramCentralBPData] ADD CONSTRAINT [FK__PatientPr__Patie__4D94879B] FOREIGN KEY ([PatientProgramID]) REFERENCES [dbo].[PatientPrograms] ([PatientProgramID]);

ALTER TABLE [dbo].[PatientProgramPreStudyBPReading] ADD CONSTRAINT [FK__PatientPr__Patie__4E88ABD4] FOREIGN KEY ([PatientProgramID]) REFERENCES [dbo].[PatientPrograms] ([PatientProgramID]);

ALTER TABLE [dbo].[PatientProgramCentralWaveformBPData] ADD CONSTRAINT [FK__PatientPr__Patie__4F7CD00D] FOREIGN KEY ([PatientProgramID]) REFERENCES [dbo].[PatientPrograms] ([PatientProgramID]);

ALTER TABLE [dbo].[PatientProgramEventCode] ADD CONSTRAINT [FK__PatientPr__Patie__52593CB8] FOREIGN KEY ([PatientProgramID]) REFERENCES [dbo].[PatientPrograms] ([PatientProgramID]);

ALTER TABLE [dbo].[PatientProgramAdditionalTimePeriod] ADD CONSTRAINT [Fk_PatientProgram_AdditionalTimePeriod_Patient_Program] FOREIGN KEY ([PatientProgramID]) REFERENCES [dbo].[PatientPrograms] ([PatientProgramID]);

ALTER TABLE [dbo].[PatientPrograms] ADD CONSTRAINT [Fk_PatientProgram_Interpreting_PhysicianID] FOREIGN KEY ([InterpretingPhysicianID]) REFERENCES [dbo].[Physicians] ([PhysicianID]);

ALTER TABLE [dbo].[PatientPrograms] ADD CONSTRAINT [Fk_PatientProgram_Patient] FOREIGN KEY ([PatientID]) REFERENCES [dbo].[Patients] ([PatientID]);

ALTER TABLE [dbo].[PatientPrograms] ADD CONSTRAINT [Fk_PatientProgram_PatientProgramMedication] FOREIGN KEY ([PatientProgramMedicationID]) REFERENCES [dbo].[PatientProgramMedication] ([PatientProgramMedicationID]);

ALTER TABLE [dbo].[PatientPrograms] ADD CONSTRAINT [Fk_PatientProgram_Referring_PhysicianID] FOREIGN KEY ([ReferringPhysicianID]) REFERENCES [dbo].[Physicians] ([PhysicianID]);

ALTER TABLE [dbo].[PatientProgramTimeSlice] ADD CONSTRAINT [Fk_PatientProgram_TimeSlice_Patient_Program] FOREIGN KEY ([PatientProgramID]) REFERENCES [dbo].[PatientPrograms] ([PatientProgramID]);

ALTER TABLE [dbo].[PatientThreshold] ADD CONSTRAINT [Fk_PatientThreshold_Patient] FOREIGN KEY ([PatientID]) REFERENCES [dbo].[Patients] ([PatientID]);

ALTER TABLE [dbo].[PatientThreshold] ADD CONSTRAINT [Fk_PatientThreshold_Threshold] FOREIGN KEY ([ThresholdID]) REFERENCES [dbo].[Thresholds] ([ThresholdID]);

ALTER TABLE [dbo].[PrescribeAdditionalTimePeriod] ADD CONSTRAINT [Fk_Prescribe_Additional_TimePeriods_PrescribeID] FOREIGN KEY ([PrescribeID]) REFERENCES [dbo].[PatientProgramPrescribe] ([PrescribeID]);

ALTER TABLE [dbo].[PrescribeDoseResponseSequence] ADD CONSTRAINT [Fk_Prescribe_Dose_Response_Sequences_PrescribeID] FOREIGN KEY ([PrescribeID]) REFERENCES [dbo].[PatientProgramPrescribe] ([PrescribeID]);

ALTER TABLE [dbo].[ProgramTemplateDoseResponseSequence] ADD CONSTRAINT [Fk_ProgramTemplate_Add_TimePeriods_TemplateID] FOREIGN KEY ([TemplateID]) REFERENCES [dbo].[ProgramTemplates] ([TemplateID]);

ALTER TABLE [dbo].[ProgramTemplateAddtionalTimePeriod] ADD CONSTRAINT [Fk_ProgramTemplate_Addtional_TimePeriods_TemplateID] FOREIGN KEY ([TemplateID]) REFERENCES [dbo].[ProgramTemplates] ([TemplateID]);


-- The global thresholds ABPMStudyDBContext reads (IsGlobal) and only ever updates: brachial as the seeded Default standard
-- (awake 135/85, asleep 120/70) with the 24-hour 130/80 of the JNC and ESH summaries; central as the thresholds window's
-- default for global thresholds (SetDefaultForGlobalThreshold).
INSERT INTO [dbo].[Thresholds] ([AwakeSystolic], [AwakeDiastolic], [AsleepSystolic], [AsleepDiastolic], [OverallSystolic], [OverallDiastolic], [IsGlobal], [GlobalStandard], [CreatedBy], [CreatedOn])
VALUES (135, 85, 120, 70, 130, 80, 'Y', 'Default', '001', GETUTCDATE());

INSERT INTO [dbo].[CentralThresholds] ([CPPAwake], [CAPAwake], [CAIXAwake], [CAIX75Awake], [CPPAsleep], [CAPAsleep], [CAIXAsleep], [CAIX75Asleep], [CentralAwakeSystolic], [CentralAsleepSystolic], [IsGlobal], [IsAwakeActive], [CreatedBy], [CreatedOn])
VALUES (50, 0, 0, 0, 50, 0, 0, 0, 130, 130, 1, 1, '001', GETUTCDATE());
