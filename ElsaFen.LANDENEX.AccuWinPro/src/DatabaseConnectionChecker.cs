/*
 * Ensures a database connection configuration exists: a readable saved file passes at once,
 * otherwise local SQL instances are offered in a modal configuration window and the result is
 * whether the user saved one.
 */
using System.Collections.Generic;
using ElsaFen.LANDENEX.DatabaseConnection;
using ElsaFen.LANDENEX.DatabaseConnection.ConnectionTester;
using ElsaFen.LANDENEX.DatabaseConnection.SqlInstanceFinder;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.MessageBoxDialog.ViewModel;

namespace ElsaFen.LANDENEX.AccuWinPro
{
    public class DatabaseConnectionChecker
    {
        private IEnumerable<string> instances;

        private IDbConnectionTester tester;

        public bool CheckDatabaseConnection()
        {
            DbConnectionConfiguration configuration = DbConnectionConfiguration.ReadFromFile();

            if (configuration != null) return true;

            instances = new LocalSqlInstanceFinder().FindInstances();
            tester = new DatabaseWithSpecifiedLoginConnectionTester();

            DbConnectionConfigurationViewModel viewModel = new DbConnectionConfigurationViewModel(instances);
            // ShowDialog blocks until the window closes, so ConfigurationSaved is read only after
            // the user has finished.
            new DbConnectionConfigurationWindow(tester, viewModel).ShowDialog();

            return viewModel.ConfigurationSaved;
        }
    }
}
