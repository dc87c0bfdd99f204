/*
 * Contract of the login context: authenticates users against the system database and reads the
 * login settings. The models (Model) reach the database through it without depending on the Entity
 * Framework contexts of this assembly.
 */
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;

namespace ElsaFen.LANDENEX.Model.DBContextOperationContracts
{
    public interface IAuthenticationDBContext
    {
        LANDENEXUserDetails AuthenticateUser(string encryptedUserName, string password, bool isSystemLogin);
        LANDENEXUserDetails AuthenticateSystemUser(string encryptedUserName);
        string GetSystemUser(string encryptedUserName);
        UserParameter GetLoginSettings();
    }
}
