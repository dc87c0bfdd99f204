/*
 * Backs the main toolbar and menus. Each command opens a child dialog, raises a report or export
 * request, or changes the signed-in user, while the view model tracks whether a study is open,
 * which patient owns it and what state the export button is in. Opening a study sets StudyInfo and
 * IsStudyOpen, raises OnOpenStudyWindow and flags the patient as in use. Closing one first saves
 * through the shared ABPStudyDataHelper, then raises the same event and clears the flag. Sign-in
 * state is read live from AuthEngine, and a change of user can close the open study. Export runs
 * off the UI thread and moves the button through in-progress, failed or success states.
 */
using System;
using System.Windows;
using System.Diagnostics;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.WindowLauncher;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.Logger;
using ElsaFen.LANDENEX.Localization;
using System.Windows.Interop;
using ElsaFen.LANDENEX.ABPMStudy.View;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
using ElsaFen.LANDENEX.UserAuthentication.View;
using ElsaFen.LANDENEX.UserAuthentication.ViewModel;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.PatientProgram.View;
using ElsaFen.LANDENEX.PatientProgram.ViewModel;
using ElsaFen.LANDENEX.PatientInformation.ViewModel;
using ElsaFen.LANDENEX.PatientInformation.View;
using ElsaFen.LANDENEX.Domain.Patients.Services;
using ElsaFen.LANDENEX.Configuration.ViewModel;
using ElsaFen.LANDENEX.Configuration.View;
using ElsaFen.LANDENEX.Model.Exceptions;
using ElsaFen.LANDENEX.ProgramMonitor.View;
using ElsaFen.LANDENEX.ProgramMonitor.ViewModel;
using ElsaFen.LANDENEX.UserManagement.ViewModel;
using ElsaFen.LANDENEX.UserManagement.View;
using ElsaFen.LANDENEX.AccuWinPro.View;
using ElsaFen.LANDENEX.WhiteLabel;
using ElsaFen.LANDENEX.AccuWinPro.Properties;
using ElsaFen.LANDENEX.AccuWinPro.ViewModel.Exports;
using ElsaFen.LANDENEX.AccuWinPro.ViewModel.Exports.States;
using ElsaFen.LANDENEX.Domain.Patients.Models;
using ElsaFen.LANDENEX.Export.View;
using ElsaFen.LANDENEX.Export.ViewModel;
using ElsaFen.LANDENEX.Export.ViewContract;
using ElsaFen.LANDENEX.Email.View;
using ElsaFen.LANDENEX.Email.ViewModel;
using ElsaFen.LANDENEX.ErrorDialog;
using EmailViewModel = ElsaFen.LANDENEX.Email.ViewModel.EmailViewModel;
using ElsaFen.LANDENEX.Import.View;
using ElsaFen.LANDENEX.Import.ViewModel;
using ElsaFen.LANDENEX.Import.ViewContract;
using System.Threading.Tasks;
using ElsaFen.LANDENEX.DeviceCommunication;
using ElsaFen.LANDENEX.UserAuthentication;
using ElsaFen.LANDENEX.EncryptionCertificateActions.ViewModel;

namespace ElsaFen.LANDENEX.AccuWinPro.ViewModel
{
    /// <summary>
    /// Implements the export-state context so state objects can act on this instance through
    /// UpdateExportButton. It also implements IGDTCommand, so a GDT import started from the command
    /// line reaches the same GDTService that the constructor builds.
    /// </summary>
    public class ToolBarControlViewModel : ViewModelBase, IExportButtonStateContext, IGDTCommand
    {
        #region Variables

        /// <summary>
        /// Backing field for IsStudyOpen. SaveStudy writes data only while this is true, which is
        /// why CloseExistingStudy saves before clearing it.
        /// </summary>
        private bool _isStudyOpen;
        private bool _isTheExportButtonEnabled;
        private ExportButtonState _exportButtonState;
        /// <summary>
        /// Program id of the open study, zero when none is open. CloseExistingStudy writes zero to
        /// this field directly rather than through StudyInfo.
        /// </summary>
        private long _studyInfo;
        /// <summary>
        /// The IsUserAuthenticated getter overwrites this field from AuthEngine on every read, so
        /// it holds whichever value was last read or assigned.
        /// </summary>
        private bool _isUserAuthenticated;
        /// <summary>
        /// The IsAdminUser getter recomputes this field from AuthEngine on every read, in the same
        /// way as the authentication flag.
        /// </summary>
        private bool _isAdminUser;
        private bool _isDeviceConnected;
        private bool _isEnable;
        private bool _isVisible;
        private readonly PatientService _patientService;
        private readonly GDTService _gdtService;
        /// <summary>
        /// The field is static, so every instance shares one count of failed forced password
        /// changes. AuthenticateUser resets it to zero after a successful change.
        /// AuthenticateAdminUser resets it once its authentication dialog has produced a view
        /// model.
        /// </summary>
        private static int _passwordChangeAttempt;
        /// <summary>
        /// Raised both when a study opens and when it closes. IsStudyOpen is set before each raise,
        /// so a subscriber can read it to tell the two cases apart.
        /// </summary>
        public event StudyAction OnOpenStudyWindow;
        /// <summary>
        /// Shared launcher used by most dialogs. The error paths call CloseChildWindow on it before
        /// wrapping and rethrowing the exception.
        /// </summary>
        private readonly ChildWindowLauncherFacade _windowLauncherFacade = new ChildWindowLauncherFacade();
        /// <summary>
        /// Patient of the currently open study, zero when none is open. It is passed to the delete
        /// and open-study dialogs, and SetPatientIsInUse uses it to set the in-use flag.
        /// </summary>
        public long PatientId = 0;
        public delegate void ReportRequest(ReportOutputType reportOutputType);
        /// <summary>
        /// Raised by the print, print preview, PDF and page print commands with the requested
        /// output type. Nothing happens when there is no subscriber.
        /// </summary>
        public event ReportRequest OnReportRequest;
        /// <summary>
        /// Passed to a new ExportService on each export run, so subscribers can handle PDF output
        /// produced by the export.
        /// </summary>
        public event EventHandler<ExportPdfEventArgs> OnExportPdfRequest;
        public delegate void StudyAction(object sender);
        public event EventHandler RefreshHourlyAveragePage;
        public event EventHandler LoggedInUserChanged;
        /// <summary>
        /// Current export state. ExecuteExportCommand keeps it so it can check afterwards whether a
        /// failure replaced the in-progress state.
        /// </summary>
        private IExportState _exportState;

        #endregion

