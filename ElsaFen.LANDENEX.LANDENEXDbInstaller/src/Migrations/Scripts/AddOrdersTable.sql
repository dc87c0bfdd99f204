-- 1.7.0: the orders table (order expiry required until 1.11.0).
USE [LANDENEX];
CREATE TABLE [dbo].[Orders]
(
    [OrderID] int IDENTITY(1,1) NOT NULL,
    [PatientID] bigint NOT NULL,
    [StudyReference] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [OrderDate] varchar(max) NOT NULL,
    [OrderExpiry] varchar(max) NOT NULL,
    [InterpretingPhysicianID] bigint NULL,
    [ReferringPhysicianID] bigint NULL,
    [ReasonForTest] varchar(max) /*ENCRYPTED*/ NULL,
    [SiteNumber] varchar(max) /*ENCRYPTED*/ NULL,
    [StudyNumber] varchar(max) /*ENCRYPTED*/ NULL,
    [Note1] varchar(max) /*ENCRYPTED*/ NULL,
    [Note2] varchar(max) /*ENCRYPTED*/ NULL,
    CONSTRAINT [PK_Orders] PRIMARY KEY ([OrderID])
);
ALTER TABLE [dbo].[Orders] ADD CONSTRAINT [FK_Order_InterpretingPhysician] FOREIGN KEY ([InterpretingPhysicianID]) REFERENCES [dbo].[Physicians] ([PhysicianID]);
ALTER TABLE [dbo].[Orders] ADD CONSTRAINT [FK_Order_Patients] FOREIGN KEY ([PatientID]) REFERENCES [dbo].[Patients] ([PatientID]);
ALTER TABLE [dbo].[Orders] ADD CONSTRAINT [FK_Order_ReferringPhysician] FOREIGN KEY ([ReferringPhysicianID]) REFERENCES [dbo].[Physicians] ([PhysicianID]);
