/*
 * Declares migration 1.0.0, which runs CreateSchemaVersionTable.sql. It changes the applied check
 * so that it first asks the LANDENEXSys catalog whether a SchemaVersion table exists, and only
 * then looks for its own version row. This lets the first migration run against a database where
 * the version table is not there yet.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Dapper;

namespace ElsaFen.LANDENEX.LANDENEXDbInstaller.Migrations
{
    public class CreateSchemaVersionTable : SqlMigration
    {
        public CreateSchemaVersionTable(string connectionString, IEnumerable<SqlParameter> whiteLabelParameters, string collationName) : base(connectionString, whiteLabelParameters, collationName)
        {
        }

        protected override string GetFileName()
        {
            return "CreateSchemaVersionTable.sql";
        }

        protected override int GetMajorVersion()
        {
            return 1;
        }

        protected override int GetMinorVersion()
        {
            return 0;
        }

        protected override int GetRevisionVersion()
        {
            return 0;
        }

        protected override string GetMigrationDescription()
        {
            return "Initial database script version recorded, date might not be accurate.";
        }

        protected override bool GetCanRunMigration()
        {
            return true;
        }

        protected override bool MigrationHasBeenApplied()
        {
            // Counts tables named SchemaVersion in LANDENEXSys; zero means the table is absent.
            var hasTableQuery = @"SELECT count(*) FROM [LANDENEXSys].sys.Tables
                          WHERE Name = 'SchemaVersion'";

            // The && short-circuits: when the count is zero, base.MigrationHasBeenApplied, which
            // selects from SchemaVersion, is never run, and false is returned so Update executes
            // the script.
            return SqlConnection.ExecuteScalar<int>(hasTableQuery,
                new { major = GetMajorVersion(), minor = GetMinorVersion(), revision = GetRevisionVersion() },
                Transaction) > 0 && base.MigrationHasBeenApplied();
        }
    }
}
