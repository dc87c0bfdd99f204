-- Tables of the AuditTrail database at schema version 1.0.0, as the data layer's store model (005 AuditTrailModel.ssdl) names them;
-- the columns and tables of later versions are added by the migrations (Migrations/Scripts).

USE [AuditTrail];

CREATE TABLE [dbo].[AuditTrails]
(
    [AuditTrailId] bigint IDENTITY(1,1) NOT NULL,
    [ActionTypeEnum] nvarchar(max) NOT NULL,
    [AuditModeEnum] nvarchar(max) NOT NULL,
    [AuditableEventId] bigint NOT NULL,
    [ChangeDescription] nvarchar(max) NULL,
    [UserId] nvarchar(max) NOT NULL,
    [XmlAuditEventDetails] nvarchar(max) NOT NULL,
    [CreatedBy] nvarchar(max) NOT NULL,
    [CreatedOn] datetime NOT NULL,
    CONSTRAINT [PK_AuditTrails] PRIMARY KEY ([AuditTrailId])
);

CREATE TABLE [dbo].[AuditTrailSearchCriteria]
(
    [SearchCriteriaId] bigint IDENTITY(1,1) NOT NULL,
    [SearchField] nvarchar(max) NOT NULL,
    [FieldDataType] nvarchar(max) NOT NULL,
    [Operators] nvarchar(max) NOT NULL,
    [PossibleValues] nvarchar(max) NULL,
    CONSTRAINT [PK_AuditTrailSearchCriteria] PRIMARY KEY ([SearchCriteriaId])
);

