/*
 * Declares the migration that runs AddAWPv3ExtraInformation.sql, reporting version 1.5.0, a fixed
 * description and unconditional permission to run. The SqlMigration base receives these values
 * through the overrides below.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using ElsaFen.LANDENEX.LANDENEXDbInstaller;

namespace ElsaFen.LANDENEX.LANDENEXDbInstaller.Migrations
{
    public class AddAWPv3ExtraInformation : SqlMigration
    {
        /// <summary>
        /// Passes the connection string, white-label parameters and collation name to the base
        /// unchanged.
        /// </summary>
        public AddAWPv3ExtraInformation(string connectionString, IEnumerable<SqlParameter> whiteLabelParameters, string collationName) : base(connectionString, whiteLabelParameters, collationName)
        {
        }

        protected override string GetFileName()
        {
            return "AddAWPv3ExtraInformation.sql";
        }

        /// <summary>
        /// Major, minor and revision together give 1.5.0.
        /// </summary>
        protected override int GetMajorVersion()
        {
            return 1;
        }

        protected override int GetMinorVersion()
        {
            return 5;
        }

        protected override int GetRevisionVersion()
        {
            return 0;
        }

        protected override string GetMigrationDescription()
        {
            return "Column for AWPv3 file extra information added.";
        }

        /// <summary>
        /// Returns true with no check of the database, so this migration is never ruled out here.
        /// </summary>
        protected override bool GetCanRunMigration()
        {
            return true;
        }
    }
}
