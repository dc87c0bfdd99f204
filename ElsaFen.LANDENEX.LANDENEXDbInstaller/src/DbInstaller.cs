/*
 * Performs the installer's database update on the configured SQL Server instance and turns SQL
 * errors into a message that names another database owner. SetupDatabase calls the internal
 * UpdateDatabase overload. That overload reads connection settings, enables mixed-mode login when
 * SQL Server authentication is set, opens a system connection and records the current database
 * owners. It then hands a command on that connection to the private overload. The private overload
 * finds existing databases, optionally backs up and recreates them after confirmation, then brings
 * them online, ensures the server login, applies updates and sets the language, in that order.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using ElsaFen.LANDENEX.LANDENEXDbInstaller.Properties;
using ElsaFen.LANDENEX.CommonFunctions;
using ElsaFen.LANDENEX.DatabaseConnection;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Logger;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.MessageBoxDialog.View;

namespace ElsaFen.LANDENEX.LANDENEXDbInstaller
{
    public static class DbInstaller
    {
        /// <summary>
        /// Sets up the database.
        /// </summary>
        /// <param name="lcid">The LCID.</param>
        /// <returns>True if successful; otherwise, false.</returns>
        public static bool SetupDatabase(string lcid)
        {
            // Only these three SQL error numbers get the insufficient-privileges text; any other
            // SqlException falls to the second handler.
            bool IsInsufficientPrivilegesErrorNumber(int errorNumber)
            {
                return errorNumber == 262 || errorNumber == 916 || errorNumber == 18470;
            }

            // Starts as null because an exception thrown before the owner query completes leaves
            // it unassigned; the message code accepts a null list.
            IEnumerable<DatabaseManager.DatabaseOwner> databaseOwners = null;

            // Only SqlException is caught here, so any other exception reaches the caller; true is
            // returned only when every update step finishes.
            try
            {
                UpdateDatabase(lcid, out databaseOwners);
                return true;
            }
            catch (SqlException se) when (IsInsufficientPrivilegesErrorNumber(se.Number))
            {
                DisplayDBOwnerErrorMessage(
                    databaseOwners,
                    "InsufficientPrivileges",
                    "Insufficient privileges for updating [Product]. The following users are database owners and should run installer:");
                Log.Instance.WriteException(string.Empty, se);
                return false;
            }
            catch (SqlException se)
            {
                // This default text contains {0}, so the chosen owner name is inserted; the first
                // handler's default text has no placeholder, so string.Format leaves the owner out
                // of it.
                DisplayDBOwnerErrorMessage(databaseOwners, "SqlError", "Error reported during database update. User may not have necessary permission for database upgrade. Contact dbowner {0} to complete upgrade.");
                Log.Instance.WriteException(string.Empty, se);
                return false;
            }
        }

        private static void UpdateDatabase(
            SqlCommand sqlCommand,
            string lcid,
            DbAuthenticationMode authenticationMode)
        {
            // Materialized once because the same list is checked, backed up and brought online in
            // separate steps.
            var availableDatabases = DatabaseManager.FindAvailableDatabases(sqlCommand).ToList();
            String collationName = DatabaseManager.GetCollationName(sqlCommand);
            if (ShouldANewDatabaseBeCreated(availableDatabases))
            {
                DatabaseManager.BackupAndRemoveOldDatabases(sqlCommand, availableDatabases);
                DatabaseManager.CreateLANDENEXDatabases(sqlCommand.Connection, authenticationMode, collationName);
            }
            // Uses the list found before any recreation, so on a server with no databases an empty
            // list is passed here.
            DatabaseManager.BringDatabasesOnline(sqlCommand, availableDatabases);
            DatabaseManager.EnsureLandenexServerLoginExists(sqlCommand.Connection, authenticationMode);
            DatabaseManager.UpdateLANDENEXDatabases(sqlCommand.Connection.ConnectionString, collationName);
            DatabaseManager.ConfigureLanguage(sqlCommand.Connection, lcid);
        }

        private static bool ShouldANewDatabaseBeCreated(IEnumerable<DatabaseInfo> availableDatabases)
        {
            // True at once when nothing exists, with no prompt shown; otherwise the first dialog
            // must return anything but No, and only then is the Yes/No box shown, which must
            // return Yes.
            return !availableDatabases.Any() 
                || (OverwriteConfirmationMessageBox.ShowConfirmation() != OverwriteConfirmationMessageBox.ConfirmationResult.No
                    && WpfMessageBox.Show(Resources.DatabaseOverwriteConfirmation, Resources.Confirm_title, null, WpfMessageBoxButton.YesNo, WpfMessageBoxImage.Information) == WpfMessageBoxResult.Yes);
        }

        internal static void UpdateDatabase(string lcid, out IEnumerable<DatabaseManager.DatabaseOwner> dbOwners)
        {
            var dbSettings = DbConnectionConfiguration.ReadFromFile();

            if (dbSettings.AuthenticationMode == DbAuthenticationMode.SQLServerAuthenticationMode)
            {
                SqlServerMode.EnsureSqlServerMixedModeLoginIsEnabled(dbSettings.Instance);
            }

            // The command shares the system connection, and both are disposed when the update ends
            // or throws.
            using (var sysDbConnection = new SqlConnection(ConnectionStringHelper.SystemConnectionString(dbSettings.Instance)))
            using (var sqlCommand = new SqlCommand { CommandTimeout = 600, Connection = sysDbConnection })
            {
                sysDbConnection.Open();
                // Owners are read right after opening and before any change, so the out value is
                // already set for the error handlers even if a later step fails.
                dbOwners = DatabaseManager.GetLANDENEXDatabaseOwners(sysDbConnection);

                UpdateDatabase(sqlCommand, lcid, dbSettings.AuthenticationMode);
            }
        }

        internal static void DisplayDBOwnerErrorMessage(
            IEnumerable<DatabaseManager.DatabaseOwner> dbOwners,
            string errorMessageKey,
            string defaultValue)
        {
            string dbOwner = dbOwners?.FirstOrDefault(
                    o => o.Owner != $"{Environment.UserDomainName}\\{Environment.UserName}")?.Owner;

            string errorMessage = GetErrorMessage(dbOwner, errorMessageKey, defaultValue);

            WpfMessageBox.Show(errorMessage);
        }

        internal static string GetErrorMessage(
            string dbOwner,
            string errorMessageKey,
            string defaultValue)
        {
            var localizationManager = LocalizationManager.Instance();
            // The translated text for errorMessageKey, or defaultValue when no translation exists,
            // is used as a format string with the owner as {0}.
            return string.Format(
                localizationManager.Translate(
                    errorMessageKey,
                    defaultValue,
                    typeof(Resources)), dbOwner ?? string.Empty);
        }
    }
}
