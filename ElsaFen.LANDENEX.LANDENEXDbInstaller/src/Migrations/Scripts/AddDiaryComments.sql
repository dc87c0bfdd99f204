-- 1.3.0: the diary comment of each brachial and central reading.
USE [LANDENEX];
ALTER TABLE [dbo].[PatientProgramBrachialBPdata] ADD [DiaryComment] varchar(max) NOT NULL CONSTRAINT [DF_PatientProgramBrachialBPdata_DiaryComment] DEFAULT ('');
ALTER TABLE [dbo].[PatientProgramCentralBPData] ADD [DiaryComment] varchar(max) NOT NULL CONSTRAINT [DF_PatientProgramCentralBPData_DiaryComment] DEFAULT ('');
