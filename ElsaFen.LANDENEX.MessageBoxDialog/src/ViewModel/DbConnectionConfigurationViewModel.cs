/*
 * Holds what the database connection window shows and edits: the SQL Server instances found, the chosen
 * instance and login mode, and whether a configuration that connects has been saved.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using ElsaFen.LANDENEX.DatabaseConnection;
using ElsaFen.LANDENEX.DatabaseConnection.ConnectionTester;

namespace ElsaFen.LANDENEX.MessageBoxDialog.ViewModel
{
    public class DbConnectionConfigurationViewModel : INotifyPropertyChanged
    {
        private string selectedInstance;
        private DbAuthenticationMode authenticationMode = DbAuthenticationMode.WindowsAuthentication;
        private bool connectionFailed;

        public DbConnectionConfigurationViewModel(IEnumerable<string> instances)
        {
            Instances = new ObservableCollection<string>(instances);
            selectedInstance = Instances.FirstOrDefault();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<string> Instances { get; }

        /// <summary>
        /// The chosen instance; the user may also type one that was not found.
        /// </summary>
        public string SelectedInstance
        {
            get { return selectedInstance; }
            set { selectedInstance = value; OnPropertyChanged(); }
        }

        public bool IsWindowsAuthentication
        {
            get { return authenticationMode == DbAuthenticationMode.WindowsAuthentication; }
            set { if (value) SetAuthenticationMode(DbAuthenticationMode.WindowsAuthentication); }
        }

        public bool IsSqlAuthentication
        {
            get { return authenticationMode == DbAuthenticationMode.SqlAuthentication; }
            set { if (value) SetAuthenticationMode(DbAuthenticationMode.SqlAuthentication); }
        }

        /// <summary>
        /// The password of the SQL login (a password box cannot be bound, so the view sets it).
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// True when the last configuration tried did not connect.
        /// </summary>
        public bool ConnectionFailed
        {
            get { return connectionFailed; }
            private set { connectionFailed = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// True once a configuration that connects has been saved.
        /// </summary>
        public bool ConfigurationSaved { get; private set; }

        /// <summary>
        /// Tests the chosen configuration and saves it to the configuration file when it connects.
        /// </summary>
        /// <returns>True if the configuration was saved.</returns>
        public bool SaveConfiguration(IDbConnectionTester connectionTester)
        {
            if (string.IsNullOrWhiteSpace(SelectedInstance))
            {
                ConnectionFailed = true;
                return false;
            }

            var configuration = new DbConnectionConfiguration(
                SelectedInstance.Trim(),
                authenticationMode,
                IsSqlAuthentication ? Password : null);

            ConnectionFailed = !connectionTester.TestConnection(configuration);
            if (ConnectionFailed)
            {
                return false;
            }

            configuration.SaveToFile();
            ConfigurationSaved = true;
            return true;
        }

        private void SetAuthenticationMode(DbAuthenticationMode mode)
        {
            authenticationMode = mode;
            OnPropertyChanged(nameof(IsWindowsAuthentication));
            OnPropertyChanged(nameof(IsSqlAuthentication));
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
