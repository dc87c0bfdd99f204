-- Creates the LANDENEX database in the server's default data folder with the server collation.
IF DB_ID(N'LANDENEX') IS NULL
    CREATE DATABASE [LANDENEX];
