/*
 * Runs the import dialog. The user picks AccuWin Pro files and imports them as one batch of a
 * single file kind, fixed at construction. Patient studies (Landenex4) go through a chain of
 * importer handlers and are saved by a background retrieve view model whose completion event
 * reports the result. Program templates (Ptf) are checked, decrypted, renamed and saved
 * synchronously. Older patient files (Landenex) are read and checksum-checked. The importResult
 * and isImportBusy fields are shared between the synchronous import steps and those completion
 * handlers. Files that throw are gathered and left in the list so they can be retried.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Encrypter.Encrypter;
using ElsaFen.LANDENEX.Encrypter.Factory;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Import.Exceptions;
using ElsaFen.LANDENEX.Import.Handlers;
using ElsaFen.LANDENEX.Import.Helper;
using ElsaFen.LANDENEX.Import.Properties;
using ElsaFen.LANDENEX.Import.View;
using ElsaFen.LANDENEX.Import.ViewContract;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Logger;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.PatientProgram.ViewModel;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
using ElsaFen.LANDENEX.Encrypter;
using ElsaFen.LANDENEX.Domain.Serialization;
using ElsaFen.LANDENEX.WindowLauncher;
using MessageBox = System.Windows.MessageBox;

namespace ElsaFen.LANDENEX.Import.ViewModel
{
    /// <summary>
    /// The view model for ImportView.
    /// </summary>
    public class ImportViewModel : ViewModelBase
    {
        /// <summary>
        /// File kind chosen at construction. It sets the browse filter, the per-file import path
        /// and whether the encryption warning is shown.
        /// </summary>
        private readonly AccuWinProFileExtension accuWinProFileExtension;
        /// <summary>
        /// Backing list for SelectedFiles. SetImportFiles replaces the instance rather than
        /// refilling it, so the binding is refreshed through a property change.
        /// </summary>
        private ObservableCollection<string> selectedFiles;
        /// <summary>
        /// Outcome of the current import. It is set synchronously for templates and by the retrieve
        /// completion handlers for studies. ImportCompleted reads it to pick the message and to
        /// decide whether to record the location.
        /// </summary>
        private bool importResult;
        private RetrievePatientStudyViewModel retrievePatientStudyViewModel;
        /// <summary>
        /// One shared instance, passed to every RaiseSetCursor call.
        /// </summary>
        private readonly CursorEventArgs cursorEventArgs = new CursorEventArgs();
        private RetrieveV3PatientStudyViewModel retrieveV3PatientStudyViewModel;
        /// <summary>
        /// True while data is being saved. It disables Import, Clear and Close. StopRetrieve clears
        /// it.
        /// </summary>
        private bool isImportBusy;
        /// <summary>
        /// Encrypts imported patient data with the database encrypter before it is handed on for
        /// saving.
        /// </summary>
        private readonly ObjectEncrypter objectEncrypter;
        /// <summary>
        /// Head of the handler chain that turns a study file into PatientData.
        /// </summary>
        private readonly PatientStudyImportHandler patientStudyImporter;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportViewModel"/> class.
        /// </summary>
        /// <param name="accuWinProFileExtension">AccuWin Pro Extension type.</param>
        public ImportViewModel(AccuWinProFileExtension accuWinProFileExtension)
        {
            // Uses the database encrypter. Template import instead builds its own encrypter from
            // the export encrypter, for decrypting.
            objectEncrypter = new ObjectEncrypter(EncrypterFactory.GetDatabaseEncrypter());
            this.accuWinProFileExtension = accuWinProFileExtension;
            // Nothing imported until ImportCompleted says so: the toolbar refreshes and logs on Ok only.
            this.WindowStatus = PopUpStatus.Cancel;
            selectedFiles = new ObservableCollection<string>();
            // Import is enabled only while files are listed and no save is running.
            this.ImportCommand = new RelayCommand(
                p => this.ExecuteImport(),
                p => this.CanExecuteImport());

            this.ClearAllCommand = new RelayCommand(
                p => this.ExecuteClearAll(),
                p => this.CanExecuteClear());

            this.CloseCommand = new RelayCommand(
                p => this.ExecuteClose(),
                p => this.CanExecuteClose());

            // The browse commands share CanExecuteBrowse, so browsing is possible only when the
            // list is empty.
            this.BrowseCommand = new RelayCommand(
                p => this.BrowseFiles(),
                p => this.CanExecuteBrowse());

            this.BrowseFoldersCommand = new RelayCommand(
                p => this.BrowseFolder(),
                p => this.CanExecuteBrowse());

            // Set up chain of responsibility for importing 
            this.patientStudyImporter = new StandardImporterHandler();
            // Second link in the chain. Its Prompt asks the user for a password through an input
            // box.
            var customHandler = new CustomEncryptionImporterHandler();
            customHandler.Prompt += () => WpfInputBox.PromptPassword(Resources.EncryptionPasswordPrompt_Content, Resources.EncryptionPasswordPrompt_Title);
            // The standard handler is tried first; the custom-encryption handler is its successor.
            this.patientStudyImporter.SetSuccessor(customHandler);
        }

        /// <summary>
        /// Gets or sets the import command.
        /// </summary>
        public RelayCommand ImportCommand { get; set; }

        /// <summary>
        /// Gets or sets the clear all command.
        /// </summary>
        public RelayCommand ClearAllCommand { get; set; }

        /// <summary>
        /// Gets or sets the close command.
        /// </summary>
        public RelayCommand CloseCommand { get; set; }

        /// <summary>
        /// Gets or sets the browse command.
        /// </summary>
        public RelayCommand BrowseCommand { get; set; }

        /// <summary>
        /// Gets or sets the browse folder command.
        /// </summary>
        public RelayCommand BrowseFoldersCommand { get; set; }

        /// <summary>
        /// Gets selected files.
        /// </summary>
        public IEnumerable<string> SelectedFiles => selectedFiles;

        /// <summary>
        /// Gets or sets the import contract.
        /// </summary>
        public IImportUi ImportContract { get; set; }

        /// <summary>
        /// Gets the viewmodel help id.
        /// </summary>
        public override string HelpId => "00046";

        /// <summary>
        /// Asks the view contract for files that match the chosen extension, then keeps them as the
        /// selection.
        /// </summary>
        private void BrowseFiles()
        {
            var files = ImportContract?.BrowseFiles(accuWinProFileExtension);
            this.SetImportFiles(files.ToList());
        }

        /// <summary>
        /// Same as BrowseFiles, but the user picks a folder and the contract supplies the matching
        /// files in it.
        /// </summary>
        private void BrowseFolder()
        {
            var files = ImportContract?.BrowseFolder(accuWinProFileExtension);
            this.SetImportFiles(files.ToList());
        }

        /// <summary>
        /// A non-empty list replaces the selection. An empty one, such as from a cancelled browse
        /// dialog, leaves the current selection as it is.
        /// </summary>
        private void SetImportFiles(IList<string> files)
        {
            if (files.Any())
            {
                this.selectedFiles.Clear();
                // A new collection instance, so the following notification is what makes bound
                // views see the new list.
                this.selectedFiles = new ObservableCollection<string>(files);
                this.NotifyPropertyChange(nameof(SelectedFiles));
            }
        }

        /// <summary>
        /// Stops any running retrieve and clears the busy flag before raising Close.
        /// </summary>
        private void ExecuteClose()
        {
            this.StopRetrieve();
            this.RaiseClose(null, null);
        }

        /// <summary>
        /// Clears isImportBusy first, so commands re-enable even if stopping throws. Model
        /// exceptions pass through unchanged; any other exception is wrapped as a view-model
        /// exception.
        /// </summary>
        private void StopRetrieve()
        {
            this.isImportBusy = false;
            try
            {
                // Only a retrieve whose worker is still busy is stopped.
                if (this.retrievePatientStudyViewModel != null && this.retrievePatientStudyViewModel.IsWorkerBusy)
                {
                    this.retrievePatientStudyViewModel.StopRetrieve();
                }
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
        }

        /// <summary>
        /// Requires at least one selected file and no save in progress.
        /// </summary>
        private bool CanExecuteImport() => this.SelectedFiles.Any() && !this.isImportBusy;

        private bool CanExecuteClose() => !this.isImportBusy;

        private bool CanExecuteClear() => this.selectedFiles != null && this.selectedFiles.Count > 0 && !this.isImportBusy;

        /// <summary>
        /// Browsing is allowed only on an empty list, so the user clears the list before picking
        /// again.
        /// </summary>
        private bool CanExecuteBrowse() => this.selectedFiles != null && this.selectedFiles.Count < 1;

        /// <summary>
        /// Imports every selected file in turn. A file that fails is logged and collected, and the
        /// loop goes on with the next file. If any file failed, the list shrinks to those files and
        /// the dialog stays open; otherwise the dialog closes.
        /// </summary>
        private void ExecuteImport()
        {
            // Shown once per batch, before any file is read.
            DisplayCustomEncryptionWarning();
            var failedFiles = new List<string>();

            foreach (var filePath in this.SelectedFiles)
            {
                try
                {
                    this.ImportFile(new FileInfo(filePath));
                }
                catch (FailedImportedFileException ex)
                {
                    Log.Instance.WriteException(string.Empty, ex);
                    // The file comes from the exception, which each import method throws wrapping
                    // the failing file and the cause.
                    failedFiles.Add(ex.File.FullName);
                }
            }

            // The handler chain is reset once, after the whole batch rather than after each file.
            patientStudyImporter.Reset();

            if (failedFiles.Any())
            {
                // Leaves only the failed files listed, so Import retries just those.
                this.SetImportFiles(failedFiles);
                // Clears the busy flag so Import, Clear and Close work again.
                this.StopRetrieve();
                ImportContract.DisplayFailedImports(failedFiles);
            }
            else
            {
                this.ExecuteClose();
            }
        }

        private void DisplayCustomEncryptionWarning()
        {
            // Only study imports show it, and only while the user's setting still allows it.
            if (accuWinProFileExtension == AccuWinProFileExtension.Landenex4 && ABPStudyDataHelper.Instance.ShowCustomEncryptionImportWarning)
            {
                string caption = Resources.EncryptedFileImportWarning_Title;
                string message = new LocalizationData().GetLocalizedValue(nameof(Resources.EncryptedFileImportWarning_Content), Resources.EncryptedFileImportWarning_Content, typeof (Resources));
                var result = DoNotShowAgainView.Show(caption, message, WpfMessageBoxButton.OK);
                // Ticking "do not show again" turns the setting off for later imports.
                ABPStudyDataHelper.Instance.ShowCustomEncryptionImportWarning = !result.IsDonotShowAgainChecked;
            }
        }

        /// <summary>
        /// Emptying the list also re-enables both browse commands.
        /// </summary>
        private void ExecuteClearAll() => this.selectedFiles.Clear();

        /// <summary>
        /// Picks the import path from the file kind chosen at construction. The study path finishes
        /// later, in RetrievePatientStudyViewModel_RetrieveCompleted. The template path finishes
        /// here.
        /// </summary>
        private void ImportFile(FileInfo filePath)
        {
            this.RaiseSetCursor(null, this.cursorEventArgs);

            switch (this.accuWinProFileExtension)
            {
                case AccuWinProFileExtension.Landenex4:
                    // Starts a background save. The result arrives later through the retrieve
                    // completion event.
                    this.ImportStudy(filePath);
                    break;

                case AccuWinProFileExtension.Ptf:
                    // Synchronous: the result is known at once, so completion handling runs
                    // immediately.
                    this.importResult = this.ImportProgramTemplate(filePath);
                    this.ImportCompleted(ImportOptions.ImportTemplate);
                    break;
                case AccuWinProFileExtension.Landenex:
                    // Cleared so that a result left over from an earlier file cannot trigger the
                    // location update below.
                    this.importResult = false;
                    this.ImportV3PatientFile(filePath);

                    if (this.importResult)
                    {
                        UserManagementModel userManagementModel = new UserManagementModel();

                        // The import location is the folder of the first selected file, not
                        // necessarily the current one. For example, "C:\data\a.awp" gives
                        // "C:\data". A blank path skips the update.
                        string directoryPath = SelectedFiles != null ? SelectedFiles.FirstOrDefault() : String.Empty;
                        directoryPath = !String.IsNullOrWhiteSpace(directoryPath) ? Path.GetDirectoryName(directoryPath) : String.Empty;
                        if (!String.IsNullOrWhiteSpace(directoryPath))
                        {
                            userManagementModel.UpdateImportLocation(AuthEngine.Instance.LANDENEXLoggedInUser.UserId, directoryPath, ImportOptions.ImportPatientRecord);
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Ends one file's import. On success it marks the dialog result as Ok and saves, per user
        /// and file kind, the folder of the first selected file as the import location. It then
        /// shows a completed or no-data message through the contract. Without a contract, only
        /// StopRetrieve runs.
        /// </summary>
        private void ImportCompleted(ImportOptions importedFileType)
        {
            if (this.ImportContract != null)
            {
                if (importResult)
                {
                    // Tells the main window that something was imported.
                    this.WindowStatus = PopUpStatus.Ok;
                    var userManagementModel = new UserManagementModel();

                    var directoryPath = this.SelectedFiles != null ? this.SelectedFiles.FirstOrDefault() : string.Empty;

                    directoryPath = !string.IsNullOrWhiteSpace(directoryPath) ? Path.GetDirectoryName(directoryPath) : string.Empty;

                    if (!string.IsNullOrWhiteSpace(directoryPath))
                    {
                        userManagementModel.UpdateImportLocation(
                            AuthEngine.Instance.LANDENEXLoggedInUser.UserId,
                            directoryPath,
                            importedFileType);
                    }
                }

                var localizationData = new LocalizationData();
                // The resource name is also passed as the fallback text.
                var message = importResult ? localizationData.GetLocalizedValue(nameof(Resources.Data_Import_Completed), "Data_Import_Completed", typeof (Resources)) : 
                    localizationData.GetLocalizedValue(nameof(Resources.No_Data_Imported), "No_Data_Imported", typeof(Resources));
                this.ImportContract.DisplayMessage(message);
            }

            // Runs with or without a contract, so the busy flag is always cleared.
            this.StopRetrieve();
        }

        ///<summary>
        /// import patient study.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        private void ImportStudy(FileInfo filePath)
        {
            LocalizationData localizationData = new LocalizationData();
            try
            {
                this.ProgressbarVisibility = Visibility.Visible;
                this.CurrentProgress = 10;
                this.ProgressMessage = localizationData.GetLocalizedValue(nameof(Resources.Reading_File), "Reading File", typeof(Resources));

                // The chain tries the standard handler, then the custom-encryption one, which may
                // prompt for a password.
                PatientData patientData = this.patientStudyImporter.Import(filePath);
                
                objectEncrypter.Encrypt(patientData);

                // A null result or an empty study list counts as "no studies" and shows a message;
                // it does not throw.
                if (patientData?.Studies != null && patientData.Studies.Count > 0)
                {
                    this.CurrentProgress = 30;
                    this.ProgressMessage = localizationData.GetLocalizedValue(nameof(Resources.Save_Data_to_Database), "Saving data to database", typeof(Resources));
                    this.isImportBusy = true;

                    if (patientData.Studies != null && patientData.Studies.Count > 0)
                    {
                        // A zero window handle is passed for the retrieve.
                        var windowHandle = IntPtr.Zero;

                        // Uses the configured hardware port and the Import retrieval flow.
                        this.retrievePatientStudyViewModel = new RetrievePatientStudyViewModel(ElsaFen.LANDENEX.AppConfig.LandenexConfiguration.Instance.LandenexHardware.SelectedPort, windowHandle, patientData.Studies, PatientRetrievalFlow.Import);
                        this.retrievePatientStudyViewModel.ProgressChanged += this.RetrievePatientStudyViewModel_ProgressChanged;
                        this.retrievePatientStudyViewModel.RetrieveCompleted += this.RetrievePatientStudyViewModel_RetrieveCompleted;
                        this.retrievePatientStudyViewModel.Run();
                    }
                }
                else
                {
                    this.ImportContract?.DisplayMessage(localizationData.GetLocalizedValue(nameof(Resources.No_Studys_for_Import), "No patient study(s) for import", typeof(Resources)));
                }
            }
            catch (Exception ex)
            {
                throw new FailedImportedFileException(filePath, ex);
            }
            finally
            {
                // Resets the progress bar right after Run is called. The progress handler then
                // shows it again at 60 when the retrieve reports.
                this.ProgressbarVisibility = Visibility.Collapsed;
                this.ProgressMessage = string.Empty;
                this.CurrentProgress = 0;
            }
            
        }

        /// <summary>
        /// Study import is treated as successful only when the retrieve reports a ProgramId above
        /// zero. The handlers are detached, the cursor and help are restored from the progress
        /// handler's busy state, and the import is finished as a patient-study import.
        /// </summary>
        private void RetrievePatientStudyViewModel_RetrieveCompleted(object sender, EventArgs e)
        {
            this.importResult = this.retrievePatientStudyViewModel != null && this.retrievePatientStudyViewModel.ProgramId > 0;

            if (this.retrievePatientStudyViewModel != null)
            {
                // Detaching keeps this instance from handling events again once the retrieve view
                // model is replaced for the next file.
                this.retrievePatientStudyViewModel.ProgressChanged -= this.RetrievePatientStudyViewModel_ProgressChanged;
                this.retrievePatientStudyViewModel.RetrieveCompleted -= this.RetrievePatientStudyViewModel_RetrieveCompleted;
            }

            base.SetBusyCursor(false);
            base.IsHelpEnable = true;
            this.ProgressbarVisibility = Visibility.Collapsed;
            this.ImportCompleted(ImportOptions.ImportPatientStudy);
        }

        /// <summary>
        /// Only reports with Result true are shown. The bar is set to a fixed 60 with the
        /// retrieve's own message, and a busy cursor is shown with help disabled until completion.
        /// </summary>
        private void RetrievePatientStudyViewModel_ProgressChanged(object sender, CustomEventArgs e)
        {
            if (this.retrievePatientStudyViewModel != null && e != null)
            {
                if (e.Result.Equals(true))
                {
                    this.ProgressbarVisibility = Visibility.Visible;
                    this.ProgressMessage = e.Message;
                    this.CurrentProgress = 60;

                    base.SetBusyCursor(true);
                    base.IsHelpEnable = false;
                }
            }
        }

        ///<summary>
        /// import program template.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        ///<returns>bool value.</returns>
        private bool ImportProgramTemplate(FileInfo filePath)
        {
            LocalizationData localizationData = new LocalizationData();
            try
            {
                this.isImportBusy = true;                
                this.ProgressbarVisibility = Visibility.Visible;
                this.CurrentProgress = 10;
                this.ProgressMessage = localizationData.GetLocalizedValue(nameof(Resources.Reading_File), "Reading File", typeof (Resources));

                var programTemplate = SerializationUtility.DeserializeFromStream<ProgramTemplateData>(File.OpenRead(filePath.FullName));

                var useChecksum = true;
                // Checking defaults to on. If the setting is present but not a valid boolean,
                // TryParse sets useChecksum to false, so checking is skipped.
                if (ConfigurationManager.AppSettings["UseChecksum"] != null)
                {
                    bool.TryParse(ConfigurationManager.AppSettings["UseChecksum"], out useChecksum);
                }

                // A template without a stored checksum is imported without any check.
                if (programTemplate != null && !string.IsNullOrWhiteSpace(programTemplate.Checksum) && useChecksum)
                {
                    // The checksum covers only ProgramConfigurationTemplate, serialized to bytes,
                    // not the whole file object.
                    using (var memoryStream = new MemoryStream(CheckSumGenerator.ObjectToByteArray(programTemplate.ProgramConfigurationTemplate)))
                    {
                        if (!CheckSumGenerator.CalculateChecksum(memoryStream).Equals(programTemplate.Checksum))
                        {
                            this.ImportContract?.DisplayMessage(localizationData.GetLocalizedValue(nameof(Resources.File_Corrupt), "File is corrupt", typeof (Resources)));

                            return false;
                        }
                    }
                }

                if (programTemplate?.ProgramConfigurationTemplate != null)
                {
                    this.CurrentProgress = 30;
                    this.ProgressMessage = localizationData.GetLocalizedValue(nameof(Resources.Save_Data_to_Database), "Saving data to database", typeof(Resources));

                    var email = new EmailModel();
                    // Decrypted with the export encrypter, in place, before the name is read.
                    new ObjectEncrypter(EncrypterFactory.GetExportEncrypter()).Decrypt(programTemplate.ProgramConfigurationTemplate);
                    // For example, "Morning" becomes "Morning_imp", so imported templates are kept
                    // apart by suffix.
                    var templateName = programTemplate.ProgramConfigurationTemplate.TemplateName + "_imp";
                    programTemplate.ProgramConfigurationTemplate.TemplateName = templateName;

                    if (!string.IsNullOrWhiteSpace(templateName))
                    {
                        var existingTemplate = email.GetProgramConfigurationTemplate(templateName);
                        // A TemplateID above zero means the name is already taken in the database.
                        if (existingTemplate != null && existingTemplate.TemplateID > 0)
                        {
                            var warnText = string.Format(LocalizationManager.Instance().Translate(nameof(Resources.Import_Template_Exists), "A template with name {0} already exists. Would you like to overwrite?", typeof (Resources)).ToString(), "'" + templateName + "'");
                            var template = this.ConfirmAndGetNewTemplateName(warnText, templateName);
                            // An empty name means the user cancelled the rename dialog. The import
                            // stops without saving.
                            if (string.IsNullOrWhiteSpace(template))
                            {
                                return false;
                            }

                            programTemplate.ProgramConfigurationTemplate.TemplateName = template;
                        }                        

                        var success = email.SaveProgramConfigurationTemplate(programTemplate.ProgramConfigurationTemplate);
                        // Set just before returning; the finally block then resets it to 0.
                        this.CurrentProgress = 100;

                        return success;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                throw new FailedImportedFileException(filePath, ex);
            }
            finally
            {                
                this.ProgressbarVisibility = Visibility.Collapsed;
                this.ProgressMessage = string.Empty;
                this.CurrentProgress = 0;
            }            
        }

        /// <summary>
        /// Choosing Yes keeps the given name, so the existing template is overwritten on save.
        /// Choosing No opens the save-as dialog. Ok there returns the entered name plus "_imp";
        /// Cancel returns an empty string, which the caller treats as a stop.
        /// </summary>
        private string ConfirmAndGetNewTemplateName(string message, string templateName)
        {
            var name = templateName;

            if (WpfMessageBox.Show(message, "Confirm", null, WpfMessageBoxButton.YesNo, WpfMessageBoxImage.None, null) == WpfMessageBoxResult.No)
            {
                const string MessageId = nameof(Resources.Save_Template_Title);
                var localization = new LocalizationData(MessageId, "Assign Template Name", typeof(Resources));
                var view = new WindowLauncher.ChildWindowLauncherFacade();
                var viewModel = new SaveAsTemplateDialogViewModel();
                view.LaunchChildWindow(localization.Value.ToString(), viewModel, new SaveAsTemplateDialogView());

                // The dialog checks the suffixed name itself and has already asked about
                // overwriting, so this name is used without another check.
                name = viewModel.SaveAsTemplateDialogStatus == PopUpStatus.Ok ? viewModel.TemplateName + "_imp" : string.Empty;
            }

            return name;
        }

        /// <summary>
        /// Import AccuWin Pro V3 files
        /// </summary>
        /// <param name="filePath">The file path.</param>
        private void ImportV3PatientFile(FileInfo filePath)
        {
            LocalizationData localizationData = new LocalizationData();
            try
            {
                this.ProgressbarVisibility = Visibility.Visible;
                this.CurrentProgress = 10;
                this.ProgressMessage = localizationData.GetLocalizedValue(nameof(Resources.Reading_File), "Reading File", typeof(Resources));

                var awPv3PatientFileReader = new AWPv3PatientFileReader();
                awPv3PatientFileReader.ReadPatientData(filePath.FullName);
                var patientData = awPv3PatientFileReader.ImportedPatientData;
                var listOfPatient = awPv3PatientFileReader.ImportedPatient;

                if (patientData?.Studies != null && patientData.Studies.Count > 0)
                {
                        var useChecksum = true;
                        if (ConfigurationManager.AppSettings["UseChecksum"] != null)
                        {
                            bool.TryParse(ConfigurationManager.AppSettings["UseChecksum"], out useChecksum);
                        }

                        // An empty stored checksum skips the check.
                        if (!string.IsNullOrEmpty(patientData.CheckSum) && useChecksum)
                        {
                            using (var memoryStream = new MemoryStream(CheckSumGenerator.ObjectToByteArray(patientData.Studies)))
                            {
                                if (!CheckSumGenerator.CalculateChecksum(memoryStream).Equals(patientData.CheckSum))
                                {
                                    this.ImportContract?.DisplayMessage(localizationData.GetLocalizedValue(nameof(Resources.File_Corrupt), "File is corrupt", typeof(Resources)));

                                    return ;
                                }
                            }
                        }

                        this.CurrentProgress = 30;
                        this.ProgressMessage = localizationData.GetLocalizedValue(nameof(Resources.Save_Data_to_Database), "Saving data to database", typeof(Resources));
                        this.isImportBusy = true;

                        if (patientData.Studies != null && patientData.Studies.Count > 0)
                        {
                            // Both the patient list and the studies go to the V3 retrieve view
                            // model.
                            this.retrieveV3PatientStudyViewModel = new RetrieveV3PatientStudyViewModel(listOfPatient, patientData.Studies);
                            this.retrieveV3PatientStudyViewModel.ProgressChanged += this.RetrieveV3PatientStudyViewModelOnProgressChanged;
                            this.retrieveV3PatientStudyViewModel.RetrieveCompleted += this.RetrieveV3PatientStudyViewModelOnRetrieveCompleted;
                            // The save goes on in the background after the dialog closes: the main window refreshes and logs the import now.
                            this.WindowStatus = PopUpStatus.Ok;
                        }

                    }
                    else
                    {
                        this.ImportContract?.DisplayMessage(localizationData.GetLocalizedValue(nameof(Resources.No_Studys_for_Import), "No patient study(s) for import", typeof(Resources)));
                    }
            }
            catch (Exception ex)
            {
                throw new FailedImportedFileException(filePath, ex);
            }
            finally
            {
                this.ProgressbarVisibility = Visibility.Collapsed;
                this.ProgressMessage = string.Empty;
                this.CurrentProgress = 0;
            }
            
        }

        /// <summary>
        /// Same completion rule as the study path, ProgramId above zero, but the import is finished
        /// as a patient-record import.
        /// </summary>
        private void RetrieveV3PatientStudyViewModelOnRetrieveCompleted(object sender, EventArgs eventArgs)
        {
            this.importResult = this.retrieveV3PatientStudyViewModel != null && this.retrieveV3PatientStudyViewModel.ProgramId > 0;

            if (this.retrieveV3PatientStudyViewModel != null)
            {
                this.retrieveV3PatientStudyViewModel.ProgressChanged -= this.RetrieveV3PatientStudyViewModelOnProgressChanged;
                this.retrieveV3PatientStudyViewModel.RetrieveCompleted -= this.RetrieveV3PatientStudyViewModelOnRetrieveCompleted;
            }

            base.SetBusyCursor(false);
            base.IsHelpEnable = true;
            this.ProgressbarVisibility = Visibility.Collapsed;
            this.ImportCompleted(ImportOptions.ImportPatientRecord);
        }

        /// <summary>
        /// Shows progress at a fixed 60 with the retrieve's message, and sets the busy cursor and
        /// disabled help that the completion handler restores.
        /// </summary>
        private void RetrieveV3PatientStudyViewModelOnProgressChanged(object sender, CustomEventArgs e)
        {
            if (this.retrieveV3PatientStudyViewModel != null && e != null)
            {
                if (e.Result.Equals(true))
                {
                    this.ProgressbarVisibility = Visibility.Visible;
                    this.ProgressMessage = e.Message;
                    this.CurrentProgress = 60;

                    this.SetBusyCursor(true);
                    this.IsHelpEnable = false;
                }
            }
        }
    }
}
