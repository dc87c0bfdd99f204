/*
 * Declares schema migration 1.2.0, which runs the bundled script AddAWPv3FilesLocation.sql through
 * the SqlMigration pipeline. Once the script succeeds, the description below is recorded in
 * SchemaVersion in the same transaction.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

namespace ElsaFen.LANDENEX.LANDENEXDbInstaller.Migrations
{
    public class AddAWPv3FilesLocation : SqlMigration
    {
        public AddAWPv3FilesLocation(string connectionString, IEnumerable<SqlParameter> whiteLabelParameters, string collationName) : base(connectionString, whiteLabelParameters, collationName)
        {
        }

        protected override string GetFileName()
        {
            // The base class resolves this name under Migrations/Scripts beside the executing
            // assembly, so the script must be deployed there.
            return "AddAWPv3FilesLocation.sql";
        }

        protected override int GetMajorVersion()
        {
            return 1;
        }

        protected override int GetMinorVersion()
        {
            return 2;
        }

        protected override int GetRevisionVersion()
        {
            return 0;
        }

        protected override string GetMigrationDescription()
        {
            return "Column for AWPv3 file location path added.";
        }

        /// <summary>
        /// Returns true unconditionally, so Update never waits on a check or a user prompt.
        /// </summary>
        protected override bool GetCanRunMigration()
        {
            return true;
        }
    }
}
