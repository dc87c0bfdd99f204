/*
 * Migration 1.4.0 rewrites stored user passwords without using a script. It reads every user's ID
 * and stored password and skips values that PasswordStorage already recognises as hashed. It
 * decrypts the others with the database encrypter and writes back PasswordStorage.CreateHash of
 * the plain text. All reads and updates share the base class transaction.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Dapper;
using ElsaFen.LANDENEX.Encrypter.Factory;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Helper.Password;

namespace ElsaFen.LANDENEX.LANDENEXDbInstaller.Migrations
{
    public class HashUserPasswords : SqlMigration
    {
        public HashUserPasswords(string connectionString, IEnumerable<SqlParameter> whiteLabelParameters, string collationName) : base(connectionString,whiteLabelParameters,collationName)
        {
        }

        protected override string GetFileName()
        {
            // Never reached: ReadScript is only called from the base ExecuteMigration, which this
            // class overrides.
            throw new InvalidOperationException();
        }

        protected override int GetMajorVersion()
        {
            return 1;
        }

        protected override int GetMinorVersion()
        {
            return 4;
        }

        protected override int GetRevisionVersion()
        {
            return 0;
        }

        protected override string GetMigrationDescription()
        {
            return "Hashed user password.";
        }

        protected override bool GetCanRunMigration()
        {
            return true;
        }

        protected override void ExecuteMigration()
        {
            var getUsernameQuery = @"SELECT UserID, Password FROM LANDENEXSys.dbo.LANDENEXUsers";
            // Dapper buffers the rows by default, so the whole list is loaded before the loop
            // issues updates on the same connection.
            var users = SqlConnection.Query<LANDENEXUserDetails>(getUsernameQuery, transaction: Transaction);

            foreach (var user in users)
            {
                // Skipping hashed values keeps a rerun from decrypting and hashing an already
                // hashed password.
                if (PasswordStorage.IsPasswordAlreadyHashed(user.Password))
                {
                    continue;
                }

                var decryptedPassword = EncrypterFactory.GetDatabaseEncrypter().Decrypt(user.Password);
                var hashedPassword = PasswordStorage.CreateHash(decryptedPassword);

                var savePasswordQuery = @"UPDATE LANDENEXSys.dbo.LANDENEXUsers
                                    SET Password = @hashedPassword
                                    WHERE UserID = @userId";

                // Each update runs in the shared transaction, so an exception for any user rolls
                // back every password changed so far.
                SqlConnection.Execute(savePasswordQuery, new { hashedPassword, userId = user.UserId }, Transaction);
            }
        }
    }
}
