/*
 * Declares schema migration 1.1.0, which runs AddSphygmoCorAndSequenceName.sql through the shared
 * SqlMigration steps. The script and its SchemaVersion record commit together, and an existing
 * 1.1.0 row makes Update a no-op.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

namespace ElsaFen.LANDENEX.LANDENEXDbInstaller.Migrations
{
    public class AddSphygmoCorAndSequenceName : SqlMigration
    {
        public AddSphygmoCorAndSequenceName(string connectionString, IEnumerable<SqlParameter> whiteLabelParameters, string collationName) : base(connectionString, whiteLabelParameters, collationName)
        {
        }

        protected override string GetFileName()
        {
            // Combined by ReadScript with the assembly folder and Migrations/Scripts to build the
            // full script path.
            return "AddSphygmoCorAndSequenceName.sql";
        }

        protected override int GetMajorVersion()
        {
            return 1;
        }

        protected override int GetMinorVersion()
        {
            // Compared as an integer, so this 1 never matches the 10 or 11 used by later
            // migrations.
            return 1;
        }

        protected override int GetRevisionVersion()
        {
            return 0;
        }

        protected override string GetMigrationDescription()
        {
            return "SphygmoCor added for the programs and SequenceName added for additional time periods.";
        }

        protected override bool GetCanRunMigration()
        {
            return true;
        }
    }
}
