/*
 * Creates and rotates SQL Server Always Encrypted keys in the LANDENEX and LANDENEXSys databases,
 * and reads back which certificate protects them. Creation adds a column master key (CMK) that
 * points at a certificate in the Windows store, then a column encryption key named CEK whose 32
 * random bytes are wrapped with that certificate. Rotation reads the current CEK and CMK from the
 * catalog views and unwraps the CEK bytes with the old certificate. It then rewraps them for a new
 * CMK and only afterwards drops the old value and the old CMK, so CEK holds a value throughout.
 * All SQL runs through Dapper.
 */
namespace ElsaFen.LANDENEX.Encrypter.Certificate
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Security.Cryptography;

    using Dapper;

    using ElsaFen.LANDENEX.CommonFunctions;

    public static class AlwaysEncryptedDatabase
    {
        private const string MASTER_KEY_NAME_PREFIX = "CMK_";

        private const string MASTER_KEY_STORE_PROVIDER_NAME = "MSSQL_CERTIFICATE_STORE";

        private const string ENCRYPTION_KEY_ALGORITHM = "RSA_OAEP";

        /// <summary>
        /// Creation and rotation repeat once for each entry here, replacing only the catalog in the
        /// connection string.
        /// </summary>
        private static readonly string[] DatabasesWithAlwaysEncrypted = new[] { "LANDENEX", "LANDENEXSys" };
        
        public static void CreateAlwaysEncryptedKeys(string connectionString, CertificateLocation location)
        {
            foreach (var database in DatabasesWithAlwaysEncrypted)
            {
                // Server, credentials and all other settings come from the caller's string; only
                // InitialCatalog is overridden.
                CreateKeys(new SqlConnectionStringBuilder(connectionString) { InitialCatalog = database }.ToString(), location);
            }
        }

        public static void CreateKeys(string connectionString, CertificateLocation location)
        {
            // The connection is never opened here; Dapper's Execute opens a closed connection for
            // each statement and closes it again.
            using (var sqlConnection = new SqlConnection(connectionString))
            {
                var masterKeyName = CreateMasterKeyName();
                CreateColumnMasterKey(sqlConnection, location, masterKeyName);
                // The CMK statement and the key value both use the same location, so CEK is
                // wrapped by the certificate that the new CMK names.
                CreateColumnEncryptionKey(sqlConnection, GenerateEncryptedKeyValue(location), masterKeyName);
            }
        }

        private static string GenerateEncryptedKeyValue(CertificateLocation location)
        {
            var randomBytes = new byte[32];
            using(var random = new RNGCryptoServiceProvider())
            {
                random.GetBytes(randomBytes);
            }
            return GenerateEncryptedKeyValue(location, randomBytes);
        }
        /// <summary>
        /// Shared by creation, which passes fresh random bytes, and rotation, which passes the old
        /// CEK bytes, so rotation keeps the same plaintext key and existing encrypted data stays
        /// readable.
        /// </summary>
        private static string GenerateEncryptedKeyValue(CertificateLocation location, byte[] randomBytes)
        {
            var provider = new SqlColumnEncryptionCertificateStoreProvider();
            var encryptedColumnEncryptionKey = provider.EncryptColumnEncryptionKey(location.KeyPath(), ENCRYPTION_KEY_ALGORITHM, randomBytes);
            // Builds a T-SQL binary literal: bytes 1A 2B give "1A-2B" from BitConverter, the
            // hyphens are removed, and the result is "0x1A2B", which is placed unquoted into
            // ENCRYPTED_VALUE.
            return @"0x" + BitConverter.ToString(encryptedColumnEncryptionKey).Replace("-", "");
        }

        private static void CreateColumnMasterKey(IDbConnection sqlConnection, CertificateLocation location, string masterKeyName)
        {
            // KEY_PATH has the form the certificate store provider reads, "CurrentUser/My/"
            // followed by the thumbprint.
            var createCmk_Certificate_SQL =
                        $@"CREATE COLUMN MASTER KEY {masterKeyName}  
                           WITH
                           ( 
                               KEY_STORE_PROVIDER_NAME = '{MASTER_KEY_STORE_PROVIDER_NAME}',
                               KEY_PATH = '{location.KeyPath()}'
                           )";

            sqlConnection.Execute(createCmk_Certificate_SQL);
        }

        private static void CreateColumnEncryptionKey(IDbConnection sqlConnection, string encryptedKeyValue, string masterKeyName)
        {
            var encryptedKeyValueString = encryptedKeyValue;
            // The CEK name is fixed, so this statement errors if CEK already exists; every other
            // method here also finds the key by that name.
            var createCek_SQL =
                        $@"CREATE COLUMN ENCRYPTION KEY CEK
                           WITH VALUES
                           (
                               COLUMN_MASTER_KEY = {masterKeyName},
                               ALGORITHM = '{ENCRYPTION_KEY_ALGORITHM}',
                               ENCRYPTED_VALUE = {encryptedKeyValueString}
                           )";
            sqlConnection.Execute(createCek_SQL);
        }

        public static void RotateAlwaysEncryptedKeys(CertificateLocation location)
        {
            foreach (var database in DatabasesWithAlwaysEncrypted)
            {
                // Rotation does not take a caller's string and always starts from the system
                // connection string.
                RotateKeys(new SqlConnectionStringBuilder(ConnectionStringHelper.SystemConnectionString()) { InitialCatalog = database }.ToString(), location);
            }
        }

        private static void RotateKeys(string connectionString, CertificateLocation location)
        {
            using (var sqlConnection = new SqlConnection(connectionString))
            {
                // Metadata is read before the new CMK exists, so it describes the old key pair
                // that the last two steps remove.
                var encryptionMetadata = GetEncryptionMetadata(sqlConnection);
                var masterKeyName = CreateMasterKeyName();
                CreateColumnMasterKey(sqlConnection, location, masterKeyName);
                // Needs the old certificate, with its private key, in the store; the result is the
                // unchanged plaintext key.
                var columnEncryptionBytes = GetColumnEncryptionBytes(encryptionMetadata);
                // Adds a second value to CEK under the new CMK before anything is dropped.
                UpdateColumnEncryptionKeyValue(sqlConnection, GenerateEncryptedKeyValue(location, columnEncryptionBytes), masterKeyName);
                // The old value goes before its CMK, because a CMK cannot be dropped while a CEK
                // value still references it.
                DropColumnEncryptionKeyValue(sqlConnection, encryptionMetadata.MasterKeyName);
                DropColumnMasterKey(sqlConnection, encryptionMetadata.MasterKeyName);
            }
        }

        private static byte[] GetColumnEncryptionBytes(EncryptionMetadata encryptionMetadata)
        {
            var provider = new SqlColumnEncryptionCertificateStoreProvider();
            return provider.DecryptColumnEncryptionKey(
                encryptionMetadata.MasterKeyPath,
                ENCRYPTION_KEY_ALGORITHM,
                encryptionMetadata.EncryptedValue);
        }

        private static void UpdateColumnEncryptionKeyValue(IDbConnection sqlConnection, string encryptedKeyValue, string masterKeyName)
        {
            var encryptedKeyValueString = encryptedKeyValue;
            var createCek_SQL =
                        $@"ALTER COLUMN ENCRYPTION KEY CEK
                           ADD VALUE
                           (
                               COLUMN_MASTER_KEY = {masterKeyName},
                               ALGORITHM = '{ENCRYPTION_KEY_ALGORITHM}',
                               ENCRYPTED_VALUE = {encryptedKeyValueString}
                           )";
            sqlConnection.Execute(createCek_SQL);
        }

        private static void DropColumnEncryptionKeyValue(IDbConnection sqlConnection, string masterKeyName)
        {
            var deleteOldestCek_SQL =
                        $@"ALTER COLUMN ENCRYPTION KEY CEK
                           DROP VALUE
                           (
                               COLUMN_MASTER_KEY = {masterKeyName}
                           )";

            sqlConnection.Execute(deleteOldestCek_SQL);
        }

        private static void DropColumnMasterKey(IDbConnection sqlConnection, string masterKeyName)
        {
            var deleteCmk_SQL = $@"DROP COLUMN MASTER KEY {masterKeyName}";

            sqlConnection.Execute(deleteCmk_SQL);
        }

        public static CertificateLocation GetAlwaysEncryptedCertificateLocation()
        {
            // Reads through a connection string without Always Encrypted, and only from the
            // LANDENEX database.
            var sqlConnectionStringBuilder = new SqlConnectionStringBuilder(ConnectionStringHelper.ConnectionStringWithoutAlwaysEncrypted()) { InitialCatalog = "LANDENEX" };
            using (
                var sqlConnection =
                    new SqlConnection(
                        sqlConnectionStringBuilder.ToString()))
            {
                var metadata = GetEncryptionMetadata(sqlConnection);
                return CertificateLocation.MakeFromKeyPath(metadata.MasterKeyPath);
            }
        }

        private static EncryptionMetadata GetEncryptionMetadata(IDbConnection sqlConnection)
        {
            // The column aliases match the EncryptionMetadata property names so that Dapper can
            // map the row; encrypted_value arrives as byte[].
            var getMetadata_SQL =
                @"SELECT sys.column_master_keys.name as MasterKeyName, sys.column_master_keys.key_path AS MasterKeyPath, sys.column_encryption_key_values.encrypted_value AS EncryptedValue FROM sys.column_encryption_key_values
                          JOIN sys.column_master_keys on sys.column_encryption_key_values.column_master_key_id = sys.column_master_keys.column_master_key_id
                          JOIN sys.column_encryption_keys on sys.column_encryption_key_values.column_encryption_key_id = sys.column_encryption_keys.column_encryption_key_id
                          WHERE sys.column_encryption_keys.name = @name";
            // QueryFirst throws when no row matches; without ORDER BY, rotation relies on CEK
            // having a single value.
            var metadata = sqlConnection.QueryFirst<EncryptionMetadata>(getMetadata_SQL, new { name = "CEK" });
            return metadata;
        }

        private static string CreateMasterKeyName()
        {
            // Local time to the second: CMK_ followed by eight date digits, an underscore and six
            // time digits; two names made within the same second are equal.
            var masterKeyName = string.Format("{0}{1:yyyyMMdd_HHmmss}", MASTER_KEY_NAME_PREFIX, DateTime.Now);
            return masterKeyName;
        }

        /// <summary>
        /// Row shape for the metadata query: a CMK's name and key path, and the CEK value wrapped
        /// by that CMK.
        /// </summary>
        private class EncryptionMetadata
        {
            public string MasterKeyName { get; set; }

            public string MasterKeyPath { get; set; }

            public byte[] EncryptedValue { get; set; }
        }
    }
}
