/*
 * Declares the command-line options read at startup: the UI culture ID, whether to list remote SQL
 * instances and the connection test mode. With no arguments the run uses culture 1033, local
 * instances only and the "Database" test.
 */
using System.Diagnostics.CodeAnalysis;
using CommandLine;
using CommandLine.Text;

namespace ElsaFen.LANDENEX.LANDENEXConnectionConfigurator
{
    [Verb("DbConnectionConfiguration", HelpText = "Configuration database connection.")]
    public class DbConnectionConfigurationOptions
    {
        #region Properties

        [Option('l', "lcid", Default = 1033, HelpText = "Code ID of the language to prompt user with")]
        public int LCID { get; set; }

        [Option('r', "Remote", Default = false, HelpText = "Also show remote instances")]
        public bool ShowRemoteInstances { get; set; }

        /// <summary>
        /// Holds free text rather than a flag; App checks it only for the exact value "Database".
        /// </summary>
        [Option('t', "ConnectionTestMode", Default = "Database", HelpText = "Connection test mode. Can be \"Database\" with Sql logins or \"Instance\" with Windows authentication")]
        public string WindowsAuthentication { get; set; }

        #endregion Properties
    }
}
