using System;
using ElsaFen.LANDENEX.Encrypter.Factory;
using ElsaFen.LANDENEX.Helper;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.Helper
{
    public class UserStatusTests
    {
        // UserManagementDBContext.ResetPassword stores PasswordChanged through the encrypter; the login reads the status
        // back by name and sends Change_Password users to the change-password window (AccuWinPro App.AuthenticateUser).
        [Fact]
        public void ResetUser_IsReadBackAsHavingToChangeThePassword()
        {
            var encrypter = EncrypterFactory.GetExportEncrypter();
            string stored = encrypter.Decrypt(encrypter.Encrypt(UserStatus.PasswordChanged));

            Assert.True(Enum.TryParse(stored, true, out UserStatus status));
            Assert.Equal(UserStatus.Change_Password, status);
        }
    }
}
