/*
 * Backs an administrator dialog that edits the user list and the login settings, and saves them
 * together when the dialog is confirmed. The constructor reads the current settings from the
 * AuthEngine singleton and the users from the model. It also keeps a cloned snapshot of the users
 * so that old values are still known when audits are written. Edit commands only set flags on
 * entries in LANDENEXUsersInfo and change nothing stored until OK. On OK the login settings are
 * written first, then the flagged users are sent to the model, each change is audited and logged,
 * the settings are reloaded and the dialog closes. Cancel discards the flags, asking first when
 * any are set.
 */
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Logger;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.ViewModelHelper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using ElsaFen.LANDENEX.UserManagement.Properties;
using System.Windows.Data;


namespace ElsaFen.LANDENEX.UserManagement.ViewModel
{
    /// <summary>
    /// Admin tools view model.
    /// </summary>
    public class AdminToolsViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// Name used for the log author when nobody is logged in; its upper-case form is also
        /// refused as a new user name.
        /// </summary>
        private const string APP_DEFAULT_USER_NAME = "AppDefault";
        private RelayCommand deleteUserCommand;
        private RelayCommand resetPasswordCommand;
        private RelayCommand changeRoleCommand;
        private RelayCommand newUserCommand;
        private RelayCommand okCommand;
        private RelayCommand cancelCommand;
        private bool m_UsePassword;
        private bool m_UseAutoLogOff;
        private int m_AutoLogOffMinutes;
        private LocalizationData m_LocalizationData;
        /// <summary>
        /// Created when the field is initialised, before the constructor body runs, so the
        /// constructor can load users through it straight away.
        /// </summary>
        private readonly IUserManagementModel m_UserManagementModel = new UserManagementModel();
        private bool m_NewUserControlVisible;
        private RelayCommand m_CreateNewUserCommand;
        private RelayCommand m_CancelNewUserCommand;
        private string m_NewUserName;
        private Role? m_NewUserRole;
        private bool m_IsNewUserControlVisible;
        private bool m_NewUserTextBoxFocus;
        private bool m_IsNewUserControlSelected;

        ///<summary>
        /// Initializes a new instance of the AdminToolsViewModel class.
        ///</summary>
        public AdminToolsViewModel()
        {
            try
            {
                // Every command except CancelNewUser is gated on the new-user panel being hidden
                // (or, for CreateNewUser, on a valid name and role), so opening the panel disables
                // the rest of the dialog.
                NewUserCommand = new RelayCommand(p => ExecuteNewUserCommand(),
                p => CanExecuteNewUserCommand()
            );

                DeleteUserCommand = new RelayCommand(p => ExecuteDeleteUserCommand(),
                    p => this.CanExecuteEditUserCommand()
                );
                ResetPasswordCommand = new RelayCommand(p => ExecuteResetPasswordCommand(),
                    p => this.CanExecuteEditUserCommand()
                );
                ChangeRoleCommand = new RelayCommand(p => ExecuteChangeRoleCommand(),
                        p => this.CanExecuteEditUserCommand()
                );
                OkCommand = new RelayCommand(p => ExecuteOkCommand(),
                    p => this.CanExecuteOkCommand()
                );
                CancelCommand = new RelayCommand(p => ExecuteCancelCommand(),
                    p => this.CanExecuteCancelCommand()
                );

                // CreateNewUser and CancelNewUser act on the inline new-user panel, which
                // NewUserCommand opens.
                CreateNewUserCommand = new RelayCommand(p => ExecuteCreateNewUserCommand(), p => this.CanExecuteCreateNewUserCommand());

                CancelNewUserCommand = new RelayCommand(p => ExecuteCancelNewUserCommand(), p => this.CanExecuteCencelNewUserCommand());
                // UsePassword is assigned before UseAutoLogOff, so the stored auto log-off flag is
                // the value that remains, whatever UsePassword's setter did to it.
                UsePassword = AuthEngine.Instance.IsAuthenticationEnabled;
                UseAutoLogOff = AuthEngine.Instance.IsAutoLogOffEnabled;
                // Goes through the clamping setter, so a stored value outside 1 to 240 is pulled
                // into that range here.
                AutoLogOffMinutes = AuthEngine.Instance.AutoLogOffMinutes;
                // Assigned to the backing field, which raises no change notification; every loaded
                // entry starts with all change flags false.
                this.m_LANDENEXUsersInfo = new ObservableCollection<LANDENEXUserInfo>(ConvertToLANDENEXUserInfo(this.m_UserManagementModel.GetLANDENEXUsers()));
                // AuditUserInfo is a separate snapshot of the users as loaded; it is not filtered
                // or edited afterwards, and the OK handler reads old role names from it.
                AuditUserInfo = new ObservableCollection<LANDENEXUserInfo>();
                if (this.m_LANDENEXUsersInfo != null && this.m_LANDENEXUsersInfo.Count > 0)
                {
                    this.m_LANDENEXUsersInfo.ToList().ForEach(c =>
                    {
                        // Clones are used so that later role changes made to LANDENEXUsersInfo
                        // entries don't change the snapshot.
                        this.AuditUserInfo.Add(c.Clone());
                    });
                }
                // Installs the view filter that hides entries flagged as deleted, so deleted users
                // disappear from the grid but stay in the collection until saved.
                FilterDeletedUsers();
                IsNewUserControlVisible = false;
                NewUserTextBoxFocus = false;
                // Created last, so if anything earlier throws, no localization object exists;
                // Validate creates one if it finds the field null.
                m_LocalizationData = new LocalizationData();
            }
            catch (LANDENEXModelException)
            {
                // Model exceptions pass through unchanged; any other exception is wrapped in
                // LANDENEXViewModelException, the same pattern used by the handlers below.
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether new user control selected.
        /// </summary>
        public bool IsNewUserControlSelected
        {
            get
            {
                return m_IsNewUserControlSelected;
            }
            set
            {
                SetProperty(ref m_IsNewUserControlSelected, value, () => IsNewUserControlSelected);
            }
        }

        /// <summary>
        /// Gets or sets the Cancel Command.
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                return cancelCommand;
            }
            set
            {
                cancelCommand = value;
            }
        }

