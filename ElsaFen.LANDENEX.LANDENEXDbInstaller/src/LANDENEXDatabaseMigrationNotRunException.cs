/*
 * Raised when a migration may not run (its check refused, e.g. the user closed the duplicate
 * patient ID question); the upgrade stops there.
 */
using System;

namespace ElsaFen.LANDENEX.LANDENEXDbInstaller
{
    public class LANDENEXDatabaseMigrationNotRunException : Exception
    {
        public LANDENEXDatabaseMigrationNotRunException(string migrationName)
            : base(migrationName)
        {
        }
    }
}
