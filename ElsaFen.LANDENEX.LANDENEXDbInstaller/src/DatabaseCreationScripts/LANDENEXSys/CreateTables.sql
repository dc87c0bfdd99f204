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

-- The default configuration, in the shape ConfigurationContainerBuilder reads each section: the colours under the labels
-- the table, ABP graph and report read (the hourly graph reads its lines from the ABP graph list; nothing reads the average
-- graph list by label), the selected standard report format with its pages, and the diary comments the monitor records
-- (DeviceDiaryComments). Its root carries the name the code falls back to (Default); the Data tab's patient-file settings
-- start empty. Every configuration made in Preferences starts as a copy of it.
INSERT INTO [dbo].[SystemParameters] ([SysParamKey], [SysSection], [ParamValue], [ParamDescription])
VALUES ('Default', 'Configuration', N'<LANDENEX name="Default">
<Hardware />
<Data><DataPatientFile /></Data>
<Display>
<DisplayTable><ColorList>
    <ColorContainer Label="SelectionBarText" BrachialColor="255,255,255,255" CentralColor="255,255,255,255" />
    <ColorContainer Label="SelectionBarBackground" BrachialColor="255,51,153,255" CentralColor="255,51,153,255" />
    <ColorContainer Label="SytolicText" BrachialColor="255,192,0,0" CentralColor="255,192,0,0" />
    <ColorContainer Label="SystolicBackground" BrachialColor="255,255,255,255" CentralColor="255,255,255,255" />
    <ColorContainer Label="DiastolicText" BrachialColor="255,0,0,192" CentralColor="255,0,0,192" />
    <ColorContainer Label="DiastolicBackground" BrachialColor="255,255,255,255" CentralColor="255,255,255,255" />
</ColorList></DisplayTable>
<DisplayABPGraph><ColorList>
    <ColorContainer Label="sysBPLine" BrachialColor="255,255,0,0" CentralColor="255,255,0,0" />
    <ColorContainer Label="diaBPLine" BrachialColor="255,0,0,255" CentralColor="255,0,0,255" />
    <ColorContainer Label="ThresholdLine" BrachialColor="255,0,128,0" CentralColor="255,0,128,0" />
    <ColorContainer Label="Threshold" BrachialColor="255,128,128,128" CentralColor="255,128,128,128" />
    <ColorContainer Label="PressurePoints" BrachialColor="255,192,192,192" CentralColor="255,192,192,192" />
    <ColorContainer Label="WhiteCoatPeriod" BrachialColor="255,255,228,181" CentralColor="255,255,228,181" />
    <ColorContainer Label="EventMarker" BrachialColor="255,255,140,0" CentralColor="255,255,140,0" />
    <ColorContainer Label="AboveThreshold" BrachialColor="255,255,99,71" CentralColor="255,255,99,71" />
    <ColorContainer Label="BelowThreshold" BrachialColor="255,144,238,144" CentralColor="255,144,238,144" />
    <ColorContainer Label="BrachialHeartRateLine" BrachialColor="255,128,0,128" CentralColor="255,128,0,128" />
    <ColorContainer Label="MAPLine" BrachialColor="255,0,128,128" CentralColor="255,0,128,128" />
    <ColorContainer Label="PPLine" BrachialColor="255,210,105,30" CentralColor="255,210,105,30" />
    <ColorContainer Label="PPRLine" BrachialColor="255,128,128,0" CentralColor="255,128,128,0" />
    <ColorContainer Label="CentralSysApplanationLine" BrachialColor="255,255,105,180" CentralColor="255,255,105,180" />
    <ColorContainer Label="CentralDiaApplanationLine" BrachialColor="255,30,144,255" CentralColor="255,30,144,255" />
    <ColorContainer Label="CentralPulsePressureApplanationLine" BrachialColor="255,139,69,19" CentralColor="255,139,69,19" />
</ColorList></DisplayABPGraph>
<DisplayAvgGraph><ColorList /></DisplayAvgGraph>
</Display>
<DiaryComments><CommentCollection>
    <Comment CommentText="Sitting" />
    <Comment CommentText="Standing" />
    <Comment CommentText="LyingDown" />
    <Comment CommentText="Talking" />
    <Comment CommentText="Relaxing" />
    <Comment CommentText="Eating" />
    <Comment CommentText="Walking" />
    <Comment CommentText="Driving" />
    <Comment CommentText="FeelingStressed" />
    <Comment CommentText="Headache" />
    <Comment CommentText="Dizziness" />
    <Comment CommentText="HeartFlutters" />
    <Comment CommentText="Pain" />
    <Comment CommentText="Other" />
</CommentCollection></DiaryComments>
<Email />
<Report><ReportFormat SelectedReportFormat="Standard"><ReportFormat Name="Standard">
    <ReportPages SummaryPage="true" PatientInfoPage="true" StatisticsPage="true" EditedDataPage="true" HourlyAvgPage="true" />
</ReportFormat></ReportFormat></Report>
<Export />
</LANDENEX>', 'Default configuration');
INSERT INTO [dbo].[SystemParameters] ([SysParamKey], [SysSection], [ParamValue], [ParamDescription])
VALUES ('PreviousConfig', 'Configuration', 'Default', 'Last used configuration');

-- Login settings (UserParameter.WriteToXml): no password asked, no auto log-off.
INSERT INTO [dbo].[SystemParameters] ([SysParamKey], [SysSection], [ParamValue], [ParamDescription])
VALUES ('UserParameter', 'UserManagement', '<UserParameter><AuthenticationRequired>false</AuthenticationRequired><AutoLogOff>false</AutoLogOff><LogOffMins>0</LogOffMins><NumberOfAttempts>5</NumberOfAttempts></UserParameter>', 'Login settings');

-- Rows the code reads and updates but never creates, at their "off" or "none" values.
INSERT INTO [dbo].[SystemParameters] ([SysParamKey], [SysSection], [ParamValue], [ParamDescription])
VALUES ('Diagnostics', 'Diagnostics', 'OFF', 'Diagnostics logging');
INSERT INTO [dbo].[SystemParameters] ([SysParamKey], [SysSection], [ParamValue], [ParamDescription])
VALUES ('ExtraInformation', 'Diagnostics', 'OFF', 'Extra diagnostics information');
INSERT INTO [dbo].[SystemParameters] ([SysParamKey], [SysSection], [ParamValue], [ParamDescription])
VALUES ('LastSelectedGroup', 'Group', '', 'Last selected patient group');
INSERT INTO [dbo].[SystemParameters] ([SysParamKey], [SysSection], [ParamValue], [ParamDescription])
VALUES ('LatestOpenedMonitorConfigurationTemplate', 'ProgramMonitor', '0', 'Last opened monitor configuration template');

-- Brachial ABPM thresholds (mmHg) of the standards, as a DataSet (tables <Standard>Awake/<Standard>Asleep, columns Sys, Dia):
-- JNC7/AHA (JNC 7 report, 2003): awake 135/85, asleep 120/75;
-- ESH (ESH/ESC guidelines 2013): daytime 135/85, night-time 120/70. Default takes the ESH values.
-- The same values are used by the JNC and ESH interpretive summaries (026 JncSummaryModel, EshSummaryModel).
INSERT INTO [dbo].[SystemParameters] ([SysParamKey], [SysSection], [ParamValue], [ParamDescription])
VALUES ('BrachialThresholds', 'Thresholds', '<BrachialThresholds>
<DefaultAwake><Sys>135</Sys><Dia>85</Dia></DefaultAwake>
<DefaultAsleep><Sys>120</Sys><Dia>70</Dia></DefaultAsleep>
<JNC7AHAAwake><Sys>135</Sys><Dia>85</Dia></JNC7AHAAwake>
<JNC7AHAAsleep><Sys>120</Sys><Dia>75</Dia></JNC7AHAAsleep>
<ESHAwake><Sys>135</Sys><Dia>85</Dia></ESHAwake>
<ESHAsleep><Sys>120</Sys><Dia>70</Dia></ESHAsleep>
</BrachialThresholds>', 'Brachial ABPM thresholds of the standards');
