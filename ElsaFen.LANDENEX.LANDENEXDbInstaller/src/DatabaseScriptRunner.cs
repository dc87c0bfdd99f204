/*
 * Runs the database-creation and table-creation SQL scripts for one database name against a
 * connection the caller supplies. The constructor fixes both script paths under a
 * DatabaseCreationScripts folder beside the running assembly. Each run reads the file and passes
 * its text through ColumnEncryptionReplacer with the connection string and collation. It then
 * splits the text into batches at GO lines and executes them in order on one command that carries
 * a shared parameter set. The connection must already be open, because nothing here opens or
 * closes it.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using ElsaFen.LANDENEX.LANDENEXDbInstaller.Properties;
using ElsaFen.LANDENEX.WhiteLabel;

namespace ElsaFen.LANDENEX.LANDENEXDbInstaller
{
    class DatabaseScriptRunner
    {
        private readonly FileInfo databaseFileInfo;

        private readonly FileInfo tableFileInfo;

        private readonly SqlConnection sqlConnection;

        private readonly string collationName;

        public DatabaseScriptRunner(
            SqlConnection sqlConnection, 
            string databaseName,
            string collationName)
        {
            this.sqlConnection = sqlConnection;
            this.collationName = collationName;

            // Paths are only computed here; whether the files exist is checked each time Run is
            // called, not at construction.
            databaseFileInfo = new FileInfo(GetCreateDatabaseScriptFilePathFor(databaseName));
            tableFileInfo = new FileInfo(GetCreateTableScriptFilePathFor(databaseName));
        }

        private string GetCreateDatabaseScriptFilePathFor(string databaseName)
        {
            return GetScriptFilePathFor(databaseName, "CreateDatabase.sql");
        }

        private string GetCreateTableScriptFilePathFor(string databaseName)
        {
            return GetScriptFilePathFor(databaseName, "CreateTables.sql");
        }

        private string GetScriptFilePathFor(string databaseName, string fileName)
        {
            // For databaseName "LANDENEX" and "CreateTables.sql" this yields <assembly
            // folder>\DatabaseCreationScripts\LANDENEX\CreateTables.sql.
            return System.IO.Path.Combine(
                System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                "DatabaseCreationScripts",
                databaseName,
                fileName);
        }

        public void RunDatabaseScript()
        {
            Run(databaseFileInfo);
        }

        public void RunTableScript()
        {
            Run(tableFileInfo);
        }

        private void Run(FileInfo fileInfo)
        {
            // A missing file stops the run before anything is sent to the server.
            if (!fileInfo.Exists)
            {
                throw new FileNotFoundException(Resources.Script_file_does_not_exist);
            }

            string script = File.ReadAllText(fileInfo.FullName);
            // The replacement runs on the whole script before splitting, so it sees every batch at
            // once.
            script = ColumnEncryptionReplacer.ReplaceEncryptionTagIfSupported(
                sqlConnection.ConnectionString, script, collationName);

            // Multiline makes ^ and $ match at each line, so only a line holding GO alone (any
            // case, optional spaces around it) splits the script, and that line is dropped; GO
            // inside other text is left alone.
            IEnumerable<string> commands = Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);

            using (var command = new SqlCommand())
            {
                command.CommandTimeout = 600;
                command.Connection = sqlConnection;
                // The parameters are attached once and reused for every batch, so any batch may
                // refer to them.
                SqlParameter[] parameters = DatabaseManager.GetSqlParameters(Replacer.PropertyNamesAndValues, Configuration.Instance.Features);
                command.Parameters.AddRange(parameters);
                foreach (string commandText in commands)
                {
                    // Blank pieces, such as the text after a final GO or between two GO lines, are
                    // skipped rather than sent as an empty command.
                    if (string.IsNullOrEmpty(commandText.Trim()))
                    {
                        continue;
                    }
                    command.CommandText = commandText;
                    // Batches run without a transaction, so an exception stops the loop and leaves
                    // earlier batches applied.
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
