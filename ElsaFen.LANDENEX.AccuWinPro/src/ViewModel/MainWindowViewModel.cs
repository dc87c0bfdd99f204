/*
 * Connects the main window to a toolbar view model and routes its requests: opening or closing a
 * study, report output, PDF export, login changes and device connection status. The constructor
 * builds the toolbar, subscribes to its events, sets the window title, configures diagnostics and
 * the device library's log path, and starts a device connection monitor. Opening a study creates
 * or reuses an ABPMainDisplayViewModel and loads patient data into it. Closing a study disposes
 * and clears it. Report and PDF requests build a LandenexReportViewModel from that display's graph
 * and hourly average view models, so they need a loaded study. Authentication properties read
 * their current values from the AuthEngine singleton on each get.
 */
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
using ElsaFen.LANDENEX.AccuWinPro.Properties;
using ElsaFen.LANDENEX.AccuWinPro.ViewModel.Exports;
using ElsaFen.LANDENEX.AppConfig;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.DeviceCommunication;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Logger;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.Report.ViewModel;
using ElsaFen.LANDENEX.UserAuthentication.ViewModel;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.WhiteLabel;
using ElsaFen.LANDENEX.WindowLauncher;
using System;
using System.Linq;
using System.Windows.Input;

namespace ElsaFen.LANDENEX.AccuWinPro.ViewModel
{
    public class MainWindowViewModel : ViewModelBase, IDisposable
    {
        #region Instance Variables

        private string _loggedInUserName = string.Empty;
        private ABPMainDisplayViewModel _abpMainDisplayViewModel;
        private int _autoLogOffMinutes;
        private bool _isAdminUser;
        private bool _isAuthenticationEnabled;
        private bool _isAutoLogOffEnabled;
        private bool _isStudyOpen;
        private bool _isUserAuthenticated;
        /// <summary>
        /// Passed to the toolbar and to each display view model created on study open; also toggles
        /// the busy cursor while a study loads.
        /// </summary>
        private readonly IMainUiContract _mainUiContract;
        private ToolBarControlViewModel _toolBarControlViewModel;
        private string _appTitle;
        private string _demoDoNotDistribute;
        private ICommand _updateDeviceConnectionCommand;
        private DeviceConnectionMonitor _deviceConnectionMonitor;

        #endregion Instance Variables

        #region Constructor

        public MainWindowViewModel(IMainUiContract mainUiContract)
        {
            _mainUiContract = mainUiContract;

            // Assigned through the property so change notification fires; the subscriptions below
            // use the backing field, which this setter has just filled.
            ToolBarControlViewModel = new ToolBarControlViewModel
            {
                MainUiContract = mainUiContract
            };

            _toolBarControlViewModel.OnOpenStudyWindow +=ToolBarControlViewModelOnStudy;
            _toolBarControlViewModel.RefreshHourlyAveragePage += ToolBarControlViewModelRefreshHourlyAveragePage;
            _toolBarControlViewModel.OnReportRequest += ToolBarControlViewModelOnReportRequest;
            _toolBarControlViewModel.OnExportPdfRequest += ToolBarControlViewModelOnExportPdfRequest;
            AppTitle = ElsaFen.LANDENEX.AccuWinPro.Properties.Resources.AccuWin_Pro_v4;
            // In demo builds the title gets a suffix. If the translation returns the given English
            // text, the title becomes "<title> - DEMO APPLICATION - DO NOT DISTRIBUTE", and the
            // banner text becomes "DEMO APPLICATION\nDO NOT DISTRIBUTE".
            if (ElsaFen.LANDENEX.WhiteLabel.Configuration.Instance.Data.IsDemo)
            {
                var demoDoNotDistribute = Localization.LocalizationManager.Instance().Translate("DO_NOT_DISTRIBUTE", "DEMO APPLICATION - DO NOT DISTRIBUTE", typeof(ElsaFen.LANDENEX.AccuWinPro.Properties.Resources));

                AppTitle =ElsaFen.LANDENEX.AccuWinPro.Properties.Resources.AccuWin_Pro_v4 + " - " + demoDoNotDistribute;
                DemoDoNotDistribute = demoDoNotDistribute.Replace(" - ", "\n");
            }
            // Going through the setter also pushes false to the toolbar view model.
            IsAdminUser = false;
            IsStudyOpen = false;
            SetLoggerDiagnosticOn();
            // Seeds the toolbar with the current user id, or an empty string when no one is logged
            // in, before later changes arrive through LoggedInUserChanged.
            ToolBarControlViewModel.LANDENEXLoggedInUserId = AuthEngine.Instance.LANDENEXLoggedInUser != null ? AuthEngine.Instance.LANDENEXLoggedInUser.UserId : string.Empty;
            ToolBarControlViewModel.LoggedInUserChanged += LoggedInUser_Changed;
            // Runs after SetLoggerDiagnosticOn. The device monitor is started last, after all
            // toolbar wiring.
            SetLogFilePath();
            InitializeDeviceConnectionMonitor();
        }

