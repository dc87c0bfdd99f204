using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Encrypter.Factory;
using ElsaFen.LANDENEX.Encrypter.Encrypter;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Model.DBContextFactory;
using ElsaFen.LANDENEX.Model.DBContextOperationContracts;

namespace ElsaFen.LANDENEX.Model
{
    /// <summary>
    /// Implements IUserManagementModel and used to retrieve or sent the result
    /// for the Client(user management UI)
    /// </summary>
    public class UserManagementModel : IUserManagementModel
    {
        /// <summary>
        /// Represents the default password for user
        /// </summary>
        private const string USER_DEFAULT_PASSWORD = "user";

        /// <summary>
        /// Encrypter
        /// </summary>
        private readonly IValueEncrypter m_Encrypter;

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the UserManagementModel class.
        /// </summary>
        public UserManagementModel()
            : this(DbContextFactory.GetUserManagementDBContext())
        {
        }

        /// <summary>
        /// Initializes a new instance of the UserManagementModel class.
        /// </summary>
        /// <param name="userManagementDBContext">UserManagementDBContext</param>
        public UserManagementModel(IUserManagementDBContext userManagementDBContext)
        {
            UserManagementDBContext = userManagementDBContext;
            m_Encrypter = EncrypterFactory.GetDatabaseEncrypter();
        }

        #endregion

        #region Property

        /// <summary>
        /// Gets and sets the instance for IUserManagementDBContext
        /// </summary>
        public IUserManagementDBContext UserManagementDBContext { get; set; }

