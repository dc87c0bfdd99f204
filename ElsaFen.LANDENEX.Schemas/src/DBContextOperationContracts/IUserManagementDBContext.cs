/*
 * Contract of the user-management context. The models (Model) reach the database through it without
 * depending on the Entity Framework contexts of this assembly.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ElsaFen.LANDENEX.Helper;

namespace ElsaFen.LANDENEX.Model.DBContextOperationContracts
{
    /// <summary>
    /// Contract of user administration and of user settings; every member except GetLANDENEXUsers
    /// takes the id of the logged-in user who acts.
    /// </summary>
    public interface IUserManagementDBContext
    {
        string GetExportLocation(string loggedInUserId);
        bool UpdateExportLocation(string loggedInUserId, string exportLocation);
        Collection<LANDENEXUserDetails> GetLANDENEXUsers();
        /// <summary>
        /// Takes several users' details in one call and returns a list of OperationResponse, unlike
        /// the single-user operations below, which return one.
        /// </summary>
        List<OperationResponse> UpdateLANDENEXUserInfo(IEnumerable<LANDENEXUserDetails> landenexUsersDetails, string loggedInUserId);
        OperationResponse AddNewUser(LANDENEXUserDetails newUserDetails, string loggedInUserId);
        OperationResponse ChangeUserRole(string userName, string roleName, string loggedInUserId);
        OperationResponse ResetPassword(string userName, string newPassword, string loggedInUserId);
        OperationResponse DeleteUser(string userName, string loggedInUserId);
        OperationResponse UpdateLoginSettings(bool usePassword, bool useAutoLogOff, int autoLogOffMinutes, string loggedInUserId);
        /// <summary>
        /// Unlike ResetPassword, this takes the old password as well as the new one, and also a
        /// user status.
        /// </summary>
        OperationResponse ChangePassword(string userName, string oldPassword, string newPassword, string userStatus, string loggedInUserId);
        string GetABPDataTabGraphTypeSystemParameterValue(string loggedInUserId);
        bool SetABPDataTabGraphTypeSystemParameterValue(string loggedInUserId, string value);
        /// <summary>
        /// Import locations are read and written per ImportOptions value, while the export location
        /// takes no such option.
        /// </summary>
        string GetImportLocation(string loggedInUserId, ImportOptions importOption);
        bool UpdateImportLocation(string loggedInUserId, string importLocation, ImportOptions importOption);
    }
}