        #endregion Constructor

        #region Public Properties
        public string AppTitle
        {
            get => _appTitle;
            set { SetProperty(ref _appTitle, value, () => AppTitle); }
        }

        public string DemoDoNotDistribute
        {
            get => _demoDoNotDistribute;
            set
            {
                SetProperty(ref _demoDoNotDistribute, value, () => DemoDoNotDistribute);
            }
        }

        public ToolBarControlViewModel ToolBarControlViewModel
        {
            get => _toolBarControlViewModel;
            set
            {
                SetProperty(ref _toolBarControlViewModel, value,() => ToolBarControlViewModel);
            }
        }

        /// <summary>
        /// Null while no study is open. Unlike the SetProperty-based setters, it raises change
        /// notification on every assignment, even the same value.
        /// </summary>
        public ABPMainDisplayViewModel AbpMainDisplayViewModel
        {
            get { return _abpMainDisplayViewModel; }
            set
            {
                _abpMainDisplayViewModel = value;
                NotifyPropertyChange("AbpMainDisplayViewModel");
            }
        }

        public override string HelpId
        {
            // Uses the open study's help id, with "00002" as the fallback when no display view
            // model exists.
            get => AbpMainDisplayViewModel?.HelpId ?? "00002";
        }

        public bool IsStudyOpen
        {
            get => _isStudyOpen;
            set { SetProperty(ref _isStudyOpen, value, () => IsStudyOpen); }
        }

        public bool IsAdminUser
        {
            // Every read returns AuthEngine's current admin flag and overwrites the stored field,
            // whatever was set before.
            get
            {
                if (_isAdminUser)
                {
                    _isAdminUser = false;
                }
                _isAdminUser = AuthEngine.Instance.IsAdminUser;
                return _isAdminUser;
            }
            set
            {
                // Besides storing and notifying, the setter mirrors the value to the toolbar view
                // model.
                SetProperty(ref _isAdminUser, value, () => IsAdminUser);
                _toolBarControlViewModel.IsAdminUser = value;
            }
        }

        public bool IsAuthenticationEnabled
        {
            get
            {
                // As with IsAutoLogOffEnabled and AutoLogOffMinutes, the getter reloads from
                // AuthEngine. A value stored by the setter is replaced on the next read.
                _isAuthenticationEnabled = AuthEngine.Instance.IsAuthenticationEnabled;

                return _isAuthenticationEnabled;
            }
            set
            {
                SetProperty(ref _isAuthenticationEnabled, value, () => IsAuthenticationEnabled);
            }
        }

        public bool IsUserAuthenticated
        {
            get
            {
                // A read refreshes from AuthEngine. When authenticated, it also runs the
                // IsAdminUser setter, which notifies and updates the toolbar as a side effect of
                // the get.
                _isUserAuthenticated = AuthEngine.Instance.IsUserAuthenticated;

                if (_isUserAuthenticated)
                {
                    IsAdminUser = AuthEngine.Instance.IsAdminUser;
                }
                return _isUserAuthenticated;
            }
            set
            {
                // The toolbar receives the new value and AuthEngine's current admin flag before
                // this view model stores the value and notifies.
                _toolBarControlViewModel.IsUserAuthenticated = value;
                _toolBarControlViewModel.IsAdminUser = AuthEngine.Instance.IsAdminUser;
                SetProperty(ref _isUserAuthenticated, value, () => IsUserAuthenticated);
            }
        }

