using System;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.Schemas;
using ElsaFen.LANDENEX.Schemas.DBContext.LANDENEXSys;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.Model
{
    public class AuthEngineTests
    {
        private static bool LoginRequired(ref UserParameter __result)
        {
            __result = new UserParameter { AuthenticationRequired = true };
            return false;
        }

        private static bool NoSystemUser(ref LANDENEXUserDetails __result)
        {
            __result = null;
            return false;
        }

        private static bool Added(ref OperationResponse __result)
        {
            __result = new OperationResponse { IsSucessful = true, UserInfo = new UserInfo { UserId = "00003" } };
            return false;
        }

        // First start of a Windows user (passwords off in the application): AuthenticateSystemUser adds the user and logs it in.
        // The login-settings stand-in asks for passwords only so that the constructor logs no default account in.
        [Fact]
        public void A_system_user_added_on_first_start_is_the_logged_in_user()
        {
            AuthEngine engine;
            using (new LocalDatabaseConfiguration()
                .StandIn(typeof(AuthenticationDBContext).GetMethod(nameof(AuthenticationDBContext.GetLoginSettings)), typeof(AuthEngineTests), nameof(LoginRequired))
                .StandIn(typeof(AuthenticationDBContext).GetMethod(nameof(AuthenticationDBContext.AuthenticateSystemUser)), typeof(AuthEngineTests), nameof(NoSystemUser))
                .StandIn(typeof(UserManagementDBContext).GetMethod(nameof(UserManagementDBContext.AddNewUser)), typeof(AuthEngineTests), nameof(Added)))
            {
                // The true argument lets Activator call the constructor even if it is not public.
                engine = (AuthEngine)Activator.CreateInstance(typeof(AuthEngine), true);
                Assert.True(engine.AuthenticateSystemUser("bob"));
            }

            Assert.Equal("BOB", engine.LANDENEXLoggedInUser.UserName);
            Assert.Equal("00003", engine.LANDENEXLoggedInUser.UserId);
            // The system user is logged in, yet IsUserAuthenticated stays false.
            Assert.False(engine.IsUserAuthenticated);
        }
    }
}