        /// <summary>
        /// Gets UserId of logged in user
        /// </summary>
        private string LoggedInUserId
        {
            get
            {
                return AuthEngine.Instance.LANDENEXLoggedInUser.UserId;
            }
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Returns LANDENEX user details 
        /// </summary>
        /// <returns>A collection of LANDENEXUserDetails</returns>
        public Collection<LANDENEXUserDetails> GetLANDENEXUsers()
        {
            try
            {
                var landenexUsers = this.UserManagementDBContext.GetLANDENEXUsers();
                foreach (var landenexUser in landenexUsers)
                {
                    landenexUser.UserName = this.m_Encrypter.Decrypt(landenexUser.UserName);
                }

                return landenexUsers;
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
        /// Updates user role for a user in LANDENEX_USER table.
        /// </summary>
        /// <param name="userName">User Name</param>
        /// <param name="newUserRole">New user role</param>
        /// <returns>Operation response containing success or failure result. </returns>
        public OperationResponse ChangeUserRole(string userName, string newUserRole)
        {
            if (AuthEngine.Instance.LANDENEXLoggedInUser == null)
            {
                return new OperationResponse { IsSucessful = false, ErrorCode = ErrorCode.NotELoggedInUser };
            }

            return UserManagementDBContext.ChangeUserRole(userName, newUserRole, this.LoggedInUserId);
        }
        

        /// <summary>
        /// Resets the user password for a user in LANDENEX_USER table.
        /// </summary>
        /// <param name="userName">User Name</param>
        /// <returns>Operation response containing success or failure result. </returns>
        public OperationResponse ResetPassword(string userName)
        {
            if (AuthEngine.Instance.LANDENEXLoggedInUser == null)
            {
                return new OperationResponse { IsSucessful = false, ErrorCode = ErrorCode.NotELoggedInUser };
            }

            string password = USER_DEFAULT_PASSWORD;
            return UserManagementDBContext.ResetPassword(userName, password, this.LoggedInUserId);
        }

        /// <summary>
        /// Deletes a user in LANDENEX_USER table.
        /// </summary>
        /// <param name="userName">User Name</param>
        /// <returns>Operation response containing success or failure result. </returns>
        public OperationResponse DeleteUser(string userName)
        {
            if (AuthEngine.Instance.LANDENEXLoggedInUser == null)
            {
                return new OperationResponse { IsSucessful = false, ErrorCode = ErrorCode.NotELoggedInUser };
            }
            return UserManagementDBContext.DeleteUser(userName, LoggedInUserId);
        }

        /// <summary>
        /// Updates login settings
        /// </summary>
        /// <param name="usePassword">If true, detailed password strength rule is applied to user. False otherwise. </param>
        /// <param name="useAutoLogOff">If true, Auto Log Off is applied to user. False otherwise.</param>
        /// <param name="autoLogOffMinutes">Auto LogOff time in minutes.</param>
        /// <returns>Operation response containing success or failure result. </returns>
        public OperationResponse UpdateLoginSettings(bool usePassword, bool useAutoLogOff, int autoLogOffMinutes)
        {
            if (AuthEngine.Instance.LANDENEXLoggedInUser == null)
            {
                return new OperationResponse { IsSucessful = false, ErrorCode = ErrorCode.NotELoggedInUser };
            }

            return UserManagementDBContext.UpdateLoginSettings(usePassword, useAutoLogOff, autoLogOffMinutes, LoggedInUserId);
        }

        /// <summary>
        /// Updates the LANDENEX user details(User name, Password, Status, Role)
        /// </summary>
        /// <param name="landenexUsersDetails">Collection of user management details</param>
        /// <returns>A list containing OperationResponse which showsSuccess or Failure result</returns>
        public List<OperationResponse> UpdateLANDENEXUserInfo(List<LANDENEXUserDetails> landenexUsersDetails)
        {
            try
            {
                var landenexUserUpdationResult = new List<OperationResponse>();
                if (AuthEngine.Instance.LANDENEXLoggedInUser == null)
                {
                    landenexUserUpdationResult.Add(
                        new OperationResponse 
                        { 
                            IsSucessful = false, ErrorCode = ErrorCode.NotELoggedInUser, UserInfo = new UserInfo() 
                        });
                    return landenexUserUpdationResult;
                }
                foreach (var landenexUserDetail in landenexUsersDetails)
                {
                    landenexUserDetail.UserName = this.m_Encrypter.Encrypt(landenexUserDetail.UserName.ToUpper());
                }

                //// for users whose password need to be reset to default value
                foreach (LANDENEXUserDetails user in landenexUsersDetails.Where(x => (x.IsNewUser || x.IsPasswordReset) && !x.IsUserDeleted))
                {
                    user.Password = USER_DEFAULT_PASSWORD;
                    user.UserStatus = this.m_Encrypter.Encrypt(UserStatus.PasswordReset);
                }

                landenexUserUpdationResult = UserManagementDBContext.UpdateLANDENEXUserInfo(landenexUsersDetails, this.LoggedInUserId).ToList();
                if (landenexUserUpdationResult.Count > 0)
                {
                    //// Need to decrypt the UserName
                    foreach (OperationResponse response in landenexUserUpdationResult)
                    {
                        response.UserInfo.UserName = m_Encrypter.Decrypt(response.UserInfo.UserName);
                    }
                }

                return landenexUserUpdationResult;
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
        /// Changes user's current password
        /// </summary>
        /// <param name="userName">User name of logged in user</param>
        /// <param name="oldPassword">Old Password</param>
        /// <param name="newPassword">New Password</param>
        /// <returns>An Operation Result</returns>
        public OperationResponse ChangePassword(string userName, string oldPassword, string newPassword)
        {
            try
            {
                if (AuthEngine.Instance.LANDENEXLoggedInUser == null)
                {
                    return new OperationResponse { IsSucessful = false, ErrorCode = ErrorCode.NotELoggedInUser };
                }

                userName = m_Encrypter.Encrypt(userName);
                string status = m_Encrypter.Encrypt(UserStatus.Normal);

                return UserManagementDBContext.ChangePassword(userName, oldPassword, newPassword, status, this.LoggedInUserId);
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
        /// Returns the export location defined for slected user.
        /// </summary>
        /// <param name="loggedInUserId">Logged In User Id</param>
        /// <returns>Export Location</returns>
        public string GetExportLocation(string loggedInUserId)
        {
            try
            {
                string exportLocation = UserManagementDBContext.GetExportLocation(loggedInUserId);
                //// Decrypt Export Location when it is not Empty or Null.
                if (!string.IsNullOrEmpty(exportLocation))
                {
                    exportLocation = m_Encrypter.Decrypt(exportLocation);
                }

                return exportLocation;
            }
            catch (Exception ex)
            {
                throw new LANDENEXDbContextException(ex);
            }
        }

        /// <summary>
        /// Updates the export location defined for seclected user
        /// </summary>
        /// <param name="loggedInUserId">Logged In User Id</param>
        /// <param name="exportLocation">Export Location</param>
        /// <returns>True if update is successful; otherwise false.</returns> 
        public bool UpdateExportLocation(string loggedInUserId, string exportLocation)
        {
            try
            {
                exportLocation = m_Encrypter.Encrypt(exportLocation);
                return UserManagementDBContext.UpdateExportLocation(loggedInUserId, exportLocation);
            }
            catch (Exception ex)
            {
                throw new LANDENEXDbContextException(ex);
            }
        }

        /// <summary>
        /// Returns the import location defined for slected user.
        /// </summary>
        /// <param name="loggedInUserId">Logged In User Id</param>
        /// <param name="importOption">Import Option</param>
        /// <returns>Import Location</returns>
        public string GetImportLocation(string loggedInUserId, ImportOptions importOption)
        {
            try
            {
                string importLocation = UserManagementDBContext.GetImportLocation(loggedInUserId, importOption);
                //// Decrypt Import Location when it is not Empty or Null.
                if (!string.IsNullOrEmpty(importLocation))
                {
                    importLocation = m_Encrypter.Decrypt(importLocation);
                }

                return importLocation;
            }
            catch (Exception ex)
            {
                throw new LANDENEXDbContextException(ex);
            }
        }

        /// <summary>
        /// Updates the import location defined for seclected user
        /// </summary>
        /// <param name="loggedInUserId">Logged In User Id</param>
        /// <param name="importLocation">Import Location</param>
        /// <param name="importOption">Import Option</param>
        /// <returns>True if update is successful; otherwise false.</returns> 
        public bool UpdateImportLocation(string loggedInUserId, string importLocation, ImportOptions importOption)
        {
            try
            {
                importLocation = m_Encrypter.Encrypt(importLocation);
                return UserManagementDBContext.UpdateImportLocation(loggedInUserId, importLocation, importOption);
            }
            catch (Exception ex)
            {
                throw new LANDENEXDbContextException(ex);
            }
        }

        /// <summary>
        /// Sets system parameter value for ABP data Tab Graph Type.
        /// This value shows up in the botton corner of Tab Graph
        /// </summary>
        /// <param name="loggedInUserId">Logged In User Id</param>
        /// <param name="value">Configure value to set.</param>
        /// <returns>True if save was successful; otherwise false.</returns>
        public bool SetABPDataTabGraphTypeSystemParameterValue(string loggedInUserId, string value)
        {
            try
            {
                return UserManagementDBContext.SetABPDataTabGraphTypeSystemParameterValue(
                    loggedInUserId, m_Encrypter.Encrypt(value));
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
        /// Gets System parameter value for ABP data Tab Graph type
        /// </summary>
        /// <param name="loggedInUserId">Logged in User Id</param>
        /// <returns>Value set</returns>
        public string GetABPDataTabGraphTypeSystemParameterValue(string loggedInUserId)
        {
            try
            {
                string value = UserManagementDBContext.GetABPDataTabGraphTypeSystemParameterValue(loggedInUserId);
                return m_Encrypter.Decrypt(value);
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

        #endregion
    }
}