        #region Constructor
        /// <summary>
        /// Wires every command once and hooks the main window's Closed event.
        /// Application.Current.MainWindow must already exist when this view model is built.
        /// </summary>
        public ToolBarControlViewModel()
        {
            // Used only to ask whether the chosen patient is already in use before
            // ExecuteOpenStudyCommand opens a study.
            _patientService = new PatientService(PatientModel.Create());
            // The GDT service receives this instance so it can call back through IGDTCommand.
            _gdtService = new GDTService(this);
            // The export button starts disabled. OpenStudyWindow switches it to ready once a
            // subscriber has shown the study.
            SetExportState(new DisabledState());
            PatientId = 0;
            // The can-execute delegate allows printing only while a study is open.
            PrintCommand = new RelayCommand(p => ExecutePrintCommand(), c => CanExecutePrintCommand());
            PreferenceSelectorCommand = new RelayCommand(p => ExecutePreferenceSelector());
            DiagnosticsCommand = new RelayCommand(p => ExecuteDiagnosticsCommand(), c => CanExecuteDiagnosticsCommand());
            ChangePasswordCommand = new RelayCommand(p => ExecuteChangePasswordCommand());
            ChangeUserCommand = new RelayCommand(p => ExecuteChangeUserCommand());
            AdminToolsCommand = new RelayCommand(p => ExecuteAdminToolsCommand());
            ProgramMonitorCommand = new RelayCommand(p => ExecuteProgramMonitorCommand());
            // Retrieving from the toolbar passes no patient to compare against. The public method
            // accepts one when it is called from elsewhere.
            RetrieveDataCommand = new RelayCommand(p => ExecuteRetrieveDataCommand(null));
            OpenStudyCommand = new RelayCommand(p => ExecuteOpenStudyCommand());
            CloseStudyCommand = new RelayCommand(p => ExecuteCloseStudyCommand());
            // The command parameter chooses which configuration section opens first; see
            // ExecuteConfigureCommand for how it is parsed.
            ConfigureCommand = new RelayCommand(p => ExecuteConfigureCommand(p));
            ViewMonitorConfigurationCommand = new RelayCommand(p => ExecuteViewMonitorConfigurationCommand());
            // The parameter is parsed as a bool and handed to LanguageSelectionViewModel.
            SelectLanguageCommand = new RelayCommand(p => ExecuteViewSelectLanguageCommand(p));
            AboutCommand = new RelayCommand(p => ExcuteAboutCommand());
            SandboxCommand = new RelayCommand(p => ExcuteSandboxCommand());
            GroupManagementCommand = new RelayCommand(p => ExecuteGroupManagementCommand());
            DeletePatientCommand = new RelayCommand(p => ExecuteDeletePatientCommand());
            ExportFromDatabaseCommand = new RelayCommand(p => ExecuteExportFromDatabaseCommand());
            ExportFileCommand = new RelayCommand(p => ExecuteExportFileCommand());
            ExportProgramTemplateCommand = new RelayCommand(p => ExecuteExportProgramTemplate());
            ImportPatientV3FilesCommand = new RelayCommand(p => ExecuteImportPatientV3Files());
            ImportPatientStudyCommand = new RelayCommand(p => ExecuteImportPatientStudy());
            ImportProgramTemplateCommand = new RelayCommand(p => ExecuteImportProgramTemplate());
            ImportGDTCommand = new RelayCommand(p => ExecuteImportGDTFromFileMenu());
            AuditTrailCommand = new RelayCommand(p => ExecuteAuditTrailCommand());

            _windowLauncherFacade = new ChildWindowLauncherFacade();
            PrintpreviewCommand = new RelayCommand((c) => ExecutePrintpreviewCommand());
            PdfCommand = new RelayCommand(c => ExecutePdfCommand());
            PrintPageCommand = new RelayCommand(c => ExecutePrintPageCommand());
            EmailDisplayedFileCommand = new RelayCommand(p => ExecuteEmailDisplayedFileCommand());
            EmailProgramTemplateCommand = new RelayCommand(p => ExecuteEmailProgramTemplateCommand());
            EmailFromDatabaseCommand = new RelayCommand(p => ExecuteEmailFromDatabaseCommand());
            // Task.Run puts the export on a thread pool thread, so the command returns at once and
            // the button can show the in-progress state while the export runs.
            ExportCommand = new RelayCommand(o => Task.Run(ExecuteExportCommand));
            ElsaFenWebsiteCommand = new RelayCommand(p => ExecuteElsaFenWebsiteCommand());
            // Certificate tools are enabled only when the connection string helper reports that
            // SQL Always Encrypted is in use.
            CertificateToolsCommand = new RelayCommand(p => ExecuteCertificateToolsCommand(), c => CommonFunctions.ConnectionStringHelper.UseSqlAlwaysEncrypted());

            // When the main window closes, MainWindow_Closed saves and releases any open study and
            // then logs the application exit.
            Application.Current.MainWindow.Closed += MainWindow_Closed;
        }

        #endregion

        #region Commands

        public RelayCommand ExportPatientStudyCommand { get; set; }

        public RelayCommand AuditTrailCommand { get; set; }

        public RelayCommand GroupManagementCommand { get; set; }

        public RelayCommand DeletePatientCommand { get; set; }

        public RelayCommand AboutCommand { get; set; }

        public RelayCommand SandboxCommand { get; set; }

        public RelayCommand PdfCommand { get; set; }

        public RelayCommand PrintPageCommand { get; set; }

        public RelayCommand ExportFileCommand { get; set; }

        public RelayCommand ExportFromDatabaseCommand { get; set; }

        public RelayCommand ExportProgramTemplateCommand { get; set; }

        public RelayCommand ImportPatientV3FilesCommand { get; set; }

        public RelayCommand ImportPatientStudyCommand { get; set; }

        public RelayCommand ImportProgramTemplateCommand { get; set; }

        public RelayCommand ImportGDTCommand { get; set; }

        public RelayCommand EmailDisplayedFileCommand { get; set; }

        public RelayCommand EmailFromDatabaseCommand { get; set; }

        public RelayCommand EmailProgramTemplateCommand { get; set; }

        public RelayCommand ElsaFenWebsiteCommand { get; set; }

        /// <summary>
        /// Id of the user the toolbar last recorded. It is compared with AuthEngine's current user
        /// to decide whether a change of user must close the open study.
        /// </summary>
        public String LANDENEXLoggedInUserId { get; set; }

        public RelayCommand ConfigureCommand { get; set; }

        #region OpenAbpStudyCommand

        public RelayCommand PrintpreviewCommand { get; set; }

        public RelayCommand PrintCommand { get; set; }

        public RelayCommand ViewMonitorConfigurationCommand { get; set; }

        public RelayCommand SelectLanguageCommand { get; set; }

        public RelayCommand CloseStudyCommand { get; set; }
        #endregion

        #region OpenStudyCommand
        public RelayCommand OpenStudyCommand { get; set; }

        #region DeviceCommand
        public RelayCommand ProgramMonitorCommand { get; set; }
        #endregion

        #region RetrieveDataCommand
        public RelayCommand RetrieveDataCommand { get; set; }

        #endregion

        #region Admin Tools

        public RelayCommand AdminToolsCommand { get; set; }
        public RelayCommand CertificateToolsCommand { get; set; }
        #endregion
        #endregion

        public RelayCommand ChangePasswordCommand { get; set; }

        public RelayCommand ChangeUserCommand { get; set; }

        public RelayCommand DiagnosticsCommand { get; set; }

        public RelayCommand ExportCommand { get; set; }
        public override string HelpId
        {
            get { return "00002"; }
        }

        public RelayCommand PreferenceSelectorCommand { get; set; }
        #endregion

        #region

        /// <summary>
        /// Set by the hosting view. When it is null, the busy cursor helpers do nothing.
        /// </summary>
        public IMainUiContract MainUiContract { get; set; }

        #endregion

        #region Properties

        public bool IsStudyOpen
        {
            get
            {
                return _isStudyOpen;
            }
            set
            {
                SetProperty(ref _isStudyOpen, value, () => IsStudyOpen);
            }
        }


        #region Export
        public bool IsExportButtonEnabled
        {
            get { return _isTheExportButtonEnabled; }
            set { SetProperty(ref _isTheExportButtonEnabled, value, () => IsExportButtonEnabled); }
        }

        /// <summary>
        /// Applies the new state to this context first and only then stores it.
        /// ExecuteExportCommand reads the stored state to find out whether FailedState was set
        /// while the export ran.
        /// </summary>
        public void SetExportState(IExportState state)
        {
            state.UpdateExportButton(this);
            _exportState = state;
            return;
        }
        #endregion

        #region IsDeviceConnected
        public bool IsDeviceConnected
        {
            get
            {
                return _isDeviceConnected;
            }
            set
            {
                SetProperty(ref _isDeviceConnected, value, () => IsDeviceConnected);
            }

        }
        #endregion

        #region StudyInfo
        public Int64 StudyInfo
        {
            get { return _studyInfo; }
            set { SetProperty(ref _studyInfo, value, () => StudyInfo); }

        }
        #endregion

        public ExportButtonState ExportButtonState
        {
            get { return _exportButtonState; }
            set { SetProperty(ref _exportButtonState, value, () => ExportButtonState); }
        }

        #region IsUserAuthenticated
        public bool IsUserAuthenticated
        {
            get
            {
                // Each read pulls the value from AuthEngine, so bindings see the engine's current
                // state rather than the last value assigned.
                _isUserAuthenticated = AuthEngine.Instance.IsUserAuthenticated;
                return _isUserAuthenticated;
            }
            set
            {
                // Every assignment, even of an unchanged value, goes on to call
                // OnLoggedInUserChanged. That call can close the open study when the user has
                // changed.
                SetProperty(ref _isUserAuthenticated, value, () => IsUserAuthenticated);
                OnLoggedInUserChanged(new EventArgs());
            }
        }
        #endregion

        #region IsAdminUser
        public bool IsAdminUser
        {
            get
            {
                // For example, with authentication disabled this is true for anyone. With it
                // enabled, it is true only for a signed-in admin user.
                _isAdminUser = (!AuthEngine.Instance.IsAuthenticationEnabled) || (AuthEngine.Instance.IsUserAuthenticated && AuthEngine.Instance.IsAdminUser);
                return _isAdminUser;
            }
            set
            {
                // The IsEnable and IsVisible setters only raise change notifications. Their
                // getters then rerun the permission check, so bound controls pick up the new
                // user's rights.
                IsEnable = value;
                IsVisible = value;
                SetProperty(ref _isAdminUser, value, () => IsAdminUser);
            }
        }


        /// <summary>
        /// Each read asks AuthEngine.CheckAccessPermissions with this instance and the literal name
        /// "IsEnable". The setter ignores its value and only raises a change so that bindings read
        /// the getter again.
        /// </summary>
        [ModuleAccess(AccessId = "52a926e9-c1f0-4a13-a80d-4747e118eefc")]
        public bool IsEnable
        {
            get
            {
                _isEnable = AuthEngine.Instance.CheckAccessPermissions(this, "IsEnable");
                return _isEnable;
            }
            set
            {
                NotifyPropertyChange("IsEnable");
            }
        }

