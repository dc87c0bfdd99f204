-- Creates the AuditTrail database in the server's default data folder with the server collation.
IF DB_ID(N'AuditTrail') IS NULL
    CREATE DATABASE [AuditTrail];
