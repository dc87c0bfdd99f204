/*
 * Provides the export screen's user dialogs to its view model, which reaches them through the
 * export UI and message interfaces. Once the control has loaded, it queues the view model's edit
 * command. The user picks program templates in a child window, and only the ticked ones are
 * returned. The user also chooses an export folder, which is saved for the logged-in user so the
 * next browse starts there. Before saving, the user confirms a message and may choose a new file
 * name.
 */
using ElsaFen.LANDENEX.Export.ViewContract;
using ElsaFen.LANDENEX.Export.ViewModel;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ProgramTemplate;
using ElsaFen.LANDENEX.ProgramTemplate.View;
using ElsaFen.LANDENEX.ProgramTemplate.ViewModel;
using ElsaFen.LANDENEX.WindowLauncher;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Forms;

namespace ElsaFen.LANDENEX.Export.View
{
    using ProgramTemplate = ElsaFen.LANDENEX.ProgramTemplate.ProgramTemplate;

    /// <summary>
    /// Interaction logic for ExportProgramTemplate.xaml and implemented the <see cref="IExportUi"/> 
    /// interface for displaying templates and browsing files 
    /// </summary>
    public partial class ExportProgramTemplate : PopupableUserControl, IExportUi, IExportMessage
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportProgramTemplate"/> class.
        /// </summary>
        public ExportProgramTemplate()
        {
            this.InitializeComponent();
            this.Loaded += ExportProgramTemplate_Loaded;
        }
        #endregion

   

        /// <summary>
        /// To execute the Edit Command once the control is loaded
        /// </summary>
        /// <param name="sender">Represents sender</param>
        /// <param name="e">Represents RoutedEventArgs</param>
        private void ExportProgramTemplate_Loaded(object sender, RoutedEventArgs e)
        {
            // The view model comes from the DataContext that the XAML or the host has set by the
            // time Loaded fires.
            ExportProgramTemplateViewModel exportProgramTemplateViewModel = this.DataContext as ExportProgramTemplateViewModel;

                // Background priority delays the edit command until the dispatcher has finished
                // higher-priority work such as layout and rendering, so the command runs against a
                // displayed control.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    exportProgramTemplateViewModel.EditCommand.Execute(null);
                }), System.Windows.Threading.DispatcherPriority.Background);
        }
        #region IExportUi Members

        /// <summary>
        /// Displays the program templates.
        /// </summary>
        /// <param name="programTemplates">The program templates.</param>
        /// <returns>returns the program templates</returns>
        public Collection<ProgramTemplate> DisplayTemplates(Collection<ProgramTemplate> programTemplates)
        {
            ChildWindowLauncherFacade templateLauncher = new ChildWindowLauncherFacade();
            Collection<ProgramTemplate> selectedTemplates = new Collection<ProgramTemplate>();
            // The child window works on this view model, which wraps the templates passed in; its
            // IsOk flag and each template's IsSelected flag are read back after the launch.
            ProgramTemplateViewModel template = new ProgramTemplateViewModel(programTemplates);
            // The title is looked up by resource key, with the given text as its default.
            LocalizationData title = new LocalizationData("Programming_Template_Header", "Programming template", typeof(Export.Properties.Resources));
            templateLauncher.LaunchChildWindow(title.Value.ToString(), template, new ProgramTemplateUi());

            // If the window was not confirmed, the empty collection is returned even when
            // templates were ticked.
            if (template.IsOk)
            {
                foreach (ProgramTemplate template1 in template.ProgramTemplates)
                {
                    if (template1.IsSelected)
                    {
                        selectedTemplates.Add(template1);
                    }
                }
            }

            return selectedTemplates;
        }

        /// <summary>
        /// Shows the folder browse dialog
        /// </summary>
        /// <returns>New exported file location</returns>
        public string BrowseFiles()
        {
            string location = string.Empty;
            FolderBrowserDialog exportFolderBrowserDialog = new FolderBrowserDialog();
            UserManagementModel userManagementModel = new UserManagementModel();
            string userProfileExportLocation = userManagementModel.GetExportLocation(AuthEngine.Instance.LANDENEXLoggedInUser.UserId);

            // The dialog opens at the folder stored in this user's profile only when that value is
            // non-empty and the folder still exists; otherwise it opens at the current user's
            // Personal (Documents) folder.
            if (string.IsNullOrEmpty(userProfileExportLocation).Equals(false) && Directory.Exists(userProfileExportLocation))
            {
                exportFolderBrowserDialog.SelectedPath = userProfileExportLocation;
            }
            else
            {
                exportFolderBrowserDialog.SelectedPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            }

            exportFolderBrowserDialog.ShowNewFolderButton = true;

            if (exportFolderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The chosen path is checked again because the folder may be missing or
                // unreachable when the dialog closes.
                if (Directory.Exists(exportFolderBrowserDialog.SelectedPath))
                {
                    // Storing the path here means the next call to BrowseFiles opens at this
                    // folder.
                    userManagementModel.UpdateExportLocation(AuthEngine.Instance.LANDENEXLoggedInUser.UserId, exportFolderBrowserDialog.SelectedPath);
                    location = exportFolderBrowserDialog.SelectedPath;
                }
                else
                {
                    WpfMessageBox.Show(string.Format(LocalizationManager.Instance().Translate("Folder_Access_Error",
                        "Cannot access folder {0} please select another folder.", typeof(ElsaFen.LANDENEX.Export.Properties.Resources)).ToString(),
                        exportFolderBrowserDialog.SelectedPath));
                }
            }

            // The result is an empty string when the dialog was cancelled or the folder could not
            // be accessed, so callers can test for empty.
            return location;
        }

        #endregion
        #region IExportMessage Members

        /// <summary>
        /// To display the message in message box
        /// </summary>
        /// <param name="message">string value</param>
        public void DisplayMessage(string message)
        {
            WpfMessageBox.Show(message);
        }

        #endregion

        #region IExportMessage Members

        /// <summary>
        /// To display the confirm message and returns the new FileName
        /// </summary>
        /// <param name="message">set the message for display</param>
        /// <param name="fileName">set the file name for saving the file to the selected directory</param>
        /// <param name="fileExtension">set the file extension</param>
        /// <returns>returns the filename </returns>
        public string ConfirmAndGetNewFileName(string message, string fileName, string fileExtension)
        {
            // The save dialog is shown only when the user clicks OK; on Cancel the file name
            // passed in is returned unchanged.
            if (WpfMessageBox.Show(message, "Confirm", null, WpfMessageBoxButton.OKCancel, WpfMessageBoxImage.None, null) == WpfMessageBoxResult.OK)
            {
                // The extension is used as the filter pattern: for example "*.csv" gives the
                // filter "Files (* *.csv)|*.csv".
                using (SaveFileDialog fileLocation = new SaveFileDialog { Filter = "Files (* " + fileExtension + ")|" + fileExtension })
                {
                    if (fileLocation.ShowDialog() != System.Windows.Forms.DialogResult.Cancel && string.IsNullOrEmpty(fileLocation.FileName) == false)
                    {
                        fileName = fileLocation.FileName;
                    }
                    else
                    {
                        // An empty name tells the caller that the save dialog was cancelled or
                        // returned no file name. This is different from cancelling the
                        // confirmation, which returns the original name.
                        fileName = string.Empty;
                    }
                }
            }

            return fileName;
        }

        #endregion
    }
}
