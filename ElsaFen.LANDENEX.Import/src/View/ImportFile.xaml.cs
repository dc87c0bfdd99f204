/*
 * The import dialog: file and folder choice for the kind of file being imported, plus the
 * messages ImportViewModel hands back through IImportUi.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ElsaFen.LANDENEX.Import.Helper;
using ElsaFen.LANDENEX.Import.ViewContract;
using ElsaFen.LANDENEX.Import.ViewModel;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.WindowLauncher;

namespace ElsaFen.LANDENEX.Import.View
{
    public partial class ImportFile : PopupableUserControl, IImportUi
    {
        public ImportFile()
        {
            InitializeComponent();
            // The button texts are set after InitializeComponent, which creates the named
            // controls. Only the browse-files label goes through LocalizationData, with "Browse
            // files..." as its fallback; the other labels are read straight from the resources.
            btnBrowseFiles.Content = new LocalizationData().GetLocalizedValue("Browse_Files", "Browse files...", typeof(Properties.Resources));
            btnBrowseFolder.Content = Properties.Resources.Browse_Folder_Content;
            btnImport.Content = Properties.Resources.Import_Content;
            btnClearAll.Content = Properties.Resources.Clear_All_Content;
            btnClose.Content = Properties.Resources.Cancel_Content;
            btnHelp.Content = Properties.Resources.Help_Content;
        }

        /// <summary>
        /// The v3 import reads the patient, program and reading files the v3 program wrote;
        /// the other imports take their one extension.
        /// </summary>
        public static IEnumerable<string> GetExtensions(AccuWinProFileExtension fileExtension)
        {
            // The Landenex kind is the only one with several extensions. Each list entry keeps its
            // leading dot, as Path.GetExtension returns it, so FilesInFolder can compare them
            // directly.
            if (fileExtension == AccuWinProFileExtension.Landenex)
            {
                return new[] { ".acn", ".axp", ".atbp", ".blp", ".bax" };
            }
            return new[] { fileExtension.Description() };
        }

        public IEnumerable<string> BrowseFiles(AccuWinProFileExtension accuWinProFileExtension)
        {
            // The v3 files need one dialog whose filter lists several file types, so a WinForms
            // OpenFileDialog is built here from concatenated resource strings. Every other kind
            // goes through PathBrowserHelper with its single extension.
            if (accuWinProFileExtension == AccuWinProFileExtension.Landenex)
            {
                using (var openFileDialog = new OpenFileDialog
                {
                    Multiselect = true,
                    Filter = new LocalizationData().GetLocalizedValue(nameof(Properties.Resources.ProductV3FileType), Properties.Resources.ProductV3FileType, typeof(Properties.Resources)) + Properties.Resources.PatientFileType + Properties.Resources.ProgramFileTypeDescription + Properties.Resources.Browse_File_Content,
                    CheckFileExists = true,
                    RestoreDirectory = true
                })
                {
                    // Cancel gives an empty sequence rather than null, so callers can enumerate
                    // the result without a check.
                    return openFileDialog.ShowDialog() == DialogResult.OK ? openFileDialog.FileNames : Enumerable.Empty<string>();
                }
            }

            // The pattern is the extension with a leading star: an extension of ".xyz" becomes the
            // pattern "*.xyz", and ".xyz" is also passed as the file type.
            string extension = accuWinProFileExtension.Description();
            return PathBrowserHelper.BrowseFiles(new PathBrowserParameters
            {
                Multiselect = true,
                FileExtension = "*" + extension,
                FileType = extension
            });
        }

        public IEnumerable<string> BrowseFolder(AccuWinProFileExtension accuWinProFileExtension)
        {
            using (var folderBrowserDialog = new FolderBrowserDialog { Description = Properties.Resources.Browse_Folder_Content })
            {
                // A cancelled folder choice returns an empty sequence, the same as a cancelled
                // file choice.
                if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
                {
                    return Enumerable.Empty<string>();
                }
                return FilesInFolder(folderBrowserDialog.SelectedPath, accuWinProFileExtension);
            }
        }

        public static IEnumerable<string> FilesInFolder(string folder, AccuWinProFileExtension accuWinProFileExtension)
        {
            var extensions = GetExtensions(accuWinProFileExtension);
            // Only the folder's top level is listed, with no subfolders. Extensions are compared
            // ignoring case, so "A.ACN" counts for the v3 import, while a file with no extension
            // gives "" and is skipped. ToList reads the directory once, right here, instead of on
            // every enumeration.
            return Directory.GetFiles(folder)
                .Where(f => extensions.Contains(Path.GetExtension(f), StringComparer.OrdinalIgnoreCase))
                .ToList();
        }

        public void DisplayMessage(string message)
        {
            WpfMessageBox.Show(message);
        }

        public void DisplayFailedImports(IEnumerable<string> files)
        {
            // Each failed file gets its own modal box, with the file name put into the
            // FailedImport_Content format, so n failures mean n dialogs to close one after
            // another.
            foreach (string file in files)
            {
                WpfMessageBox.Show(string.Format(Properties.Resources.FailedImport_Content, file), Properties.Resources.FailedImport_Title);
            }
        }
    }
}
