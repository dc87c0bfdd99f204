namespace ElsaFen.LANDENEX.DatabaseConnection.ConnectionTester
{
    /// <summary>
    /// Tests that the suite's database can be opened with the login the configuration names
    /// (the SQL login or Windows authentication): what the applications need.
    /// </summary>
    public class DatabaseWithSpecifiedLoginConnectionTester : IDbConnectionTester
    {
        private const string DatabaseName = "LANDENEX";

        public bool TestConnection(DbConnectionConfiguration configuration)
        {
            var builder = configuration.GetSqlConnectionStringBuilder();
            builder.InitialCatalog = DatabaseName;

            return SqlConnectionOpener.CanOpen(builder);
        }
    }
}
