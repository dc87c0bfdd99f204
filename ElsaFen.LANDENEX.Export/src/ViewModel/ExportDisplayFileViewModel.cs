namespace ElsaFen.LANDENEX.Export.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Forms;
    using DataComponents;
    using Helper;
    using Localization;
    using MessageBoxDialog;
    using MessageBoxDialog.View;
    using Model;
    using Properties;
    using ElsaFen.LANDENEX.Export.Exporters;
    using ElsaFen.LANDENEX.Export.FileWriters;
    using ElsaFen.LANDENEX.WindowLauncher;
    using AppConfig;
    using Configuration.ViewModel;
    using ViewContract;
    using Configuration.View;
    using ViewModelHelper;
    using View;
    using Export.Exporters.Exceptions;
    using ABPMStudy.ViewModel;
    using Domain.Helpers;

    /// <summary>
    /// Represents a view model for the ExportDisplayFileView.
    /// </summary>
    public class ExportDisplayFileViewModel : ViewModelBase, IDisposable
    {
        #region Private Fields
        /// <summary>
        /// The instance of ExportFromDatabaseViewModel. It is used to
        /// get the studies available for export from the database.
        /// </summary>
        private ExportFromDatabaseViewModel exportFromDatabaseViewModel;

        /// <summary>
        /// An instance of ABPMStudyModel type, for fetching study data.
        /// </summary>
        private ABPMStudyModel studyModel;

        /// <summary>
        /// Flag to indicate if ascii checkbox is selected / not.
        /// </summary>
        private bool isAsciiSelected;

        /// <summary>
        /// Flag to indicate if GDT checkbox is selected / not.
        /// </summary>
        private bool isGdtSelected;

        /// <summary>
        /// Flag to indicate if XML checkbox is selected / not.
        /// </summary>
        private bool isXmlSelected;

        /// <summary>
        /// Flag to indicate if LANDENEX4 checkbox is selected / not.
        /// </summary>
        private bool isLandenex4Selected;

        /// <summary>
        /// flag to indicate if edit button is enabled/disabled
        /// </summary>
        private bool isEditEnable;

        /// <summary>
        /// Set to true, if export is from database
        /// </summary>
        private readonly bool isExportFromDatabase;

        /// <summary>
        /// List of patients.
        /// </summary>
        private List<Patients> patientsCollection;

        private readonly List<string> filesInUse = new List<string>();

        /// <summary>
        /// Factory to make exporters
        /// </summary>
        private ExporterFactory exporterFactory;

        /// <summary>
        /// The file extension for .GDT files.
        /// </summary>
        private const string fileExtension = ".gdt";

        /// <summary>
        /// The file extension for .ASCII (.ASC) files.
        /// </summary>
        private const string ascFileExtension = ".asc";

        /// <summary>
        /// The file extension for .XML (.XML) files.
        /// </summary>
        private const string hl7FileExtension = ".xml";

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Ok command 
        /// </summary>
        /// <value>OkCommand</value>
        public RelayCommand OkCommand { get; set; }

        /// <summary>
        /// Gets or sets the cancel command
        /// </summary>
        /// <value>CancelCommand</value>
        public RelayCommand CancelCommand { get; set; }

        /// <summary>
        /// Gets or sets relay configure command
        /// </summary>
        public RelayCommand ConfigureCommand { get; set; }

        /// <summary>
        /// Gets or sets edit command
        /// </summary>
        public RelayCommand EditCommand { get; set; }

        /// <summary>
        /// Gets or sets Export Contract
        /// </summary>
        public IExportMessage ExportContract { get; set; }

        /// <summary>
        /// Gets HelpId to identify the help file 
        /// to be opened on click of Help button or F1 key.
        /// </summary>
        /// <value>HelpId.</value>
        public override string HelpId
        {
            get { return "00043"; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether GDT selected.
        /// </summary>
        /// <value>The flag to indicate if gdt is selected or not.</value>
        public bool IsGdtSelected
        {
            get
            {
                return this.isGdtSelected;
            }

            set
            {
                this.SetProperty(ref this.isGdtSelected, value, () => this.IsGdtSelected);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether ascii selected.
        /// </summary>
        /// <value>The flag to indicate if asscii is selected or not.</value>
        public bool IsAsciiSelected
        {
            get
            {
                return this.isAsciiSelected;
            }

            set
            {
                this.SetProperty(ref this.isAsciiSelected, value, () => this.IsAsciiSelected);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether XML selected.
        /// </summary>
        /// <value>The flag to indicate if XML is selected or not.</value>
        public bool IsXmlSelected
        {
            get
            {
                return this.isXmlSelected;
            }

            set
            {
                this.SetProperty(ref this.isXmlSelected, value, () => this.IsXmlSelected);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether LANDENEX4 selected.
        /// </summary>
        /// <value>The flag to indicate if LANDENEX4 is selected or not.</value>
        public bool IsLandenex4Selected
        {
            get
            {
                return this.isLandenex4Selected;
            }

            set
            {
                this.SetProperty(ref this.isLandenex4Selected, value, () => this.IsLandenex4Selected);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsEditEnable.
        /// </summary>
        /// <value>The flag to indicate if IsEditEnable enabled or disabled.</value>
        public bool IsEditEnable
        {

            get
            {
                return this.isEditEnable;
            }

            set
            {
                this.SetProperty(ref this.isEditEnable, value, () => this.IsEditEnable);
            }

        }

        /// <summary>
        /// Gets or sets the collection of patients to export.
        /// </summary>
        /// <value>The collection of patients.</value>
        public List<Patients> PatientsCollection
        {
            get
            {
                return this.patientsCollection;
            }

            set
            {
                this.SetProperty(ref this.patientsCollection, value, () => this.PatientsCollection);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ExportDisplayFileViewModel class.
        /// </summary>
        public ExportDisplayFileViewModel()
        {
            this.Init();
            this.LoadExportFromDatabase();
            this.isExportFromDatabase = true;
        }

        /// <summary>
        /// Initializes a new instance of the ExportDisplayFileViewModel class.
        /// </summary>
        /// <param name="patients">Patients to export.</param>
        /// <param name="editEnable">Default value true.
        /// To decide whether to show edit button or not. if false hide edit button.</param>
        public ExportDisplayFileViewModel(Patients patients, bool editEnable = true)
        {
            this.Init();

            // To disable edit button in the export study window.
            this.IsEditEnable = editEnable;

            if (this.PatientsCollection == null)
            {
                this.PatientsCollection = new List<Patients>();
            }

            this.PatientsCollection.Add(patients);
            this.isExportFromDatabase = false;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Init internal state.
        /// </summary>
        private void Init()
        {
            this.IsEditEnable = true;
            this.CancelCommand = new RelayCommand(p => this.ExecuteCancelCommand());
            this.EditCommand = new RelayCommand(p => this.ExecuteEditCommand());
            this.ConfigureCommand = new RelayCommand(p => this.ExecuteConfigureCommand());
            this.OkCommand = new RelayCommand(p => this.ExecuteOkCommand(), p => this.CanExecuteOkCommand());
            this.exportFromDatabaseViewModel = new ExportFromDatabaseViewModel(true);
            this.studyModel = new ABPMStudyModel();
            this.IsGdtSelected = LandenexConfiguration.Instance.LandenexExport.ExportGDTContainer.IsCloseAfterExport;
            this.IsXmlSelected = LandenexConfiguration.Instance.LandenexExport.ExportXMLContainer.IsXML;
            this.InitExporterFactory();
        }
        private void InitExporterFactory()
        {
            this.exporterFactory = new ExporterFactory(LandenexConfiguration.Instance.LandenexExport.ExportEncryptionContainer);
            this.exporterFactory.Prompt += () => WpfInputBox.PromptPassword(Resources.EncryptionPasswordPrompt_Content, Resources.EncryptionPasswordPrompt_Title);
        }

        /// <summary>
        /// Method to load export from database window.
        /// </summary>
        private void LoadExportFromDatabase()
        {
            try
            {
                this.WindowStatus = PopUpStatus.Cancel;
                ChildWindowLauncherFacade windowLauncher = new ChildWindowLauncherFacade();
                LocalizationData titleDataTemplate = new LocalizationData("ExportChooseStudy", "Export- Choose study(s)", typeof(Resources));
                windowLauncher.LaunchChildWindow(titleDataTemplate.Value.ToString(), this.exportFromDatabaseViewModel, new ExportFromDatabaseView());
                if (this.exportFromDatabaseViewModel.WindowStatus.Equals(PopUpStatus.OkClicked))
                {
                    this.WindowStatus = PopUpStatus.OkClicked;
                    if (this.PatientsCollection == null)
                    {
                        this.PatientsCollection = new List<Patients>();
                    }
                    else
                    {
                        this.PatientsCollection.Clear();
                    }

                    this.PatientsCollection = this.exportFromDatabaseViewModel.PatientsCollection.Where(p => p.IsSelected == true).ToList();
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
        /// Method that handles cancel command execution.
        /// </summary>
        private void ExecuteCancelCommand()
        {
            this.RaiseClose(null, new EventArgs());
        }
        private void ExecuteEditCommand()
        {
            try
            {
                this.LoadExportFromDatabase();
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
        /// Method to configure setting
        /// </summary>
        private void ExecuteConfigureCommand()
        {
            try
            {
                // Launch configuration window.
                ChildWindowLauncherFacade windowLauncher = new ChildWindowLauncherFacade();

                // Fetching previous configuration
                CustomConfigurationViewModel configurationViewModel = new CustomConfigurationViewModel();

                ConfigurationModel configurationModel = new ConfigurationModel();
                configurationViewModel.LoadConfiguration(ConfigSection.Export, configurationModel.GetPreviousConfiguration());
                string title = string.Format(
                    new LocalizationData("Configuration_Name_0", "Configuration Name {0}", typeof(Resources)).Value.ToString(),
                    LandenexConfiguration.Instance.ConfigurationName);
                configurationViewModel.ConfigurationTabCommand.Execute(ConfigSection.Export);
                windowLauncher.LaunchChildWindow(title, configurationViewModel, new CustomConfigurationView());
                windowLauncher.UnSubscribeEvents(configurationViewModel);

                // Update AppConfig properties.
                this.InitExporterFactory();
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
        /// Method that handles ok command execution.
        /// </summary>
        private void ExecuteOkCommand()
        {
            try
            {
                if (this.patientsCollection == null || this.patientsCollection.Count <= 0)
                {
                    return;
                }

                this.SetBusyCursor(true);
                LocalizationData localizationData = new LocalizationData();

                FolderBrowserDialog folderBrowserDailog = new FolderBrowserDialog();

                UserManagementModel userManagementModel = new UserManagementModel();
                string exportLocation = userManagementModel.GetExportLocation(AuthEngine.Instance.LANDENEXLoggedInUser.UserId);

                if (string.IsNullOrEmpty(exportLocation).Equals(false) && Directory.Exists(exportLocation))
                {
                    folderBrowserDailog.SelectedPath = exportLocation;
                }
                else
                {
                    folderBrowserDailog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }

                folderBrowserDailog.ShowNewFolderButton = true;
                if (folderBrowserDailog.ShowDialog() == DialogResult.OK)
                {
                    if (Directory.Exists(folderBrowserDailog.SelectedPath))
                    {
                        userManagementModel.UpdateExportLocation(AuthEngine.Instance.LANDENEXLoggedInUser.UserId, folderBrowserDailog.SelectedPath);
                        string savePath = folderBrowserDailog.SelectedPath;
                        var exportedFiles = new Collection<string>();

                        foreach (var patient in this.patientsCollection)
                        {
                            var fileName = this.RemoveIllegalCharactersFromFileName(patient.Name + "-" + patient.ActualPatientId);
                            var landenex4 = new PatientData();

                            for (int i = 0, cnt = patient.Studies.Count; i < cnt; ++i)
                            {
                                var patientStudy = patient.Studies[i];
                                LANDENEXPatientProgram landenexPatientProgram;
                                if (this.isExportFromDatabase)
                                {
                                    landenexPatientProgram = this.studyModel.GetPatientBPbyPatientProgram(patientStudy.PatientProgramId);
                                    ABPStudyDataHelper.Instance.AwakeTime = HelperFunctions.StringToDate(landenexPatientProgram.ThresholdAwakeTime);
                                    ABPStudyDataHelper.Instance.AsleepTime = HelperFunctions.StringToDate(landenexPatientProgram.ThresholdSleepTime);
                                }
                                else
                                {
                                    // Graph page should not be used while exporting data
                                    landenexPatientProgram = ABPStudyDataHelper.Instance.LANDENEXPatientProgram;
                                    landenexPatientProgram.AwakeTime = ABPStudyDataHelper.Instance.AwakeTime.ToString(Thread.CurrentThread.CurrentCulture);
                                    landenexPatientProgram.SleepTime = ABPStudyDataHelper.Instance.AsleepTime.ToString(Thread.CurrentThread.CurrentCulture);
                                    UpdateAwakeAlseepTime(ABPStudyDataHelper.Instance.AwakeTime, ABPStudyDataHelper.Instance.AsleepTime, landenexPatientProgram);
                                }

                                var updatedFileName = (cnt > 1)
                                    ? Path.Combine(savePath, string.Format("{0}_{1}", fileName, i + 1))
                                    : Path.Combine(savePath, fileName);
                                if (this.IsAsciiSelected)
                                {
                                    exportedFiles.Add(this.ExportStudy(landenexPatientProgram, updatedFileName, ascFileExtension, ExportFileOptions.ASCII));
                                }

                                if (this.IsGdtSelected)
                                {
                                    exportedFiles.Add(this.ExportStudy(landenexPatientProgram, updatedFileName, fileExtension, ExportFileOptions.GDT));
                                }

                                if (this.IsXmlSelected)
                                {
                                    exportedFiles.Add(this.ExportStudy(landenexPatientProgram, updatedFileName, hl7FileExtension, ExportFileOptions.XML));
                                }

                                if (this.IsLandenex4Selected)
                                {
                                    landenex4.Studies.Add(landenexPatientProgram.Clone());
                                }
                            }

                            if (this.IsLandenex4Selected)
                            {
                                this.ExportToLandeNex4File(savePath, exportedFiles, fileName, landenex4);
                            }
                        }
                        if (this.ExportContract != null && this.filesInUse.Count > 0)
                        {
                            StringBuilder displayMsg = new StringBuilder();
                            displayMsg.Append(localizationData.GetLocalizedValue("Export_NotComplete", "Cannot save the file. Please check if file is open.", typeof(Resources)));
                            displayMsg.Append("\n");
                            foreach (string item in this.filesInUse)
                            {
                                displayMsg.Append(item);
                                displayMsg.Append("\n");
                            }

                            this.ExportContract.DisplayMessage(displayMsg.ToString());
                        }

                        var dataFileNames = exportedFiles.Where(exportedFile => !string.IsNullOrEmpty(exportedFile)).ToList();
                        if (this.ExportContract != null && dataFileNames.Count > 0)
                        {
                            StringBuilder displayMessage = new StringBuilder();
                            displayMessage.Append(localizationData.GetLocalizedValue("Export_Complete", "Data file(s) are successfully exported", typeof(Resources)));
                            displayMessage.Append("\n");
                            foreach (string fileName in dataFileNames)
                            {
                                displayMessage.Append(fileName);
                                displayMessage.Append("\n");
                            }

                            this.ExportContract.DisplayMessage(displayMessage.ToString());
                        }

                        this.RaiseClose(null, new EventArgs());
                    }
                    else
                    {
                        if (this.ExportContract != null)
                        {
                            string folderAccessMsg = localizationData.GetLocalizedValue("Folder_Access_Error", "Cannot access folder {0} please select another folder.", typeof(Resources));
                            this.ExportContract.DisplayMessage(string.Format(folderAccessMsg, folderBrowserDailog.SelectedPath));
                        }
                    }
                }
            }
            catch (NullPasswordException)
            {
                WpfMessageBox.Show(
                       Resources.ExportPasswordRequiredError_Content,
                       Resources.ExportPasswordRequiredError_Title,
                      null,
                       WpfMessageBoxButton.OK,
                       WpfMessageBoxImage.Error,
                       null);
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
            finally
            {
                this.SetBusyCursor(false);
            }
        }

        private void ExportToLandeNex4File(string filePath, Collection<string> exportedFiles, string name, PatientData data)
        {
            var fileInfo = new FileInfo(Path.Combine(filePath, name + ".landenex4"));
            var writer = LANDENEX4FileWriter.Create(this.exporterFactory.MakeExporter());
            writer.Write(fileInfo.FullName, data);
            exportedFiles.Add(fileInfo.Name);
        }

        /// <summary>
        /// Method to remove invalid characters fromi file name.
        /// </summary>
        /// <param name="name">Name of the file.</param>
        /// <returns>Returns filename.</returns>
        private string RemoveIllegalCharactersFromFileName(string name)
        {
            string invalidCharacters = string.Empty;
            foreach (char invalidFileNameChar in Path.GetInvalidFileNameChars())
            {
                if (name.Contains(invalidFileNameChar))
                {
                    name = name.Replace(invalidFileNameChar.ToString(), string.Empty);
                    invalidCharacters = invalidCharacters + invalidFileNameChar.ToString() + ",";
                }
            }

            if (invalidCharacters.Trim().Length == 0)
            {
                return name;
            }

            if (invalidCharacters.Substring(invalidCharacters.Length - 1, 1) == ",")
            {
                invalidCharacters = invalidCharacters.Substring(0, invalidCharacters.Length - 1);
            }

            invalidCharacters = invalidCharacters.Replace("\0", "\\0");
            invalidCharacters = invalidCharacters.Replace("\n", "\\n");
            LocalizationData localizationData = new LocalizationData();
            string message = string.Format(localizationData.GetLocalizedValue("Invalid_Characters_In_FileName", "Invalid characters in file name,\\n (\"{0}\") characters are not allowed in a file name and hence will be removed", typeof(Resources)), invalidCharacters);
            WpfMessageBox.Show(message.Replace("\\n", "\n"), null, null, WpfMessageBoxButton.OK, WpfMessageBoxImage.Warning, null);

            return name;
        }

        /// <summary>
        /// Update sleep(awake) status for each result  based on awakeTime, asleepTime.
        /// </summary>
        /// <param name="awakeTime">Patient awake time.</param>
        /// <param name="asleepTime">Patient asleep time.</param>
        /// <param name="patientProgram">Study holding the measured results.</param>
        private void UpdateAwakeAlseepTime(DateTime awakeTime, DateTime asleepTime, LANDENEXPatientProgram patientProgram)
        {
            if (patientProgram.BrachialBPData == null || patientProgram.BrachialBPData.Count <= 0)
            {
                return;
            }

            foreach (var item in patientProgram.BrachialBPData)
            {
                item.IsAwake = HelperFunctions.IsAwake(awakeTime, asleepTime, HelperFunctions.StringToDate(item.ReadingDate)).ToString();
                var landenexCentralBPData = patientProgram.CentralBPData.FirstOrDefault(p => p.RecordId.Equals(item.RecordId));
                if (landenexCentralBPData != null)
                {
                    landenexCentralBPData.IsAwake = item.IsAwake;
                }
            }
        }

        /// <summary>
        /// Method to export studies.
        /// </summary>
        /// <param name="landenexPatientProgram">Collection of study data.</param>
        /// <param name="fileName">FileName.</param>
        /// <param name="fileExtension">File extension</param>
        /// <param name="exportFileOption">Export file option.</param>
        /// <returns>Returs the filename.</returns>
        private string ExportStudy(LANDENEXPatientProgram landenexPatientProgram, string fileName, string fileExtension, ExportFileOptions exportFileOption)
        {
            string fileNameWithExtension = fileName + fileExtension;
            var writeFileInfo = new FileInfo(fileNameWithExtension);

            fileName = Path.GetFileName(fileNameWithExtension);
            if (IsFileOpen(writeFileInfo))
            {
                this.filesInUse.Add(fileName);
            }
            else
            {
                if (writeFileInfo.Exists)
                {
                    LocalizationManager localizeManager = LocalizationManager.Instance();
                    string confirmMessage = string.Format(
                        localizeManager.Translate("Export_File_Exists", "A file with name {0} already exists in the selected file location. Would you like to overwrite?", typeof(Resources)).ToString(), "'" + fileName + "'");

                    if (this.ExportContract != null)
                    {
                        fileName = this.ExportContract.ConfirmAndGetNewFileName(confirmMessage, fileNameWithExtension, fileExtension);
                        fileNameWithExtension = Path.Combine(Path.GetDirectoryName(fileNameWithExtension), fileName);
                    }
                }

                if (!string.IsNullOrWhiteSpace(fileName) && this.WriteDataToFile(landenexPatientProgram, fileNameWithExtension, exportFileOption))
                {
                    return Path.GetFileName(fileName);
                }
            }
            return null;
        }

        /// <summary>
        /// Method to determine the format of the file.
        /// </summary>
        /// <param name="fileName">name of the file.</param>
        /// <param name="landenexPatientProgram">PatientProgram.</param>
        /// <param name="exportFileOption">Exported file option.</param>
        private bool WriteDataToFile(LANDENEXPatientProgram landenexPatientProgram, string fileName, ExportFileOptions exportFileOption)
        {
            bool result = true;
            try
            {
                switch (exportFileOption)
                {
                    case ExportFileOptions.ASCII:
                        var writer = AsciiFileWriter.Create();
                        var statisticsCalculator = new StatisticsCalculationsModel();
                        writer.Write(fileName, landenexPatientProgram, statisticsCalculator);
                        break;
                    case ExportFileOptions.GDT:
                        result = GDTFileWriter.Create().Write(fileName, landenexPatientProgram, null);
                        break;
                    case ExportFileOptions.XML:
                        result = XMLFileWriter.Create().Write(fileName, landenexPatientProgram);
                        if (!result)
                        {
                            this.DisplayTemplateNotFoundMessage();
                        }

                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }

            return result;
        }

        private void DisplayTemplateNotFoundMessage()
        {
            LocalizationData localizationData = new LocalizationData();
            WpfMessageBox.Show(
                localizationData.GetLocalizedValue("HL7_Template_Not_Found", "HL7 template file not found", typeof(Resources)),
                null,
                null,
                WpfMessageBoxButton.OK,
                WpfMessageBoxImage.Error,
                null);
        }

        /// <summary>
        /// Method to determine if a file is in use by another process.
        /// </summary>
        /// <param name="fileInfo">FileInfo object.</param>
        /// <returns>Flag that indicates if the file is in use. True when it cannot be opened exclusively.</returns>
        public bool IsFileOpen(FileInfo fileInfo)
        {
            if (string.IsNullOrWhiteSpace(fileInfo.FullName))
            {
                return false;
            }

            try
            {
                if (fileInfo.Exists)
                {
                    using (FileStream stream = File.Open(fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.None))
                    {
                        stream.Close();
                    }
                }
            }
            catch (IOException)
            {
                return true;
            }

            return false;
        }

        private bool CanExecuteOkCommand()
        {
            return (this.IsAsciiSelected || this.IsLandenex4Selected || this.IsGdtSelected || this.IsXmlSelected);
        }
        #endregion

        /// <summary>
        /// Disposes the resources held by the view model.
        /// </summary>
        public void Dispose()
        {
            this.exportFromDatabaseViewModel?.Dispose();
        }
    }
}
