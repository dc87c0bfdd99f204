-- Tables of the LANDENEXSys database at schema version 1.0.0, as the data layer's store model (034 LANDENEXSysModel.ssdl) names them;
-- the columns and tables of later versions are added by the migrations (Migrations/Scripts).
-- Columns marked /*ENCRYPTED*/ are encrypted with Always Encrypted where the server supports it.

USE [LANDENEXSys];

CREATE TABLE [dbo].[InstallationParameters]
(
    [ParamKey] nvarchar(255) NOT NULL,
    [ParamValue] nvarchar(max) NOT NULL,
    [ParamDescription] nvarchar(max) NULL,
    CONSTRAINT [PK_InstallationParameters] PRIMARY KEY ([ParamKey])
);

CREATE TABLE [dbo].[LANDENEXHelpMaps]
(
    [HelpID] nvarchar(255) NOT NULL,
    [MapID] nvarchar(max) NOT NULL,
    [Topic] nvarchar(max) NULL,
    CONSTRAINT [PK_LANDENEXHelpMaps] PRIMARY KEY ([HelpID])
);

CREATE TABLE [dbo].[RoleHeader]
(
    [RoleID] varchar(255) NOT NULL,
    [RoleName] varchar(max) NOT NULL,
    [IsInternal] bit NOT NULL,
    CONSTRAINT [PK_RoleHeader] PRIMARY KEY ([RoleID])
);

CREATE TABLE [dbo].[RoleDetail]
(
    [RoleID] varchar(255) NOT NULL,
    [ModuleID] uniqueidentifier NOT NULL,
    CONSTRAINT [PK_RoleDetail] PRIMARY KEY ([RoleID], [ModuleID])
);

CREATE TABLE [dbo].[LANDENEXUsers]
(
    [UserID] varchar(255) NOT NULL,
    [UserName] varchar(max) /*ENCRYPTED*/ NOT NULL,
    [RoleID] varchar(255) NOT NULL,
    [Password] varchar(max) NOT NULL,
    [UserStatus] varchar(max) NULL,
    [CreatedBy] varchar(max) NULL,
    [CreatedOn] datetime NULL,
    [ModifiedBy] varchar(max) NULL,
    [ModifiedOn] datetime NULL,
    [ExportLocation] varchar(max) NULL,
    [ImportFileLocation] varchar(max) NULL,
    [ImportTemplateLocation] varchar(max) NULL,
    [ABPDataTabGraphType] varchar(max) NULL,
    [Deleted] varchar(max) NULL,
    CONSTRAINT [PK_LANDENEXUsers] PRIMARY KEY ([UserID])
);

CREATE TABLE [dbo].[SystemDefinitions]
(
    [ModuleID] uniqueidentifier NOT NULL,
    [Description] nvarchar(max) NULL,
    CONSTRAINT [PK_SystemDefinitions] PRIMARY KEY ([ModuleID])
);

CREATE TABLE [dbo].[SystemParameters]
(
    [SysParamKey] nvarchar(255) NOT NULL,
    [SysSection] nvarchar(max) NOT NULL,
    [ParamValue] nvarchar(max) NOT NULL,
    [ParamDescription] nvarchar(max) NOT NULL,
    CONSTRAINT [PK_SystemParameters] PRIMARY KEY ([SysParamKey])
);

ALTER TABLE [dbo].[RoleDetail] ADD CONSTRAINT [FK__RoleDetai__Modul__0F975522] FOREIGN KEY ([ModuleID]) REFERENCES [dbo].[SystemDefinitions] ([ModuleID]);

ALTER TABLE [dbo].[LANDENEXUsers] ADD CONSTRAINT [Fk_LANDENEXUser_RoleID] FOREIGN KEY ([RoleID]) REFERENCES [dbo].[RoleHeader] ([RoleID]);

-- One row per role name the code looks up (GetRoleID, AuthEngine.IsAdminUser): the seeded AWPV4 account (1) is the
-- first administrator; APPDEFAULT (3) is the internal account the application logs in by itself.
INSERT INTO [dbo].[RoleHeader] ([RoleID], [RoleName], [IsInternal]) VALUES ('1', 'Administrative', 0);
INSERT INTO [dbo].[RoleHeader] ([RoleID], [RoleName], [IsInternal]) VALUES ('2', 'User', 0);
INSERT INTO [dbo].[RoleHeader] ([RoleID], [RoleName], [IsInternal]) VALUES ('3', 'APP_DEFAULT_ADMIN', 1);

-- The default configuration (one element per configuration section) and the last used configuration.
INSERT INTO [dbo].[SystemParameters] ([SysParamKey], [SysSection], [ParamValue], [ParamDescription])
VALUES ('Default', 'Configuration', '<LANDENEX><Hardware /><Data /><Display /><DiaryComments /><Email /><Report /><Export /></LANDENEX>', 'Default configuration');
INSERT INTO [dbo].[SystemParameters] ([SysParamKey], [SysSection], [ParamValue], [ParamDescription])
VALUES ('PreviousConfig', 'Configuration', 'Default', 'Last used configuration');