        public bool IsAutoLogOffEnabled
        {
            get
            {
                _isAutoLogOffEnabled = AuthEngine.Instance.IsAutoLogOffEnabled;

                return _isAutoLogOffEnabled;
            }
            set
            {
                SetProperty(ref _isAutoLogOffEnabled, value, () => IsAutoLogOffEnabled);
            }
        }

        public string LoggedInUserName
        {
            // Returns the stored name only when AuthEngine requires authentication; otherwise it
            // returns an empty string.
            get => AuthEngine.Instance.AuthenticationRequired ? _loggedInUserName : string.Empty;
            set
            {
                SetProperty(ref _loggedInUserName, value, () => LoggedInUserName);
            }
        }

        public int AutoLogOffMinutes
        {
            get
            {
                _autoLogOffMinutes = AuthEngine.Instance.AutoLogOffMinutes;

                return _autoLogOffMinutes;
            }
            set
            {
                SetProperty(ref _autoLogOffMinutes, value, () => AutoLogOffMinutes);
            }
        }

        public ICommand UpdateDeviceConnectionCommand
        {
            get => _updateDeviceConnectionCommand;
            set => SetProperty(ref _updateDeviceConnectionCommand, value, () => UpdateDeviceConnectionCommand);
        }
        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Disposal only saves the study through the toolbar, and only when one is open.
        /// </summary>
        public void Dispose()
        {          
            if (_toolBarControlViewModel.IsStudyOpen)
                _toolBarControlViewModel.SaveStudy();
        }
        #endregion Public Methods

        #region Event Handler Callbacks

        /// <summary>
        /// Dispatches on the output type. Each branch builds its own report view model and disposes
        /// it after use. Unlisted types do nothing.
        /// </summary>
        private void ToolBarControlViewModelOnReportRequest(ReportOutputType reportOutputType)
        {
            try
            {
                switch (reportOutputType)
                {
                    case ReportOutputType.PrintPreview:
                        PrintPreview(reportOutputType);
                        break;
                    case ReportOutputType.PrintDirect:
                        // Only direct printing turns the busy cursor on, but the cursor is turned
                        // off after every case and on failure.
                        SetBusyCursor(true);
                        using (var reportViewModel = MakeReportViewModel(reportOutputType))
                            reportViewModel.GenerateReport(new Microsoft.Reporting.WinForms.ReportViewer(), false, silentPrintMode: true, isAvoidPagination: true);
                        break;
                    case ReportOutputType.AdhocPrintSoftcopy:
                    case ReportOutputType.Email:
                        using (var reportViewModel = MakeReportViewModel(reportOutputType))
                            reportViewModel.GenerateReport(new Microsoft.Reporting.WinForms.ReportViewer(), true, silentPrintMode: true);
                        break;
                    case ReportOutputType.ExportPdf:
                        using (var reportViewModel = MakeReportViewModel(reportOutputType))
                            reportViewModel.CreatePdfThenSaveWithSaveDialog();
                        break;
                    default:
                        break;
                }
                SetBusyCursor(false);
            }
            catch (Exception e)
            {
                SetBusyCursor(false);
                // The cursor is restored first, then the error is rethrown wrapped in
                // LANDENEXViewModelException.
                throw new LANDENEXViewModelException(e);
            }
        }

        /// <summary>
        /// Signals the outcome through exportPdfEventArgs.Result. It is false when the configured
        /// export format is missing, after marking the toolbar export as failed and showing a
        /// message. It is true once the PDF is written to FullPath.
        /// </summary>
        private void ToolBarControlViewModelOnExportPdfRequest(object sender, ExportPdfEventArgs exportPdfEventArgs)
        {
            if (!HasSelectedExportReportFormat())
            {
                ToolBarControlViewModel.SetExportState(new Exports.States.FailedState());
                DisplayPdfExportNotConfigured();
                exportPdfEventArgs.Result = false;
                return;
            }

            SetBusyCursor(true);
            // Uses the export container's report name instead of the selected report format, and
            // passes the enum's zero value as the output option.
            using (var reportViewModel = MakeReportViewModel(default(ReportOutputType), LandenexConfiguration.Instance.LandenexExport.ExportPDFContainer.ReportName))
            {
                reportViewModel.ExportPdf(exportPdfEventArgs.FullPath);
            }
            exportPdfEventArgs.Result = true;
            SetBusyCursor(false);
        }

