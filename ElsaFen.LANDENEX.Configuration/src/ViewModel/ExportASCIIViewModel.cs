/*
 * Lets the ASCII export settings in an ExportASCIIContainer be edited and restored to defaults.
 * The default command asks ConfigurationModel for the Export section's defaults, which it places
 * into a fresh ConfigurationContainerBuilder. It then copies each ASCII option from the builder's
 * export container onto the container already held here instead of replacing it. If no default XML
 * comes back, or the default ASCII container is null, the current settings stay unchanged. Whether
 * the central blood pressure option is shown follows the white-label feature switch.
 */
using ElsaFen.LANDENEX.Helper;
using System.Windows;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;
using ElsaFen.LANDENEX.WhiteLabel;

namespace ElsaFen.LANDENEX.Configuration.ViewModel
{
    public class ExportASCIIViewModel : ViewModelBase
    {
        public ExportASCIIViewModel(ExportASCIIContainer exportASCIIContainer)
        {
            ExportASCIIContainer = exportASCIIContainer;
            // The parameter passed to the command is not used.
            _exportASCIIDefaultCommand = new RelayCommand((p) => { ExecuteExportASCIIDefaultCommand(); });
        }

        private RelayCommand _exportASCIIDefaultCommand;
        public RelayCommand ExportASCIIDefaultCommand
        {
            get { return _exportASCIIDefaultCommand; }
            set
            {
                base.SetProperty(ref _exportASCIIDefaultCommand, value, () => ExportASCIIDefaultCommand);
            }
        }

        private ExportASCIIContainer _exportASCIIContainer;
        public ExportASCIIContainer ExportASCIIContainer
        {
            get { return _exportASCIIContainer; }
            set { base.SetProperty(ref _exportASCIIContainer, value, () => ExportASCIIContainer); }
        }

        /// <summary>
        /// Expression-bodied, so the white-label configuration is read again on every access rather
        /// than cached.
        /// </summary>
        public Visibility IncludeCbpVisibility => WhiteLabel.Configuration.Instance.Features.CentralBloodPressure.Visibility();

        private void ExecuteExportASCIIDefaultCommand()
        {
            // Writes into the ExportASCIIContainer property while reading from the parameter,
            // whose name differs only in letter case; the instance held by the view model keeps
            // its identity while its values change.
            void SetAsciiContainerDefaultValue(ExportASCIIContainer exportAsciiContainer)
            {
                if (exportAsciiContainer == null)
                {
                    return;
                }

                ExportASCIIContainer.IsAllAsleepEditedBps = exportAsciiContainer.IsAllAsleepEditedBps;
                ExportASCIIContainer.IsAllAsleepOmittedBps = exportAsciiContainer.IsAllAsleepOmittedBps;
                ExportASCIIContainer.IsAllAwakeEditedBps = exportAsciiContainer.IsAllAwakeEditedBps;
                ExportASCIIContainer.IsAllAwakeOmittedBps = exportAsciiContainer.IsAllAwakeOmittedBps;
                ExportASCIIContainer.IsAllEditedBps = exportAsciiContainer.IsAllEditedBps;
                ExportASCIIContainer.IsAllOmittedBps = exportAsciiContainer.IsAllOmittedBps;
                ExportASCIIContainer.IsAmuConfiguration = exportAsciiContainer.IsAmuConfiguration;
                ExportASCIIContainer.IsDemographics = exportAsciiContainer.IsDemographics;
                ExportASCIIContainer.IsQuotedNumber = exportAsciiContainer.IsQuotedNumber;
                ExportASCIIContainer.IsQuotedString = exportAsciiContainer.IsQuotedString;
                ExportASCIIContainer.IsStatistics = exportAsciiContainer.IsStatistics;
                ExportASCIIContainer.SelectedDelimiters = exportAsciiContainer.SelectedDelimiters;
                ExportASCIIContainer.IsIncludeCBP = exportAsciiContainer.IsIncludeCBP; 
            }

            ConfigurationModel configurationModel = new ConfigurationModel();
            ConfigurationContainerBuilder builder = new ConfigurationContainerBuilder();

            // Only the Export section is requested; the ASCII settings are one part of
            // builder.ExportContainer.
            var model = configurationModel.GetDefaultConfig(ConfigSection.Export, builder);
            if (model.ConfigurationXml != null)
            {
                SetAsciiContainerDefaultValue(builder.ExportContainer.ExportASCIIContainer);
            }
        }
    }
}
