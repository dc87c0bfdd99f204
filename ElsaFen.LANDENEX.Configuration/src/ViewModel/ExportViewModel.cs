/*
 * Backs the Export tab: it holds the export settings container, wraps its ASCII section in a child
 * view model and lists the report format names the PDF export can choose from. Before saving, the
 * caller runs ValidateConfiguration, which asks GetValidationMessage for the first missing folder
 * or file name and shows it as a warning. A null message means every required entry is filled in.
 * User-facing texts come from this project's resources through Translate.
 */
using System.Collections.ObjectModel;
using System.Linq;
using ElsaFen.LANDENEX.Configuration.Properties;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;

namespace ElsaFen.LANDENEX.Configuration.ViewModel
{
    /// <summary>
    /// View model for the Export tab: ASCII, GDT, XML, PDF and the one-click export button.
    /// </summary>
    public class ExportViewModel : ViewModelBase
    {
        private ExportContainer _exportContainer;

        public ExportContainer ExportContainer
        {
            get { return _exportContainer; }
            set { SetProperty(ref _exportContainer, value, () => ExportContainer); }
        }

        public ExportASCIIViewModel ExportASCIIViewModel { get; private set; }

        /// <summary>
        /// Names of the report formats the PDF export can use.
        /// </summary>
        public ObservableCollection<string> ReportNames { get; private set; }

        public ExportViewModel(ExportContainer exportContainer, ReportContainer reportContainer)
        {
            ExportContainer = exportContainer;
            ExportASCIIViewModel = new ExportASCIIViewModel(exportContainer.ExportASCIIContainer);
            // Without a report container the list is empty rather than null, so a bound combo box
            // still has a source.
            ReportNames = new ObservableCollection<string>(reportContainer == null
                ? Enumerable.Empty<string>()
                : reportContainer.ReportFormatContainer.ReportCollection.Select(r => r.Name));
        }

        /// <summary>
        /// Checks that every enabled export has its folder and file names; the first gap found is reported.
        /// </summary>
        /// <returns>True when the export settings can be saved.</returns>
        public bool ValidateConfiguration()
        {
            var message = GetValidationMessage();
            if (message == null)
            {
                return true;
            }

            // Only one problem is shown per attempt; the user fixes it and saves again to see the
            // next.
            WpfMessageBox.Show(message, null, null, WpfMessageBoxButton.OK, WpfMessageBoxImage.Warning);
            return false;
        }

        private string GetValidationMessage()
        {
            var button = ExportContainer.ExportButtonContainer;
            // The shared export folder is needed as soon as any one-click format is switched on,
            // so it is checked before the per-format file names.
            var anyButtonExport = button.IsExportAsciiEnabled || button.IsExportXMLEnabled || button.IsExportLANDENEX4Enabled || button.IsExportPDFEnabled;

            if (anyButtonExport && string.IsNullOrWhiteSpace(button.FolderPath))
                return Translate("SpecifyExportDirectory", "Please specify the export directory.");
            // The checks run in a fixed order and the first hit returns. For example, with ASCII
            // and PDF enabled, a folder set and both file names blank, only the ASCII message
            // appears.
            if (button.IsExportAsciiEnabled && string.IsNullOrWhiteSpace(button.AsciiFilename))
                return Translate("SpecifyAsciiFileName", "Please specify the ASCII file name.");
            if (button.IsExportXMLEnabled && string.IsNullOrWhiteSpace(button.XMLFilename))
                return Translate("SpecifyXMLFileName", "Please specify the XML file name.");
            if (button.IsExportLANDENEX4Enabled && string.IsNullOrWhiteSpace(button.LANDENEX4Filename))
                return Translate("SpecifyAWPV4FileName", "Please specify the V4 file name.");
            if (button.IsExportPDFEnabled && string.IsNullOrWhiteSpace(button.PDFFilename))
                return Translate("SpecifyPDFFileName", "Please specify the PDF file name.");

            var gdt = ExportContainer.ExportGDTContainer;
            // GDT has its own folder and file, separate from the one-click folder, and a blank
            // value in either one fails the check.
            if (gdt.IsExportGDTEnabled && (string.IsNullOrWhiteSpace(gdt.ExportFolderPath) || string.IsNullOrWhiteSpace(gdt.ExportFile)))
                return Translate("SpecifyGDTExportFolderFilePath", "Please specify the GDT export folder and file name.");

            return null;
        }

        /// <summary>
        /// Looks the key up in this project's resources, with the given default text as fallback.
        /// </summary>
        private static string Translate(string key, string defaultValue)
        {
            return new LocalizationData(key, defaultValue, typeof(Resources)).Value.ToString();
        }
    }
}
