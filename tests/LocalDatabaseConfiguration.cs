using System;
using System.Data.SqlClient;
using System.Reflection;
using ElsaFen.LANDENEX.CommonFunctions;
using ElsaFen.LANDENEX.DatabaseConnection;
using HarmonyLib;

namespace ElsaFen.LANDENEX.Tests
{
    /// <summary>
    /// No SQL Server here: while this lasts, the data layer's contexts are built on a local configuration but never reach
    /// it; a test may stand its own answer in for a read (StandIn). Mono's System.Data does not implement SqlConnectionStringBuilder.ColumnEncryptionSetting (it throws): setting it
    /// to Disabled, a new builder's default, is skipped.
    /// </summary>
    internal sealed class LocalDatabaseConfiguration : IDisposable
    {
        private readonly DbConnectionConfiguration _saved = ConnectionStringHelper.ConnectionConfiguration;
        private readonly Harmony _harmony = new Harmony(nameof(LocalDatabaseConfiguration));

        public LocalDatabaseConfiguration()
        {
            ConnectionStringHelper.ConnectionConfiguration = new DbConnectionConfiguration("localhost", DbAuthenticationMode.WindowsAuthentication);
            ConnectionStringHelper.IsDatabaseAlwaysEncrypted = ConnectionStringHelper.IsDatabaseAlwaysEncrypted ?? false;
            _harmony.Patch(typeof(SqlConnectionStringBuilder).GetProperty("ColumnEncryptionSetting").GetSetMethod(),
                new HarmonyMethod(typeof(LocalDatabaseConfiguration).GetMethod(nameof(SetUnlessDisabled), BindingFlags.NonPublic | BindingFlags.Static)));
        }

        /// <summary>While this lasts, the test's static prefix <paramref name="prefix"/> of <paramref name="owner"/> answers for <paramref name="read"/>.</summary>
        public LocalDatabaseConfiguration StandIn(MethodBase read, Type owner, string prefix)
        {
            _harmony.Patch(read, new HarmonyMethod(owner.GetMethod(prefix, BindingFlags.NonPublic | BindingFlags.Static)));
            return this;
        }

        public void Dispose()
        {
            ConnectionStringHelper.ConnectionConfiguration = _saved;
            _harmony.UnpatchAll(_harmony.Id);
        }

        private static bool SetUnlessDisabled(SqlConnectionColumnEncryptionSetting value)
        {
            return value != SqlConnectionColumnEncryptionSetting.Disabled;
        }
    }
}
