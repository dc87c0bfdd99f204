/*
 * Manages user accounts and per-user settings in the system database. Accounts are soft-deleted by
 * setting the Deleted flag to Y, and lookups only see rows flagged N. Users whose role is marked
 * internal are left out of the listing and cannot be found for role change, password reset or
 * delete. UpdateLANDENEXUserInfo takes a batch of edited user records and sends each to DeleteUser,
 * AddNewUser, ResetPassword or ChangeUserRole; each opens, saves and disposes its own
 * LANDENEXSysEntities context and answers with an OperationResponse. The other methods read or write
 * single fields on the logged-in user's row or the shared login settings parameter, and all rewrap
 * database errors as LANDENEXDbContextException.
 */
namespace ElsaFen.LANDENEX.Schemas
{
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using System.Linq;
    using CommonFunctions;
    using DataComponents;
    using Helper;
    using Helper.Password;
    using Model.DBContextOperationContracts;
    using Encrypter.Factory;
    using Domain.Helpers;

    public class UserManagementDBContext : IUserManagementDBContext
    {
        /// <summary>
        /// Fixed attempt count written into the login settings on every UpdateLoginSettings call;
        /// callers have no parameter to change it.
        /// </summary>
        private const int NUMBER_OF_ATTEMPTS = 5;
        /// <summary>
        /// Reassigned by each method's using block, so it only ever holds the context of the call
        /// in progress.
        /// </summary>
        private LANDENEXSysEntities _userManagementEntities;

        /// <summary>
        /// Values of the Deleted flag: N marks a live account, Y a soft-deleted one.
        /// </summary>
        private static readonly string N = "N", Y = "Y";

        private readonly string _connectionString;

        public UserManagementDBContext()
        {
            // Resolved once per instance and reused for every context the methods create.
            this._connectionString = ConnectionStringHelper.ConnectionString("LANDENEXSysModel", "LANDENEXSys");
        }

