-- 1.2.0: each user's folder of AWPv3 patient files.
ALTER TABLE [LANDENEXSys].[dbo].[LANDENEXUsers] ADD [ImportV3PatientFileLocation] varchar(max) NULL;