        /// <summary>
        /// Works the same way as IsEnable, passing the literal name "IsVisible" to the permission
        /// check.
        /// </summary>
        [ModuleAccess(AccessId = "52a926e9-c1f0-4a13-a80d-4747e118eefc")]
        public bool IsVisible
        {
            get
            {
                _isVisible = AuthEngine.Instance.CheckAccessPermissions(this, "IsVisible");
                return _isVisible;
            }
            set
            {
                NotifyPropertyChange("IsVisible");
            }
        }
        #endregion

        public bool IsInDebugMode
        {
            get { return false; }
        }

        #endregion

        #region ExecuteCommands

        /// <summary>
        /// The busy cursor is cleared in finally, so it is restored even when a report subscriber
        /// throws. Any exception leaves wrapped in LANDENEXViewModelException.
        /// </summary>
        private void ExecutePrintPageCommand()
        {
            SetCursorBusy();
            try
            {
                if (OnReportRequest != null)
                {
                    OnReportRequest(ReportOutputType.AdhocPrintSoftcopy);
                }
            }
            catch (Exception e)
            {
                throw new LANDENEXViewModelException(e);
            }
            finally
            {
                SetCursorNotBusy();
            }

        }
        /// <summary>
        /// Same busy-cursor and wrapping pattern as page printing, but it requests a PDF softcopy.
        /// </summary>
        private void ExecutePdfCommand()
        {
            SetCursorBusy();
            try
            {
                if (OnReportRequest != null)
                {
                    OnReportRequest(ReportOutputType.SoftCopyPdf);
                }
            }
            catch (Exception e)
            {
                throw new LANDENEXViewModelException(e);
            }
            finally
            {
                SetCursorNotBusy();
            }
        }

        /// <summary>
        /// Uses its own launcher instance rather than the shared one, so its failures do not pass
        /// through the shared CloseChildWindow path.
        /// </summary>
        private void ExecuteAuditTrailCommand()
        {
            var headerText = new LocalizationData("Mnu_AuditTrail", "Audit Trail", typeof(Resources));
            var auditTrailViewModel = new AuditTrailViewModel();
            var controlLauncher = new ChildWindowLauncherFacade();
            controlLauncher.LaunchChildWindow(headerText.Value.ToString(), auditTrailViewModel, new AuditTrailView());
        }

        /// <summary>
        /// Unlike the print and PDF commands, print preview does not set the busy cursor.
        /// </summary>
        private void ExecutePrintpreviewCommand()
        {
            try
            {
                if (OnReportRequest != null)
                {
                    OnReportRequest(ReportOutputType.View);
                }
            }
            catch (Exception e)
            {
                throw new LANDENEXViewModelException(e);
            }
        }

        /// <summary>
        /// Runs after the main window has closed. The open study is saved and its patient released
        /// before the exit event is logged.
        /// </summary>
        void MainWindow_Closed(object sender, EventArgs e)
        {
            CloseExistingStudy();
            LogEvent(LANDENEXEvent.ApplicationExit);
        }
        #region ExecuteElsaFenWebsiteCommand

        /// <summary>
        /// Passes the website from the white-label configuration to Process.Start. If that fails,
        /// the shared child window is closed and the error is wrapped.
        /// </summary>
        private void ExecuteElsaFenWebsiteCommand()
        {
            try
            {
                Process.Start(WhiteLabel.Configuration.Instance.Data.Website);
            }
            catch (Exception ex)
            {
                _windowLauncherFacade.CloseChildWindow();
                throw new LANDENEXViewModelException(ex);
            }

        }

        #endregion
        #region ExecuteRetrieveDataCommand

        /// <summary>
        /// Downloads a study from the device on the configured port, then follows up on it. It
        /// shows QC results or a checksum error, offers to move the awake and asleep periods to the
        /// patient's marked switches, and opens the study. A study already open is closed only if
        /// the user agrees; declining ends the command with nothing retrieved.
        /// </summary>
        public void ExecuteRetrieveDataCommand(LANDENEXPatient patientToCompare)
        {
            try
            {
                // Stays true when no study is open, so the retrieve goes ahead without asking.
                bool isUserConfirmedCloseStudyToRetriveData = true;
                var controlLauncher = new ChildWindowLauncherFacade();
                LocalizationData localizedErrorCaption = new LocalizationData();

                // The window handle of the main window is passed to the retrieve view model below.
                var retrievePatientStodySCreen = new RetrievePatientStudy();
                var parentWindowHandle = new WindowInteropHelper(Application.Current.MainWindow).Handle;
                if (IsStudyOpen)
                {
                    if (WpfMessageBox.Show(localizedErrorCaption.GetLocalizedValue("Confirm_Study_Close_Message", "The current study will be closed before retrieving the data. Are you sure you want to continue ?", typeof(Resources)),
                           localizedErrorCaption.GetLocalizedValue("Confirm_Study_Close_Header", "Close study", typeof(Resources)), null,
                           WpfMessageBoxButton.YesNo, WpfMessageBoxImage.Question) == WpfMessageBoxResult.Yes)
                    {
                        //if yes exisitng study will be closed
                        CloseExistingStudy();
                    }
                    else
                    {
                        // Declining leaves the open study untouched and skips the whole retrieve.
                        isUserConfirmedCloseStudyToRetriveData = false;
                    }
                }
                if (isUserConfirmedCloseStudyToRetriveData)
                {
                    // Retrieval starts before the window opens. ProgramId is read only after
                    // LaunchChildWindow returns.
                    var retriveModel = new RetrievePatientStudyViewModel(AppConfig.LandenexConfiguration.Instance.LandenexHardware.SelectedPort, parentWindowHandle);
                    retriveModel.RunAsync(patientToCompare);
                    controlLauncher.LaunchChildWindow(localizedErrorCaption.GetLocalizedValue("RetrieveData","Retrieve BP Data",typeof(Resources)), retriveModel, retrievePatientStodySCreen);

                    // A ProgramId of zero means no study came back, and the command ends without
                    // opening anything.
                    if (retriveModel.ProgramId != 0)
                    {
                        StudyInfo = retriveModel.ProgramId;

                        // QC follow-up and the day/night prompt need a positive id. A negative id
                        // skips both but is still opened below.
                        if (StudyInfo > 0)
                        {
                            localizedErrorCaption = new LocalizationData("QualityControlResultsHeader", "Quality Control Results", typeof(Resources));
                            //get qc info for newly downloaded device study             
                            var qualityControlResultsViewModel = new QualityControlResultsViewModel(StudyInfo);
                            // With QC data present but a checksum mismatch, only an error message
                            // is shown. With matching data, the results window opens. With no QC
                            // data at all, neither happens.
                            if (qualityControlResultsViewModel.QualityControlResults != null && (!qualityControlResultsViewModel.QualityControlChecksumMatched))
                            {
                                //bad checksum, dont show QC results but show error message
                                var errorMessage = localizedErrorCaption.GetLocalizedValue("QC_Checksum_Did_Not_Match", "Quality Control Information corrupt", typeof(Resources));
                                WpfMessageBox.Show(errorMessage, null, null);
                            }
                            else if (qualityControlResultsViewModel.QualityControlResults != null)
                            {
                                controlLauncher.LaunchChildWindow(localizedErrorCaption.Value.ToString(), qualityControlResultsViewModel, new QualityControlResultsView());
                            }
                        }
                        // Runs only when the patient pressed the day or night switch during the
                        // recording; without either switch the programmed periods are kept
                        // unasked.
                        if (StudyInfo > 0 && retriveModel.LandenexPatientInformation != null && (retriveModel.LandenexPatientInformation.IsDaySwitch || retriveModel.LandenexPatientInformation.IsNightSwitch))
                        {
                            TimeSpan awakeTime, asleepTime;
                            // The localized text carries four placeholders: the programmed awake
                            // and asleep times, then the actual day and night switch times.
                            var errorMessage = localizedErrorCaption.GetLocalizedValue("DayNight_Switch_Detected", "Adjust Awake/Asleep time periods to reflect the start/end times as marked by the Patient?\nProgrammed day time: \"{0}\" and night time: \"{1}\"\nActual last day switch: \"{2}\" and night switch:\"{3}\"", typeof(Resources));
                            // Turns the two-character sequence backslash-n from the resource text
                            // into real line breaks before formatting.
                            errorMessage = errorMessage.Replace(@"\n", "\n");
                            // A switch the patient did not press shows "--". For example,
                            // programmed 07:00 and 22:00 with only a day switch at 06:30 reads
                            // 07:00, 22:00, 06:30, --.
                            errorMessage = String.Format(errorMessage, retriveModel.LandenexPatientInformation.ProgrammedAwakeTime.ToString(@"hh\:mm"), retriveModel.LandenexPatientInformation.ProgrammedAsleepTime.ToString(@"hh\:mm"),
                                retriveModel.LandenexPatientInformation.IsDaySwitch ? retriveModel.LandenexPatientInformation.AwakeTime.ToString(@"hh\:mm") : "--",
                                retriveModel.LandenexPatientInformation.IsNightSwitch ? retriveModel.LandenexPatientInformation.AsleepTime.ToString(@"hh\:mm") : "--");
                            // The answer decides which times are stored; either way the times are
                            // written to the study below.
                            var alertSaveConfigurationResult = WpfMessageBox.Show(errorMessage, null, null, WpfMessageBoxButton.YesNo);
                            if (alertSaveConfigurationResult == WpfMessageBoxResult.Yes)
                            {
                                // Yes takes each marked switch time and keeps the programmed time
                                // where no switch was pressed. In the example above, awake becomes
                                // 06:30 and asleep stays 22:00.
                                awakeTime = retriveModel.LandenexPatientInformation.IsDaySwitch ? retriveModel.LandenexPatientInformation.AwakeTime : retriveModel.LandenexPatientInformation.ProgrammedAwakeTime;
                                asleepTime = retriveModel.LandenexPatientInformation.IsNightSwitch ? retriveModel.LandenexPatientInformation.AsleepTime : retriveModel.LandenexPatientInformation.ProgrammedAsleepTime;
                            }
                            else
                            {
                                // No keeps both programmed times, so the study is rewritten with
                                // unchanged periods.
                                awakeTime = retriveModel.LandenexPatientInformation.ProgrammedAwakeTime;
                                asleepTime = retriveModel.LandenexPatientInformation.ProgrammedAsleepTime;
                            }
                            using (var abpModel = new ABPMStudyModel())
                            {

                                // awakeTime is TimeSpan.So it has to be split into hours and minutes to construct DateTime
                                DateTime awakeTimeDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, awakeTime.Hours, awakeTime.Minutes, awakeTime.Seconds);

                                // asleepTime is TimeSpan.So it has to be split into hours and minutes to construct DateTime
                                DateTime asleepTimeDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, asleepTime.Hours, asleepTime.Minutes, asleepTime.Seconds);
                                // Both DateTime values use today's date with the TimeSpan's hours,
                                // minutes and seconds. Any day component is dropped, so 1.06:30
                                // becomes 06:30 today.
                                abpModel.UpdateAwakeAsleepTime(awakeTimeDate, asleepTimeDate, StudyInfo);
                            }
                        }
                        // Opening goes through OpenStudyWindow, which records StudyInfo, raises
                        // the study event and marks the patient as in use.
                        OpenStudyWindow(retriveModel.ProgramId);

                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure closes the shared child window and rethrows wrapped, including one
                // thrown after a study was closed above.
                _windowLauncherFacade.CloseChildWindow();
                throw new LANDENEXViewModelException(ex);
            }
        }

