/*
 * Declares schema migration 1.3.0, which executes AddDiaryComments.sql inside the base class
 * transaction. On success it records this version with its description, so later runs see the row
 * and skip the script.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

namespace ElsaFen.LANDENEX.LANDENEXDbInstaller.Migrations
{
    public class AddDiaryComments : SqlMigration
    {
        public AddDiaryComments(string connectionString, IEnumerable<SqlParameter> whiteLabelParameters, string collationName) : base(connectionString, whiteLabelParameters, collationName)
        {
        }

        protected override string GetFileName()
        {
            // Looked up in the Migrations/Scripts folder next to the running assembly; a missing
            // file makes ReadAllText throw and the transaction roll back.
            return "AddDiaryComments.sql";
        }

        protected override int GetMajorVersion()
        {
            return 1;
        }

        protected override int GetMinorVersion()
        {
            return 3;
        }

        protected override int GetRevisionVersion()
        {
            return 0;
        }

        protected override string GetMigrationDescription()
        {
            return "Additional diary comments added to the configuration and template.";
        }

        /// <summary>
        /// No precondition, so Update can always proceed.
        /// </summary>
        protected override bool GetCanRunMigration()
        {
            return true;
        }
    }
}
