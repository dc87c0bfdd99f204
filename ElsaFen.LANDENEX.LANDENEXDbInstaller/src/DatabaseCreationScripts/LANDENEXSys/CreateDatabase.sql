-- Creates the LANDENEXSys database in the server's default data folder with the server collation.
IF DB_ID(N'LANDENEXSys') IS NULL
    CREATE DATABASE [LANDENEXSys];
