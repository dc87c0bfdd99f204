/*
 * Checks a stored database connection configuration at startup and reports the outcome through the
 * process exit code. Command-line options pick the connection tester, the instance finder and the
 * UI culture. A stored configuration that passes the test ends the app at once. Otherwise the SQL
 * instances that were found are offered in a configuration window, which shares the tester and the
 * view model. OnExit returns 2 for bad arguments, 0 for a working stored configuration and 1 when
 * the window closes without saving, and leaves the code unchanged after a save.
 */
using CommandLine;
using ElsaFen.LANDENEX.DatabaseConnection;
using ElsaFen.LANDENEX.DatabaseConnection.ConnectionTester;
using ElsaFen.LANDENEX.DatabaseConnection.SqlInstanceFinder;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.MessageBoxDialog.ViewModel;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Threading;
using System.Threading;
using ElsaFen.LANDENEX.LANDENEXConnectionConfigurator.Properties;
using ElsaFen.LANDENEX.Logger;

namespace ElsaFen.LANDENEX.LANDENEXConnectionConfigurator
{
    public class App : Application
    {
        #region Fields

        /// <summary>
        /// Created only when the window is shown, so it stays null on both early-exit paths.
        /// </summary>
        private DbConnectionConfigurationViewModel model;
        private IDbConnectionTester connectionTester;
        private ISqlInstanceFinder instanceFinder;
        /// <summary>
        /// Set in OnStartup and read in OnExit to choose the exit code.
        /// </summary>
        private bool errorsParsing = false;
        private bool existingConfigurationWorks = false;

        #endregion Fields

        #region Methods

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // Either callback runs here before parsing returns, so the tester, the finder and the
            // culture are set before the checks below. After a parse failure they stay null, which
            // is why the errorsParsing check must come first.
            CommandLine.Parser.Default.ParseArguments<DbConnectionConfigurationOptions>(e.Args)
                .WithParsed<DbConnectionConfigurationOptions>(InitializeApplication)
                .WithNotParsed<DbConnectionConfigurationOptions>(LogErrors);

            if(errorsParsing)
            {
                // Close the app if errors have occured while parsing args
                App.Current.Shutdown();
                return;
            }

            DbConnectionConfiguration existingConfiguration = DbConnectionConfiguration.ReadFromFile();

            // A null result skips the test and goes straight to the configuration window.
            if(existingConfiguration != null && connectionTester.TestConnection(existingConfiguration))
            {
                // Close the app if the existing connection configuration works correctly
                existingConfigurationWorks = true;
                App.Current.Shutdown();
                return;
            }

            IEnumerable<string> instances = instanceFinder.FindInstances();
            model = new DbConnectionConfigurationViewModel(instances);

            new DbConnectionConfigurationWindow(connectionTester, model).Show();
        }

        private void InitializeApplication(DbConnectionConfigurationOptions options)
        {
            // Test mode "Database" means we'll test SQL logins
            connectionTester = options.WindowsAuthentication == "Database"
                ? (IDbConnectionTester) new DatabaseWithSpecifiedLoginConnectionTester()
                : new InstanceWithWindowsAuthenticationConnectionTester();

            // Search for all instances, including remote if specified
            instanceFinder = !options.ShowRemoteInstances
                ? (ISqlInstanceFinder) new LocalSqlInstanceFinder()
                : new AllSqlInstanceFinder();

            // Localization
            SetupLocalization(options.LCID);
        }

        private void LogErrors(IEnumerable<CommandLine.Error> errors)
        {
            errorsParsing = true;

            foreach(var error in errors)
            {
                Log.Instance.Write(error.ToString(), string.Empty);

                System.Console.WriteLine(error.ToString());
            }
        }

        private static void SetupLocalization(int lcid)
        {
            // An LCID with no matching culture makes the CultureInfo constructor throw during
            // startup; the default 1033 is valid.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(lcid);

            // Setting up resources
            LocalizationManager.Instance().LocalizationProvider = new LocalizationProvider(typeof(Resources).FullName, typeof(App).Assembly);
        }

        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);

            // The checks run in this order because model is null on both earlier exit paths, and
            // reading ConfigurationSaved there would fail.
            if(errorsParsing)
            {
                // There was an error parsing args, sending code 2
                e.ApplicationExitCode = 2;
                return;
            }

            if (existingConfigurationWorks)
            {
                // Existing configuration is valid, sending code 0
                e.ApplicationExitCode = 0;
                return;
            }

            // If new configuration was saved, don't change anything, else send code 1 which means
            // that user cancelled the dialog session
            if (!model.ConfigurationSaved)
            {
                e.ApplicationExitCode = 1;
            }
        }

        #endregion Methods
    }
}