        #endregion

        #region ExecuteExportCommand

        #region ExecuteExportFromDatabaseCommand

        /// <summary>
        /// The parameterless view model sets WindowStatus while it is being built. Anything other
        /// than Ok ends the command before a window opens.
        /// </summary>
        private void ExecuteExportFromDatabaseCommand()
        {
            try
            {
                var exportViewModel = new ExportDisplayFileViewModel();
                if (!exportViewModel.WindowStatus.Equals(PopUpStatus.Ok))
                {
                    return;
                }
                var controlLauncher = new ChildWindowLauncherFacade();
                var headerText = new LocalizationData("Export_Tab_Caption", "Export", typeof(Resources));
                var exportView = new ExportDisplayFileView();
                exportViewModel.ExportContract = exportView;
                controlLauncher.LaunchChildWindow(headerText.Value.ToString(), exportViewModel, exportView);
                // The event is logged once the window has been launched, whatever the user chose
                // in it.
                LogEvent(LANDENEXEvent.ExportFromDatabase);
            }
            catch (Exception ex)
            {
                _windowLauncherFacade.CloseChildWindow();
                throw new LANDENEXViewModelException(ex);
            }
        }

        #endregion

        #region ExecuteExportFileCommand

        /// <summary>
        /// Exports the study currently held in ABPStudyDataHelper. The event is logged only when
        /// the export window closes with Ok.
        /// </summary>
        private void ExecuteExportFileCommand()
        {

            try
            {
                var controlLauncher = new ChildWindowLauncherFacade();
                var headerText = new LocalizationData("Export_Tab_Caption", "Export", typeof(Resources));
                // Builds a one-patient record from the helper's current patient program, mapping
                // the internal id to Id and the external id to ActualPatientId.
                Patients patientData = new Patients
                {
                    PatientFirstName = ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientFirstName,
                    PatientLastName = ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientLastName,
                    PatientMiddleName = ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientMiddleName,
                    Id = ABPStudyDataHelper.Instance.LANDENEXPatientProgram.LandenexPatientID,
                    ActualPatientId = ABPStudyDataHelper.Instance.LANDENEXPatientProgram.ExternalPatientID,
                    StudyName = ABPStudyDataHelper.Instance.LANDENEXPatientProgram.StudyName
                };
                PatientStudy studyData = new PatientStudy
                {
                    PatientProgramId = ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientProgramID
                };
                // Attaches exactly one study, the currently loaded program, so the export dialog
                // offers only that study.
                patientData.Studies.Add(studyData);

                var exportViewModel = new ExportDisplayFileViewModel(patientData, false);
                var exportView = new ExportDisplayFileView();
                exportViewModel.ExportContract = exportView;
                controlLauncher.LaunchChildWindow(headerText.Value.ToString(), exportViewModel, exportView);
                if (exportViewModel.WindowStatus.Equals((PopUpStatus.Ok)))
                {
                    LogEvent(LANDENEXEvent.ExportFile);
                }
                
            }
            catch (Exception ex)
            {
                _windowLauncherFacade.CloseChildWindow();
                throw new LANDENEXViewModelException(ex);
            }
        }

        #endregion

        #region ExecuteEmailDisplayedFileCommand

        /// <summary>
        /// Emails the file that is currently displayed. The event is logged only when the dialog
        /// ends with Ok.
        /// </summary>
        private void ExecuteEmailDisplayedFileCommand()
        {
            try
            {
                var controlLauncher = new ChildWindowLauncherFacade();
                var headerText = new LocalizationData("Email_Tab_Caption", "Email", typeof(Resources));
                var mailViewModel = new EmailViewModel(EmailOption.SendDisplayedFile,null);
                controlLauncher.LaunchChildWindow(headerText.Value.ToString(), mailViewModel, new EmailUI());
                if (mailViewModel.WindowStatus.Equals((PopUpStatus.Ok)))
                {
                    LogEvent(LANDENEXEvent.EmailFile);
                }
            }
            catch (Exception ex)
            {
                _windowLauncherFacade.CloseChildWindow();
                throw new LANDENEXViewModelException(ex);
            }
        }

        private void ExecuteEmailProgramTemplateCommand()
        {
            try
            {
                var controlLauncher = new ChildWindowLauncherFacade();
                // Resources.Email serves as the fallback text for the "Email" localization key.
                var headerText = new LocalizationData("Email", Resources.Email, typeof(Resources));
                var  mailViewModel = new EmailViewModel(EmailOption.EmailProgramTemplate,null);
                controlLauncher.LaunchChildWindow(headerText.Value.ToString(), mailViewModel, new EmailUI());
                if (mailViewModel.WindowStatus.Equals((PopUpStatus.Ok)))
                {
                    LogEvent(LANDENEXEvent.EmailProgramTemplate);
                }
            }
            catch (Exception ex)
            {
                _windowLauncherFacade.CloseChildWindow();
                throw new LANDENEXViewModelException(ex);
            }
        }

        #endregion

        #region ExecuteExportProgramTemplate

        /// <summary>
        /// Unlike the other export commands this one has no try/catch, so exceptions from the
        /// dialog propagate unwrapped.
        /// </summary>
        private void ExecuteExportProgramTemplate()
        {
            var controlLauncher = new ChildWindowLauncherFacade();
            var headerText = new LocalizationData("Export_Program_Template_Header", "Export Program Template", typeof(Resources));
            var exportProgramTemplateViewModel = new ExportProgramTemplateViewModel();
            var exportProgramTemplate = new ExportProgramTemplate();
            exportProgramTemplateViewModel.ExportContract = exportProgramTemplate;
            controlLauncher.LaunchChildWindow(headerText.Value.ToString(), exportProgramTemplateViewModel, exportProgramTemplate);
            if (exportProgramTemplateViewModel.WindowStatus.Equals((PopUpStatus.Ok)))
            {
                LogEvent(LANDENEXEvent.ExportProgramTemplate);
            }
        }
        #endregion

        #endregion

        #region ExecuteImportCommand

        #region ExecuteImportPatientV3FilesCommand

