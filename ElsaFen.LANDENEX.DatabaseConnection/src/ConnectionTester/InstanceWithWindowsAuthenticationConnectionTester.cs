using System.Data.SqlClient;

namespace ElsaFen.LANDENEX.DatabaseConnection.ConnectionTester
{
    /// <summary>
    /// Tests that the configured instance accepts the current Windows user, whatever login the configuration names:
    /// what the installer needs before the databases and the SQL login exist.
    /// </summary>
    public class InstanceWithWindowsAuthenticationConnectionTester : IDbConnectionTester
    {
        public bool TestConnection(DbConnectionConfiguration configuration)
        {
            var builder = new SqlConnectionStringBuilder
            {
                DataSource = configuration.Instance,
                IntegratedSecurity = true
            };

            return SqlConnectionOpener.CanOpen(builder);
        }
    }
}
