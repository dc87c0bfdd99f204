/*
 * Declares migration 1.10.0, which executes UpdateDefaultExportGDTConfiguration.sql and then
 * records the version in SchemaVersion in the same transaction. A rerun finds that row and does
 * nothing.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

namespace ElsaFen.LANDENEX.LANDENEXDbInstaller.Migrations
{
    public class UpdateDefaultExportGDTConfiguration : SqlMigration
    {
        public UpdateDefaultExportGDTConfiguration(string connectionString, IEnumerable<SqlParameter> whiteLabelParameters, string collationName) : base(connectionString, whiteLabelParameters, collationName)
        {
        }

        protected override string GetFileName()
        {
            // The base class reads this from the Migrations/Scripts folder next to the executing
            // assembly.
            return "UpdateDefaultExportGDTConfiguration.sql";
        }

        protected override int GetMajorVersion()
        {
            return 1;
        }

        protected override string GetMigrationDescription()
        {
            return "Update default value for GDT Configuration";
        }

        protected override int GetMinorVersion()
        {
            // The applied check compares Minor as an integer, so 10 is distinct from the 1 used by
            // AddSphygmoCorAndSequenceName.
            return 10;
        }

        protected override int GetRevisionVersion()
        {
            return 0;
        }

        /// <summary>
        /// No precondition or prompt is needed.
        /// </summary>
        protected override bool GetCanRunMigration()
        {
            return true;
        }
    }
}
