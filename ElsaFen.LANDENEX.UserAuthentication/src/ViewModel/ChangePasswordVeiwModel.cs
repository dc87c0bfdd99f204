/*
 * Changes the logged-in user's password in three checks. The view passes the old password, the new
 * one and its confirmation to ChangePassword, which first requires the two new entries to match,
 * then the minimum length from PasswordRules, and only then hands the change to an
 * IUserManagementModel. Each failing step sets ErrorMessage and returns, and only a successful
 * response calls RaiseClose. IsCancel and IsPasswordChangedSuceessfully record how the dialog
 * ended, and the view calls MarkCancelled as it closes.
 */
using System;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.UserAuthentication.Properties;
using ElsaFen.LANDENEX.ViewModelHelper;

namespace ElsaFen.LANDENEX.UserAuthentication.ViewModel
{
    /// <summary>
    /// Changes the password of the logged-in user through the user management model.
    /// </summary>
    public class ChangePasswordVeiwModel : ViewModelBase
    {
        private readonly IUserManagementModel _userManagementModel;
        private string _errorMessage;

        /// <summary>
        /// Uses the concrete UserManagementModel; the other constructor accepts any
        /// IUserManagementModel.
        /// </summary>
        public ChangePasswordVeiwModel()
            : this(new UserManagementModel())
        {
        }

        public ChangePasswordVeiwModel(IUserManagementModel userManagementModel)
        {
            _userManagementModel = userManagementModel;
            // Read once at construction; the ?. leaves UserName null when no user is logged in.
            UserName = AuthEngine.Instance.LANDENEXLoggedInUser?.UserName;
            CancelCommand = new RelayCommand(p => Cancel());
        }

        public RelayCommand CancelCommand { get; set; }

        public string UserName { get; private set; }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { SetProperty(ref _errorMessage, value, () => ErrorMessage); }
        }

        public bool IsPasswordChangedSuceessfully { get; private set; }

        public bool IsCancel { get; private set; }

        /// <summary>
        /// Checks the new password and stores it; on success the window closes.
        /// </summary>
        public void ChangePassword(string oldPassword, string newPassword, string confirmPassword)
        {
            IsCancel = false;
            // The match is checked before the length, so "abc" against "abd" reports
            // Password_Mismatch, not Password_Too_Short.
            if (newPassword != confirmPassword)
            {
                ErrorMessage = Resources.Password_Mismatch;
                return;
            }

            if (!PasswordRules.IsLongEnough(newPassword))
            {
                ErrorMessage = Resources.Password_Too_Short;
                return;
            }

            // newPassword cannot be null here because IsLongEnough rejects null, while a null old
            // password is sent as an empty string.
            var response = _userManagementModel.ChangePassword(UserName, oldPassword ?? string.Empty, newPassword);
            // A null response counts as a failed change.
            IsPasswordChangedSuceessfully = response != null && response.IsSucessful;
            if (!IsPasswordChangedSuceessfully)
            {
                ErrorMessage = Resources.Password_Change_Failed;
                return;
            }

            ErrorMessage = null;
            RaiseClose(this, EventArgs.Empty);
        }

        /// <summary>
        /// The window was closed without OK: counts as Cancel.
        /// </summary>
        internal void MarkCancelled()
        {
            if (!IsCancel && !IsPasswordChangedSuceessfully) IsCancel = true;
        }

        private void Cancel()
        {
            IsCancel = true;
            RaiseClose(this, EventArgs.Empty);
        }
    }
}
