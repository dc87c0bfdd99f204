-- 1.1.0: SphygmoCor for the programs, SequenceName for the additional time periods.
-- Columns that existing rows must fill get an empty (or false) default and stay unencrypted.
USE [LANDENEX];
ALTER TABLE [dbo].[ProgramTemplates] ADD [SphygmoCor] bit NOT NULL CONSTRAINT [DF_ProgramTemplates_SphygmoCor] DEFAULT (0);
ALTER TABLE [dbo].[PatientProgramMonitorConfiguration] ADD [SphygmoCor] varchar(max) /*ENCRYPTED*/ NULL;
ALTER TABLE [dbo].[PatientProgramPrescribe] ADD [SphygmoCor] varchar(max) NOT NULL CONSTRAINT [DF_PatientProgramPrescribe_SphygmoCor] DEFAULT ('');
ALTER TABLE [dbo].[ProgramTemplateAddtionalTimePeriod] ADD [SequenceName] varchar(max) NOT NULL CONSTRAINT [DF_ProgramTemplateAddtionalTimePeriod_SequenceName] DEFAULT ('');
ALTER TABLE [dbo].[PrescribeAdditionalTimePeriod] ADD [SequenceName] varchar(max) NOT NULL CONSTRAINT [DF_PrescribeAdditionalTimePeriod_SequenceName] DEFAULT ('');
ALTER TABLE [dbo].[PatientProgramAdditionalTimePeriod] ADD [SequenceName] varchar(max) NOT NULL CONSTRAINT [DF_PatientProgramAdditionalTimePeriod_SequenceName] DEFAULT ('');