        /// <summary>
        /// Imports files of the Cb60V3 kind. On Ok, the hourly average page is told to refresh and
        /// the import is logged.
        /// </summary>
        private void ExecuteImportPatientV3Files()
        {
            var controlLauncher = new ChildWindowLauncherFacade();
            var headerText = new LocalizationData("Import_Patient_Files_Header", "Import LANDENEX v3 Patient Files", typeof(Resources));
            var importPatientFileViewModel = new ImportViewModel(AccuWinProFileExtension.Cb60V3);
            var importPatientFile = new ImportFile();
            importPatientFileViewModel.ImportContract = importPatientFile;
            controlLauncher.LaunchChildWindow(headerText.Value.ToString(), importPatientFileViewModel, importPatientFile);
            if (importPatientFileViewModel.WindowStatus.Equals((PopUpStatus.Ok)))
            {
                RefreshHourlyAveragePage?.Invoke(this, null);
                LogEvent(LANDENEXEvent.ImportPatientFiles);
            }
            // UnSubscribeEvents is called for this view model whatever the dialog result, once the
            // window has returned.
            controlLauncher.UnSubscribeEvents(importPatientFileViewModel);
        }
        #endregion

        #region ExecuteImportPatientStudyCommand

        /// <summary>
        /// Same flow as the v3 import, using the Ab60 file kind for patient studies.
        /// </summary>
        private void ExecuteImportPatientStudy()
        {
            var controlLauncher = new ChildWindowLauncherFacade();
            var headerText = new LocalizationData("Import_Patient_Study_Header", "Import Patient Study", typeof(Resources));
            var importPatientStudyViewModel = new ImportViewModel(AccuWinProFileExtension.Ab60);
            var importPatientStudy = new ImportFile();
            importPatientStudyViewModel.ImportContract = importPatientStudy;
            controlLauncher.LaunchChildWindow(headerText.Value.ToString(), importPatientStudyViewModel, importPatientStudy);

            if (importPatientStudyViewModel.WindowStatus.Equals((PopUpStatus.Ok)))
            {
                RefreshHourlyAveragePage?.Invoke(this, null);
                LogEvent(LANDENEXEvent.ImportPatientStudy);
            }
            controlLauncher.UnSubscribeEvents(importPatientStudyViewModel);
        }

        #endregion

        #region ExecuteImportProgramTemplate

        /// <summary>
        /// Imports program templates of the Pdr kind. It neither refreshes the hourly average page
        /// nor unsubscribes afterwards.
        /// </summary>
        private void ExecuteImportProgramTemplate()
        {
            var controlLauncher = new ChildWindowLauncherFacade();
            var headerText = new LocalizationData("Import_Program_Template_Header", "Import Program Template", typeof(Resources));
            var importProgramTemplateViewModel = new ImportViewModel(AccuWinProFileExtension.Pdr);
            var importProgramTemplate = new ImportFile();
            importProgramTemplateViewModel.ImportContract = importProgramTemplate;
            controlLauncher.LaunchChildWindow(headerText.Value.ToString(), importProgramTemplateViewModel, importProgramTemplate);
            if (importProgramTemplateViewModel.WindowStatus.Equals((PopUpStatus.Ok)))
            {
                // Logs the header text directly rather than through LogEvent. The user is the
                // signed-in user's name, or "AppDefault" when nobody is signed in.
                var user = AuthEngine.Instance.LANDENEXLoggedInUser != null ? AuthEngine.Instance.LANDENEXLoggedInUser.UserName : "AppDefault";
                Log.Instance.Write(headerText.Value.ToString(), user);
            }
        }

        #endregion

        #region ExecuteImportGDTCommand
        /// <summary>
        /// Menu-driven GDT import, delegated entirely to the GDT service created in the
        /// constructor.
        /// </summary>
        private void ExecuteImportGDTFromFileMenu()
        {
            _gdtService.TryImportGDTFile();
        }

        #endregion

        #endregion

        #region ExecuteEmailFromDatabaseCommand

        /// <summary>
        /// Emails from the database. The event is logged only when the dialog ends with Ok.
        /// </summary>
        private void ExecuteEmailFromDatabaseCommand()
        {
            try
            {
                var controlLauncher = new ChildWindowLauncherFacade();
                var headerText = new LocalizationData("Email", Resources.Email, typeof(Resources));
                EmailViewModel mailViewModel = new EmailViewModel(EmailOption.SendFromDatabase, null);
                controlLauncher.LaunchChildWindow(headerText.Value.ToString(), mailViewModel, new EmailUI());
                if (mailViewModel.WindowStatus.Equals((PopUpStatus.Ok)))
                {
                    LogEvent(LANDENEXEvent.EmailFromDatabase);
                }

            }
            catch (Exception ex)
            {
                _windowLauncherFacade.CloseChildWindow();
                throw new LANDENEXViewModelException(ex);
            }

        }
        #endregion

        #region ExecuteDeletePatientCommand
        /// <summary>
        /// Opens patient management for deletion with PatientId. The busy cursor covers only the
        /// construction of the view model, not the time the dialog is open.
        /// </summary>
        private void ExecuteDeletePatientCommand()
        {
            try
            {
                SetCursorBusy();
                var controlLauncher = new ChildWindowLauncherFacade();
                var headerText = new LocalizationData("Patient_Management", "Patient Management", typeof(Resources));
                var deletePatientViewModel = new DeletePatientViewModel(PatientId); // PatientId stores curtrently open pateintID     
                SetCursorNotBusy();
                controlLauncher.LaunchChildWindow(headerText.Value.ToString(), deletePatientViewModel, new DeletePatient());
            }
            catch (Exception ex)
            {
                _windowLauncherFacade.CloseChildWindow();
                throw new LANDENEXViewModelException(ex);
            }
        }
        #endregion

        #region ExecuteGroupManagementCommand

        /// <summary>
        /// Same busy-cursor pattern: the cursor is cleared before the modal group management window
        /// is launched.
        /// </summary>
        private void ExecuteGroupManagementCommand()
        {
            try
            {
                SetCursorBusy();
                var groupManagementViewModel = new GroupManagementViewModel();
                SetCursorNotBusy();
                var controlLauncher = new ChildWindowLauncherFacade();
                LocalizationData headerText = new LocalizationData("Group_Management", "Group Management", typeof(Resources));
                controlLauncher.LaunchChildWindow(headerText.Value.ToString(), groupManagementViewModel, new GroupManagement());
            }
            catch (Exception ex)
            {
                _windowLauncherFacade.CloseChildWindow();
                throw new LANDENEXViewModelException(ex);
            }

        }
        #endregion

        #region ExecuteConfigureCommand
        /// <summary>
        /// Shows the About dialog through the shared launcher.
        /// </summary>
        private void ExcuteAboutCommand()
        {
            try
            {
                var dialogCaption = new LocalizationData("About_AccuwinPro", "About Accuwin Pro", typeof(Resources));
                var viewModel = new AboutViewModel();
                _windowLauncherFacade.LaunchChildWindow(dialogCaption.Value.ToString(), viewModel, new AboutView());

            }
            catch (Exception ex)
            {
                _windowLauncherFacade.CloseChildWindow();
                throw new LANDENEXViewModelException(ex);
            }
        }
        #endregion
        /// <summary>
        /// Opens the certificate tools through the shared launcher, then unsubscribes the view
        /// model's events once the window returns.
        /// </summary>
        private void ExecuteCertificateToolsCommand()
        {
            try
            {
                var dialogCaption = new LocalizationData("Mnu_CertificateTools", "Certificate Tools", typeof(Resources));
                var viewModel = new CertificateToolsViewModel();
                _windowLauncherFacade.LaunchChildWindow(dialogCaption.Value.ToString(), viewModel, new CertificateToolsView());
                _windowLauncherFacade.UnSubscribeEvents(viewModel);
            }
            catch (Exception ex)
            {
                _windowLauncherFacade.CloseChildWindow();
                throw new LANDENEXViewModelException(ex);
            }
        }

        /// <summary>
        /// The title is the fixed string "Sandbox" and is not localized.
        /// </summary>
        private void ExcuteSandboxCommand()
        {
            try
            {
                var viewModel = new SandboxViewModel();
                _windowLauncherFacade.LaunchChildWindow("Sandbox", viewModel, new SandboxView());

            }
            catch (Exception ex)
            {
                _windowLauncherFacade.CloseChildWindow();
                throw new LANDENEXViewModelException(ex);
            }
        }

        #region ExecuteConfigureCommand
        /// <summary>
        /// Loads the previous configuration into the chosen section before showing the window, then
        /// unsubscribes the view model's events.
        /// </summary>
        private void ExecuteConfigureCommand(object p)
        {
            try
            {
                var customConfigurationViewModel = new CustomConfigurationViewModel();
                var configSection = new ConfigurationModel();

                ConfigSection selection;
                // A null parameter becomes an empty string, which fails to parse and falls back to
                // System. A member name or a numeric string parses to a ConfigSection.
                if (Enum.TryParse(Convert.ToString(p), out selection))
                {
                    customConfigurationViewModel.LoadConfiguration(selection, configSection.GetPreviousConfiguration());
                }
                else
                {
                    customConfigurationViewModel.LoadConfiguration(ConfigSection.System, configSection.GetPreviousConfiguration());
                }

                var headerText = new LocalizationData("Configuration_Window_Title", "Configuration", typeof(Resources));

                _windowLauncherFacade.LaunchChildWindow(headerText.Value.ToString(),
                  customConfigurationViewModel, new CustomConfigurationView());

                _windowLauncherFacade.UnSubscribeEvents(customConfigurationViewModel);
            }
            catch (Exception ex)
            {
                _windowLauncherFacade.CloseChildWindow();
                throw new LANDENEXViewModelException(ex);
            }

        }

