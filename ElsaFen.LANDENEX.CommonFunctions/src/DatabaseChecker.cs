/*
 * Checks that three named databases exist on the configured SQL Server and collects readable error
 * texts. Validate reloads the configuration, resets the shared static error list, then checks each
 * database in turn. The first error stops all later checks, so at most one message is returned.
 * Each message holds the failure text followed by the server, database and login details.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using Dapper;
using ElsaFen.LANDENEX.DatabaseConnection;
using ElsaFen.LANDENEX.CommonFunctions.Properties;

namespace ElsaFen.LANDENEX.CommonFunctions
{
    public static class DatabaseChecker
    {
        #region Members

        /// <summary>
        /// Set by Validate and read by the private helpers, so those helpers depend on Validate
        /// having run first.
        /// </summary>
        private static DbConnectionConfiguration configuration;
        private static List<string> errors;

        #endregion

        public static IEnumerable<string> Validate()
        {
            configuration = DbConnectionConfiguration.ReadFromFile();
            errors = new List<string>();

            ValidateDatabase("LANDENEX");
            ValidateDatabase("LANDENEXSys");
            ValidateDatabase("AuditTrail");

            return errors;
        }

        #region Non-Public Methods

        private static void ValidateDatabase(string dbName)
        {
            // Once one database has failed, the rest are skipped; for example, if the first
            // database is missing, the other two are never queried.
            if (errors.Count != 0)
            {
                return;
            }

            var connected = false;
            try
            {
                using (var conn = new SqlConnection(ConnectionStringHelper.ConnectionStringWithoutAlwaysEncrypted()))
                {
                    conn.Open();
                    // Records whether Open succeeded, so the catch can tell an unreachable server
                    // from a failing query.
                    connected = true;

                    var count = conn.QuerySingle<int>("SELECT COUNT(*) FROM master.dbo.sysdatabases WHERE name = @name", new { name = dbName });
                    if (count <= 0)
                    {
                        SaveError(Resources.DatabaseUnavailable, dbName);
                    }

                    conn.Close();
                }
            }
            catch (SqlException e)
            {
                // Error number 18456 keeps the server's own message; any other error before the
                // connection opened is reported as unreachable, and any error after it is reported
                // with the generic error prefix.
                if (e.Number == 18456)
                {
                    SaveError(string.Concat(e.Message, "\n"), dbName);
                }
                else if (!connected)
                {
                    SaveError(Resources.DatabaseUnreachable, dbName);
                }
                else
                {
                    SaveError(string.Concat(Resources.Error, " ", e.Message), dbName);
                }
            }
        }

        private static void SaveError(string error, string databaseName)
        {
            var errorMessage = new StringBuilder();
            errorMessage.AppendLine(error);
            errorMessage.AppendLine(GetDatabaseDetails(databaseName));

            errors.Add(errorMessage.ToString());
        }

        private static string GetDatabaseDetails(string dbName)
        {
            if (string.IsNullOrEmpty(dbName))
            {
                return string.Empty;
            }

            var result = new StringBuilder();
            result.AppendLine(Resources.ServerName + " " + ConnectionStringHelper.DatabaseServerName);
            result.AppendLine(Resources.DatabaseName + " " + dbName);
            result.AppendLine(GetUsername());
            return result.ToString();
        }

        private static string GetUsername()
        {
            // SQL authentication shows a fixed user name; any other mode shows the
            // Windows-authentication text instead.
            if (configuration.AuthenticationMode == DbAuthenticationMode.SqlAuthentication)
            {
                return Resources.UserName + " AccuWin_Admin";
            }

            return Resources.WindowsAuthentication;
        }

        #endregion
    }
}
