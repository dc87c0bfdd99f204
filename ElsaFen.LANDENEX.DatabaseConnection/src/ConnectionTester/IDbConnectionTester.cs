namespace ElsaFen.LANDENEX.DatabaseConnection.ConnectionTester
{
    public interface IDbConnectionTester
    {
        /// <summary>
        /// Tells whether a connection can be made with the configuration.
        /// </summary>
        bool TestConnection(DbConnectionConfiguration configuration);
    }
}