        #endregion

        #region ExecuteViewMonitorConfigurationCommand
        /// <summary>
        /// Shows the monitor configuration, built from the white-label configuration instance.
        /// </summary>
        private void ExecuteViewMonitorConfigurationCommand()
        {
            try
            {
                var viewModel = new MonitorConfigurationViewModel(WhiteLabel.Configuration.Instance);

                var headerText = new LocalizationData("Monitor_Configuration", "Monitor Configuration", typeof(Resources));
                _windowLauncherFacade.LaunchChildWindow(headerText.Value.ToString(), viewModel, new MonitorConfigurationView());
            }
            catch (Exception ex)
            {
                _windowLauncherFacade.CloseChildWindow();
                throw new LANDENEXViewModelException(ex);
            }
        }
        #endregion

        #region ExecuteViewSelectLanguageCommand
        /// <summary>
        /// Opens language selection with a flag taken from the command parameter.
        /// </summary>
        private void ExecuteViewSelectLanguageCommand(object insertFakeLanguageParam)
        {
            try
            {

                var insertFakeLanguage = false;
                // For example, "True" or "true" yields true, while null, "yes" or any unparseable
                // text leaves the flag false.
                if (insertFakeLanguageParam != null)
                {
                    if (bool.TryParse(insertFakeLanguageParam.ToString(), out insertFakeLanguage) == false)
                    {
                        insertFakeLanguage = false;
                    }
                }
                var headerText = new LocalizationData("LanguageSelection_Window_Title", "Language Selection", typeof(Resources));
                var languageSelectionView = new Localization.View.LanguageSelectionView();
                var viewModel = new Localization.ViewModel.LanguageSelectionViewModel(insertFakeLanguage);

                _windowLauncherFacade.LaunchChildWindow(headerText.Value.ToString(), viewModel, languageSelectionView);
            }
            catch (Exception ex)
            {
                _windowLauncherFacade.CloseChildWindow();
                throw new LANDENEXViewModelException(ex);
            }
        }
        #endregion

        #region ExecuteProgramMonitorCommand
        /// <summary>
        /// Opens the program monitor with the device wrapper, the white-label configuration and any
        /// pending GDT id.
        /// </summary>
        public void ExecuteProgramMonitorCommand()
        {
            try
            {
                var headerText = new LocalizationData("ProgramMonitor_Window_Title", "Program monitor", typeof(Resources));
                var programMonitorView = new ProgramMonitorView();
                var parentWindowHandle = new WindowInteropHelper(Application.Current.MainWindow).Handle;
                // The GDT id waiting in the GDT service is handed to the monitor so it can use the
                // incoming request.
                var model = new ProgramMonitorViewModel(parentWindowHandle,new ProgramMonitorModel(new UNutmegdllWrapperFactory().CreateUNutmegdllWrapper()), WhiteLabel.Configuration.Instance, _gdtService.GdtId);
                _windowLauncherFacade.LaunchChildWindow(headerText.Value.ToString(), model, programMonitorView);
                // Once the window returns, the GDT request is consumed: the id is cleared and
                // marked cancelled, so the next launch starts without it.
                _gdtService.GdtId = null;
                _gdtService.IsGDTCancelled = true;
            }
            catch (Exception ex)
            {
                _windowLauncherFacade.CloseChildWindow();
                throw new LANDENEXViewModelException(ex);
            }
        }

        #endregion

        #region ExecuteOpenStudyCommand
        /// <summary>
        /// Lets the user pick a patient and study. On Ok, it closes the current study, refuses a
        /// patient already in use, and opens the chosen study.
        /// </summary>
        private void ExecuteOpenStudyCommand()
        {
            try
            {
                SetCursorBusy();
                PatientModel patientModel = PatientModel.Create();
                var headerText = new LocalizationData("Group_Window_Title", "Open ABP Study - Select Patient", typeof(Resources));
                var viewModel = new PatientGroupViewModel(StudyInfo, true, PatientId,
                   Domain.Groups.Models.DefaultGroups.SearchGroup);//searched patient should open in search group
                SetCursorNotBusy();
                // The hourly average page is refreshed when the dialog saved a study, even if the
                // user then cancelled.
                _windowLauncherFacade.LaunchChildWindow(headerText.Value.ToString(), viewModel, new PatientGroupView());
                //update hourly average after study save
                if (viewModel.StudyStatus == StudyStatus.Save) if (RefreshHourlyAveragePage != null) RefreshHourlyAveragePage(this, null);

                if (viewModel.WindowStatus.Equals(PopUpStatus.Ok))
                {
                    // The current study is saved and released before the in-use check, so the
                    // patient being closed no longer counts as in use.
                    CloseExistingStudy();
                    // Passing PatientId lets the service account for the patient being closed. If
                    // the selected patient is in use, the command stops after a message, with the
                    // old study already closed.
                    if (_patientService.IsPatientInUse(viewModel.SelectedPatient.LandenexPatientID, PatientId)) //check whether patient is in use
                    {
                        string errorMessage = headerText.GetLocalizedValue("Patient_In_Use_Message", "Study for this patient is currently in use. Please try again later", typeof(Resources));
                        WpfMessageBox.Show(errorMessage, null, null);
                        return;
                    }
                    long PatientProgramId = viewModel.CurrentPatientProgramId;
                    // PatientId changes only for a selected patient with a positive id. A study
                    // opens only when the program id is positive.
                    if (viewModel.SelectedPatient != null && (viewModel.SelectedPatient.LandenexPatientID > 0))
                    {
                        PatientId = viewModel.SelectedPatient.LandenexPatientID;
                    }

                    if (PatientProgramId > 0)
                        OpenStudyWindow(PatientProgramId);
                }

            }
            catch (Exception ex)
            {
                _windowLauncherFacade.CloseChildWindow();
                throw new LANDENEXViewModelException(ex);
            }
        }
        #endregion

        /// <summary>
        /// Records the study and marks it open unconditionally. The event, the in-use flag and the
        /// ready export state follow only when there is a subscriber.
        /// </summary>
        public void OpenStudyWindow(long studyId)
        {
            StudyInfo = studyId;
            IsStudyOpen = true;
            if (OnOpenStudyWindow != null)
            {
                OnOpenStudyWindow(this);
                SetPatientIsInUse(IsStudyOpen);
                SetExportState(new ReadyState());
            }

        }

        /// <summary>
        /// The order matters. The save runs while IsStudyOpen is still true, because SaveStudy
        /// requires it. The in-use flag is cleared while PatientId still names the patient.
        /// </summary>
        public void CloseExistingStudy()
        {
            SaveStudy();
            IsStudyOpen = false;
            if (OnOpenStudyWindow != null)
                OnOpenStudyWindow(this);
            SetPatientIsInUse(IsStudyOpen);
            _studyInfo = 0;
            // PatientId is cleared only when it matches the patient loaded in the study helper. A
            // value that belongs to some other patient is kept.
            if (PatientId > 0 && PatientId == ABPStudyDataHelper.Instance.LANDENEXPatientProgram?.LandenexPatientID)
            {
                PatientId = 0;
            }
        }
        /// <summary>
        /// Does nothing when PatientId is zero or negative, so no patient flag is touched when no
        /// patient is known.
        /// </summary>
        public void SetPatientIsInUse(bool isInUse)
        {
            if (PatientId > 0)
            {
                var patientModel = PatientModel.Create();
                patientModel.UpdatePatientInUseFlag(isInUse, PatientId); // for open reference study parent pateint and refernce study both set to IsInUse Flag = 0.
            }
        }