        private void DisplayPdfExportNotConfigured()
        {
            var localizationData = new LocalizationData();
            var message = localizationData.GetLocalizedValue("MissingConfigurationPdfExport", "Failed to export in pdf because the report format is not configured. Please configure the pdf export report format", typeof(ElsaFen.LANDENEX.AccuWinPro.Properties.Resources));
            WpfMessageBox.Show(message);
        }

        private static bool HasSelectedExportReportFormat()
        {
            // Exact, case-sensitive name match. For example, export name "Summary" with formats
            // "Full" and "Summary" gives true; "summary" gives false.
            return LandenexConfiguration.Instance.LandenexReport.ReportFormatContainer.ReportCollection.Any(r => r.Name == LandenexConfiguration.Instance.LandenexExport.ExportPDFContainer.ReportName);
        }

        private void PrintPreview(ReportOutputType reportOutputType)
        {
            // Launches the report in a child window, then unsubscribes and closes it. The report
            // view model is disposed when the using block ends.
            var launcher = new ChildWindowLauncherFacade();
            var localizationData = new LocalizationData();
            var title = localizationData.GetLocalizedValue("Report", "Report", typeof(ElsaFen.LANDENEX.AccuWinPro.Properties.Resources));
            using (var reportViewModel = MakeReportViewModel(reportOutputType))
            {
                launcher.LaunchChildWindow(title, reportViewModel, new ElsaFen.LANDENEX.Report.Properties.ReportViewer());
                launcher.UnSubscribeEvents(reportViewModel);
                launcher.CloseChildWindow();
            } 
        }

        private LandenexReportViewModel MakeReportViewModel(ReportOutputType output)
        {
            return MakeReportViewModel(output, LandenexConfiguration.Instance.LandenexReport.ReportFormatContainer.SelectedReportFomatName);
        }

        private LandenexReportViewModel MakeReportViewModel(ReportOutputType output, string reportFormatName)
        {
            // Dereferences _abpMainDisplayViewModel, so it needs a loaded study. If the display
            // has no hourly average view model yet, a fresh one is built using the study's central
            // blood pressure flag.
            var hasCentralBloodPressure = ABPStudyDataHelper.Instance.HasCentralBloodPressureReadings;
            return new LandenexReportViewModel(_abpMainDisplayViewModel.DataTabOverviewGraphViewModel, _abpMainDisplayViewModel.HourlyAverageViewModel ?? new HourlyAverageViewModel(hasCentralBloodPressure), ElsaFen.LANDENEX.WhiteLabel.Configuration.Instance, reportFormatName) { ReportOption = output };
        }

        private void ToolBarControlViewModelRefreshHourlyAveragePage(object sender, EventArgs e)
        {
            // Forwarded only when a study display exists.
            if (AbpMainDisplayViewModel != null)
                AbpMainDisplayViewModel.RefreshHourlyAveragePage();
        }

        private void LoggedInUser_Changed(object sender, EventArgs e)
        {
            // Copies the new user's name into this view model and the user id into the toolbar,
            // both read from AuthEngine's current user.
            LoggedInUserName = AuthEngine.Instance.LANDENEXLoggedInUser.UserName;
            if (ToolBarControlViewModel != null && AuthEngine.Instance != null)
                ToolBarControlViewModel.LANDENEXLoggedInUserId = AuthEngine.Instance.LANDENEXLoggedInUser.UserId;
        }

