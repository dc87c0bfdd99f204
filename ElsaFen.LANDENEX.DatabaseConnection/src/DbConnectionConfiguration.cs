using System;
using System.Data.SqlClient;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace ElsaFen.LANDENEX.DatabaseConnection
{
    /// <summary>
    /// The SQL Server instance the suite uses and how it logs in there. It is kept in one file for all users of the machine:
    /// the connection window saves it, the installer and the applications read it.
    /// </summary>
    public class DbConnectionConfiguration
    {
        #region Constants

        /// <summary>The server login used with SQL Server authentication.</summary>
        public const string SqlLogin = "AccuWin_Admin";

        private const string RootElement = "DbConnectionConfiguration";
        private const string InstanceElement = "Instance";
        private const string AuthenticationModeElement = "AuthenticationMode";
        private const string PasswordElement = "Password";

        #endregion

        #region Constructors

        public DbConnectionConfiguration(string instance, DbAuthenticationMode authenticationMode, string password = null)
        {
            Instance = instance;
            AuthenticationMode = authenticationMode;
            Password = password;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The configuration file (in the common application data folder, so that the installer and every user share it).
        /// </summary>
        public static string FilePath { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            "ElsaFen", "LANDENEX", "DbConnectionConfiguration.xml");

        public string Instance { get; private set; }

        public DbAuthenticationMode AuthenticationMode { get; private set; }

        /// <summary>The password of <see cref="SqlLogin"/>; not used with Windows authentication.</summary>
        public string Password { get; private set; }

        #endregion

        #region Methods

        public SqlConnectionStringBuilder GetSqlConnectionStringBuilder()
        {
            var builder = new SqlConnectionStringBuilder { DataSource = Instance };

            if (AuthenticationMode == DbAuthenticationMode.SqlAuthentication)
            {
                builder.UserID = SqlLogin;
                builder.Password = Password ?? string.Empty;
            }
            else
            {
                builder.IntegratedSecurity = true;
            }

            return builder;
        }

        /// <summary>
        /// Reads the configuration file.
        /// </summary>
        /// <returns>The saved configuration, or null when none was saved.</returns>
        public static DbConnectionConfiguration ReadFromFile()
        {
            if (!File.Exists(FilePath))
            {
                return null;
            }

            XElement root = XDocument.Load(FilePath).Root;
            string protectedPassword = (string)root.Element(PasswordElement);

            return new DbConnectionConfiguration(
                (string)root.Element(InstanceElement),
                (DbAuthenticationMode)Enum.Parse(typeof(DbAuthenticationMode), (string)root.Element(AuthenticationModeElement)),
                string.IsNullOrEmpty(protectedPassword) ? null : Unprotect(protectedPassword));
        }

        /// <summary>
        /// Writes this configuration to the configuration file. The password is kept protected for this machine.
        /// </summary>
        public void SaveToFile()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));

            new XDocument(
                new XElement(RootElement,
                    new XElement(InstanceElement, Instance),
                    new XElement(AuthenticationModeElement, AuthenticationMode),
                    new XElement(PasswordElement, string.IsNullOrEmpty(Password) ? string.Empty : Protect(Password))))
                .Save(FilePath);
        }

        public static void DeleteFile()
        {
            if (File.Exists(FilePath))
            {
                File.Delete(FilePath);
            }
        }

        private static string Protect(string value)
        {
            return Convert.ToBase64String(
                ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.LocalMachine));
        }

        private static string Unprotect(string value)
        {
            return Encoding.UTF8.GetString(
                ProtectedData.Unprotect(Convert.FromBase64String(value), null, DataProtectionScope.LocalMachine));
        }

        #endregion
    }
}