        /// <summary>
        /// Saves the loaded study and records a close audit entry. It returns true when the save
        /// reports a positive result, and false when nothing was open or the save failed.
        /// </summary>
        public bool SaveStudy()
        {
            var status = false;
            try
            {
                // All three conditions must hold. With no open study, a zero id or no loaded
                // program, the method returns false without saving.
                if (IsStudyOpen && _studyInfo > 0 && ABPStudyDataHelper.Instance.LANDENEXPatientProgram != null)
                {
                    // Update NIBPReadings and CentralNIBPWaveforms
                    ABPStudyDataHelper.Instance.UpdatePatientProgramData();

                    // clear reference flags before saving study. (defaults to full list of readings to be saved)
                    ABPStudyDataHelper.Instance.IsReferenceStudySelected = false;
                    ABPStudyDataHelper.Instance.ComparisionStudyBrachialBPDataReadings = null;
                    ABPStudyDataHelper.Instance.ComparisionStudyCentralBPDataReadings = null;
                    ABPStudyDataHelper.Instance.ComparisionStudyDate = DateTime.MinValue;

                    LANDENEXPatientProgram landenexPatientProgram = ABPStudyDataHelper.Instance.LANDENEXPatientProgram;
                    IPatientProgramModel model = new PatientProgramModel();
                    // The signed-in user's id is recorded with the save. A result above zero
                    // counts as success.
                    status = model.SavePatientProgram(landenexPatientProgram, AuthEngine.Instance.LANDENEXLoggedInUser.UserId, new PatientProgramMonitor(), false) > 0;

                    //Log Audit for Close Study Only if there is change in Study
                    LogAudit(ActionType.Close, AuditableEvent.AbpmEvents, ABPStudyDataHelper.Instance.GetAuditTrail(),
                        ABPStudyDataHelper.Instance.LANDENEXPatientProgram.ExternalPatientID.ToString(),
                        $"{ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientLastName} {ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientFirstName} {ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientMiddleName}",
                        ABPStudyDataHelper.Instance.LANDENEXPatientProgram.StudyName,
                        ABPStudyDataHelper.Instance.LANDENEXPatientProgram.StudyNumber);
                }
            }
            catch (Exception ex)
            {
                // Errors are shown in the error dialog rather than rethrown, so callers such as
                // CloseExistingStudy go on to release the study.
                _windowLauncherFacade.CloseChildWindow();
                ErrorDialogEngine.Instance.ShowErrorDialog(ex);
                return false;
            }

            return status;
        }

        /// <summary>
        /// After closing, the export button returns to disabled until another study opens.
        /// </summary>
        private void ExecuteCloseStudyCommand()
        {
            CloseExistingStudy();
            SetExportState(new DisabledState());
        }


        #region ExecuteAdminToolsCommand

        /// <summary>
        /// Opens the admin tools only after AuthenticateAdminUser succeeds. The view model is
        /// disposed once the window returns.
        /// </summary>
        private void ExecuteAdminToolsCommand()
        {
            try
            {
                if (AuthenticateAdminUser())
                {
                    using (var viewModel = new AdminToolsViewModel())
                    {
                        var headerText = new LocalizationData("ADMIN_TOOLS_WINDOW_TITLE", "Admin Tools", typeof(Resources));
                        _windowLauncherFacade.LaunchChildWindow(headerText.Value.ToString(), viewModel, new AdminToolsControl());
                        // Leaving the admin tools logs the user off. IsUserAuthenticated is then
                        // refreshed, which runs OnLoggedInUserChanged.
                        AuthEngine.Instance.LogOff();
                        IsUserAuthenticated = (AuthEngine.Instance.IsAuthenticationEnabled && AuthEngine.Instance.IsUserAuthenticated);
                    }

                }
            }
            catch (Exception ex)
            {
                _windowLauncherFacade.CloseChildWindow();
                throw new LANDENEXViewModelException(ex);
            }
        }

        /// <summary>
        /// Shows the sign-in dialog on one branch and forces a password change when credentials
        /// have expired. Otherwise it uses AuthEngine's admin flag directly. Whatever happens, the
        /// result also requires AuthEngine to report an admin user.
        /// </summary>
        private bool AuthenticateAdminUser()
        {
            var adminAuthenticated = false;
            if (!AuthEngine.Instance.IsAuthenticationEnabled)
            {
                var authenticationWindow = new AuthenticationWindow();
                authenticationWindow.ShowDialog();
                var viewModel = authenticationWindow.DataContext as AuthenticationViewModel;
                if (viewModel != null)
                {
                    if (viewModel.UserStatus == UserStatus.CredentialsExpired || viewModel.UserStatus == UserStatus.UserForcedToChangePasswordAtNextLogon)
                    {
                        adminAuthenticated = ChangePassword();
                        if (!adminAuthenticated)
                        {
                            // The first ChangePassword counts as one try, and the loop allows
                            // LoginAttempt minus one more. With LoginAttempt 3, the loop runs with
                            // the counter at 0 and 1, giving three tries in all.
                            while (_passwordChangeAttempt < AuthEngine.Instance.LoginAttempt - 1)
                            {
                                _passwordChangeAttempt++;
                                if (IsPasswordChanged())
                                {
                                    adminAuthenticated = true;
                                    break;
                                }
                            }
                            if (!adminAuthenticated)
                            {
                                // All tries failed, so the user is told the attempt limit was
                                // reached and admin access is refused.
                                ShowPasswordAttemptsExceed();
                            }
                        }
                    }
                    else if (AuthEngine.Instance.IsUserAuthenticated && AuthEngine.Instance.IsAdminUser)
                    {
                        adminAuthenticated = true;
                    }
                    // The shared counter is reset whenever the dialog produced a view model, so
                    // the next admin sign-in starts from zero.
                    _passwordChangeAttempt = 0;
                }
            }
            else
            {
                adminAuthenticated = AuthEngine.Instance.IsAdminUser;

            }
            // Even after a successful password change, access is granted only if AuthEngine now
            // reports an admin user.
            return (adminAuthenticated && AuthEngine.Instance.IsAdminUser);
        }
        #endregion ExecuteAdminToolsCommand

        #region ExecuteChangePasswordCommand