        /// <summary>
        /// Called when the toolbar opens or closes a study. When it opens one, the toolbar's
        /// IsStudyOpen flag decides this branch, and a StudyInfo of 0 loads nothing.
        /// </summary>
        private void ToolBarControlViewModelOnStudy(object sender)
        {
            if (_toolBarControlViewModel.IsStudyOpen)
            {
                if (_toolBarControlViewModel.StudyInfo == 0) return;

                if (AbpMainDisplayViewModel == null)
                {
                    // Created once and reused on later opens. Its export-reset event puts the
                    // toolbar's export state back to Ready.
                    AbpMainDisplayViewModel = new ABPMainDisplayViewModel { MainUiContract = _mainUiContract };
                    AbpMainDisplayViewModel.ResetExportButtonState += ()=> _toolBarControlViewModel.SetExportState(new Exports.States.ReadyState());
                }

                if (AbpMainDisplayViewModel != null)
                {
                    // The busy cursor covers only the lookup and LoadData. The Study event is
                    // logged after the cursor is cleared.
                    _mainUiContract.SetBusyCursor(true);
                    using (var abpmStudyModel = new ABPMStudyModel())
                    {
                        var landenexPatientProgram =
                            abpmStudyModel.GetPatientBPbyPatientProgram(
                                _toolBarControlViewModel.StudyInfo);
                        AbpMainDisplayViewModel.LoadData(landenexPatientProgram);
                        _mainUiContract.SetBusyCursor(false);
                        LogEvent(LANDENEXEvent.Study);
                    }
                }
            }
            else
            {
                // Closing disposes the display, and the null assignment makes the next open create
                // a new one.
                AbpMainDisplayViewModel?.Dispose();
                AbpMainDisplayViewModel = null;
            }
        }

        private static void SetLoggerDiagnosticOn()
        {
            // IsLogEnabled and the logger's DiagnosticsOn are set from the same DiagnosticsModel
            // result. Extra-info logging is read separately.
            var diagnosticsModel = new DiagnosticsModel();
            LandenexDiagnostics.Instance.IsLogEnabled = diagnosticsModel.IsDiagnosticOn();
            Log.Instance.DiagnosticsOn = LandenexDiagnostics.Instance.IsLogEnabled;
            LandenexDiagnostics.Instance.IsExtraInfoEnabled = diagnosticsModel.IsExtraInformationOn();
        }

        private void SetLogFilePath()
        {
            // The wrapper is initialised with a zero handle and 0. The log file path is passed on
            // only when Initalize returns a positive value. The wrapper is disposed afterwards
            // either way.
            using (var uNutmeg = new UNutmegdllWrapperFactory().CreateUNutmegdllWrapper())
            {
                if (uNutmeg.Initalize(IntPtr.Zero, 0) > 0)
                {
                    uNutmeg.SetLogFilePath(Log.Instance.FileName);
                }
            }
        }

        private void LogEvent(LANDENEXEvent landenexEvent)
        {
            try
            {
                // Events with no logged-in user are recorded under "AppDefault".
                var loggedInUser = (AuthEngine.Instance.LANDENEXLoggedInUser != null) ? AuthEngine.Instance.LANDENEXLoggedInUser.UserName : "AppDefault";
                Log.Instance.Write(landenexEvent.Description(), loggedInUser);
            }
            catch (LANDENEXModelException)
            {
                // Model exceptions pass through unchanged; any other exception is wrapped as a
                // view-model exception.
                throw;
            }
            catch (Exception e)
            {
                throw new LANDENEXViewModelException(e);
            }
        }

        #endregion Event Handler Callbacks

        #region Private Methods
        private void InitializeDeviceConnectionMonitor()
        {
            // The handler is subscribed before Monitor starts so no change is missed. The direct
            // call then sets the toolbar's initial state before any change event arrives.
            _deviceConnectionMonitor = new DeviceConnectionMonitor(new UNutmegdllWrapperFactory(),3000);
            _deviceConnectionMonitor.ConnectionChanged += DeviceConnectionChanged;
            _deviceConnectionMonitor.Monitor();
            DeviceConnectionChanged();//Initial Call
        }

        private void DeviceConnectionChanged()
        {
            // Reads the monitor's current state instead of relying on event data, so the initial
            // call and later events behave the same.
            _toolBarControlViewModel.IsDeviceConnected = _deviceConnectionMonitor.IsDeviceConnected();
        }
        #endregion Private Methods
    }
}