        /// <summary>
        /// Gets or sets the Ok Command.
        /// </summary>
        public RelayCommand OkCommand
        {
            get
            {
                return okCommand;
            }
            set
            {
                okCommand = value;
            }
        }

        /// <summary>
        /// Gets or sets the New User Command.
        /// </summary>
        public RelayCommand NewUserCommand
        {
            get
            {
                return newUserCommand;
            }
            set
            {
                newUserCommand = value;
            }
        }

        /// <summary>
        /// Gets or sets the Change Role Command.
        /// </summary>
        public RelayCommand ChangeRoleCommand
        {
            get
            {
                return changeRoleCommand;
            }
            set
            {
                changeRoleCommand = value;
            }
        }

        /// <summary>
        /// Gets or sets the ResetPassword Command.
        /// </summary>
        public RelayCommand ResetPasswordCommand
        {
            get
            {
                return resetPasswordCommand;
            }
            set
            {
                resetPasswordCommand = value;
            }
        }

        /// <summary>
        /// Gets or sets the DeleteUser Command.
        /// </summary>
        public RelayCommand DeleteUserCommand
        {
            get
            {
                return deleteUserCommand;
            }
            set
            {
                deleteUserCommand = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether use password.
        /// </summary>
        public bool UsePassword
        {
            get
            {
                return m_UsePassword;
            }
            set
            {
                // Turning the password off also turns auto log-off off, because auto log-off is
                // only offered with authentication; turning it back on leaves UseAutoLogOff as it
                // is.
                this.SetProperty(ref m_UsePassword, value, () => this.UsePassword);
                if (!this.m_UsePassword)
                {
                    this.UseAutoLogOff = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether use auto logoff enabled.
        /// </summary>
        public bool UseAutoLogOff
        {
            get
            {
                return m_UseAutoLogOff;
            }
            set
            {
                this.SetProperty(ref m_UseAutoLogOff, value, () => this.UseAutoLogOff);
            }
        }

        /// <summary>
        /// Gets or sets auto log off minutes.
        /// </summary>
        public int AutoLogOffMinutes
        {
            get
            {
                return m_AutoLogOffMinutes;
            }
            set
            {
                // Clamps to 1..240 before storing, so 0 becomes 1 and 300 becomes 240, and the
                // bound view shows the corrected value.
                if (value > 240)
                {
                    value = 240;
                }

                if (value < 1)
                {
                    value = 1;
                }

                this.SetProperty(ref m_AutoLogOffMinutes, value, () => this.AutoLogOffMinutes);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether new user control visible.
        /// </summary>
        public bool NewUserControlVisible
        {
            get
            {
                return m_NewUserControlVisible;
            }
            set
            {
                this.SetProperty(ref m_NewUserControlVisible, value, () => this.NewUserControlVisible);
            }
        }

        /// <summary>
        /// Gets or sets new user name.
        /// </summary>
        public string NewUserName
        {
            get
            {
                // Null is returned unchanged; otherwise the stored text is returned trimmed, so "
                // bob " reads as "bob" in every check and in the created user.
                if (this.m_NewUserName == null)
                {
                    return this.m_NewUserName;
                }

                return this.m_NewUserName.Trim();
            }

            set
            {
                // The untrimmed text is what gets stored; trimming only happens when the value is
                // read.
                this.SetProperty(ref m_NewUserName, value, () => this.NewUserName);
            }
        }

        /// <summary>
        /// Gets or sets new user roleactive.
        /// </summary>
        public Role? NewUserRole
        {
            get
            {
                return m_NewUserRole;
            }
            set
            {
                this.SetProperty(ref m_NewUserRole, value, () => this.NewUserRole);
            }
        }

        /// <summary>
        /// Gets or sets createnew user command.
        /// </summary>
        public RelayCommand CreateNewUserCommand
        {
            get
            {
                return m_CreateNewUserCommand;
            }
            set
            {
                m_CreateNewUserCommand = value;
            }
        }

        /// <summary>
        /// Gets or sets cancelnew user command.
        /// </summary>
        public RelayCommand CancelNewUserCommand
        {
            get
            {
                return m_CancelNewUserCommand;
            }
            set
            {
                m_CancelNewUserCommand = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is new user control visible.
        /// </summary>
        public bool IsNewUserControlVisible
        {
            get
            {
                return m_IsNewUserControlVisible;
            }
            set
            {
                this.SetProperty(ref m_IsNewUserControlVisible, value, () => this.IsNewUserControlVisible);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether New userText box focus.
        /// </summary>
        public bool NewUserTextBoxFocus
        {
            get
            {
                return m_NewUserTextBoxFocus;
            }
            set
            {
                this.SetProperty(ref m_NewUserTextBoxFocus, value, () => this.NewUserTextBoxFocus);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is selected user same as logged on user.
        /// </summary>
        public bool IsSelectedUserSameAsLoggedOnUser
        {
            get
            {
                return m_IsSelectedUserSameAsLoggedOnUser;
            }
            set
            {
                this.SetProperty(ref m_IsSelectedUserSameAsLoggedOnUser, value, () => this.IsSelectedUserSameAsLoggedOnUser);
            }
        }

        /// <summary>
        /// Gets or sets selected awpuser.
        /// </summary>
        public LANDENEXUserInfo SelectedLANDENEXUser
        {
            get
            {
                return m_SelectedLANDENEXUser;
            }
            set
            {
                // The self-check is recomputed only for a non-null selection; clearing the
                // selection leaves IsSelectedUserSameAsLoggedOnUser at its previous value.
                this.SetProperty(ref m_SelectedLANDENEXUser, value, () => this.SelectedLANDENEXUser);
                if (m_SelectedLANDENEXUser != null)
                {
                    // The names are compared ignoring case. With nobody logged in the left side is
                    // null, so the result is false and edits to any user are allowed.
                    this.IsSelectedUserSameAsLoggedOnUser = string.Equals(AuthEngine.Instance.LANDENEXLoggedInUser?.UserName, this.SelectedLANDENEXUser.UserName, StringComparison.OrdinalIgnoreCase) ? true : false;
                }
            }
        }

        /// <summary>
        /// Gets or sets awpusers info.
        /// </summary>
        public ObservableCollection<LANDENEXUserInfo> LANDENEXUsersInfo
        {
            get { return m_LANDENEXUsersInfo; }
            set
            {
                this.SetProperty(ref m_LANDENEXUsersInfo, value, () => this.LANDENEXUsersInfo);
            }
        }

        /// <summary>
        /// Gets or sets Audit user info.
        /// </summary>
        public ObservableCollection<LANDENEXUserInfo> AuditUserInfo
        {
            // Filled once in the constructor and only read afterwards, by the role-change audit in
            // ExecuteOkCommand.
            get; set;
        }

        private ObservableCollection<LANDENEXUserInfo> m_LANDENEXUsersInfo;
        private LANDENEXUserInfo m_SelectedLANDENEXUser;
        private bool m_IsSelectedUserSameAsLoggedOnUser;

        /// <summary>
        /// Gets helpid.
        /// </summary>
        public override string HelpId
        {
            get
            {
                return "00049";
            }
        }

        /// <summary>
        ///  The can execute cancel command.
        /// </summary>
        /// <returns> The <see cref="bool" />.</returns>
        private bool CanExecuteCancelCommand()
        {
            // OK and Cancel are blocked while a new user is being typed, so the dialog can't close
            // with that panel half filled.
            return !IsNewUserControlVisible;
        }

        /// <summary>
        ///  The can execute ok command.
        /// </summary>
        /// <returns> The <see cref="bool" />.</returns>
        private bool CanExecuteOkCommand()
        {
            return !IsNewUserControlVisible;
        }

        /// <summary>
        ///  The can execute edit user command.
        /// </summary>
        /// <returns> The <see cref="bool" />.</returns>
        private bool CanExecuteEditUserCommand()
        {
            // Delete, reset password and change role need a selected user and no open new-user
            // panel.
            return !(IsNewUserControlVisible) && SelectedLANDENEXUser != null;
        }

        /// <summary>
        /// The can execute user command.
        /// </summary>
        /// <returns>Whether command execution is possible. The <see cref="bool"/></returns>
        private bool CanExecuteNewUserCommand()
        {
            return !(IsNewUserControlVisible);
        }

        /// <summary>
        /// The can execute create new user command.
        /// </summary>
        /// <returns>Whether command execution is possible. The <see cref="bool"/></returns>
        private bool CanExecuteCreateNewUserCommand()
        {
            // A whitespace-only name reads as empty through the trimming getter. A null
            // NewUserRole gives an empty string from ToString, so creation stays disabled until
            // both a name and a role are set.
            if (string.IsNullOrEmpty(this.NewUserName) || string.IsNullOrEmpty(this.NewUserName.Trim()) || string.IsNullOrEmpty(NewUserRole.ToString()))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The exit command.
        /// </summary>
        private void ExecuteCancelCommand()
        {
            try
            {
                // Any entry carrying a pending flag counts as unsaved work. This includes entries
                // hidden by the deleted filter, because the check runs on the collection, not on
                // the view.
                if (this.LANDENEXUsersInfo.Any(x => x.IsNewUser || x.IsPasswordReset || x.IsRoleChanged || x.IsUserDeleted))
                {
                    // The localized text may hold a literal backslash-n followed by a space; it is
                    // turned into a real line break before showing. Only a Yes answer closes the
                    // dialog; No keeps it open with its changes.
                    if (WpfMessageBox.Show(m_LocalizationData.GetLocalizedValue("EXIT_WITHOUT_SAVING", "Changes will not be saved \n Continue to exit?", typeof(Resources)).Replace("\\n ", "\n"), null, null, MessageBoxDialog.WpfMessageBoxButton.YesNo, MessageBoxDialog.WpfMessageBoxImage.None) == WpfMessageBoxResult.Yes)
                    {
                        this.RaiseClose(null, new EventArgs());
                    }
                }
                else
                {
                    this.RaiseClose(null, new EventArgs());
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
        /// The ok command.
        /// </summary>
        private void ExecuteOkCommand()
        {
            try
            {
                if (AuthEngine.Instance.LANDENEXLoggedInUser != null)
                {
                    string userName = AuthEngine.Instance.LANDENEXLoggedInUser.UserName;
                }

                // Login settings are saved and audited before user changes, and regardless of
                // whether any user changes exist.
                this.UpdateLoginSetting();

                // Only flagged entries become details to send; an entry both added and deleted in
                // this session is dropped, so a user added and removed before OK never reaches the
                // model.
                List<LANDENEXUserDetails> userChange = this.ConvertToLANDENEXUserDetails(this.LANDENEXUsersInfo);

                if (userChange.Count > 0)
                {
                    // Each returned response carries the user it applies to, and its flags, not
                    // the local ones, decide which audits and events are written below.
                    List<OperationResponse> updateResult = this.m_UserManagementModel.UpdateLANDENEXUserInfo(userChange);

                    if (updateResult != null && updateResult.Count > 0)
                    {
                        foreach (OperationResponse OperationResponse in updateResult)
                        {
                            // Built once per response and shared by the add, delete and password
                            // audits for that user.
                            XElement bodyElement = GetBodyElement(OperationResponse.UserInfo.UserId, OperationResponse.UserInfo.UserName);

                            // A response can carry several flags, and each flag that is set writes
                            // its own audit entry and log event.
                            if (OperationResponse.UserInfo.IsNewUser == true)
                            {
                                this.LogAudit(ActionType.Added, AuditableEvent.UserNameAdded, bodyElement, string.Empty, string.Empty, string.Empty, string.Empty);
                                this.LogEvent(LANDENEXEvent.ManageUsersNewUserCreated);
                            }

                            if (OperationResponse.UserInfo.IsUserDeleted == true)
                            {
                                this.LogAudit(ActionType.Removed, AuditableEvent.UserNameRemoved, bodyElement, string.Empty, string.Empty, string.Empty, string.Empty);
                                this.LogEvent(LANDENEXEvent.ManageUsersUserDeleted);
                            }

                            if (OperationResponse.UserInfo.IsPasswordReset == true)
                            {
                                this.LogAudit(ActionType.Updated, AuditableEvent.UserPasswordUpdated, bodyElement, string.Empty, string.Empty, string.Empty, string.Empty);
                                this.LogEvent(LANDENEXEvent.ManageUsersUserPasswordReset);
                            }

                            //Log audit for user role change
                            LANDENEXUserDetails userChangeRole = userChange.FirstOrDefault(c => string.CompareOrdinal(c.UserId, OperationResponse.UserInfo.UserId) == 0 && OperationResponse.UserInfo.IsRoleChanged == true);

                            // Found only when the response reports a role change and a sent detail
                            // has the same UserId, matched ordinally; otherwise no role audit is
                            // written.
                            if (userChangeRole != null)
                            {
                                // The old role comes from the constructor's snapshot. A user with
                                // no matching UserId in that snapshot gets no role audit.
                                LANDENEXUserInfo userInfo = this.AuditUserInfo.FirstOrDefault(c => c.UserId == userChangeRole.UserId);

                                if (userInfo != null)
                                {
                                    // Both values have the form "id,role", so for user id 7 moving
                                    // from role A to role B the entry records "7,A" as old and
                                    // "7,B" as new.
                                    List<AuditField> auditfields = new List<AuditField>()
                                    {
                                       new AuditField
                                       {
                                           Field = "User Access Level",
                                           NewValue = string.Format("{0},{1}", userChangeRole.UserId, Convert.ToString(userChangeRole.UserRoleDetails.RoleName)),
                                           OldValue = string.Format("{0},{1}", userInfo.UserId,Convert.ToString(userInfo.RoleName))
                                       }
                                    };

                                    this.LogAudit(ActionType.Updated, AuditableEvent.UserAccessLevelUpdated, auditfields, string.Empty, string.Empty, string.Empty, string.Empty);
                                    this.LogEvent(LANDENEXEvent.ManageUsersUserRoleUpdated);
                                }
                            }
                        }
                    }
                }

                // Reloads the application settings after both saves, then closes. The dialog
                // closes even when the model reported no responses.
                AuthEngine.Instance.LoadAppSetting();
                this.RaiseClose(null, new EventArgs());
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
        /// The get body element.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="userName">The user name.</param>
        /// <returns>The <see cref="XElement"/>.</returns>
        private static XElement GetBodyElement(string userId, string userName)
        {
            // Null or blank values are replaced by empty strings, because an XAttribute can't take
            // a null value.
            userId = string.IsNullOrWhiteSpace(userId) ? string.Empty : userId;
            userName = string.IsNullOrWhiteSpace(userName) ? string.Empty : userName;

            // Produces an AuditBody element holding one User element whose Id and Name attributes
            // identify the affected user.
            XElement bodyElement =
                new XElement("AuditBody",
                new XElement("User",
                    new XAttribute("Id", userId),
                    new XAttribute("Name", userName)));

            return bodyElement;
        }

        /// <summary>
        /// The update login setting.
        /// </summary>
        private void UpdateLoginSetting()
        {
            // Sends the three edited settings to the model. Its response is checked only after the
            // audits below.
            OperationResponse OperationResponse = m_UserManagementModel.UpdateLoginSettings(this.m_UsePassword, this.m_UseAutoLogOff, this.m_AutoLogOffMinutes);

            // The old values are read from AuthEngine before it is updated further down, so each
            // audit records the previous and the new setting. Both audits and the event are
            // written whether or not the save succeeds.
            List<AuditField> auditfields = new List<AuditField>()
            {
               new AuditField
               {
                   Field = "UsePasswordEnable",
                   NewValue = Convert.ToString(this.UsePassword),
                   OldValue = Convert.ToString(AuthEngine.Instance.IsAuthenticationEnabled)
               }
            };
            this.LogAudit(ActionType.Updated, AuditableEvent.UsePasswordEnableUpdated, auditfields, string.Empty, string.Empty, string.Empty, string.Empty);

            auditfields = new List<AuditField>()
            {
               new AuditField
               {
                   Field = "AutoLogoffSetting",
                   NewValue = Convert.ToString(this.UseAutoLogOff),
                   OldValue = Convert.ToString(AuthEngine.Instance.IsAutoLogOffEnabled)
               }
            };
            this.LogAudit(ActionType.Updated, AuditableEvent.AutoLogoffSettingsUpdated, auditfields, string.Empty, string.Empty, string.Empty, string.Empty);

            this.LogEvent(LANDENEXEvent.ManageUsersAuthenticationSettingsChanged);
            // AuthEngine is updated only when the model reports success; a null or failed response
            // leaves the in-memory settings unchanged.
            if (OperationResponse != null)
            {
                if (OperationResponse.IsSucessful == true)
                {
                    AuthEngine.Instance.AutoLogOffMinutes = m_AutoLogOffMinutes;
                    AuthEngine.Instance.IsAuthenticationEnabled = this.m_UsePassword;
                    AuthEngine.Instance.IsAutoLogOffEnabled = this.m_UseAutoLogOff;
                }
            }
        }

        /// <summary>
        /// The execute user command.
        /// </summary>
        private void ExecuteNewUserCommand()
        {
            // Clears the name from any earlier attempt and preselects Role.User, so the create
            // command becomes available as soon as a name is typed.
            this.NewUserName = string.Empty;
            this.NewUserRole = Role.User;
            // Showing the panel disables the other commands through their CanExecute checks; focus
            // is requested after it is visible.
            this.IsNewUserControlVisible = true;
            this.NewUserTextBoxFocus = true;
        }

        /// <summary>
        /// The execute change role command.
        /// </summary>
        private void ExecuteChangeRoleCommand()
        {
            try
            {
                // Validate shows the given message and refuses when the selected user is the
                // logged-in user, so an administrator can't change their own role.
                if (this.SelectedLANDENEXUser != null && this.Validate("YOU_CANNOT_CHANGE_YOUR_ROLE"))
                {
                    // Finds the first non-deleted entry with the same name, compared
                    // case-sensitively. First throws when there is none, and that is then wrapped
                    // as a view model exception.
                    this.LANDENEXUsersInfo.First(x =>
                    x.UserName == this.SelectedLANDENEXUser.UserName && !x.IsUserDeleted).IsRoleChanged = true;
                    // Swaps between the two defined roles. Running the command twice restores the
                    // original role name, but IsRoleChanged stays true, so the user is still sent
                    // on OK.
                    this.LANDENEXUsersInfo.First(x =>
                        x.UserName == this.SelectedLANDENEXUser.UserName && !x.IsUserDeleted).RoleName = this.GetChangedRole(this.SelectedLANDENEXUser.RoleName);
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
        /// The execute reset password command.
        /// </summary>
        private void ExecuteResetPasswordCommand()
        {
            try
            {
                // Same self-check as the other edit commands, with a message key specific to
                // password reset.
                if (this.SelectedLANDENEXUser != null && this.Validate("YOU_CANNOT_RESET_YOUR_PASSWORD"))
                {
                    // The prompt joins the trimmed localized prefix, the user name and a question
                    // mark; only OK flags the reset.
                    if (WpfMessageBox.Show(m_LocalizationData.GetLocalizedValue("RESET_PASSWORD_FOR", "Reset password for", typeof(Resources)).Trim() + " " + SelectedLANDENEXUser.UserName + "?", null, null, MessageBoxDialog.WpfMessageBoxButton.OKCancel, MessageBoxDialog.WpfMessageBoxImage.None) == WpfMessageBoxResult.OK)
                    {
                        // Only flags the entry; the reset itself is requested from the model when
                        // the dialog is confirmed with OK.
                        this.LANDENEXUsersInfo.First(x => x.UserName == this.SelectedLANDENEXUser.UserName && !x.IsUserDeleted).IsPasswordReset = true;

                        WpfMessageBox.Show(m_LocalizationData.GetLocalizedValue("Password_has_been_changed", "Password has been changed", typeof(Resources)), null, null, MessageBoxDialog.WpfMessageBoxButton.OK, MessageBoxDialog.WpfMessageBoxImage.None);
                    }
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
        /// The execute delete user command.
        /// </summary>
        private void ExecuteDeleteUserCommand()
        {
            try
            {

                // A logged-in user can't delete their own account, because Validate refuses when
                // the selection is the current user.
                if (this.SelectedLANDENEXUser != null && this.Validate("YOU_CANNOT_DELETE_YOURSELF"))
                {
                    if (WpfMessageBox.Show(m_LocalizationData.GetLocalizedValue("OK_TO_DELETE", "Delete", typeof(Resources)).Trim() + " " + SelectedLANDENEXUser.UserName + "?", null, null, MessageBoxDialog.WpfMessageBoxButton.OKCancel, MessageBoxDialog.WpfMessageBoxImage.None) == WpfMessageBoxResult.OK)
                    {
                        // Every entry with that exact name is flagged, not just the selected one.
                        foreach (LANDENEXUserInfo user in this.LANDENEXUsersInfo.Where(x => x.UserName == this.SelectedLANDENEXUser.UserName))
                        {
                            user.IsUserDeleted = true;
                        }
                        // Assigning the filter again makes the view refresh, so the entries just
                        // flagged disappear from the list. Each call adds the same predicate, so
                        // the combined result does not change.
                        this.FilterDeletedUsers();
                    }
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
        /// The execute create new user command.
        /// </summary>
        private void ExecuteCreateNewUserCommand()
        {
            try
            {
                // The trimmed name is compared exactly with the upper-cased reserved name, so only
                // the all-capitals spelling is caught here.
                if (this.NewUserName == APP_DEFAULT_USER_NAME.ToUpper())
                {
                    // Focus is dropped before the message and requested again after it, so the
                    // focus property changes and the view can return the caret to the cleared box.
                    this.NewUserTextBoxFocus = false;
                    WpfMessageBox.Show(this.m_LocalizationData.GetLocalizedValue("RESERVED_USERNAME_TRY_DIFFERENT_NAME", "Reserved UserName, Try different name", typeof(Resources)), null, null, MessageBoxDialog.WpfMessageBoxButton.OK, MessageBoxDialog.WpfMessageBoxImage.None);
                    this.NewUserName = string.Empty;
                    this.NewUserTextBoxFocus = true;
                    return;
                }

                // Duplicates are checked only against non-deleted entries, compared
                // case-sensitively, so a name deleted in this session can be reused.
                if (this.LANDENEXUsersInfo.Any(x => x.UserName == this.NewUserName && !x.IsUserDeleted))
                {
                    this.NewUserTextBoxFocus = false;
                    WpfMessageBox.Show(this.m_LocalizationData.GetLocalizedValue("USER_ALREADY_EXISTS", "User name already in use", typeof(Resources)), null, null, MessageBoxDialog.WpfMessageBoxButton.OK, MessageBoxDialog.WpfMessageBoxImage.None);
                    this.NewUserName = string.Empty;
                    this.NewUserTextBoxFocus = true;
                    return;
                }

                // The new entry has no UserId yet and stores the role as the enum name; it is
                // saved only when OK is pressed.
                this.LANDENEXUsersInfo.Add(new LANDENEXUserInfo()
                {
                    UserName = this.NewUserName,
                    RoleName = this.NewUserRole.ToString(),
                    IsNewUser = true,
                    IsPasswordReset = false,
                    IsRoleChanged = false,
                    IsUserDeleted = false
                });

                // Hiding the panel re-enables the commands that are blocked while it is open.
                this.IsNewUserControlVisible = false;
                this.NewUserTextBoxFocus = false;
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
        /// CanExecuteCencelNewUserCommand
        /// </summary>
        /// <returns></returns>
        private bool CanExecuteCencelNewUserCommand()
        {
            return true;
        }

        /// <summary>
        /// ExecuteCancelNewUserCommand
        /// </summary>
        private void ExecuteCancelNewUserCommand()
        {
            // Hides the panel without adding anything; the typed name stays in NewUserName until
            // the next NewUserCommand clears it.
            this.NewUserTextBoxFocus = false;
            this.IsNewUserControlVisible = false;
        }

        /// <summary>
        /// The validate.
        /// </summary>
        /// <param name="message">The message<see cref="string"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        private bool Validate(string message)
        {
            // Relies on IsSelectedUserSameAsLoggedOnUser, which the SelectedLANDENEXUser setter
            // keeps current.
            if (this.IsSelectedUserSameAsLoggedOnUser)
            {
                if (this.m_LocalizationData == null)
                {
                    this.m_LocalizationData = new LocalizationData();
                }

                // The resource key doubles as the fallback text when no localized value is found.
                WpfMessageBox.Show(m_LocalizationData.GetLocalizedValue(message, message, typeof(Resources)), null, null, MessageBoxDialog.WpfMessageBoxButton.OK, MessageBoxDialog.WpfMessageBoxImage.None);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The convert to domain.
        /// </summary>
        /// <param name="LANDENEXUsersInfo">The LANDENEXUsers Info<see cref="ObservableCollection{LANDENEXUserInfo}"/>.</param>
        /// <returns>The <see cref="List{LANDENEXUserDetails}"/>.</returns>
        private List<LANDENEXUserDetails> ConvertToLANDENEXUserDetails(ObservableCollection<LANDENEXUserInfo> LANDENEXUsersInfo)
        {
            // Maps flagged view entries to the detail objects the model's update call takes.
            List<LANDENEXUserDetails> returnValues = new List<LANDENEXUserDetails>();
            // Entries with no pending flag are left out, so an empty list means there is nothing
            // to update.
            foreach (LANDENEXUserInfo LANDENEXUserInfo in LANDENEXUsersInfo.Where(x => x.IsNewUser || x.IsPasswordReset || x.IsRoleChanged || x.IsUserDeleted))
            {
                //If user is deleted, If we are adding a new user, don't call save method 
                //Eg: User added and deleted before saving then, No changes will be made to the database
                if (!LANDENEXUserInfo.IsNewUser || !LANDENEXUserInfo.IsUserDeleted)
                {
                    // The condition just above skips only the added-and-deleted case. A deleted
                    // existing user, a new user kept, or a user with other flags is sent with all
                    // its flags.
                    returnValues.Add(new LANDENEXUserDetails()
                    {
                        UserId = LANDENEXUserInfo.UserId,
                        UserName = LANDENEXUserInfo.UserName,
                        IsNewUser = LANDENEXUserInfo.IsNewUser,
                        IsPasswordReset = LANDENEXUserInfo.IsPasswordReset,
                        IsRoleChanged = LANDENEXUserInfo.IsRoleChanged,
                        IsUserDeleted = LANDENEXUserInfo.IsUserDeleted,

                        UserRoleDetails = new RoleDetails()
                        {
                            RoleName = LANDENEXUserInfo.RoleName
                        }
                    });
                }
            }

            return returnValues;
        }

        /// <summary>
        /// The convert to view.
        /// </summary>
        /// <param name="LANDENEXUserDetails">The LANDENEXUser Details<see cref="Collection{LANDENEXUserDetails}"/>.</param>
        /// <returns>The <see cref="IEnumerable{LANDENEXUserInfo}"/>.</returns>
        private IEnumerable<LANDENEXUserInfo> ConvertToLANDENEXUserInfo(Collection<LANDENEXUserDetails> LANDENEXUserDetails)
        {
            // Maps stored users to view entries with every change flag cleared, so loaded users
            // start unchanged.
            List<LANDENEXUserInfo> returnValues = new List<LANDENEXUserInfo>();
            foreach (LANDENEXUserDetails userDetails in LANDENEXUserDetails)
            {
                returnValues.Add(new LANDENEXUserInfo()
                {
                    UserId = userDetails.UserId,
                    UserName = userDetails.UserName,
                    RoleName = userDetails.UserRoleDetails.RoleName,
                    IsNewUser = false,
                    IsPasswordReset = false,
                    IsRoleChanged = false,
                    IsUserDeleted = false
                });
            }

            return returnValues;
        }

        /// <summary>
        /// Get Changed Role
        /// </summary>
        /// <returns>Changed Role</returns>
        private string GetChangedRole(string currentRoleName)
        {
            // Role changes toggle between enum members, which only works when the enum has exactly
            // two values.
            Array values = Enum.GetValues(typeof(Role));
            
            // With members A and B, current "A" gives "B", and any other current name, including
            // "B", gives "A".
            if (values.Length == 2) // Two roles are defined.
            {
                //Return Role not equal to currentRole  
                return values.GetValue(0).ToString() == currentRoleName ? values.GetValue(1).ToString() : values.GetValue(0).ToString();
            }
            
            // With any other member count the role is returned unchanged, so the change command
            // only sets the flag.
            return currentRoleName;
        }

        /// <summary>
        /// Filter deleted users
        /// </summary>
        private void FilterDeletedUsers()
        {
            // Uses the shared default view of the collection, the one a bound grid displays, so
            // the filter affects what the grid shows.
            ICollectionView myCollectionView = CollectionViewSource.GetDefaultView(LANDENEXUsersInfo);
            if (myCollectionView != null)
            {
                // Hides entries flagged as deleted. The collection holds only LANDENEXUserInfo
                // items, so the cast does not yield null.
                myCollectionView.Filter += x => !(x as LANDENEXUserInfo).IsUserDeleted;
            }
        }

        /// <summary>
        /// Log event
        /// </summary>
        /// <param name="landenexEvent">Event</param>
        private void LogEvent(LANDENEXEvent landenexEvent)
        {
            try
            {
                // Events are attributed to the logged-in user, or to the reserved default name
                // when nobody is logged in.
                string userName = AuthEngine.Instance.LANDENEXLoggedInUser != null ? AuthEngine.Instance.LANDENEXLoggedInUser.UserName : APP_DEFAULT_USER_NAME;

                Log.Instance.Write(landenexEvent.Description(), userName);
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
        /// Dispose() calls Dispose resources
        /// </summary>
        public void Dispose()
        {
            // Disposes the three commands that act on the selected user.
            this.DeleteUserCommand.Dispose();
            this.ResetPasswordCommand.Dispose();
            this.ChangeRoleCommand.Dispose();
        }
    }
}