        /// <summary>
        /// Returns the export folder stored on the user's own row; an unknown or soft-deleted user
        /// id gives an empty string.
        /// </summary>
        public string GetExportLocation(string loggedInUserId)
        {
            string exportLocation = string.Empty;
            try
            {
                using (this._userManagementEntities = new LANDENEXSysEntities(this._connectionString))
                {
                    // ToUpper lets a lower-case n count as live in this lookup, while the
                    // name-based lookups further down compare Deleted to N exactly.
                    var landenexUser = this._userManagementEntities.LANDENEXUsers.FirstOrDefault(x => x.Deleted.ToUpper() == N && x.UserID == loggedInUserId );

                    if (landenexUser != null)
                    {
                        exportLocation = landenexUser.ExportLocation;
                    }
                }
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
            return exportLocation;
        }

        /// <summary>
        /// Returns false when the user id is unknown or soft-deleted, or when SaveChanges writes no
        /// row.
        /// </summary>
        public bool UpdateExportLocation(string loggedInUserId, string exportLocation)
        {
            bool updated = false;
            try
            {
                using (this._userManagementEntities = new LANDENEXSysEntities(this._connectionString))
                {
                    var landenexUser = this._userManagementEntities.LANDENEXUsers.FirstOrDefault(x => x.Deleted.ToUpper() == N && x.UserID == loggedInUserId);

                    if (landenexUser != null)
                    {
                        landenexUser.ExportLocation = exportLocation;
                        if (this._userManagementEntities.SaveChanges() > 0)
                        {
                            updated = true;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
            return updated;
        }

        /// <summary>
        /// Returns a collection of the users that are not deleted. Users
        /// with an internal role are not included in the collection.
        /// </summary>
        /// <returns>Collection of user details</returns>
        public Collection<LANDENEXUserDetails> GetLANDENEXUsers()
        {
            try
            {

                // An empty collection, never null, is returned when no user qualifies.
                Collection<LANDENEXUserDetails> landenexUsersDetailsCollection = new Collection<LANDENEXUserDetails>();
                using (this._userManagementEntities = new LANDENEXSysEntities(this._connectionString))
                {

                    // Leaves out soft-deleted users and users whose RoleHeader is internal; only
                    // id, name and role name are copied into each result, so passwords and
                    // statuses never leave this method.
                    var landenexUsers = this._userManagementEntities.LANDENEXUsers.Where(x => x.Deleted.ToUpper() == N && x.RoleHeader.IsInternal == false)
                         .Select(landenexUsers => landenexUsers);

                    if (landenexUsers.Any())
                    {
                        foreach (var landenexUser in landenexUsers)
                        {
                            LANDENEXUserDetails landenexUserDetails = new LANDENEXUserDetails
                            {
                                UserId = landenexUser.UserID,
                                UserName = landenexUser.UserName,
                                UserRoleDetails = new RoleDetails
                                    {
                                        RoleName = landenexUser.RoleHeader.RoleName
                                    },
                            };

                            landenexUsersDetailsCollection.Add(landenexUserDetails);
                        }
                    }
                }

                return landenexUsersDetailsCollection;
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
        }

        /// <summary>
        /// Applies a batch of edits in input order and collects one response per operation
        /// attempted. Each operation commits in its own context, so an exception ends the loop
        /// while the changes from earlier operations stay saved.
        /// </summary>
        public List<OperationResponse> UpdateLANDENEXUserInfo(IEnumerable<LANDENEXUserDetails> landenexUsersDetails, string loggedInUserId)
        {
            try
            {
                var operationResponseCollection = new List<OperationResponse>();
                foreach (var landenexUserDetail in landenexUsersDetails)
                {
                    if (landenexUserDetail.IsUserDeleted)
                    {
                        // A record that is both new and deleted was never saved, so it is skipped
                        // and adds no response.
                        if (!landenexUserDetail.IsNewUser)
                        {
                            var operationResponse = this.DeleteUser(landenexUserDetail.UserName, loggedInUserId);
                            if (operationResponse != null)
                            {
                                operationResponseCollection.Add(operationResponse);
                            }
                        }
                    }
                    else
                    {
                        // For a live record the steps run as add, then password reset, then role
                        // change, so a new user can get all three in one pass.
                        if (landenexUserDetail.IsNewUser)
                        {
                            var operationResponse = this.AddNewUser(landenexUserDetail, loggedInUserId);
                            if (operationResponse != null)
                            {
                                operationResponseCollection.Add(operationResponse);
                            }
                        }

                        if (landenexUserDetail.IsPasswordReset)
                        {
                            // Reset and role change look the user up by name, so for a new user
                            // they find the row AddNewUser has just committed.
                            var operationResponse = this.ResetPassword(landenexUserDetail.UserName, landenexUserDetail.Password, loggedInUserId);
                            if (operationResponse != null)
                            {
                                operationResponseCollection.Add(operationResponse);
                            }
                        }

                        if (landenexUserDetail.IsRoleChanged)
                        {
                            var operationResponse = this.ChangeUserRole(landenexUserDetail.UserName, landenexUserDetail.UserRoleDetails.RoleName, loggedInUserId);
                            if (operationResponse != null)
                            {
                                operationResponseCollection.Add(operationResponse);
                            }
                        }
                    }
                }

                return operationResponseCollection;
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
        }

        /// <summary>
        /// Rejects a name already taken with DuplicateRecord; otherwise saves a new live row and
        /// returns its generated id in UserInfo.
        /// </summary>
        public OperationResponse AddNewUser(LANDENEXUserDetails newUserDetails, string loggedInUserId)
        {
            try
            {
                using (this._userManagementEntities = new LANDENEXSysEntities(this._connectionString))
                {
                    // Soft-deleted names and names held by internal-role users do not count as
                    // taken, so such a name can be reused.
                    if (this.UserAlreadyExists(this._userManagementEntities, newUserDetails.UserName))
                    {
                        return new OperationResponse
                        {
                            IsSucessful = false,
                            ErrorCode = ErrorCode.DuplicateRecord
                        };
                    }

                    // UserID is derived by GenerateNextID from the highest numeric id in the
                    // table, the role id comes from the role name, and the password is stored as
                    // its PasswordStorage hash.
                    var landenexUser = new LANDENEXUser
                    {
                        UserID = HelperFunctions.GenerateNextID(this.GetLatestUserID(this._userManagementEntities)),
                        UserName = newUserDetails.UserName,
                        RoleID = this.GetRoleID(this._userManagementEntities, newUserDetails.UserRoleDetails.RoleName),
                        Password = PasswordStorage.CreateHash(newUserDetails.Password),
                        UserStatus = newUserDetails.UserStatus,
                        Deleted = UserManagementDBContext.N,
                        CreatedBy = loggedInUserId,
                        CreatedOn = DateTime.UtcNow,
                    };

                    this._userManagementEntities.AddToLANDENEXUsers(landenexUser);
                    // SaveChanges returning 0 gives a Failed response instead of an exception.
                    if (this._userManagementEntities.SaveChanges() > 0)
                    {
                        UserInfo userInfo = new UserInfo
                        {
                            IsNewUser = true,
                            UserId = landenexUser.UserID,
                            UserName = landenexUser.UserName,
                        };

                        return new OperationResponse
                        {
                            IsSucessful = true,
                            ErrorCode = ErrorCode.None,
                            UserInfo = userInfo
                        };
                    }
                    else
                    {
                        return new OperationResponse
                        {
                            IsSucessful = false,
                            ErrorCode = ErrorCode.Failed,
                        };

                    }
                }
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
        }

        /// <summary>
        /// Changes user role based on user name
        /// </summary>
        /// <param name="userName"> user name</param>
        /// <param name="roleName">New role name</param>
        /// <param name="loggedInUserId">Logged in user id</param>
        /// <returns>Response telling if the role is changed successfully</returns>
        public OperationResponse ChangeUserRole(string userName, string roleName, string loggedInUserId)
        {
            try
            {
                using (this._userManagementEntities = new LANDENEXSysEntities(this._connectionString))
                {
                    // Lookup is by user name with Deleted exactly N; internal-role users are
                    // treated as not existing and give UserNotExists.
                    var landenexUser = this._userManagementEntities.LANDENEXUsers.FirstOrDefault(x => x.UserName == userName && x.Deleted == UserManagementDBContext.N && x.RoleHeader.IsInternal == false);
                    if (landenexUser == null)
                    {
                        return new OperationResponse
                        {
                            IsSucessful = false,
                            ErrorCode = ErrorCode.UserNotExists,

                        };
                    }
                    else
                    {
                        // GetRoleID runs in this same context; a role name that matches no single
                        // role sets RoleID to an empty string.
                        landenexUser.RoleID = this.GetRoleID(this._userManagementEntities, roleName);
                        landenexUser.ModifiedBy = loggedInUserId;
                        landenexUser.ModifiedOn = DateTime.UtcNow;

                        // The response's UserInfo marks IsRoleChanged so the caller can tell which
                        // step of a batch it came from.
                        if (this._userManagementEntities.SaveChanges() > 0)
                        {
                            UserInfo userInfo = new UserInfo
                            {
                                IsRoleChanged = true,
                                UserName = landenexUser.UserName,
                                UserId = landenexUser.UserID,
                            };

                            return new OperationResponse
                            {
                                IsSucessful = true,
                                ErrorCode = ErrorCode.None,
                                UserInfo = userInfo
                            };
                        }
                        else
                        {
                            return new OperationResponse
                            {
                                IsSucessful = false,
                                ErrorCode = ErrorCode.Failed,
                            };

                        }

                    }
                }
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
        }

        /// <summary>
        /// Resets the password based on user name
        /// </summary>
        /// <param name="userName">User name</param>
        /// <param name="newPassword">New password</param>
        /// <param name="loggedInUserId">Logged in user id</param>
        /// <returns>Response telling if the password is reset successfully</returns>
        public OperationResponse ResetPassword(string userName, string newPassword, string loggedInUserId)
        {
            try
            {
                using (this._userManagementEntities = new LANDENEXSysEntities(this._connectionString))
                {
                    // Same lookup as in ChangeUserRole: live by exact N, by name, and not an
                    // internal role.
                    var landenexUser = this._userManagementEntities.LANDENEXUsers.FirstOrDefault(x => x.UserName == userName && x.Deleted == UserManagementDBContext.N && x.RoleHeader.IsInternal == false);

                    if (landenexUser == null)
                    {
                        return new OperationResponse
                        {
                            IsSucessful = false,
                            ErrorCode = ErrorCode.UserNotExists,

                        };
                    }
                    else
                    {

                        // The old password is not checked here, unlike ChangePassword.
                        landenexUser.Password = PasswordStorage.CreateHash(newPassword);
                        // The status becomes the PasswordChanged value encrypted by the database
                        // encrypter, whereas AddNewUser and ChangePassword store the status string
                        // they are given.
                        landenexUser.UserStatus = EncrypterFactory.GetDatabaseEncrypter().Encrypt(UserStatus.PasswordChanged);
                        landenexUser.ModifiedBy = loggedInUserId;
                        landenexUser.ModifiedOn = DateTime.UtcNow;

                        if (this._userManagementEntities.SaveChanges() > 0)
                        {
                            UserInfo userInfo = new UserInfo
                            {
                                IsPasswordReset = true,
                                UserId = landenexUser.UserID,
                                UserName = landenexUser.UserName,
                            };

                            return new OperationResponse
                            {
                                IsSucessful = true,
                                ErrorCode = ErrorCode.None,
                                UserInfo = userInfo
                            };
                        }
                        else
                        {
                            return new OperationResponse
                            {
                                IsSucessful = false,
                                ErrorCode = ErrorCode.Failed,
                            };

                        }

                    }
                }
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
        }

        /// <summary>
        /// Marks the user with the given user name as deleted
        /// </summary>
        /// <param name="userName">  user name</param>
        /// <param name="loggedInUserId">Logged in user id</param>
        /// <returns>Response telling if the user is deleted successfully</returns>
        public OperationResponse DeleteUser(string userName, string loggedInUserId)
        {
            try
            {
                using (this._userManagementEntities = new LANDENEXSysEntities(this._connectionString))
                {
                    // Only live, non-internal users can be deleted; the row itself stays in the
                    // table.
                    var user = this._userManagementEntities.LANDENEXUsers.FirstOrDefault(x => x.UserName == userName && x.Deleted == UserManagementDBContext.N && x.RoleHeader.IsInternal == false);

                    if (user == null)
                    {
                        return new OperationResponse
                        {
                            IsSucessful = false,
                            ErrorCode = ErrorCode.UserNotExists,

                        };
                    }
                    else
                    {
                        // Setting Y hides the user from every lookup in this class and frees the
                        // name for AddNewUser.
                        user.Deleted = UserManagementDBContext.Y;
                        user.ModifiedBy = loggedInUserId;
                        user.ModifiedOn = DateTime.UtcNow;

                        if (this._userManagementEntities.SaveChanges() > 0)
                        {
                            UserInfo userInfo = new UserInfo
                            {
                                IsUserDeleted = true,
                                UserId = user.UserID,
                                UserName = user.UserName,
                            };

                            return new OperationResponse
                            {
                                IsSucessful = true,
                                ErrorCode = ErrorCode.None,
                                UserInfo = userInfo
                            };
                        }
                        else
                        {
                            return new OperationResponse
                            {
                                IsSucessful = false,
                                ErrorCode = ErrorCode.Failed,
                            };

                        }

                    }
                }
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
        }

        /// <summary>
        /// Updates login settings
        /// </summary>
        /// <param name="usePassword">If password is to be used</param>
        /// <param name="useAutoLogOff">If auto log off is to be used</param>
        /// <param name="autoLogOffMinutes">auto log off time in minutes</param>
        /// <param name="loggedInUserId">Logged in user id</param>
        /// <returns>Response telling if the settings are updated</returns>
        public OperationResponse UpdateLoginSettings(bool usePassword, bool useAutoLogOff, int autoLogOffMinutes, string loggedInUserId)
        {
            try
            {
                using (LANDENEXSysEntities entities = new LANDENEXSysEntities(this._connectionString))
                {
                    // The settings are serialized through UserParameter, whose ParamKey also names
                    // the system parameter row that gets overwritten.
                    UserParameter userParameter = new UserParameter
                    {
                        AuthenticationRequired = usePassword,
                        AutoLogOff = useAutoLogOff,
                        LogOffMins = autoLogOffMinutes,
                        NumberOfAttempts = UserManagementDBContext.NUMBER_OF_ATTEMPTS,
                    };

                    // First throws when no row has that key, and that error reaches the caller as
                    // LANDENEXDbContextException; the row is never created here.
                    var parameter1 = (from c in entities.SystemParameters where c.SysParamKey == userParameter.ParamKey select c).First();

                    // The whole XML text replaces the previous value, so all four settings are
                    // rewritten together.
                    parameter1.ParamValue = userParameter.WriteToXml().ToString();

                    // update for Auto Login
                    entities.SaveChanges();


                }

                // Success is reported whenever SaveChanges returns without throwing; its row count
                // is not checked.
                return new OperationResponse
                {
                    IsSucessful = true,
                    ErrorCode = ErrorCode.None,
                };
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
        }

        /// <summary>
        /// Changes password based on user name, old password and 
        /// new password 
        /// </summary>
        /// <param name="userName">User name</param>
        /// <param name="oldPassword">Old password</param>
        /// <param name="newPassword">New password</param>
        /// <param name="userStatus">User status</param>
        /// <param name="loggedInUserId">Logged in user id</param>
        /// <returns>Response telling if the password is changed successfully</returns>
        public OperationResponse ChangePassword(string userName, string oldPassword, string newPassword, string userStatus, string loggedInUserId)
        {
            try
            {
                using (this._userManagementEntities = new LANDENEXSysEntities(this._connectionString))
                {
                    // Matches by name among rows with Deleted exactly N, across all roles,
                    // internal ones included.
                    var user = this._userManagementEntities.LANDENEXUsers
                                            .Where(x => x.UserName == userName && x.Deleted == UserManagementDBContext.N).Select(landenexUser => landenexUser);

                    // The old password is checked against the hash of the first match; an unknown
                    // user and a wrong old password both give UserNotExists.
                    if (user.Any() && PasswordStorage.VerifyPassword(oldPassword, user.First().Password))
                    {
                        // check for single user. Logically username should be unique
                        if (user.Count() == 1)
                        {
                            // Reached only when exactly one live row has the name; the new
                            // password is hashed, and the status is stored as given.
                            var user1 = user.First();
                            user1.Password = PasswordStorage.CreateHash(newPassword);
                            user1.UserStatus = userStatus;
                            user1.ModifiedBy = loggedInUserId;
                            user1.ModifiedOn = DateTime.UtcNow;

                            if (this._userManagementEntities.SaveChanges() > 0)
                            {
                                return new OperationResponse
                                {
                                    IsSucessful = true,
                                    ErrorCode = ErrorCode.None,

                                };
                            }
                            else
                            {
                                return new OperationResponse
                                {
                                    IsSucessful = false,
                                    ErrorCode = ErrorCode.Failed,
                                };
                            }
                        }
                    }
                    else
                    {
                        return new OperationResponse
                        {
                            IsSucessful = false,
                            ErrorCode = ErrorCode.UserNotExists,
                        };
                    }

                    // Reached only when the old password verified but two or more live rows share
                    // the name, which is reported as InvalidPassword.
                    return new OperationResponse
                    {
                        IsSucessful = false,
                        ErrorCode = ErrorCode.InvalidPassword,
                    };
                }
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
        }

        /// <summary>
        /// A name counts as taken when a row has it, its Deleted flag is anything other than Y, and
        /// its role is not internal.
        /// </summary>
        private bool UserAlreadyExists(LANDENEXSysEntities userManagementEntities, string userName)
        {
            return userManagementEntities.LANDENEXUsers.Where(x => x.UserName == userName && x.Deleted != UserManagementDBContext.Y && x.RoleHeader.IsInternal == false)
                                                            .Select(landenexUser => landenexUser).Any();
        }

        /// <summary>
        /// Loads every user row into memory and returns the UserID text with the largest integer
        /// value, skipping ids that do not parse. For example, ids 3, 12 and admin give 12. Because
        /// the running maximum starts at 0, an empty table or a table with no positive numeric id
        /// gives an empty string.
        /// </summary>
        private string GetLatestUserID(LANDENEXSysEntities userManagementEntities)
        {
            var userIdLatest = string.Empty;
            var userList = userManagementEntities.LANDENEXUsers.ToList();

            if (userList.Count > 0)
            {
                var maxUserId = 0;
                LANDENEXUser maxUser = null;
                foreach (var aWPuser in userList)
                {
                    int currentUserId;
                    if (Int32.TryParse(aWPuser.UserID, out currentUserId))
                    {
                        if (currentUserId > maxUserId)
                        {
                            maxUserId = currentUserId;
                            maxUser = aWPuser;
                        }
                    }
                }

                if (maxUser != null)
                {
                    userIdLatest = maxUser.UserID;
                }
            }

            return userIdLatest;
        }

        private string GetRoleID(LANDENEXSysEntities userManagementEntities, string roleName)
        {
            // Case-insensitive match on role name, so nurse matches NURSE.
            var roles = userManagementEntities.RoleHeaders
                                            .Where(x => x.RoleName.ToUpper() == roleName.ToUpper()).Select(role => role);

            // An empty string is returned when no role or more than one role matches.
            if (roles.Count() == 1)
            {
                return roles.First().RoleID;
            }

            return string.Empty;
        }



        /// <summary>
        /// Reads the graph type stored on the user's own row, not in SystemParameters; an unknown
        /// or soft-deleted user gives an empty string.
        /// </summary>
        public string GetABPDataTabGraphTypeSystemParameterValue(string loggedInUserId)
        {
            string systemParameterValue = string.Empty;
            try
            {
                using (this._userManagementEntities = new LANDENEXSysEntities(this._connectionString))
                {
                    var landenexUser = this._userManagementEntities.LANDENEXUsers.FirstOrDefault(x => x.Deleted.ToUpper() == N && x.UserID == loggedInUserId);

                    if (landenexUser != null)
                    {
                        systemParameterValue = landenexUser.ABPDataTabGraphType;
                    }
                }
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
            return systemParameterValue;
        }

        /// <summary>
        /// Returns false when the user is unknown or soft-deleted, or when nothing was written.
        /// </summary>
        public bool SetABPDataTabGraphTypeSystemParameterValue(string loggedInUserId, string value)
        {
            bool updated = false;
            try
            {
                using (this._userManagementEntities = new LANDENEXSysEntities(this._connectionString))
                {
                    var landenexUser = this._userManagementEntities.LANDENEXUsers.FirstOrDefault(x => x.Deleted.ToUpper() == N && x.UserID == loggedInUserId);

                    if (landenexUser != null)
                    {
                        landenexUser.ABPDataTabGraphType = value;
                        if (this._userManagementEntities.SaveChanges() > 0)
                        {
                            updated = true;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
            return updated;
        }

        /// <summary>
        /// Each import option has its own folder column on the user's row; an unknown or
        /// soft-deleted user gives an empty string.
        /// </summary>
        public string GetImportLocation(string loggedInUserId, ImportOptions importOption)
        {
            string importLocation = string.Empty;
            try
            {
                using (this._userManagementEntities = new LANDENEXSysEntities(this._connectionString))
                {
                    var landenexUser = this._userManagementEntities.LANDENEXUsers.FirstOrDefault(x => x.Deleted.ToUpper() == N && x.UserID == loggedInUserId);

                    if (landenexUser != null)
                    {
                        // An option not listed in the switch leaves the result empty.
                        switch (importOption)
                        {
                            case ImportOptions.SiteData:
                                importLocation = landenexUser.ImportFileLocation;
                                break;
                            case ImportOptions.Template:
                                importLocation = landenexUser.ImportTemplateLocation;
                                break;
                            case ImportOptions.V3PatientFile:
                                importLocation = landenexUser.ImportV3PatientFileLocation;
                                break;
                            default:
                                break;
                        }

                    }
                }
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
            return importLocation;
        }

        public bool UpdateImportLocation(string loggedInUserId, string importLocation, ImportOptions importOption)
        {
            bool updated = false;
            try
            {
                using (this._userManagementEntities = new LANDENEXSysEntities(this._connectionString))
                {
                    var landenexUser = this._userManagementEntities.LANDENEXUsers.FirstOrDefault(x => x.Deleted.ToUpper() == N && x.UserID == loggedInUserId);

                    if (landenexUser != null)
                    {
                        // An option not listed changes no column, so SaveChanges writes nothing
                        // and the method returns false.
                        switch (importOption)
                        {
                            case ImportOptions.SiteData:
                                landenexUser.ImportFileLocation = importLocation;
                                break;
                            case ImportOptions.Template:
                                landenexUser.ImportTemplateLocation = importLocation;
                                break;
                            case ImportOptions.V3PatientFile:
                                landenexUser.ImportV3PatientFileLocation = importLocation;
                                break;
                        }

                        if (this._userManagementEntities.SaveChanges() > 0)
                        {
                            updated = true;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
            return updated;
        }
    }
}
