using System.Collections.ObjectModel;
using ElsaFen.LANDENEX.Helper;
using System.Collections.Generic;
namespace ElsaFen.LANDENEX.Model
{
  /// <summary>
  /// Provides access to user management data
  /// </summary>
  public interface IUserManagementModel
  {
    /// <summary>
    /// Gets the landenex users.
    /// </summary>
    Collection<LANDENEXUserDetails> GetLANDENEXUsers();

    /// <summary>
    /// Changes the user role.
    /// </summary>
    /// <param name="userName">Name of the user.</param>
    /// <param name="newUserRole">The new user role.</param>
    OperationResponse ChangeUserRole(string userName, string newUserRole);

    /// <summary>
    /// Resets the password.
    /// </summary>
    /// <param name="userName">Name of the user.</param>
    OperationResponse ResetPassword(string userName);

    /// <summary>
    /// Changes the password.
    /// </summary>
    /// <param name="userName">Name of the user.</param>
    /// <param name="oldPassword">The old password.</param>
    /// <param name="newPassword">The new password.</param>
    OperationResponse ChangePassword(string userName, string oldPassword, string newPassword);

    /// <summary>
    /// Deletes the user.
    /// </summary>
    /// <param name="userName">Name of the user.</param>
    OperationResponse DeleteUser(string userName);

    /// <summary>
    /// Updates the login settings.
    /// </summary>
    /// <param name="usePassword">if set to <c>true</c> [use password].</param>
    /// <param name="useAutoLogOff">if set to <c>true</c> [use automatic logoff].</param>
    /// <param name="autoLogOffMinutes">The automatic log off minutes.</param>
    OperationResponse UpdateLoginSettings(bool usePassword, bool useAutoLogOff, int autoLogOffMinutes);

    /// <summary>
    /// Updates the user information.
    /// </summary>
    /// <param name="LANDENEXUsersDetails">The LANDENEX details.</param>
    /// <returns> List of OperationReponse where each represents a result of the user</returns>
    List<OperationResponse> UpdateLANDENEXUserInfo(List<LANDENEXUserDetails> LANDENEXUsersDetails);

    /// <summary>
    /// Gets the export location.
    /// </summary>
    /// <param name="loggedInUserId">The logged in user id.</param>
    /// <returns>Export Location</returns>
    string GetExportLocation(string loggedInUserId);

    /// <summary>
    /// Updates the export location.
    /// </summary>
    /// <param name="loggedInUserId">The logged in user id.</param>
    /// <param name="exportLocation">The export location.</param>
    /// <returns>true when success else false</returns>
    bool UpdateExportLocation(string loggedInUserId, string exportLocation);

    /// <summary>
    /// Gets the ABP data tab graph type system parameter value.
    /// </summary>
    /// <param name="loggedInUserId">The logged in user id.</param>
    string GetABPDataTabGraphTypeSystemParameterValue(string loggedInUserId);

    /// <summary>
    /// Sets the ABP data tab graph type system parameter value.
    /// </summary>
    /// <param name="loggedInUserId">The logged in user id.</param>
    /// <param name="value">The value. Representing the graph for data tab in display 
    /// analysis results page.
    /// </param>
    bool SetABPDataTabGraphTypeSystemParameterValue(string loggedInUserId, string value);

    /// <summary>
    /// Updates the import folder path.
    /// </summary>
    /// <param name="loggedInUserId">The logged in user id.</param>
    /// <param name="importLocation">The import location.</param>
    /// <param name="importOption">The import option.</param>
    /// <returns>
    /// true when success else false
    /// </returns>
    bool UpdateImportLocation(string loggedInUserId, string importLocation, ImportOptions importOption);

    /// <summary>
    /// Gets the import file location.
    /// </summary>
    /// <param name="loggedInUserId">The logged in user id.</param>
    /// <param name="importOption">The import option.</param>
    string GetImportLocation(string loggedInUserId, ImportOptions importOption);
  }
}
