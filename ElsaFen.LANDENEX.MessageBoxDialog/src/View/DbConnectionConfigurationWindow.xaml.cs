/*
 * Lets the user choose the SQL Server instance and login mode. OK tests the choice with the tester the caller
 * gives and, when it connects, saves it and closes; otherwise the window says so and stays open. The window is
 * shown modeless by the connection configurator and modal by the main application, so it closes itself
 * rather than setting a dialog result.
 */
using System.Windows;
using System.Windows.Input;
using ElsaFen.LANDENEX.DatabaseConnection.ConnectionTester;
using ElsaFen.LANDENEX.MessageBoxDialog.ViewModel;

namespace ElsaFen.LANDENEX.MessageBoxDialog.View
{
    public partial class DbConnectionConfigurationWindow : Window
    {
        private readonly IDbConnectionTester connectionTester;
        private readonly DbConnectionConfigurationViewModel model;

        public DbConnectionConfigurationWindow(IDbConnectionTester connectionTester, DbConnectionConfigurationViewModel model)
        {
            InitializeComponent();
            this.connectionTester = connectionTester;
            this.model = model;
            DataContext = model;
        }

        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            model.Password = PasswordBox.Password;
        }

        private void OnOk(object sender, RoutedEventArgs e)
        {
            bool saved;
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                saved = model.SaveConfiguration(connectionTester);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }

            if (saved)
            {
                Close();
            }
        }

        private void OnCancel(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
