/*
 * Starts the WPF application and keeps one instance per install folder by means of a named mutex
 * and a registered window message, which a running instance answers by bringing its main window
 * forward. OnStartup shows a splash, sets the culture and localization, and builds the main window
 * and its view model. It then either authenticates the machine user, when authentication is off,
 * or runs the login dialog, and finally shows the main window modally. An idle DispatcherTimer is
 * restarted by every input; when it fires, it closes child windows and runs AuthenticateUser
 * again. Password changes are forced for some user statuses and counted in a static field across
 * the recursive AuthenticateUser calls.
 */
using System;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xaml;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.EncryptionCertificateActions;
using ElsaFen.LANDENEX.ErrorDialog;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Logger;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.UserAuthentication.View;
using ElsaFen.LANDENEX.UserAuthentication.ViewModel;
using ElsaFen.LANDENEX.AppConfig;
using ElsaFen.LANDENEX.Encrypter.Certificate;
using ElsaFen.LANDENEX.WhiteLabel;
using ElsaFen.LANDENEX.AccuWinPro.Properties;
using ElsaFen.LANDENEX.AccuWinPro.ViewModel;
using ElsaFen.LANDENEX.WindowLauncher;
using Application = System.Windows.Application;
using Button = System.Windows.Controls.Button;
using DatePicker = System.Windows.Controls.DatePicker;
using Image = System.Windows.Controls.Image;

namespace ElsaFen.LANDENEX.AccuWinPro
{
    /// <summary>
    /// Represents the LANDENEX application.
    /// </summary>
    public partial class App : Application
    {
        #region Private Members
        /// <summary>
        /// Win32 broadcast flags; CheckIfApplicationIsAlreadyRunning ORs the first two into dwFlags
        /// and passes BSM_APPLICATIONS as the recipients.
        /// </summary>
        private const byte BSF_IGNORECURRENTTASK = 2;
        private const byte BSF_POSTMESSAGE = 16;
        private const byte BSM_APPLICATIONS = 8;
        /// <summary>
        /// Built from the install folder and the assembly name, and used both as the mutex name and
        /// as the registered message string, so instances started from different folders do not
        /// detect each other.
        /// </summary>
        private static String _uniqueIdentifier;
        /// <summary>
        /// Static, so the mutex object stays referenced while the process runs; the first instance
        /// owns it once WaitOne succeeds.
        /// </summary>
        private static Mutex _mutex;
        /// <summary>
        /// Id returned by RegisterWindowMessage; every process that registers the same string gets
        /// the same id, and WndProc compares against it.
        /// </summary>
        private int m_MessageId;
        
        private AuthenticationWindow _authenticationWindow;
        private SplashWindow _splashWindow;
        /// <summary>
        /// Snapshot of the main view model's log-off settings taken at startup; IdleTimerTick sets
        /// this flag to false after an idle re-login.
        /// </summary>
        private bool _isAutoLogOffEnabled;
        private int _autoLogOffTimes;
        private MainWindowViewModel _mainWindowViewModel;
        /// <summary>
        /// Created lazily, only once, either during startup or on the first AutoLogOffChanged
        /// event.
        /// </summary>
        private DispatcherTimer _idleTimer;
        /// <summary>
        /// Static count of failed password changes; it keeps its value across the recursive
        /// AuthenticateUser calls and is reset to zero after a successful change.
        /// </summary>
        private static int _passwordChangeAttempt;

        #endregion

