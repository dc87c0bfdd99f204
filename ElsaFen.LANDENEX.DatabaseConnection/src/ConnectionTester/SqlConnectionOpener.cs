using System.Data.SqlClient;

namespace ElsaFen.LANDENEX.DatabaseConnection.ConnectionTester
{
    internal static class SqlConnectionOpener
    {
        /// <summary>
        /// Opens and closes a connection.
        /// </summary>
        /// <returns>True if the server accepted the connection.</returns>
        internal static bool CanOpen(SqlConnectionStringBuilder builder)
        {
            try
            {
                using (var connection = new SqlConnection(builder.ConnectionString))
                {
                    connection.Open();
                    return true;
                }
            }
            catch (SqlException)
            {
                return false;
            }
        }
    }
}