        /// <summary>
        /// Shows the change password dialog modally. Its outcome is not checked here.
        /// </summary>
        private void ExecuteChangePasswordCommand()
        {
            try
            {
                var changePasswordView = new ChangePasswordView();
                changePasswordView.ShowDialog();
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
        }

        #endregion

        #region ExecuteChangeUserCommand

        /// <summary>
        /// Runs the sign-in flow and then updates the toolbar's authentication and admin state from
        /// the result.
        /// </summary>
        private void ExecuteChangeUserCommand()
        {
            try
            {
                var operationResponse = AuthenticateUser();
                // Null means the sign-in flow has shut the application down, so there is nothing
                // left to update.
                if (operationResponse == null)
                    return;
                // The open study is closed only after a successful sign-in by a user whose id
                // differs from LANDENEXLoggedInUserId.
                if (StudyInfo > 0 && operationResponse.IsSucessful && operationResponse.ErrorCode == ErrorCode.Success && LANDENEXLoggedInUserId != AuthEngine.Instance.LANDENEXLoggedInUser.UserId)
                {
                    CloseExistingStudy();
                }
                // A cancelled change logs off only when AuthEngine does not require
                // authentication; otherwise the current session is kept.
                if (!operationResponse.IsSucessful && operationResponse.ErrorCode == ErrorCode.ChangeUserCanceled)
                {
                    if (!AuthEngine.Instance.AuthenticationRequired)
                    {
                        AuthEngine.Instance.LogOff();
                    }
                }
                // Both setters have side effects. IsUserAuthenticated runs OnLoggedInUserChanged,
                // and IsAdminUser refreshes the IsEnable and IsVisible bindings.
                IsUserAuthenticated = operationResponse.IsSucessful;
                IsAdminUser = AuthEngine.Instance.IsAdminUser;
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
        }

        /// <summary>
        /// Returns success, a cancelled change of user, or wrong credentials. It returns null after
        /// shutting the application down, either because the password-change limit was reached or
        /// because sign-in was cancelled after a failed change.
        /// </summary>
        private OperationResponse AuthenticateUser()
        {
            var authenticationWindow = new AuthenticationWindow();
            // The view model is read before the dialog opens, so the flags read below are the ones
            // the dialog set.
            var viewModel = authenticationWindow.DataContext as AuthenticationViewModel;
            authenticationWindow.ShowDialog();
            if (viewModel != null && viewModel.IsCancel)
            {
                // Cancelling after at least one failed forced password change closes the
                // application instead of returning to the caller.
                if (_passwordChangeAttempt > 0)
                {
                    CloseApplication();
                    return null;
                }
                return new OperationResponse { IsSucessful = false, ErrorCode = ErrorCode.ChangeUserCanceled };
            }
            if (viewModel != null)
            {
                if (viewModel.IsAuthenticated)
                {
                    if (viewModel.UserStatus == UserStatus.CredentialsExpired || viewModel.UserStatus == UserStatus.UserForcedToChangePasswordAtNextLogon)
                    {
                        // Each failed forced change adds one to the shared counter and shows the
                        // sign-in dialog again. With LoginAttempt 3, the third failure shows the
                        // limit message and shuts down.
                        if (!ChangePassword())
                        {
                            _passwordChangeAttempt++;
                            if (_passwordChangeAttempt == AuthEngine.Instance.LoginAttempt)
                            {
                                ShowPasswordAttemptsExceed();
                                CloseApplication();
                                return null;
                            }
                            return AuthenticateUser();
                        }
                        else
                        {
                            // A successful change resets the counter, so a later forced change
                            // starts counting from zero.
                            _passwordChangeAttempt = 0;
                        }
                    }
                    return new OperationResponse { IsSucessful = true, ErrorCode = ErrorCode.Success };
                }
            }
            // Reached when the dialog was neither cancelled nor authenticated, or when it had no
            // AuthenticationViewModel.
            return new OperationResponse { IsSucessful = false, ErrorCode = ErrorCode.WrongCredential };
        }

        /// <summary>
        /// Static, because it uses only localization and the message box.
        /// </summary>
        private static void ShowPasswordAttemptsExceed()
        {
            var localization = new LocalizationData();
            var errorMessage = localization.GetLocalizedValue("CHANGE_PASSWORD_ATTEMPTS_EXCEEDED", "Change password attempts exceeded", typeof(Resources));
            WpfMessageBox.Show(errorMessage, null, null);
        }

        /// <summary>
        /// Closes every window except the main one on the dispatcher thread, then shuts the
        /// application down.
        /// </summary>
        private void CloseApplication()
        {
            // Dispatcher.Invoke runs the loop on the UI thread, so this can be called from the
            // export thread passed to ExportService.
            Application.Current.Dispatcher.Invoke(
            (System.Action)(() =>
            {
                foreach (Window window in Application.Current.Windows)
                {
                    if (window != Application.Current.MainWindow)
                    {
                        window.Close();
                    }
                }
            }));
            Application.Current.Shutdown();
        }
        /// <summary>
        /// Tells the user the password must change and then shows the change dialog. It returns
        /// that dialog's result.
        /// </summary>
        private bool ChangePassword()
        {
            var localization = new LocalizationData();
            var errorMessage = localization.GetLocalizedValue("Password_must_be_changed", "This password must be changed.\nEnter a password that has at least 6 characters.", typeof(Resources));
            // Turns literal backslash-n sequences from the resource text into line breaks.
            errorMessage = errorMessage.Replace(@"\n", "\n");
            WpfMessageBox.Show(errorMessage, null, null);
            return IsPasswordChanged();
        }

        /// <summary>
        /// Returns true only when the dialog was not cancelled and reports a successful change.
        /// Cancel or a missing view model yields false.
        /// </summary>
        private bool IsPasswordChanged()
        {
            bool result = false;
            var changePasswordView = new ChangePasswordView();
            changePasswordView.ShowDialog();
            var viewModel = changePasswordView.DataContext as ChangePasswordVeiwModel;
            if (viewModel != null && !viewModel.IsCancel)
            {
                result = viewModel.IsPasswordChangedSuceessfully;
            }
            return result;
        }

        #endregion

        #region ExecuteDiagnosticsCommand

        /// <summary>
        /// Shows diagnostics through the shared launcher. Unlike most commands, it does not close
        /// the child window on error.
        /// </summary>
        private void ExecuteDiagnosticsCommand()
        {
            try
            {
                var headerText = new LocalizationData("Diagnostics_Window_Title", "Diagnostics", typeof(Resources));
                var viewModel = new DiagnosticsViewModel();
                _windowLauncherFacade.LaunchChildWindow(headerText.Value.ToString(), viewModel, new DiagnosticsView());
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }

        }
        private bool CanExecuteDiagnosticsCommand()
        {
            return true;
        }

        #endregion

        #region ExecutePreferenceSelector
        /// <summary>
        /// Shows the configuration preference selector through the shared launcher.
        /// </summary>
        private void ExecutePreferenceSelector()
        {
            try
            {
                var headerText = new LocalizationData("Preference_Window_Title", "Select/Edit Configurations", typeof(Resources));
                var viewModel = new PreferenceViewModel();
                _windowLauncherFacade.LaunchChildWindow(headerText.Value.ToString(), viewModel, new PreferenceView());
            }
            catch (Exception ex)
            {
                _windowLauncherFacade.CloseChildWindow();
                throw new LANDENEXViewModelException(ex);
            }
        }
        #endregion

        #region print commands
        /// <summary>
        /// Sends a Print request to report subscribers. The busy cursor is restored in finally.
        /// </summary>
        private void ExecutePrintCommand()
        {
            SetCursorBusy();
            try
            {
                if (OnReportRequest != null)
                {
                    OnReportRequest(ReportOutputType.Print);
                }
            }
            catch (Exception e)
            {
                throw new LANDENEXViewModelException(e);
            }
            finally
            {
                SetCursorNotBusy();
            }
        }

        /// <summary>
        /// Ties printing to an open study, so the print command is unavailable otherwise.
        /// </summary>
        private bool CanExecutePrintCommand()
        {
            return IsStudyOpen;
        }
        #endregion



        #endregion

        #region EventHandlers
        /// <summary>
        /// Does nothing unless someone subscribes. It closes the study when a study is open and the
        /// current user differs from LANDENEXLoggedInUserId, refreshes the admin bindings and then
        /// raises the event.
        /// </summary>
        public void OnLoggedInUserChanged(EventArgs e)
        {
            // Only check is there any any subscriber. Otherwise no need to proceed further.
            if (LoggedInUserChanged != null)
            {
                // if previously logged in user is not current logged in user then patient will also be reset
                if (StudyInfo > 0 && LANDENEXLoggedInUserId != AuthEngine.Instance.LANDENEXLoggedInUser?.UserId)
                {
                    // A null current user never matches the recorded id, so signing off with a
                    // study open closes it.
                    CloseExistingStudy();
                }
                IsAdminUser = AuthEngine.Instance.IsAdminUser;
                LoggedInUserChanged(this, e);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Both cursor helpers route through MainUiContract and are skipped while it is unset.
        /// </summary>
        private void SetCursorBusy()
        {
            MainUiContract?.SetBusyCursor(true);
        }
        private void SetCursorNotBusy()
        {
            MainUiContract?.SetBusyCursor(false);
        }

        /// <summary>
        /// Writes the event's description to the log with a user name.
        /// </summary>
        private void LogEvent(LANDENEXEvent landenexEvent)
        {
            try
            {
                string userId = string.Empty;
                // When there is no localization provider, the user stays an empty string.
                if (LocalizationManager.Instance().LocalizationProvider != null)
                {

                    if (AuthEngine.Instance.LANDENEXLoggedInUser != null)
                    {
                        userId = AuthEngine.Instance.LANDENEXLoggedInUser.UserName;
                    }
                    else
                    {
                        // Without a signed-in user, the OS account name in upper case is mapped to
                        // a system user. A blank result falls back to "AppDefault".
                        userId = AuthEngine.Instance.GetSystemUser(Environment.UserName.ToUpperInvariant());
                        userId = (!string.IsNullOrWhiteSpace(userId)) ? userId : "AppDefault";
                    }
                }

                Log.Instance.Write(landenexEvent.Description(), userId);
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new LANDENEXViewModelException(e);
            }
        }

        #endregion

        #region IGDTCommand
        /// <summary>
        /// Part of IGDTCommand: GDT files named on the command line are imported by the shared GDT
        /// service.
        /// </summary>
        public void ImportGDTFileFromCommandLine()
        {
            _gdtService.ImportGDTFileFromCommandLine();
        }
        #endregion


        #region ExecuteExportCommand

        /// <summary>
        /// Runs on a thread pool thread. It stops with a message when no export is configured;
        /// otherwise it moves the button to in progress, runs the export on the UI thread, and ends
        /// in success unless failure was reported.
        /// </summary>
        private void ExecuteExportCommand()
        {
            // CloseApplication and the PDF request event are handed to the service.
            var exportService = new ExportService(CloseApplication, OnExportPdfRequest);
            if (exportService.HasNoExportConfigured())
            {
                WpfMessageBox.Show(LocalizationManager.Instance().Translate("NoExportConfigured", "No Export Configured", typeof(Resources)), LocalizationManager.Instance().Translate("NoExportConfiguredTitle", "No Export Settings Configured", typeof(Resources)), null, WpfMessageBoxButton.OK, WpfMessageBoxImage.Information);
                return;
            }
            // The in-progress state is applied before the pause and the export, so it is in place
            // while they run.
            SetExportState(new InProgressState());
            // Blocks this worker thread, not the UI, for half a second before the export is
            // dispatched.
            System.Threading.Thread.Sleep(500);
            // Invoke waits until the export has run on the UI thread, so the state check below
            // sees its outcome.
            Application.Current.Dispatcher.Invoke(() =>
            {
                // The failure handler is attached to the new service before the export starts, so
                // a failure raised during ExecuteExport switches the state to FailedState.
                exportService.ExportFailed += () => SetExportState(new FailedState());
                exportService.ExecuteExport();
            });
            // If ExportFailed fired, the stored state is FailedState and success is skipped.
            // Otherwise the button moves to SuccessState.
            if (_exportState.GetType() != typeof(FailedState)) { SetExportState(new SuccessState()); }
        }
        #endregion
    }
}
