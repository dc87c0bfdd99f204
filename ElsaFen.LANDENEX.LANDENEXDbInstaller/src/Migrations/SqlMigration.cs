/*
 * Base class for versioned schema steps. The constructor opens a dedicated connection and copies
 * the white-label parameters into DynamicParameters that are later bound to each script.
 * CanRunMigration and Update each run inside a new transaction that commits on success or rolls
 * back and rethrows. Update returns early when SchemaVersion already holds the subclass's
 * major/minor/revision. Otherwise it executes the migration and inserts the version row in the
 * same transaction, so the change and its record commit or fail together.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using Dapper;

namespace ElsaFen.LANDENEX.LANDENEXDbInstaller.Migrations
{
    public abstract class SqlMigration : IDisposable
    {
        protected abstract string GetFileName();
        /// <summary>
        /// Relative to the folder of the executing assembly, not the working directory.
        /// </summary>
        private readonly string sqlUpdatesDirectory = "Migrations/Scripts";
        protected abstract int GetRevisionVersion();
        protected abstract int GetMinorVersion();
        protected abstract int GetMajorVersion();
        protected abstract string GetMigrationDescription();
        protected abstract bool GetCanRunMigration();

        public SqlMigration(string connectionString, IEnumerable<SqlParameter> whiteLabelParameters, string collationName)
        {
            // Stays open for the object's lifetime; the caller must Dispose to close it.
            SqlConnection = new SqlConnection(connectionString);
            SqlConnection.Open();

            Parameters = new DynamicParameters();

            foreach (var whiteLabelParameter in whiteLabelParameters)
            {
                Parameters.Add(whiteLabelParameter.ParameterName, whiteLabelParameter.Value);
            }

            CollationName = collationName;
        }

        protected SqlConnection SqlConnection { get; }
        /// <summary>
        /// Assigned afresh by WrapInTryCatch before each public call and null until then, so
        /// subclasses may use it only from code run inside those calls.
        /// </summary>
        protected SqlTransaction Transaction { get; private set; }
        protected DynamicParameters Parameters { get; }

        protected string CollationName { get; }

        public bool CanRunMigration()
        {
            // An exception is rethrown by WrapInTryCatch, so this false is only returned if
            // GetCanRunMigration itself returns false.
            var canRunMigration = false;

            WrapInTryCatch(() =>
            {
                canRunMigration = GetCanRunMigration();
            });

            return canRunMigration;
        }

        public void Update()
        {
            WrapInTryCatch(() =>
            {
                // When the version is already recorded, the early return still commits the empty
                // transaction.
                if (MigrationHasBeenApplied())
                {
                    return;
                }

                ExecuteMigration();
                // Recorded only after ExecuteMigration returns; a throw in either step rolls back
                // both.
                InsertMigrationApplication();
            });
        }

        private void WrapInTryCatch(Action runQuery)
        {
            Transaction = SqlConnection.BeginTransaction();
            try
            {
                runQuery();
                Transaction.Commit();
            }
            catch
            {
                Transaction.Rollback();
                throw;
            }
        }
	     
        /// <summary>
        /// For example, migration 1.3.0 looks for a row with Major=1, Minor=3, Revision=0; any
        /// count above zero counts as applied.
        /// </summary>
        protected virtual bool MigrationHasBeenApplied()
        {
            var hasSchemaQuery = @"SELECT count(*) FROM [LANDENEXSys].dbo.SchemaVersion
                          WHERE Major = @major AND Minor = @minor AND Revision = @revision";

            return SqlConnection.ExecuteScalar<int>(hasSchemaQuery,
                new { major = GetMajorVersion(), minor = GetMinorVersion(), revision = GetRevisionVersion() },
                Transaction) > 0;
        }

        protected virtual void ExecuteMigration()
        {
            var query = ReadScript();

            // Any encryption tag in the script text is replaced according to CollationName before
            // execution.
            query = ColumnEncryptionReplacer.ReplaceEncryptionTagIfUsed(query, CollationName);

            // Parameters supplies the white-label values, which the script references by name.
            SqlConnection.Execute(query, Parameters, Transaction);
        }

        private string ReadScript()
        {
            // For an assembly in C:\App and file AddDiaryComments.sql, this reads
            // C:\App\Migrations\Scripts\AddDiaryComments.sql.
            return File.ReadAllText(Path.Combine(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), sqlUpdatesDirectory), GetFileName()));
        }

        private void InsertMigrationApplication()
        {
            var recordMigrationVersion =
                @"INSERT INTO [LANDENEXSys].dbo.SchemaVersion(Major, Minor, Revision, Applied, Comment)
                          VALUES (@major, @minor, @revision, GETDATE(), @comment)";
            
            SqlConnection.Execute(recordMigrationVersion,
                new
                {
                    major = GetMajorVersion(),
                    minor = GetMinorVersion(),
                    revision = GetRevisionVersion(),
                    comment = GetMigrationDescription()
                }, Transaction);
        }

        public void Dispose()
        {
            // The null check covers instances disposed before any public call created a
            // transaction.
            Transaction?.Dispose();
            SqlConnection.Dispose();
        }
    }
}
