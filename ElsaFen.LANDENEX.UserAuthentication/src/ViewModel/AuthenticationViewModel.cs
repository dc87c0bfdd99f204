using System;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.UserAuthentication.Properties;
using ElsaFen.LANDENEX.ViewModelHelper;

namespace ElsaFen.LANDENEX.UserAuthentication.ViewModel
{
    /// <summary>
    /// Logs a user in through the AuthEngine: by user name and password (login window), or as the
    /// machine's logged-in user when passwords are not in use.
    /// </summary>
    public class AuthenticationViewModel : ViewModelBase
    {
        private string _userName;
        private string _errorMessage;

        public AuthenticationViewModel()
        {
            CancelCommand = new RelayCommand(p => Cancel());
        }

        public RelayCommand CancelCommand { get; set; }

        public string UserName
        {
            get { return _userName; }
            set { SetProperty(ref _userName, value, () => UserName); }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { SetProperty(ref _errorMessage, value, () => ErrorMessage); }
        }

        public bool IsAuthenticated { get; private set; }

        public bool IsCancel { get; private set; }

        public UserStatus UserStatus { get; private set; }

        /// <summary>
        /// Checks the user name and password; on success the window closes.
        /// </summary>
        public void Authenticate(string password)
        {
            IsCancel = false;
            if (string.IsNullOrWhiteSpace(UserName))
            {
                ErrorMessage = Resources.Invalid_Credentials;
                return;
            }

            IsAuthenticated = AuthEngine.Instance.AuthenticateUser(UserName.Trim(), password ?? string.Empty);
            if (!IsAuthenticated)
            {
                ErrorMessage = Resources.Invalid_Credentials;
                return;
            }

            ErrorMessage = null;
            UserStatus = ReadUserStatus();
            RaiseClose(this, EventArgs.Empty);
        }

        /// <summary>
        /// Logs in the Windows user running the application (passwords not in use).
        /// </summary>
        public void AuthenticateMachineUser()
        {
            UserName = Environment.UserName;
            IsAuthenticated = AuthEngine.Instance.AuthenticateSystemUser(UserName);
            if (IsAuthenticated)
            {
                UserStatus = ReadUserStatus();
            }
        }

        /// <summary>
        /// The window was closed without OK: counts as Cancel.
        /// </summary>
        internal void MarkCancelled()
        {
            if (!IsCancel && !IsAuthenticated) IsCancel = true;
        }

        private void Cancel()
        {
            IsCancel = true;
            IsAuthenticated = false;
            RaiseClose(this, EventArgs.Empty);
        }

        private static UserStatus ReadUserStatus()
        {
            UserStatus status;
            var user = AuthEngine.Instance.LANDENEXLoggedInUser;
            return user != null && Enum.TryParse(user.UserStatus, true, out status) ? status : UserStatus.Active;
        }
    }
}
