/*
 * The table and migration scripts mark each column that Always Encrypted protects with the tag
 * below, after the column's type. When Always Encrypted is in use the tag becomes a deterministic
 * encryption clause with the column encryption key CEK; deterministic encryption of text needs a
 * BIN2 collation, taken from the server collation. Otherwise the tag is removed.
 */
using System.Linq;
using ElsaFen.LANDENEX.CommonFunctions;

namespace ElsaFen.LANDENEX.LANDENEXDbInstaller
{
    public static class ColumnEncryptionReplacer
    {
        public const string EncryptionTag = "/*ENCRYPTED*/";

        private const string EncryptionClause =
            "COLLATE {0} ENCRYPTED WITH (COLUMN_ENCRYPTION_KEY = [CEK], ENCRYPTION_TYPE = DETERMINISTIC, ALGORITHM = 'AEAD_AES_256_CBC_HMAC_SHA_256')";

        /// <summary>Used when creating databases: encrypts when the server supports Always Encrypted.</summary>
        public static string ReplaceEncryptionTagIfSupported(string connectionString, string script, string collationName)
        {
            return ReplaceEncryptionTag(script, ConnectionStringHelper.DatabaseSupportsAlwaysEncrypted(connectionString), collationName);
        }

        /// <summary>Used by migrations: encrypts when the existing databases use Always Encrypted.</summary>
        public static string ReplaceEncryptionTagIfUsed(string query, string collationName)
        {
            return ReplaceEncryptionTag(query, ConnectionStringHelper.UseSqlAlwaysEncrypted(), collationName);
        }

        public static string ReplaceEncryptionTag(string script, bool encrypt, string collationName)
        {
            return script.Replace(
                EncryptionTag,
                encrypt ? string.Format(EncryptionClause, GetBin2Collation(collationName)) : string.Empty);
        }

        /// <summary>
        /// The BIN2 collation of a collation's language: "Latin1_General_100_CI_AS" gives
        /// "Latin1_General_100_BIN2"; SQL collations ("SQL_Latin1_General_CP1_CI_AS") drop the prefix and code page.
        /// </summary>
        public static string GetBin2Collation(string collationName)
        {
            var parts = collationName.Split('_').ToList();
            if (parts[0] == "SQL")
            {
                parts.RemoveAt(0);
                parts.RemoveAll(p => p.StartsWith("CP") && p.Length > 2 && p.Skip(2).All(char.IsDigit));
            }

            var language = parts.TakeWhile(p => p != "CI" && p != "CS" && p != "BIN" && p != "BIN2");
            return string.Join("_", language) + "_BIN2";
        }
    }
}
