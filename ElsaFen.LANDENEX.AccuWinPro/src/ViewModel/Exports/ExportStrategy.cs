/*
 * Defines the shared export sequence. Each subclass says whether it is enabled, where its file
 * goes and how to write it, and the base class does the rest. Export checks the enabled flag,
 * builds a path and makes it unique through the unique-file service, then writes inside a try
 * block. A write failure raises ExportFailed, logs the exception and shows a localized error box
 * naming the path.
 */
using ElsaFen.LANDENEX.Configuration.Services;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Files;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Logger;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;
using System;
using ElsaFen.LANDENEX.AccuWinPro.Properties;
using System.IO;

namespace ElsaFen.LANDENEX.AccuWinPro.ViewModel.Exports
{
    public abstract class ExportStrategy
    {
        private readonly PatientProgramPlaceholderService _patientProgramPlaceholderService;
        private readonly UniqueFileService _uniqueFileService;

        /// <summary>
        /// Raised only for exceptions from WriteFile, before the error is logged and shown.
        /// </summary>
        public event Action ExportFailed;

        public abstract bool IsExportEnabled();

        protected abstract string GetFullPath();

        protected abstract void WriteFile(string fullPath);

        public ExportStrategy(PatientProgramPlaceholderService patientProgramPlaceholderService, UniqueFileService uniqueFileService, LANDENEXPatientProgram patientProgram, ExportButtonContainer exportButtonContainer)
        {
            _patientProgramPlaceholderService = patientProgramPlaceholderService;
            _uniqueFileService = uniqueFileService;
            PatientProgram = patientProgram;
            ExportButtonContainer = exportButtonContainer;
        }

        protected LANDENEXPatientProgram PatientProgram { get; }    
        protected ExportButtonContainer ExportButtonContainer { get; }

        public void Export()
        {
            if(IsExportEnabled()) ExportToFile();
        }

        private void ExportToFile()
        {
            // Computed outside the try block, so exceptions from placeholder replacement or the
            // uniqueness check reach the caller instead of raising ExportFailed.
            var fullPath = GetUniqueFullPath();
            try
            {
                WriteFile(fullPath);
            }
            catch (Exception ex)
            {
                ExportFailed?.Invoke();
                LogAndDisplayFailedToExport(ex, fullPath);
            }
        }

        /// <summary>
        /// Protected so subclasses can build the same kind of path outside Export;
        /// PdfExportStrategy uses it to build its link.
        /// </summary>
        protected string GetUniqueFullPath()
        {
            var fullPath = GetFullPath();
            return _uniqueFileService.MakeFileUnique(fullPath);
        }

        protected string ReplacePlaceholderAndCreatePath(string fileName, string extension)
        {
            // Placeholders are filled from the current time, the logged-in user's name and the
            // patient program. For example, a name Report with no placeholders and extension pdf
            // becomes Report.pdf inside the configured export folder.
            string strFileName = _patientProgramPlaceholderService.ReplacePlaceholder(fileName, DateTime.Now, AuthEngine.Instance.LANDENEXLoggedInUser.UserName, PatientProgram);
            return Path.Combine(ExportButtonContainer.FolderPath, strFileName + "." + extension);
        }

        protected static void LogAndDisplayFailedToExport(Exception ex, String fullPath)
        {
            Log.Instance.WriteException(string.Empty,ex);
            LocalizationData localizedData = new LocalizationData();
            // The template's {0} receives the path that failed.
            String localizedString = localizedData.GetLocalizedValue("FailedToExportFile", "Failed to export file {0}", typeof(Resources));
            localizedString = string.Format(localizedString, fullPath);

            WpfMessageBox.Show(localizedString, null, null, MessageBoxDialog.WpfMessageBoxButton.OK, MessageBoxDialog.WpfMessageBoxImage.Error, null);        
        }
    }
}
