/*
 * Declares migration 1.8.0, which runs UpdateDefaultExportConfiguration.sql through the shared
 * SqlMigration steps. When the script finishes, the version row is inserted in the same
 * transaction, and a 1.8.0 row already in SchemaVersion makes Update skip the script entirely.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

namespace ElsaFen.LANDENEX.LANDENEXDbInstaller.Migrations
{
    public class UpdateDefaultExportConfiguration : SqlMigration
    {
        public UpdateDefaultExportConfiguration(string connectionString, IEnumerable<SqlParameter> whiteLabelParameters, string collationName) : base(connectionString, whiteLabelParameters, collationName)
        {
        }

        protected override string GetFileName()
        {
            // Must exist under Migrations/Scripts beside the running assembly, or ReadAllText
            // throws and the transaction rolls back.
            return "UpdateDefaultExportConfiguration.sql";
        }

        protected override int GetMajorVersion()
        {
            return 1;
        }

        protected override string GetMigrationDescription()
        {
            return "Update default export configuration for XML and Button";
        }

        protected override int GetMinorVersion()
        {
            return 8;
        }

        protected override int GetRevisionVersion()
        {
            return 0;
        }

        /// <summary>
        /// Returns true unconditionally; nothing is checked before Update.
        /// </summary>
        protected override bool GetCanRunMigration()
        {
            return true;
        }
    }
}
