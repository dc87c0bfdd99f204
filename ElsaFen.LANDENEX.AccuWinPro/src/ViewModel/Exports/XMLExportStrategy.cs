/*
 * XML export strategy. It reports whether XML export is switched on in ExportButtonContainer and
 * gives the inherited path helper the XML name pattern and extension. It then writes the patient
 * program with XMLFileWriter. If the writer returns false, the user sees a localized warning that
 * the template is missing, and no exception is raised from this class.
 */
using ElsaFen.LANDENEX.Configuration.Services;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Files;
using ElsaFen.LANDENEX.Export.FileWriters;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;
using ElsaFen.LANDENEX.AccuWinPro.Properties;

namespace ElsaFen.LANDENEX.AccuWinPro.ViewModel.Exports
{
    public class XMLExportStrategy : ExportStrategy
    {
        private const string xmlFileExtension = @"xml";

        public XMLExportStrategy(PatientProgramPlaceholderService patientProgramPlaceholderService,
                                   UniqueFileService uniqueFileService, LANDENEXPatientProgram patientProgram,
                                   ExportButtonContainer exportButtonContainer)
            : base(patientProgramPlaceholderService, uniqueFileService, patientProgram, exportButtonContainer)
        {
        }

        public override bool IsExportEnabled()
        {
            return ExportButtonContainer.IsExportXMLEnabled;
        }

        protected override string GetFullPath()
        {
            return ReplacePlaceholderAndCreatePath(ExportButtonContainer.XMLFilename, xmlFileExtension);
        }

        protected override void WriteFile(string fullPath)
        {
            // The Boolean returned by the writer is the only failure signal checked here, and
            // false is always reported as a missing template.
            bool isFileExported = XMLFileWriter.Create().Write(fullPath, PatientProgram);

            if (!isFileExported)
            {
                DisplayTemplateNotFoundMessage();
            }
        }

        private void DisplayTemplateNotFoundMessage()
        {
            LocalizationData localizationData = new LocalizationData();

            // The message is looked up by key against this assembly's Resources, with the English
            // text supplied alongside the key.
            string message = localizationData.GetLocalizedValue(
                "HL7_Template_Not_Found",
                "HL7 template file not found",
                typeof(Resources));
              
            // The box offers only an OK button with a warning icon, so the user can acknowledge
            // the problem but the export is not retried.
            WpfMessageBox.Show(message, null, null, WpfMessageBoxButton.OK,
                WpfMessageBoxImage.Warning);
        }
    }
}
