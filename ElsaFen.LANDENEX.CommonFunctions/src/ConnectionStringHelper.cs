/*
 * Builds SQL Server and Entity Framework connection strings from a configuration read from file,
 * and turns on Always Encrypted column encryption when the server supports it. The configuration
 * is loaded by the static constructor and again by RefreshConfiguration. ConnectionString and
 * ConnectionStringWithoutAlwaysEncrypted both start from GetConnectionStringBuilder, which adds
 * fixed options to the configured builder. Support for encryption is found by querying the
 * server's system catalog, and the answers are cached in static fields, so the first
 * ConnectionString call opens a database connection.
 */
using System.Data;
using System.Data.EntityClient;
using System.Data.SqlClient;
using Dapper;
using ElsaFen.LANDENEX.DatabaseConnection;

namespace ElsaFen.LANDENEX.CommonFunctions
{
    public static class ConnectionStringHelper
    {
        /// <summary>
        /// Public and writable, so code outside this class can replace it without clearing the
        /// cached encryption answer.
        /// </summary>
        public static DbConnectionConfiguration ConnectionConfiguration;
        /// <summary>
        /// Cached answer of DatabaseSupportsAlwaysEncrypted, valid only for the connection string
        /// held in the next field.
        /// </summary>
        private static bool? isDatabaseSupportingAlwaysEncrypted;
        private static string supportingAlwaysEncryptedConnectionString;
        /// <summary>
        /// Null means not yet probed. RefreshConfiguration sets it back to null, and
        /// UseSqlAlwaysEncrypted fills it.
        /// </summary>
        public static bool? IsDatabaseAlwaysEncrypted;

        static ConnectionStringHelper()
        {
            RefreshConfiguration();
        }
      

        public static string ConnectionString(string modelName, string database)
        {
            var entityConnectionStringBuilder = new EntityConnectionStringBuilder
            {
                Metadata = string.Format("res://*/{0}.csdl|res://*/{0}.ssdl|res://*/{0}.msl", modelName),
                Provider = "System.Data.SqlClient",
                ProviderConnectionString = ConnectionString(database)
            };

            return entityConnectionStringBuilder.ConnectionString;
        }

        public static string ConnectionString(string database)
        {
            var sqlConnectionStringBuilder = GetConnectionStringBuilder();
            sqlConnectionStringBuilder.InitialCatalog = database;
            // Can run the catalog queries against the LANDENEX database the first time it is
            // called.
            sqlConnectionStringBuilder.ColumnEncryptionSetting = GetColumnEncryptionSetting();
            return sqlConnectionStringBuilder.ConnectionString;
        }

        public static string ConnectionStringWithoutAlwaysEncrypted() 
        {
            return GetConnectionStringBuilder().ConnectionString;
        }

        private static SqlConnectionStringBuilder GetConnectionStringBuilder()
        {
            // Each call gets a new builder from the configuration, so the changes below do not
            // change the stored configuration.
            var sqlConnectionStringBuilder = ConnectionConfiguration.GetSqlConnectionStringBuilder();
            sqlConnectionStringBuilder.PersistSecurityInfo = true;
            sqlConnectionStringBuilder.MultipleActiveResultSets = true;
            sqlConnectionStringBuilder.ApplicationName = "EntityFramework";
            return sqlConnectionStringBuilder;
        }

        public static string DatabaseServerName  {get { return ConnectionConfiguration.Instance; }}
        
        public static string SystemConnectionString(string serverName = null)
        {
            if (serverName == null)
            {
                serverName = ConnectionConfiguration.Instance;
            }
            
            var sqlConnectionStringBuilder = new SqlConnectionStringBuilder
            {
                DataSource = serverName,
                PersistSecurityInfo = true,
                IntegratedSecurity = true
                
            };

            // The string passed here has no initial catalog, so the view check runs in the login's
            // default database.
            if (DatabaseSupportsAlwaysEncrypted(sqlConnectionStringBuilder.ToString()))
            {
                sqlConnectionStringBuilder.ColumnEncryptionSetting = SqlConnectionColumnEncryptionSetting.Enabled;
            }

            return sqlConnectionStringBuilder.ToString();
        }

        private static SqlConnectionColumnEncryptionSetting GetColumnEncryptionSetting()
        {
            return UseSqlAlwaysEncrypted()
                ? SqlConnectionColumnEncryptionSetting.Enabled
                : SqlConnectionColumnEncryptionSetting.Disabled;
        }

        public static bool UseSqlAlwaysEncrypted()
        {
            // Once set, the value stays until RefreshConfiguration or outside code clears it.
            if (IsDatabaseAlwaysEncrypted.HasValue)
            {
                return IsDatabaseAlwaysEncrypted.Value;
            }

            var sqlConnectionStringBuilder = ConnectionConfiguration.GetSqlConnectionStringBuilder();
            // The probe always targets LANDENEX, whatever database the caller later asks for.
            sqlConnectionStringBuilder.InitialCatalog = "LANDENEX";
            IsDatabaseAlwaysEncrypted = UsesAlwaysEncrypted(sqlConnectionStringBuilder.ToString());

            return IsDatabaseAlwaysEncrypted.Value;
        }

        private static bool UsesAlwaysEncrypted(string connectionString)
        {
            using (var sqlConnection = new SqlConnection(connectionString))
            {
                // The && means the key table is queried only when the view exists, so servers
                // without the view never get that query.
                return ColumnEncryptionKeyViewExists(sqlConnection) && ColumnEncryptionKeyExists(sqlConnection);
            }
        }

        /// <summary>
        /// Will return true if the database supports always encrypted.
        /// </summary>
        /// <returns>True if the database supports Always Encrypted</returns>
        public static bool DatabaseSupportsAlwaysEncrypted(string connectionString)
        {
            // Holds one entry only: a call with a different connection string replaces the cached
            // answer.
            if (isDatabaseSupportingAlwaysEncrypted.HasValue && connectionString == supportingAlwaysEncryptedConnectionString)
            {
                return isDatabaseSupportingAlwaysEncrypted.Value;
            }

            using (var sqlConnection = new SqlConnection(connectionString))
            {
                isDatabaseSupportingAlwaysEncrypted = ColumnEncryptionKeyViewExists(sqlConnection);
                supportingAlwaysEncryptedConnectionString = connectionString;
            
                return isDatabaseSupportingAlwaysEncrypted.Value;
            }
        }

        private static bool ColumnEncryptionKeyViewExists(IDbConnection sqlConnection)
        {
            return sqlConnection.QuerySingle<int>("SELECT COUNT(*) FROM sys.system_views WHERE name = 'column_encryption_keys'") > 0;
        }

        private static bool ColumnEncryptionKeyExists(IDbConnection sqlConnection)
        {
            // Looks only for a key named CEK. Other encryption keys do not count.
            return sqlConnection.QuerySingle<int>("SELECT COUNT(*) FROM sys.column_encryption_keys WHERE name = @name", new {name = "CEK"}) >
                    0;
        }

        public static void RefreshConfiguration()
        {

            ConnectionConfiguration = DbConnectionConfiguration.ReadFromFile();
            // Only this cache is cleared. The answer of DatabaseSupportsAlwaysEncrypted stays
            // cached for its connection string.
            IsDatabaseAlwaysEncrypted = null;
        }
    }
}
