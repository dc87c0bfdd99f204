-- 1.0.0: the table recording the applied schema versions.
IF OBJECT_ID(N'[LANDENEXSys].[dbo].[SchemaVersion]') IS NULL
    CREATE TABLE [LANDENEXSys].[dbo].[SchemaVersion]
    (
        [Major] int NOT NULL,
        [Minor] int NOT NULL,
        [Revision] int NOT NULL,
        [Applied] datetime NOT NULL,
        [Comment] nvarchar(max) NULL,
        CONSTRAINT [PK_SchemaVersion] PRIMARY KEY ([Major], [Minor], [Revision])
    );
