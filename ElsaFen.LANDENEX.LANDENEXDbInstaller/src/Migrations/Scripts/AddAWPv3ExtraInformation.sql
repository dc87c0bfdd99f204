-- 1.5.0: the file version read with a study's monitor configuration.
ALTER TABLE [LANDENEX].[dbo].[PatientProgramMonitorConfiguration] ADD [Version] varchar(max) NULL;
