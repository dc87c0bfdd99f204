/*
 * Logs users in against the system database. A user is found by its encrypted user name among the
 * live rows (Deleted = N) of LANDENEXUsers; a password login checks the password against the stored
 * hash. The details handed back carry the role name, whether the role is internal, the encrypted
 * status and the ids of the modules (SystemDefinition.ModuleID) the role may use, read from
 * RoleDetails. Internal roles belong to the accounts the application logs in by itself (the
 * application default and the system user of the operating-system account); an interactive login
 * never reaches them. Database errors reach the caller as LANDENEXDbContextException.
 */
namespace ElsaFen.LANDENEX.Schemas.DBContext.LANDENEXSys
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using CommonFunctions;
    using DataComponents;
    using Helper;
    using Helper.Password;
    using Model.DBContextOperationContracts;

    public class AuthenticationDBContext : IAuthenticationDBContext
    {
        /// <summary>
        /// Deleted flag of a live account.
        /// </summary>
        private const string N = "N";

        private readonly string m_ConnectionString;

        public AuthenticationDBContext()
        {
            m_ConnectionString = ConnectionStringHelper.ConnectionString("LANDENEXSysModel", "LANDENEXSys");
        }

        /// <summary>
        /// Returns the details of the live user with this encrypted name whose password matches, or
        /// null. With <paramref name="isSystemLogin"/> false (a login typed by an operator) users of
        /// internal roles are not found; the application passes true for its own default and
        /// operating-system accounts.
        /// </summary>
        public LANDENEXUserDetails AuthenticateUser(string encryptedUserName, string password, bool isSystemLogin)
        {
            try
            {
                using (var entities = new LANDENEXSysEntities(m_ConnectionString))
                {
                    var users = entities.LANDENEXUsers.Where(x => x.UserName == encryptedUserName && x.Deleted == N);
                    if (!isSystemLogin)
                    {
                        users = users.Where(x => x.RoleHeader.IsInternal == false);
                    }

                    var user = users.FirstOrDefault();
                    if (user == null || !PasswordStorage.VerifyPassword(password ?? string.Empty, user.Password))
                    {
                        return null;
                    }

                    return GetUserDetails(entities, user);
                }
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
        }

        /// <summary>
        /// Returns the details of the live internal user with this encrypted name (the account the
        /// application created for an operating-system user), or null; no password is asked.
        /// </summary>
        public LANDENEXUserDetails AuthenticateSystemUser(string encryptedUserName)
        {
            try
            {
                using (var entities = new LANDENEXSysEntities(m_ConnectionString))
                {
                    var user = FindSystemUser(entities, encryptedUserName);
                    return user == null ? null : GetUserDetails(entities, user);
                }
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
        }

        /// <summary>
        /// The encrypted name of the live internal user with this encrypted name, or an empty string.
        /// </summary>
        public string GetSystemUser(string encryptedUserName)
        {
            try
            {
                using (var entities = new LANDENEXSysEntities(m_ConnectionString))
                {
                    var user = FindSystemUser(entities, encryptedUserName);
                    return user == null ? string.Empty : user.UserName;
                }
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
        }

        /// <summary>
        /// The login settings stored as XML in the system parameter named by UserParameter.ParamKey.
        /// </summary>
        public UserParameter GetLoginSettings()
        {
            try
            {
                using (var entities = new LANDENEXSysEntities(m_ConnectionString))
                {
                    var userParameter = new UserParameter();
                    var parameter = entities.SystemParameters.First(x => x.SysParamKey == userParameter.ParamKey);
                    return UserParameter.ReadFromXml(parameter.ParamValue);
                }
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
        }

        private static LANDENEXUser FindSystemUser(LANDENEXSysEntities entities, string encryptedUserName)
        {
            return entities.LANDENEXUsers.FirstOrDefault(x => x.UserName == encryptedUserName && x.Deleted == N && x.RoleHeader.IsInternal == true);
        }

        private static LANDENEXUserDetails GetUserDetails(LANDENEXSysEntities entities, LANDENEXUser user)
        {
            var role = user.RoleHeader;
            var modules = entities.RoleDetails.Where(x => x.RoleID == user.RoleID).Select(x => x.ModuleID).ToList();
            return new LANDENEXUserDetails
            {
                UserId = user.UserID,
                UserName = user.UserName,
                UserStatus = user.UserStatus,
                UserRoleDetails = new RoleDetails { RoleName = role.RoleName },
                IsInternal = role.IsInternal,
                AccessibleModules = new Collection<Guid>(modules)
            };
        }
    }
}
