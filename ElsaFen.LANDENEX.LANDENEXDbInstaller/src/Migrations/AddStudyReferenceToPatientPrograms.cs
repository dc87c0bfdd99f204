/*
 * Declares the migration that runs AddStudyReferenceToPatientPrograms.sql, reporting version
 * 1.9.0, a fixed description and unconditional permission to run. The SqlMigration base receives
 * these values through the overrides below.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using ElsaFen.LANDENEX.LANDENEXDbInstaller;

namespace ElsaFen.LANDENEX.LANDENEXDbInstaller.Migrations
{
    public class AddStudyReferenceToPatientPrograms : SqlMigration
    {
        /// <summary>
        /// Passes the connection string, white-label parameters and collation name to the base
        /// unchanged.
        /// </summary>
        public AddStudyReferenceToPatientPrograms(string connectionString, IEnumerable<SqlParameter> whiteLabelParameters, string collationName) : base(connectionString, whiteLabelParameters, collationName)
        {
        }

        protected override string GetFileName()
        {
            return "AddStudyReferenceToPatientPrograms.sql";
        }

        /// <summary>
        /// Together with the minor and revision overrides further down, this gives 1.9.0; the order
        /// in which overrides are declared has no effect.
        /// </summary>
        protected override int GetMajorVersion()
        {
            return 1;
        }

        protected override string GetMigrationDescription()
        {
            return "Add Study Reference field to Patient Programs";
        }

        protected override int GetMinorVersion()
        {
            return 9;
        }

        protected override int GetRevisionVersion()
        {
            return 0;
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