        #region Application Message Methods - win32
        [DllImport("USER32.DLL", EntryPoint = "BroadcastSystemMessageA", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int BroadcastSystemMessage(int dwFlags, ref int pdwRecipients, int uiMessage, int wParam, int lParam);
        
        [DllImport("USER32.DLL", EntryPoint = "RegisterWindowMessageW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int RegisterWindowMessage(string pString);
        #endregion

        #region Application Events
        protected override void OnStartup(StartupEventArgs e)
        {
            // Matched case-insensitively; a restarting instance does not exit when another
            // instance already holds the mutex.
            bool restart = e.Args.Any(a => a.ToLower() == "--restart");
            // Runs before base.OnStartup and before any window is created, so a second instance
            // can exit early.
            CheckIfApplicationIsAlreadyRunning(restart);
            base.OnStartup(e);

            try
            {
                // The splash shows branded texts of the resources before the culture is set up.
                WhitelabelResourceManager.SetUp(typeof(Properties.Resources));
                _splashWindow = new SplashWindow();
                _splashWindow.BeginDisplay();

                Assembly assembly = typeof(App).Assembly;
                string resourceName = typeof(Properties.Resources).FullName;

                // Switches the formatting culture to "en" for the checks that follow and keeps the
                // previous culture, which InitializeCurrentCulture restores.
                CultureInfo oldCulture = GetTemporaryCulture(resourceName, assembly);

                // A failed check ends the process with exit code 0 before the main window exists.
                if (!InitializationCheck.Validate()) System.Environment.Exit(0);

                // Re-creates the localization provider and the white-label resources after the UI
                // culture is set, so later texts follow that culture.
                InitializeCurrentCulture(assembly, resourceName, oldCulture);
                // Lets tooltips show on disabled controls throughout the application.
                ToolTipService.ShowOnDisabledProperty.OverrideMetadata(typeof(Control), new FrameworkPropertyMetadata(true));

                MainWindow MW = new MainWindow(); 
                // Must be set before the view model is built and before InitializeMainWindowPtr,
                // which reads Application.Current.MainWindow.
                Application.Current.MainWindow = MW;            

                CertificateChecker.CheckCertificate();

                MainWindow.Loaded += DatePicker_Loaded;
                // The command-line GDT import runs only once the main window has loaded.
                MainWindow.Loaded += ImportGDTFile;

                // Keeps the idle timer in step with later changes to the log-off setting.
                AuthEngine.Instance.AutoLogOffChanged += Instance_AutoLogOffChanged;
                _mainWindowViewModel = new MainWindowViewModel(MW);
                MW.DataContext = _mainWindowViewModel;
                _isAutoLogOffEnabled = _mainWindowViewModel.IsAutoLogOffEnabled;
                _autoLogOffTimes = _mainWindowViewModel.AutoLogOffMinutes;

                // With authentication off, no login window and no idle timer are used: the machine
                // user is authenticated and the main window is shown straight away.
                if (!_mainWindowViewModel.IsAuthenticationEnabled)
                {
                    //if authentication is disabled, get the machine logged in users details
                    AuthenticateMachineLoggedInUser();
                    _splashWindow.EndDisplay();
                    _mainWindowViewModel.IsAdminUser = true;
                    InitializeMainWindowPtr();
                    // ShowDialog blocks OnStartup until the main window closes.
                    MainWindow?.ShowDialog();
                    return;
                }

                _mainWindowViewModel.IsAdminUser = true;
                OperationResponse operationResponse = AuthenticateUser();

                // A user cancel closes the windows without calling Shutdown here.
                if (operationResponse?.ErrorCode == ErrorCode.CANCEL)
                {
                    CloseApplication();
                    return;
                }

                // Any other result, including null, shuts down; for example, null?.ErrorCode is
                // null, null == CANCEL is false and null != NOERROR is true, so a null response
                // reaches this branch.
                if (operationResponse?.ErrorCode != ErrorCode.NOERROR)
                {
                    _splashWindow.EndDisplay();
                    CloseApplication();
                    Current.Shutdown();
                    return;
                }

                var viewModel = _authenticationWindow.DataContext as AuthenticationViewModel;
                if (viewModel != null)
                {
                    _mainWindowViewModel.IsUserAuthenticated = viewModel.IsAuthenticated;
                    _mainWindowViewModel.LoggedInUserName = viewModel.UserName;
                }

                // The timer may already exist if AutoLogOffChanged fired during login; in that
                // case only its interval and enabled state are updated. For example, 15 minutes
                // gives TimeSpan(0, 15, 0).
                if (_isAutoLogOffEnabled)
                {
                    if (_idleTimer == null)
                    {
                        InitializeTimer(_isAutoLogOffEnabled, _autoLogOffTimes);
                    }
                    else
                    {
                        _idleTimer.Interval = new TimeSpan(0, _autoLogOffTimes, 0);
                        _idleTimer.IsEnabled = _isAutoLogOffEnabled;
                    }
                }

                // The hook is added before the window is shown, so a second instance's broadcast
                // reaches WndProc.
                InitializeMainWindowPtr();

                _splashWindow.EndDisplay();
                Application.Current.MainWindow.WindowState = WindowState.Maximized;
                Application.Current.MainWindow.Activate();
                MainWindow?.ShowDialog();
            }
            catch (EncryptionCertificateNotFoundException cnf)
            {
                // Each handler reports the problem and then ends the process with exit code 0.
                WpfMessageBox.Show(cnf.ToString(), "Error validating encryption certificate",
                   null, WpfMessageBoxButton.OK, WpfMessageBoxImage.Error);
                Current.MainWindow?.Close();
                Environment.Exit(0);
            }
            catch (InvalidWhiteLabelConfigFileException inf)
            {
                const string errorMessageTemplate = "The following configurations are invalid:{0}{0}{1}";
                string message = string.Format(errorMessageTemplate, Environment.NewLine, string.Join(Environment.NewLine, inf.InvalidConfigurations));
                WpfMessageBox.Show(message, "Invalid configuration file", null, WpfMessageBoxButton.OK, WpfMessageBoxImage.Error);

                Environment.Exit(0);
            }
            catch (Exception ex)
            {
                // SQL connection errors show the server message; any other failure is logged,
                // shown in the error dialog and clears the patient-in-use flag.
                SQLExceptionDetails sqlErrorlog = IsSqlException(ex);
                if (sqlErrorlog.IsSQLConnectionError)
                {
                    Log.Instance.WriteException(string.Empty, ex);
                    WpfMessageBox.Show(sqlErrorlog.ErrorMessage, "Error",
                        null, WpfMessageBoxButton.OK, WpfMessageBoxImage.Error);
                    Environment.Exit(0);
                }
                else
                {
                    Log.Instance.WriteException("OnStartup", ex);
                    ErrorDialogEngine.Instance.ShowErrorDialog(ex);
                    _mainWindowViewModel?.ToolBarControlViewModel?.SetPatientIsInUse(false);
                    Environment.Exit(0);
                }
            }
        }

        /// <summary>
        /// cultureInfo is the culture saved by GetTemporaryCulture; the UI culture comes from
        /// LocalizationModel instead.
        /// </summary>
        private static void InitializeCurrentCulture(Assembly assembly, string resourceName, CultureInfo cultureInfo)
        {
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = new LocalizationModel().GetCurrentCulture();

            LocalizationManager.Instance().LocalizationProvider =
                            new LocalizationProvider(resourceName, assembly);

            WhitelabelResourceManager.SetUp(typeof(Properties.Resources));
        }

        private void InitializeMainWindowPtr()
        {
            // EnsureHandle creates the Win32 handle even before the window is shown, so the hook
            // can be attached here.
            var mainWindow = new WindowInteropHelper(Application.Current.MainWindow);
            var mainWindowPtr = mainWindow.EnsureHandle();
            if (mainWindowPtr != IntPtr.Zero)
            {
                var mainWindowSrc = HwndSource.FromHwnd(mainWindowPtr);
                mainWindowSrc?.AddHook(WndProc);
            }
        }

        private void ImportGDTFile(object sender, RoutedEventArgs e)
        {
            _mainWindowViewModel?.ToolBarControlViewModel.ImportGDTFileFromCommandLine();
        }

        /// <summary>
        /// Sets the "en" culture and a localization provider so the splash and the initialization
        /// check have texts; returns the culture that was replaced.
        /// </summary>
        private CultureInfo GetTemporaryCulture(string resourceName, Assembly assembly)
        {
            var oldCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en");
            LocalizationManager.Instance().LocalizationProvider =
                new LocalizationProvider(resourceName, assembly);
            return oldCulture;
        }

        /// <summary>
        /// Depth-first search of the visual tree that returns the first descendant of type T,
        /// testing each child before its subtree; returns null for null input or when nothing
        /// matches.
        /// </summary>
        private static T GetChildOfType<T>(DependencyObject depObj)
           where T : DependencyObject
        {
            if (depObj == null) return null;

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                var child = VisualTreeHelper.GetChild(depObj, i);

                var result = (child as T) ?? GetChildOfType<T>(child);
                if (result != null) return result;
            }
            return null;
        }

        /// <summary>
        /// Returns silently when the sender is not a DatePicker or when the text box or the
        /// watermark part is not found.
        /// </summary>
        private static void DatePicker_Loaded(object sender, RoutedEventArgs e)
        {
            var picker = sender as DatePicker;
            if (picker == null) return;

            var textBox = GetChildOfType<DatePickerTextBox>(picker);
            if (textBox == null) return;

            var watermark = textBox.Template.FindName("PART_Watermark", textBox) as ContentControl;
            if (watermark == null) return;

            var localizationProvider = new LocalizationData();
            //This is a hack to get around the wpf watermark container bug where the text is bounded to watermark tag 
            //and does not reset if the language is changed .
            watermark.Content =  localizationProvider.GetLocalizedValue(
             "DatePickerPlaceholder", "Select a date", typeof(Properties.Resources));
        }

        //Timer for automatic log off feature
        private void InitializeTimer(bool isEnable, int interval)
        {
            // Subscribed only once, because InitializeTimer runs only while _idleTimer is null;
            // any input anywhere in the application then restarts the timer.
            InputManager.Current.PreProcessInput += Current_PreProcessInput;
            // The interval is in whole minutes, so interval 10 gives a 10-minute idle period;
            // setting IsEnabled to true starts the timer.
            _idleTimer = new DispatcherTimer
            {
                Interval = new TimeSpan(0, interval, 0),
                IsEnabled = isEnable
            };
            _idleTimer.Tick += IdleTimerTick;
        }

        private void Instance_AutoLogOffChanged(object sender, EventArgs e)
        {
            if (_idleTimer == null)
            {
                InitializeTimer(AuthEngine.Instance.IsAutoLogOffEnabled, AuthEngine.Instance.AutoLogOffMinutes);
            }
            else
            {
                // Only the interval changes here; the timer's enabled state is left as it was.
                _idleTimer.Interval = new TimeSpan(0, AuthEngine.Instance.AutoLogOffMinutes, 0);
            }
        }

        /// <summary>
        /// Sets IsSQLConnectionError only for a SqlException with one of the four listed numbers,
        /// found on ex, its inner exception or further down the chain. For example, with
        /// Exception(Exception(SqlException 18456)) the first call finds a non-SQL inner exception
        /// and recurses, and the second call flags 18456; number 547 would return the default
        /// details.
        /// </summary>
        private static SQLExceptionDetails IsSqlException(Exception ex)
        {
            SQLExceptionDetails info = new SQLExceptionDetails();

            // Tests ex itself first and then its direct inner exception.
            Exception innerEx = ex as SqlException ?? ex.InnerException;
            if (innerEx == null) return info;

            if (innerEx is SqlException sqlEx)
            {
                var errorNumber = sqlEx.Number;
                if (errorNumber != 2 /*not found*/ && errorNumber != -1/*err number*/ && errorNumber != 4060 /* a vaild db exists*/ && errorNumber != 18456 /*wrong username or password*/)
                    return info;
                info.ErrorMessage = sqlEx.Message;
                info.IsSQLConnectionError = true;
            }
            else
            {
                info = IsSqlException(ex.InnerException);
            }
            return info;
        }

        private static void AuthenticateMachineLoggedInUser()
        {
            AuthenticationViewModel vm = new AuthenticationViewModel();
            vm.AuthenticateMachineUser();
        }

        /// <summary>
        /// Closing runs on the dispatcher thread; every window other than the main window is closed
        /// first, then the main window.
        /// </summary>
        private static void CloseApplication()
        {
            Current.Dispatcher.Invoke(() =>
            {
                foreach (Window window in Current.Windows)
                {
                    // Don't close the main window to avoid triggering its OnClosing() event, as it will show the save data prompt
                    if (window != Current.MainWindow)
                    {
                        window.Close();
                    }
                }
            });

            Current.MainWindow?.Close();
        }

        /// <summary>
        /// Authenticates the user in application startup.
        /// </summary>
        /// <returns></returns>
        private OperationResponse AuthenticateUser()
        {
            // The login window is owned by the splash, so a splash is created when none exists.
            if (_splashWindow == null)
            {
                _splashWindow = new SplashWindow();
            }
            _authenticationWindow = new AuthenticationWindow
            {
                Owner = _splashWindow
            };
            // Only while the log-off flag is set: the main window is maximized, and Topmost is set
            // off and then on again so it is re-applied before focus moves to the user name.
            if (_isAutoLogOffEnabled)
            {
                if (Current.MainWindow != null) Current.MainWindow.WindowState = WindowState.Maximized;
                _authenticationWindow.Topmost = false;
                _authenticationWindow.Topmost = true;
                _authenticationWindow.ShowInTaskbar = true;
                _splashWindow.Activate();
                _splashWindow.Focus();
                _authenticationWindow.SetFocusOnUserName();
            }
            // Blocks until the login window closes.
            _authenticationWindow.ShowDialog();
            if (_authenticationWindow == null) return new OperationResponse
            {
                IsSucessful = false,
                ErrorCode = ErrorCode.GENERIC
            };
            var authVM = _authenticationWindow.DataContext as AuthenticationViewModel;
            // A cancel after a failed password change, when the counter is above zero, closes the
            // application and returns null instead of CANCEL.
            if (authVM != null && authVM.IsCancel)
            {
                if (_passwordChangeAttempt > 0)
                {
                    CloseApplication();
                    return null;
                }
                return new OperationResponse
                {
                    IsSucessful = false,
                    ErrorCode = ErrorCode.CANCEL
                };
            }

            // A missing view model or a failed login gives a GENERIC failure.
            if (authVM == null || !authVM.IsAuthenticated) return new OperationResponse
            {
                IsSucessful = false,
                ErrorCode = ErrorCode.GENERIC
            };
            // A locked-out or must-change status forces a password change. Each failure increments
            // the counter and shows the login again by recursion until the count equals
            // AuthEngine's LoginAttempt. For example, with LoginAttempt 3, the third failed change
            // shows the message, closes the application and returns null.
            if (authVM.UserStatus == UserStatus.Locked_out ||
                authVM.UserStatus == UserStatus.Change_Password)
            {
                if (!ChangePassword())
                {
                    _passwordChangeAttempt += 1;
                    if (_passwordChangeAttempt ==
                        AuthEngine.Instance.LoginAttempt)
                    {
                        var localization = new LocalizationData();
                        WpfMessageBox.Show(localization.GetLocalizedValue("CHANGE_PASSWORD_ATTEMPTS_EXCEEDED",
                            "Change password attempts exceeded", typeof(Properties.Resources)), null, null,
                            WpfMessageBoxButton.OK, WpfMessageBoxImage.Error);
                        CloseApplication();
                        return null;
                    }
                    return AuthenticateUser();
                }
                else
                {
                    _passwordChangeAttempt = 0;
                }
            }

            // When StudyInfo is above zero and the toolbar's logged-in user id differs from the
            // newly authenticated user, the toolbar is told that the user changed.
            if (_mainWindowViewModel?.ToolBarControlViewModel != null &&
                _mainWindowViewModel.ToolBarControlViewModel.StudyInfo > 0 &&
                _mainWindowViewModel.ToolBarControlViewModel.LANDENEXLoggedInUserId !=
                AuthEngine.Instance.LANDENEXLoggedInUser.UserId)
            {
                _mainWindowViewModel.ToolBarControlViewModel.OnLoggedInUserChanged(new EventArgs());
            }

            return new OperationResponse
            {
                IsSucessful = true,
                ErrorCode = ErrorCode.NOERROR
            };
        }

        /// <summary>
        /// Changes the password.
        /// </summary>
        /// <returns></returns>
        private bool ChangePassword()
        {
            bool result = false;
            var localization = new LocalizationData();
            // The Replace turns a literal backslash-n followed by a space in the resource text
            // into a real line break.
            var errorMessage = localization.GetLocalizedValue("Password_must_be_changed",
                "This password must be changed.\nEnter a password that has at least 6 characters.", typeof(Properties.Resources)).Replace("\\n ", "\n");
            WpfMessageBox.Show(errorMessage, null, null, WpfMessageBoxButton.OK, WpfMessageBoxImage.Error);

            var changePwdWindow = new ChangePasswordView
            {
                Owner = _splashWindow
            };
            changePwdWindow.ShowDialog();
            // The method returns false when the window's view model is missing or reports no
            // successful change.
            var changePasswordVM = changePwdWindow.DataContext as ChangePasswordVeiwModel;
            if (changePasswordVM != null)
            {
                result = changePasswordVM.IsPasswordChangedSuceessfully;
            }

            return result;
        }

        private void IdleTimerTick(object sender, EventArgs e)
        {
            // Skipped when log-off has been turned off since the timer started, or while the login
            // window is visible.
            if (!AuthEngine.Instance.IsAutoLogOffEnabled) return;
            if (_authenticationWindow != null && _authenticationWindow.IsVisible) return;

            bool isProgramMonitorOpen = false;

            // The loop stops at the first window hosting the popupable control named
            // ProgramMonitor; windows enumerated before it are already closed, and it and the
            // later windows stay open.
            Current.Dispatcher.Invoke(() =>
            {
                foreach (Window window in Current.Windows)
                {
                    if ((window as ChildWindow)?.UserControlContent is PopupableUserControl popupableUserControl && popupableUserControl.UserControlName == "ProgramMonitor")
                    {
                        isProgramMonitorOpen = true;
                        return;
                    }

                    // Don't close the main window to avoid triggering its OnClosing() event, as it will show the save data prompt
                    if (window != Current.MainWindow)
                    {
                        window.Close();
                    }
                }
            });

            // While ProgramMonitor is open, the timer is restarted instead of logging the user
            // off.
            if (isProgramMonitorOpen)
            {
                _idleTimer.IsEnabled = false;
                _idleTimer.IsEnabled = true;
                return;
            }

            if (Current.MainWindow is AuthenticationWindow) return;

            // A fresh splash becomes the owner of the new login window.
            _splashWindow = new SplashWindow();
            _splashWindow.BeginDisplay();

            OperationResponse response = AuthenticateUser();

            if (_authenticationWindow != null)
            {
                var viewModel = _authenticationWindow.DataContext as AuthenticationViewModel;

                // A cancel or any result other than NOERROR closes the application; otherwise the
                // main window is maximized again.
                if ((viewModel != null && viewModel.IsCancel) || response?.ErrorCode != ErrorCode.NOERROR)
                {
                    CloseApplication();
                }
                else if (Current.MainWindow != null) Current.MainWindow.WindowState = WindowState.Maximized;
            }

            _splashWindow.EndDisplay();
            // Later AuthenticateUser calls skip the focus handling; the timer keeps running and is
            // checked against AuthEngine's setting on each tick.
            _isAutoLogOffEnabled = false;
        }

        private void Current_PreProcessInput(object sender, PreProcessInputEventArgs e)
        {
            if (_idleTimer == null) return;
            // Disabling and then re-enabling a DispatcherTimer restarts its full interval, so idle
            // time counts from the last input.
            _idleTimer.IsEnabled = false;
            _idleTimer.IsEnabled = true;
        }

        #endregion

        private void CheckIfApplicationIsAlreadyRunning(bool restart)
        {
            try
            {
                string currentLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // GetDirectoryName returns null for a root path, and then no single-instance check
                // is made.
                if (currentLocation == null) return;
                // For example, the folder C:\Tools\Bin gives C:_Tools_Bin_ followed by the
                // assembly name.
                _uniqueIdentifier = currentLocation.Replace("\\", "_") + "_" + Assembly.GetExecutingAssembly().GetName().Name;
                _mutex = new Mutex(false, _uniqueIdentifier);
                m_MessageId = RegisterWindowMessage(_uniqueIdentifier);
                // The first instance acquires the mutex within 1 ms and continues starting up.
                if (_mutex.WaitOne(1, true)) return;

                int recipients = BSM_APPLICATIONS;
                int Options = 0;
                Options = Options | BSF_IGNORECURRENTTASK;
                Options = Options | BSF_POSTMESSAGE;
                // Posts the registered message to other applications, not to this process, so the
                // running instance's WndProc brings its window forward.
                BroadcastSystemMessage(Options, ref recipients, m_MessageId, 0, 0);

                if (!restart)
                {
                    Current.Shutdown();
                    Environment.Exit(0);
                }
            }
            catch (AbandonedMutexException)
            {
            }
        }

        /// <summary>
        /// Ignores other messages; on the registered message it restores a minimized main window to
        /// Normal, then activates and focuses it, without marking the message handled.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg != m_MessageId) return IntPtr.Zero;

            if (MainWindow != null)
            {
                if (MainWindow.WindowState == WindowState.Minimized)
                {
                    MainWindow.Show();
                    MainWindow.WindowState = WindowState.Normal;
                }
            }
            
            MainWindow?.Activate();
            MainWindow?.Focus();
            return IntPtr.Zero;
        }
    }
}
