using System.Collections.Generic;
using System.Linq;
using ElsaFen.LANDENEX.CommonFunctions;
using ElsaFen.LANDENEX.DatabaseConnection;
using ElsaFen.LANDENEX.Logger;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.AccuWinPro.Properties;


namespace ElsaFen.LANDENEX.AccuWinPro
{
    public static class InitializationCheck
    {
        #region Public static methods
        /// <summary>
        /// Validates the client and server before starting the application. Displays an error message if the client and/or server are invalid.
        /// </summary>
        /// <returns>True, if the client and server are on the correct version; otherwise, false.</returns>
        public static bool Validate()
        {
            DatabaseConnectionChecker checker = new DatabaseConnectionChecker();
            
            if (!checker.CheckDatabaseConnection())
            {
                WpfMessageBox.Show(Resources.DatabaseConnectionNotConfigured);
                return false;
            }
            
            var errors = DatabaseChecker.Validate().ToList();

            while (errors.Any())
            {
                HandleErrors(errors);
                DbConnectionConfiguration.DeleteFile();

                if (checker.CheckDatabaseConnection())
                {
                    ConnectionStringHelper.RefreshConfiguration();
                    errors = DatabaseChecker.Validate().ToList();
                }
                else
                {
                    WpfMessageBox.Show(Resources.DatabaseConnectionNotConfigured);
                    return false;
                }
            }

            if (!SchemaVersionChecker.Validate()) return false;

            errors = ModelDBContextChecker.Validate().ToList();

            if (!errors.Any()) return true;

            HandleErrors(errors);
            WpfMessageBox.Show(Resources.DatabaseSchemaInvalid);

            return false;
        }
        #endregion

        #region Private static methods
        /// <summary>
        /// Handles the errors by displaying and logging the error messages.
        /// </summary>
        /// <param name="errors">The errors.</param>
        private static void HandleErrors(IEnumerable<string> errors)
        {
            string errorMessage = string.Join(System.Environment.NewLine, errors);

            System.Console.WriteLine(errorMessage);
            Log.Instance.WriteError(string.Empty, errorMessage);

            WpfMessageBox.Show(errorMessage);
        }
        #endregion
    }
}
