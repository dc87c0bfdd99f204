/*
 * Signs users in and keeps the current user for the whole process through one lazily created
 * instance reached via Instance. The constructor loads the login settings, copies the auto log-off
 * and authentication flags from them, and signs in the default account at once when the settings
 * say no authentication is required. Each sign-in path upper-cases and encrypts the user name for
 * the database lookup, then decrypts the returned name and status before storing the user in
 * LANDENEXLoggedInUser, which the permission and admin checks read. Other exceptions from the
 * public sign-in and permission methods are wrapped in LANDENEXModelException, while
 * LANDENEXDbContextException passes through unchanged.
 */
namespace ElsaFen.LANDENEX.Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using ElsaFen.LANDENEX.DataComponents;
    using ElsaFen.LANDENEX.Encrypter;
    using ElsaFen.LANDENEX.Encrypter.Encrypter;
    using ElsaFen.LANDENEX.Encrypter.Factory;
    using ElsaFen.LANDENEX.Helper;
    using ElsaFen.LANDENEX.Model.DBContextFactory;
    using ElsaFen.LANDENEX.Model.DBContextOperationContracts;

    /// <summary>
    /// Authentication Engine performs user authentication.
    /// It holds user details after authentication and defines
    /// if user authentication required for operator
    /// </summary>
    public sealed class AuthEngine
    {
        #region Constants

        /// <summary>
        /// Account name and password that LoginAppDefaultUser uses when no named user is signed in.
        /// </summary>
        private const string APP_DEFAULT_USER_NAME = "AppDefault";

        private const string APP_DEFAULT_USER_PASSWORD = "AppDefault";

        #endregion

        #region Fields

        /// <summary>
        /// Set on the first read of Instance and reused afterwards.
        /// </summary>
        private static AuthEngine m_AuthEngine;

        /// <summary>
        /// Login settings row. AuthenticationRequired and LoginAttempt read it live, so they follow
        /// a later LoadAppSetting call, while the auto log-off and authentication-enabled
        /// properties are copies taken once in the constructor.
        /// </summary>
        private UserParameter m_AppSetting;

        private readonly IValueEncrypter m_Encrypter;

        /// <summary>
        /// Backing field so that the property setter can raise AutoLogOffChanged.
        /// </summary>
        private bool m_IsAutoLogOffEnabled;

        #endregion

        #region Constructors and Destructors

        private AuthEngine()
        {
            this.m_Encrypter = EncrypterFactory.GetDatabaseEncrypter();

            this.AuthenticationDBContext = DbContextFactory.GetAuthenticationDBContext();

            // The encrypter and context must already be set here, because LoginAppDefaultUser
            // below uses both.
            this.LoadAppSetting();

            if (this.m_AppSetting != null)
            {
                // Copied once; later changes to these properties do not write back to the
                // settings.
                this.IsAutoLogOffEnabled = this.m_AppSetting.AutoLogOff;
                this.AutoLogOffMinutes = this.m_AppSetting.LogOffMins;
                this.IsAuthenticationEnabled = this.m_AppSetting.AuthenticationRequired;
            }

            if (!this.m_AppSetting.AuthenticationRequired)
            {
                // With authentication off, the default account is signed in during construction
                // and marked internal, so IsUserAuthenticated stays false for it.
                this.LoginAppDefaultUser();
                if (this.LANDENEXLoggedInUser != null)
                {
                    this.LANDENEXLoggedInUser.IsInternal = true;
                }
            }
        }

        #endregion

        #region Public Properties

        public event EventHandler AutoLogOffChanged;

        /// <summary>
        /// Gets a value indicating whether authentication required.
        /// </summary>
        public bool AuthenticationRequired => this.m_AppSetting.AuthenticationRequired;

        /// <summary>
        /// Used by every sign-in lookup; LoadAppSetting takes its own context from the factory
        /// instead.
        /// </summary>
        public IAuthenticationDBContext AuthenticationDBContext { get; set; }

        /// <summary>
        /// Gets the Instance of AuthEngine.
        /// </summary>
        public static AuthEngine Instance => m_AuthEngine ?? (m_AuthEngine = new AuthEngine());

        /// <summary>
        /// Gets the LANDENEX logged in user details
        /// </summary>
        public LANDENEXUserDetails LANDENEXLoggedInUser { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether is authentication enabled.
        /// </summary>
        public bool IsAuthenticationEnabled { get; set; }

        /// <summary>
        /// Gets a value indicating whether user is authenticated.
        /// </summary>
        public bool IsUserAuthenticated
        {
            get
            {
                // Internal sign-ins (default, environment or system accounts marked IsInternal)
                // count as not authenticated.
                return (this.LANDENEXLoggedInUser != null) && !this.LANDENEXLoggedInUser.IsInternal;
            }
        }

        /// <summary>
        /// Gets a value indicating whether user is admin.
        /// </summary>
        public bool IsAdminUser
        {
            get
            {
                // Needs both a user and role details before the role name is parsed.
                return (this.LANDENEXLoggedInUser != null) && (this.LANDENEXLoggedInUser.UserRoleDetails != null)
                       && this.IsLoggedInUserAdmin(this.LANDENEXLoggedInUser.UserRoleDetails.RoleName);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [auto log off enabled].
        /// </summary>
        public bool IsAutoLogOffEnabled
        {
            get
            {
                return this.m_IsAutoLogOffEnabled;
            }

            set
            {
                this.m_IsAutoLogOffEnabled = value;
                // Raised on every assignment, even when the value is unchanged, with a null
                // sender.
                this.AutoLogOffChanged?.Invoke(null, new EventArgs());
            }
        }

        /// <summary>
        /// Gets the login attempt.
        /// </summary>
        public int LoginAttempt => this.m_AppSetting.NumberOfAttempts;

        /// <summary>
        /// Gets or sets the auto log off minutes.
        /// </summary>
        public int AutoLogOffMinutes { get; set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// To authenticate user for application
        /// </summary>
        /// <param name="userName">Read only User Name</param>
        /// <param name="password">Read only Password</param>
        /// <returns>bool true or false based on authentication</returns>
        public bool AuthenticateUser(string userName, string password)
        {
            // A LANDENEXDbContextException is rethrown as is, while any other failure, including a
            // NullReferenceException from a null userName, is wrapped in LANDENEXModelException.
            try
            {
                // Upper-casing first makes "admin" and "Admin" produce the same encrypted lookup
                // key, while the password is passed through unencrypted.
                var encryptedUserName = this.m_Encrypter.Encrypt(userName.ToUpper());

                // Passes false as the last argument, whereas the default and environment sign-ins
                // pass true.
                var user = this.AuthenticationDBContext.AuthenticateUser(encryptedUserName, password, false);
                if (user != null)
                {
                    // On a failed lookup the previously signed-in user is left in place and false
                    // is returned.
                    this.LANDENEXLoggedInUser = user;
                    this.LANDENEXLoggedInUser.UserName = this.m_Encrypter.Decrypt(this.LANDENEXLoggedInUser.UserName);
                    // An empty stored status is treated as Active; otherwise it is decrypted like
                    // the name.
                    this.LANDENEXLoggedInUser.UserStatus = string.IsNullOrEmpty(this.LANDENEXLoggedInUser.UserStatus)
                                                 ? UserStatus.Active.ToString()
                                                 : this.m_Encrypter.Decrypt(
                                                     this.LANDENEXLoggedInUser.UserStatus);
                }

                return user != null;
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        /// To logoff the application
        /// </summary>
        public void LogOff()
        {
            // Only when authentication is disabled is the user replaced, by the operating-system
            // account or the default account; otherwise the current user stays.
            if (!this.IsAuthenticationEnabled)
            {
                this.LoginEnvironmentUser();
            }
        }

        public bool CheckAccessPermissions(object sender, string propertyName)
        {
            try
            {
                // Without a signed-in user no reflection is done and access is denied.
                if (this.LANDENEXLoggedInUser == null)
                {
                    return false;
                }

                var accessIdList = this.GetPropertyAttributeValues(sender, propertyName);
                // Returns on the first access id found among the user's modules; for example, ids
                // A and B with modules {B} fail on A and return true on B.
                foreach (var s in accessIdList)
                {
                    Guid.TryParse(s, out var id);
                    if ((this.LANDENEXLoggedInUser.AccessibleModules != null) && this.LANDENEXLoggedInUser.AccessibleModules.Contains(id))
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        public bool AuthenticateSystemUser(string userName)
        {
            try
            {
                // Set only when a new system user is created below.
                var isSucessful = false;
                var encryptedUserName = this.m_Encrypter.Encrypt(userName.ToUpper());
                var user = this.AuthenticationDBContext.AuthenticateSystemUser(encryptedUserName);
                // An unknown name causes a new internal user to be created with an empty password
                // and the APP_DEFAULT_ADMIN role name.
                if (user == null)
                {
                    var userManagementDBContext = DbContextFactory.GetUserManagementDBContext();
                    // If the factory gives no context, nothing is created and the method returns
                    // false.
                    if (userManagementDBContext != null)
                    {
                        var model = new LANDENEXUserDetails
                                        {
                                            IsInternal = true,
                                            UserName = encryptedUserName,
                                            Password = string.Empty,
                                            UserRoleDetails = new RoleDetails { RoleName = "APP_DEFAULT_ADMIN" }
                                        };
                        var result = userManagementDBContext.AddNewUser(model, "1");
                        if (result.IsSucessful)
                        {
                            isSucessful = true;
                            this.LANDENEXLoggedInUser = model;
                            this.LANDENEXLoggedInUser.UserId = result.UserInfo.UserId;
                            // Decrypting the name just encrypted gives back the upper-cased input,
                            // so "user1" is stored as "USER1".
                            this.LANDENEXLoggedInUser.UserName = this.m_Encrypter.Decrypt(encryptedUserName);
                            this.LANDENEXLoggedInUser.UserStatus = UserStatus.Active.ToString();
                            this.LANDENEXLoggedInUser.IsInternal = true;
                        }
                    }
                }
                else
                {
                    // An existing system user is also marked internal, so IsUserAuthenticated is
                    // false for it.
                    this.LANDENEXLoggedInUser = user;
                    this.LANDENEXLoggedInUser.UserName = this.m_Encrypter.Decrypt(this.LANDENEXLoggedInUser.UserName);
                    this.LANDENEXLoggedInUser.UserStatus = string.IsNullOrEmpty(this.LANDENEXLoggedInUser.UserStatus)
                                                 ? UserStatus.Active.ToString()
                                                 : this.m_Encrypter.Decrypt(
                                                     this.LANDENEXLoggedInUser.UserStatus);
                    this.LANDENEXLoggedInUser.IsInternal = true;
                }

                // True when an existing user was found or a new one was added successfully.
                return user != null || isSucessful;
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        /// Has no exception wrapping, so database errors reach the caller unchanged.
        /// </summary>
        public string GetSystemUser(string userName)
        {
            var encryptedUserName = this.m_Encrypter.Encrypt(userName.ToUpper());
            encryptedUserName = this.AuthenticationDBContext.GetSystemUser(encryptedUserName);
            // A null or blank lookup result gives an empty string instead of attempting a decrypt.
            if (string.IsNullOrWhiteSpace(encryptedUserName))
            {
                return string.Empty;
            }

            return this.m_Encrypter.Decrypt(encryptedUserName);
        }

        /// <summary>
        /// Loading the details from Configuration Table for
        /// Login Settings
        /// </summary>
        public void LoadAppSetting()
        {
            // Uses a fresh context from the factory rather than the AuthenticationDBContext
            // property.
            var authenticationDBContext = DbContextFactory.GetAuthenticationDBContext();
            this.m_AppSetting = authenticationDBContext.GetLoginSettings();
        }

        #endregion

        #region Methods

        private void LoginAppDefaultUser()
        {
            // Same encrypt-then-lookup path as AuthenticateUser, but with the fixed account and
            // true as the last argument.
            var encryptedUserName = this.m_Encrypter.Encrypt(APP_DEFAULT_USER_NAME.ToUpper());
            var user = this.AuthenticationDBContext.AuthenticateUser(encryptedUserName, APP_DEFAULT_USER_PASSWORD, true);
            // If the default account is not found, LANDENEXLoggedInUser is left unchanged.
            if (user != null)
            {
                this.LANDENEXLoggedInUser = user;
                this.LANDENEXLoggedInUser.UserName = this.m_Encrypter.Decrypt(this.LANDENEXLoggedInUser.UserName);
                this.LANDENEXLoggedInUser.UserStatus = string.IsNullOrEmpty(this.LANDENEXLoggedInUser.UserStatus)
                                             ? UserStatus.Active.ToString()
                                             : this.m_Encrypter.Decrypt(
                                                 this.LANDENEXLoggedInUser.UserStatus);
            }
        }

        private void LoginEnvironmentUser()
        {
            // The operating-system user name is looked up with an empty password, upper-cased with
            // invariant culture unlike the other sign-ins.
            var encryptedUserName = this.m_Encrypter.Encrypt(Environment.UserName.ToUpperInvariant());
            var user = this.AuthenticationDBContext.AuthenticateUser(encryptedUserName, string.Empty, true);
            if (user != null)
            {
                this.LANDENEXLoggedInUser = user;
                this.LANDENEXLoggedInUser.UserName = this.m_Encrypter.Decrypt(this.LANDENEXLoggedInUser.UserName);
                this.LANDENEXLoggedInUser.UserStatus = string.IsNullOrEmpty(this.LANDENEXLoggedInUser.UserStatus)
                                             ? UserStatus.Active.ToString()
                                             : this.m_Encrypter.Decrypt(
                                                 this.LANDENEXLoggedInUser.UserStatus);
                
            }
            else
            {
                // Falls back to the default account; if that also fails, the previous user remains
                // signed in.
                this.LoginAppDefaultUser();
            }
        }

        private List<string> GetPropertyAttributeValues(object sender, string propertyName)
        {
            var accessIds = new List<string>();
            // GetProperties returns only public properties, so a non-public property yields no ids
            // and access is denied.
            var type = sender.GetType();
            var properties = type.GetProperties();
            foreach (var propertyInfo in properties)
            {
                // Matching is case-insensitive, and every public property whose name matches is
                // scanned.
                if (string.Compare(propertyInfo.Name, propertyName, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    continue;
                }

                // This overload also returns ModuleAccess attributes inherited from base
                // declarations, and each attribute adds its AccessId.
                if (Attribute.GetCustomAttributes(propertyInfo, typeof(ModuleAccess)) is ModuleAccess[] accessAttributes
                    && accessAttributes.Length > 0)
                {
                    for (var i = 0; i < accessAttributes.Length; i++)
                    {
                        accessIds.Add(accessAttributes[i].AccessId);
                    }
                }
            }

            return accessIds;
        }

        private bool IsLoggedInUserAdmin(string roleName)
        {
            // Parsing ignores case, so "administrative" matches Role.Administrative.
            Enum.TryParse(roleName, true, out Role currentUserRole);
            return currentUserRole == Role.Administrative;
        }

        #endregion
    }
}
