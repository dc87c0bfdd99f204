/*
 * Lets the user pick, create or delete a named configuration and make one of them current. The
 * list of names comes from ConfigurationModel and is reloaded after each create or delete. The
 * selection starts at the configuration the model reports as previous, and returns to it after a
 * delete. OK records the choice in the model, builds every settings section through
 * ConfigurationContainerBuilder, copies the sections into the LandenexConfiguration singleton and
 * notifies listeners before closing. Cancel closes without touching the model or the singleton.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using ElsaFen.LANDENEX.AppConfig;
using ElsaFen.LANDENEX.Configuration.Properties;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;

namespace ElsaFen.LANDENEX.Configuration.ViewModel
{
    /// <summary>
    /// View model for "Select/Edit Configurations": create, delete and select a named configuration.
    /// </summary>
    public class PreferenceViewModel : ViewModelBase
    {
        private readonly ConfigurationModel _configurationModel = new ConfigurationModel();
        private string _selectedConfiguration;
        private string _newConfigurationName;

        /// <summary>
        /// The configurations stored in the database (not deleted), by name.
        /// </summary>
        public ObservableCollection<string> Configurations { get; private set; }

        public string SelectedConfiguration
        {
            get { return _selectedConfiguration; }
            set { SetProperty(ref _selectedConfiguration, value, () => SelectedConfiguration); }
        }

        public string NewConfigurationName
        {
            get { return _newConfigurationName; }
            set { SetProperty(ref _newConfigurationName, value, () => NewConfigurationName); }
        }

        public RelayCommand NewConfigurationCommand { get; set; }
        public RelayCommand DeleteConfigurationCommand { get; set; }
        public RelayCommand PreferenceOkCommand { get; set; }
        public RelayCommand PreferenceCancelCommand { get; set; }

        public PreferenceViewModel()
        {
            Configurations = new ObservableCollection<string>();
            LoadConfigurations();
            SelectedConfiguration = _configurationModel.GetPreviousConfiguration();

            NewConfigurationCommand = new RelayCommand(p => ExecuteNewConfigurationCommand(), p => !string.IsNullOrWhiteSpace(NewConfigurationName));
            DeleteConfigurationCommand = new RelayCommand(p => ExecuteDeleteConfigurationCommand(), p => CanDeleteConfiguration());
            PreferenceOkCommand = new RelayCommand(p => ExecutePreferenceOkCommand(), p => !string.IsNullOrEmpty(SelectedConfiguration));
            PreferenceCancelCommand = new RelayCommand(p => RaiseClose(this, EventArgs.Empty));
        }

        private void LoadConfigurations()
        {
            Configurations.Clear();
            // Names are the keys of the model's configuration list, sorted so the display order
            // does not depend on the order the model returns them in.
            foreach (var name in _configurationModel.GetConfigList().Keys.OrderBy(n => n))
            {
                Configurations.Add(name);
            }
        }

        private void ExecuteNewConfigurationCommand()
        {
            // When the command runs through its CanExecute, blank input is already rejected, so
            // the trimmed name is not empty; the trim keeps stray spaces out of the stored name.
            var name = NewConfigurationName.Trim();
            // When saving reports false, the typed name, the list and the selection stay as they
            // were and no message is shown.
            if (_configurationModel.SaveConfiguration(name))
            {
                LoadConfigurations();
                SelectedConfiguration = name;
                NewConfigurationName = string.Empty;
                WpfMessageBox.Show(Translate("NewConfigurationCreated", "New configuration created."));
            }
        }

        /// <summary>
        /// The configuration in use and the default configuration (the installer's, always listed) cannot be deleted.
        /// </summary>
        private bool CanDeleteConfiguration()
        {
            // The comparisons ignore case, so default or DEFAULT is protected as well. The
            // configuration currently loaded in LandenexConfiguration also cannot be removed while
            // the application uses it.
            return !string.IsNullOrEmpty(SelectedConfiguration) && !string.Equals(SelectedConfiguration, "Default", StringComparison.OrdinalIgnoreCase)
                   && !string.Equals(SelectedConfiguration, LandenexConfiguration.Instance.ConfigurationName, StringComparison.OrdinalIgnoreCase);
        }

        private void ExecuteDeleteConfigurationCommand()
        {
            var answer = WpfMessageBox.Show(Translate("DeleteConfigurationMsg", "Do you want to delete the selected configuration?"),
                Translate("DeleteConfiguration", "Delete Configuration"), null, WpfMessageBoxButton.YesNo, WpfMessageBoxImage.Question);
            // Any answer other than Yes cancels the delete.
            if (answer != WpfMessageBoxResult.Yes)
            {
                return;
            }

            if (_configurationModel.DeleteConfiguration(SelectedConfiguration))
            {
                LoadConfigurations();
                // The deleted name is gone from the list, so the selection moves to whatever the
                // model now reports as the previous configuration.
                SelectedConfiguration = _configurationModel.GetPreviousConfiguration();
                WpfMessageBox.Show(Translate("ConfigurationDeleted", "Configuration deleted."));
            }
        }

        /// <summary>
        /// Makes the selected configuration the current one and hands its settings to the application.
        /// </summary>
        private void ExecutePreferenceOkCommand()
        {
            try
            {
                SetBusyCursor(true);
                _configurationModel.SetSeletedConfiguration(SelectedConfiguration);

                var builder = new ConfigurationContainerBuilder();
                // The builder passed in is read afterwards for every section container, while the
                // returned container supplies only the configuration XML.
                var container = _configurationModel.GetConfigByName(SelectedConfiguration, builder);
                var configuration = LandenexConfiguration.Instance;
                configuration.ConfigurationXml = container.ConfigurationXml;
                configuration.ConfigurationName = SelectedConfiguration;
                configuration.LandenexHardware = builder.HardwareContainer;
                configuration.LandenexData = builder.DataContainer;
                configuration.LandenexDisplay = builder.DisplayContainer;
                configuration.LandenexDiaryComments = builder.DiaryCommentsContainer;
                configuration.LandenexEmail = builder.EmailContainer;
                configuration.LandenexReport = builder.ReportContainer;
                configuration.LandenexExport = builder.ExportContainer;
                // The stored format name is resolved to the matching entry of the report
                // collection; when no entry matches, FirstOrDefault leaves it null.
                if (builder.ReportContainer != null)
                {
                    var formats = builder.ReportContainer.ReportFormatContainer;
                    formats.SelectedReportFormatName = formats.ReportCollection.FirstOrDefault(r => r.Name.Equals(formats.SelectedReportFomatName));
                }
                // Called only after every section has been assigned, so listeners see the whole
                // new configuration at once.
                configuration.NotifySettingsUpdated();
            }
            finally
            {
                SetBusyCursor(false);
            }

            // Reached only when the block above completes. If it throws, finally still restores
            // the cursor, but the exception propagates and the window stays open.
            RaiseClose(this, EventArgs.Empty);
        }

        private static string Translate(string key, string defaultValue)
        {
            return new LocalizationData(key, defaultValue, typeof(Resources)).Value.ToString();
        }
    }
}
