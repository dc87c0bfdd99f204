-- 1.9.0: the study reference of a patient program.
ALTER TABLE [LANDENEX].[dbo].[PatientPrograms] ADD [StudyReference] varchar(max) /*ENCRYPTED*/ NULL;
