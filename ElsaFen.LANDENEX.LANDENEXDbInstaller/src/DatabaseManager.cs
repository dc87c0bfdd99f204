/*
 * The installer's work on the server: finds, backs up, drops and creates the product databases
 * (LANDENEX, LANDENEXSys, AuditTrail), sets up Always Encrypted and the seed rows on creation, the
 * SQL login, the schema migrations and the installation language.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using Dapper;
using ElsaFen.LANDENEX.LANDENEXDbInstaller.Migrations;
using ElsaFen.LANDENEX.LANDENEXDbInstaller.Properties;
using ElsaFen.LANDENEX.DatabaseConnection;
using ElsaFen.LANDENEX.Encrypter.Certificate;
using ElsaFen.LANDENEX.EncryptionCertificateActions;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.WhiteLabel;

namespace ElsaFen.LANDENEX.LANDENEXDbInstaller
{
    public static class DatabaseManager
    {
        /// <summary>
        /// The property names match the column aliases in GetLANDENEXDatabaseOwners, which is how
        /// Dapper maps each row to them.
        /// </summary>
        public class DatabaseOwner
        {
            public string DatabaseName { get; set; }

            public string Owner { get; set; }
        }

        /// <summary>The product databases, in creation order.</summary>
        public static readonly string[] LANDENEXDatabaseNames = { "LANDENEX", "LANDENEXSys", "AuditTrail" };

        /// <summary>The schema migrations in the order they are applied (version 1.0.0 to 1.11.0).</summary>
        private static readonly Func<string, IEnumerable<SqlParameter>, string, SqlMigration>[] Migrations =
        {
            (c, p, n) => new CreateSchemaVersionTable(c, p, n),
            (c, p, n) => new AddSphygmoCorAndSequenceName(c, p, n),
            (c, p, n) => new AddAWPv3FilesLocation(c, p, n),
            (c, p, n) => new AddDiaryComments(c, p, n),
            (c, p, n) => new HashUserPasswords(c, p, n),
            (c, p, n) => new AddAWPv3ExtraInformation(c, p, n),
            (c, p, n) => new UniqueExternalPatientID(c, p, n),
            (c, p, n) => new AddOrdersTable(c, p, n),
            (c, p, n) => new UpdateDefaultExportConfiguration(c, p, n),
            (c, p, n) => new AddStudyReferenceToPatientPrograms(c, p, n),
            (c, p, n) => new UpdateDefaultExportGDTConfiguration(c, p, n),
            (c, p, n) => new UpdateOrderTable(c, p, n),
        };

        public static IEnumerable<DatabaseOwner> GetLANDENEXDatabaseOwners(SqlConnection sqlConnection)
        {
            // Dapper expands "IN @names" into one parameter per array entry. Only databases that
            // exist come back, so the result has zero to three rows. ToList runs the query now,
            // while the connection is open.
            return sqlConnection.Query<DatabaseOwner>(
                "SELECT name AS DatabaseName, SUSER_SNAME(owner_sid) AS Owner FROM sys.databases WHERE name IN @names",
                new { names = LANDENEXDatabaseNames }).ToList();
        }

        public static IEnumerable<DatabaseInfo> FindAvailableDatabases(SqlCommand sqlCommand)
        {
            // Only the command's connection and timeout are used; the SqlCommand itself is not
            // executed. state_desc fills State, which IsOnline compares with "ONLINE".
            return sqlCommand.Connection.Query<DatabaseInfo>(
                "SELECT name AS Name, state_desc AS State FROM sys.databases WHERE name IN @names",
                new { names = LANDENEXDatabaseNames },
                commandTimeout: sqlCommand.CommandTimeout).ToList();
        }

        public static string GetCollationName(SqlCommand sqlCommand)
        {
            // SERVERPROPERTY returns sql_variant, so it is converted to nvarchar to read as a
            // string. The name is the one GetBin2Collation turns into its BIN2 form.
            return sqlCommand.Connection.ExecuteScalar<string>(
                "SELECT CONVERT(nvarchar(128), SERVERPROPERTY('Collation'))",
                commandTimeout: sqlCommand.CommandTimeout);
        }

        /// <summary>
        /// Backs each database up into the server's default backup folder (&lt;name&gt;_yyyyMMdd_HHmmss.bak) and drops it.
        /// </summary>
        public static void BackupAndRemoveOldDatabases(SqlCommand sqlCommand, List<DatabaseInfo> databases)
        {
            // One local timestamp is taken for the whole run, so every backup made in a call has
            // the same suffix, as in "AuditTrail_<timestamp>.bak".
            string timestamp = DateTime.Now.ToString("yyyyMMdd_HHmmss");

            foreach (var database in databases)
            {
                // Database names are identifiers and cannot be SQL parameters, so they are put
                // into the text bracketed by QuoteName.
                string name = QuoteName(database.Name);
                if (!database.IsOnline)
                {
                    // A database that is not online cannot be backed up, so it is brought online
                    // first.
                    Execute(sqlCommand, $"ALTER DATABASE {name} SET ONLINE");
                }

                // The file name has no folder, so the server writes it into its default backup
                // folder. WITH INIT overwrites a file with the same name.
                Execute(sqlCommand, $"BACKUP DATABASE {name} TO DISK = @backupFile WITH INIT",
                    new SqlParameter("@backupFile", $"{database.Name}_{timestamp}.bak"));
                // SINGLE_USER WITH ROLLBACK IMMEDIATE ends other sessions and rolls back their
                // open transactions, so open connections cannot block the DROP.
                Execute(sqlCommand, $"ALTER DATABASE {name} SET SINGLE_USER WITH ROLLBACK IMMEDIATE");
                Execute(sqlCommand, $"DROP DATABASE {name}");
            }
        }

        /// <summary>
        /// Creates the databases and their tables. Where the server supports Always Encrypted, the certificate and keys
        /// are made before the tables (so the tagged columns are encrypted) and the user is asked to save the certificate.
        /// The default rows are written last, through the database encrypter.
        /// </summary>
        public static void CreateLANDENEXDatabases(SqlConnection sqlConnection, DbAuthenticationMode authenticationMode, string collationName)
        {
            // There is one runner per database, kept in LANDENEXDatabaseNames order for both
            // passes below.
            var scriptRunners = LANDENEXDatabaseNames
                .Select(name => new DatabaseScriptRunner(sqlConnection, name, collationName))
                .ToList();

            scriptRunners.ForEach(runner => runner.RunDatabaseScript());

            // Order matters here. The databases exist before encryption is installed, and the
            // table scripts run after it, so the tagged columns can refer to the keys. The result
            // says whether Always Encrypted was set up.
            bool alwaysEncrypted = DatabaseEncrypter.InstallEncryption(sqlConnection.ConnectionString);

            scriptRunners.ForEach(runner => runner.RunTableScript());

            // The login gets a user in each database, so this must come after the databases exist.
            // The seed rows are written after the tables.
            EnsureLandenexServerLoginExists(sqlConnection, authenticationMode);

            InsertEncryptedData.Insert(sqlConnection);

            if (alwaysEncrypted)
            {
                WpfMessageBox.Show(Resources.Save_Encryption_Certificate, Resources.Save_Encryption_Certificate_Title, null, WpfMessageBoxButton.Ok, WpfMessageBoxImage.Information);
                // When the user does not save the certificate, the call throws even though the
                // databases are already created. App's OnStartup catches this, shows its message
                // and sets exit code 1.
                if (!CertificateExporter.ExportCertificate())
                {
                    throw new LANDENEXCertificateNotExportedException();
                }
            }
        }

        public static void BringDatabasesOnline(SqlCommand sqlCommand, List<DatabaseInfo> databases)
        {
            // Only databases that are not online are altered; the rest are left untouched.
            foreach (var database in databases.Where(d => !d.IsOnline))
            {
                Execute(sqlCommand, $"ALTER DATABASE {QuoteName(database.Name)} SET ONLINE");
            }
        }

        /// <summary>
        /// With SQL Server authentication the applications log in as <see cref="DbConnectionConfiguration.SqlLogin"/>
        /// with the password saved in the connection configuration: the login is made if missing and owns every product database.
        /// </summary>
        public static void EnsureLandenexServerLoginExists(SqlConnection sqlConnection, DbAuthenticationMode authenticationMode)
        {
            if (authenticationMode != DbAuthenticationMode.SqlAuthentication)
            {
                return;
            }

            // A missing password is read as an empty string, so the SQL below never receives a
            // null.
            string password = DbConnectionConfiguration.ReadFromFile().Password ?? string.Empty;

            // CREATE LOGIN cannot take parameters, so the statement is built on the server.
            // QUOTENAME wraps the login name and each quote in the password is doubled. A login
            // that already exists is left as it is, and its password is not changed. CHECK_POLICY
            // = OFF stops the Windows password policy from refusing the saved password.
            sqlConnection.Execute(
                @"IF NOT EXISTS (SELECT 1 FROM sys.server_principals WHERE name = @login)
                  BEGIN
                      DECLARE @sql nvarchar(max) = N'CREATE LOGIN ' + QUOTENAME(@login)
                          + N' WITH PASSWORD = N''' + REPLACE(@password, N'''', N'''''') + N''', CHECK_POLICY = OFF';
                      EXEC (@sql);
                  END",
                new { login = DbConnectionConfiguration.SqlLogin, password },
                commandTimeout: 600);

            foreach (var database in LANDENEXDatabaseNames)
            {
                // Calling the database's own sys.sp_executesql runs the inner batch in that
                // database's context. There the user is created for the login if missing, then
                // added to db_owner. The inner quotes are doubled once more because the batch is
                // itself a string literal.
                sqlConnection.Execute(
                    $@"EXEC {QuoteName(database)}.sys.sp_executesql
                           N'IF USER_ID(@login) IS NULL
                             BEGIN
                                 DECLARE @sql nvarchar(max) = N''CREATE USER '' + QUOTENAME(@login) + N'' FOR LOGIN '' + QUOTENAME(@login);
                                 EXEC (@sql);
                             END
                             EXEC sp_addrolemember N''db_owner'', @login;',
                           N'@login sysname', @login = @login",
                    new { login = DbConnectionConfiguration.SqlLogin },
                    commandTimeout: 600);
            }
        }

        /// <summary>
        /// Applies the migrations in order. A migration whose check refuses stops the upgrade.
        /// </summary>
        public static void UpdateLANDENEXDatabases(string connectionString, string collationName)
        {
            // The parameters are built once and shared by every migration.
            SqlParameter[] whiteLabelParameters = GetSqlParameters(Replacer.PropertyNamesAndValues, Configuration.Instance.Features);

            foreach (var createMigration in Migrations)
            {
                // Migrations run in array order, and each one is disposed before the next is made.
                // Refusal throws at that migration, and the migrations before it stay applied.
                using (SqlMigration migration = createMigration(connectionString, whiteLabelParameters, collationName))
                {
                    if (!migration.CanRunMigration())
                    {
                        throw new LANDENEXDatabaseMigrationNotRunException(migration.GetType().Name);
                    }

                    migration.Update();
                }
            }
        }

        /// <summary>
        /// Stores the installation language (InstallationParameters "Language") from the installer's LCID.
        /// </summary>
        public static void ConfigureLanguage(SqlConnection sqlConnection, string lcid)
        {
            // The installer's LCID string is mapped to the language code and name stored below.
            LanguageDefinition language = LanguageDefinition.MapLcidToLangCode(lcid);

            // The statement updates the row first; if no row had that key, @@ROWCOUNT is 0 and the
            // row is inserted. A repeat run therefore overwrites the value instead of adding a
            // duplicate.
            sqlConnection.Execute(
                @"UPDATE [LANDENEXSys].[dbo].[InstallationParameters]
                     SET ParamValue = @code, ParamDescription = @name
                   WHERE ParamKey = @key;
                  IF @@ROWCOUNT = 0
                      INSERT INTO [LANDENEXSys].[dbo].[InstallationParameters] (ParamKey, ParamValue, ParamDescription)
                      VALUES (@key, @code, @name);",
                new { key = "Language", code = language.Code, name = language.Name },
                commandTimeout: 600);
        }

        /// <summary>
        /// The white-label values as SQL parameters for the scripts: one per replacement key (@Product, @Publisher, ...;
        /// characters not allowed in a parameter name become '_') and one per feature toggle (@AASI, ...).
        /// </summary>
        public static SqlParameter[] GetSqlParameters(IDictionary<string, string> propertyNamesAndValues, FeaturesToggles features)
        {
            // Every non-word character in a key becomes '_', so a key "Product Name" becomes
            // "@Product_Name". A null value is sent as DBNull.
            var parameters = propertyNamesAndValues
                .Select(p => new SqlParameter("@" + Regex.Replace(p.Key, @"\W", "_"), SqlDbType.NVarChar) { Value = (object)p.Value ?? DBNull.Value })
                .ToList();

            parameters.Add(new SqlParameter("@AASI", SqlDbType.Bit) { Value = features.AASI });
            parameters.Add(new SqlParameter("@CentralBloodPressure", SqlDbType.Bit) { Value = features.CentralBloodPressure });
            parameters.Add(new SqlParameter("@EventMonitoring", SqlDbType.Bit) { Value = features.EventMonitoring });
            parameters.Add(new SqlParameter("@DayNightMarking", SqlDbType.Bit) { Value = features.DayNightMarking });
            parameters.Add(new SqlParameter("@DoseReponse", SqlDbType.Bit) { Value = features.DoseReponse });
            // The toggles are bit parameters, except SpecialPeriodsLimits, which is a tinyint.
            parameters.Add(new SqlParameter("@SpecialPeriodsLimits", SqlDbType.TinyInt) { Value = features.SpecialPeriodsLimits });

            return parameters.ToArray();
        }

        private static string QuoteName(string name)
        {
            // A closing bracket is doubled before wrapping, so "a]b" becomes "[a]]b]".
            return "[" + name.Replace("]", "]]") + "]";
        }

        private static void Execute(SqlCommand sqlCommand, string commandText, params SqlParameter[] parameters)
        {
            // The shared command's parameters are cleared before and after each use, so parameters
            // from one statement never reach the next one run on the same SqlCommand.
            sqlCommand.Parameters.Clear();
            sqlCommand.Parameters.AddRange(parameters);
            sqlCommand.CommandText = commandText;
            sqlCommand.ExecuteNonQuery();
            sqlCommand.Parameters.Clear();
        }
    }
}
