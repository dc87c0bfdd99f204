/*
 * Declares migration 1.11.0, which runs UpdateOrderTable.sql through the SqlMigration pipeline.
 * The script and its SchemaVersion row commit together, and an existing 1.11.0 row turns Update
 * into a no-op.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

namespace ElsaFen.LANDENEX.LANDENEXDbInstaller.Migrations
{
    public class UpdateOrderTable : SqlMigration
    {
        public UpdateOrderTable(string connectionString, IEnumerable<SqlParameter> whiteLabelParameters, string collationName) : base(connectionString, whiteLabelParameters, collationName)
        {
        }

        protected override string GetFileName()
        {
            // Resolved relative to the assembly folder under Migrations/Scripts, so the file has
            // to ship alongside the installer.
            return "UpdateOrderTable.sql";
        }

        protected override int GetMajorVersion()
        {
            return 1;
        }

        protected override int GetMinorVersion()
        {
            return 11;
        }

        protected override int GetRevisionVersion()
        {
            return 0;
        }

        protected override string GetMigrationDescription()
        {
            return "Change the order table to make order expiry nullable.";
        }

        /// <summary>
        /// Returns true unconditionally, so the script runs whenever the version is not yet
        /// recorded.
        /// </summary>
        protected override bool GetCanRunMigration()
        {
            return true;
        }
    }
}
