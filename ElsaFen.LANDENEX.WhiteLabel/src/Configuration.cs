/*
 * Loads the settings once, the first time Instance is read. The constructor finds the folder
 * holding this assembly, then reads Configuration\config.json.enc through
 * ConfigurationFileEncrypter if that file exists, or else the plain config.json. The result is
 * deserialized into ConfigurationData and shared from then on. A static method reads the plain
 * file in a given folder and writes its encrypted copy beside it, which later loads will then
 * prefer.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using Newtonsoft.Json;

namespace ElsaFen.LANDENEX.WhiteLabel
{
    /// <summary>
    /// Contains all configuration data, as a singleton. All clients should access
    /// configurition data using <code>Configuration.Instance</code>.
    /// </summary>
    public sealed class Configuration : IConfigurationProvider
    {
        /// <summary>
        /// Relative to Location, so an assembly in bin gives bin\Configuration\config.json.
        /// </summary>
        private const string ConfigFileName = @"Configuration\config.json";
        /// <summary>
        /// Added after a dot, so the encrypted copy is named config.json.enc.
        /// </summary>
        private const string EncryptedConfigFileExtension = @"enc";

        /// <summary>
        /// Empty until Instance is first read, then kept for the life of the program.
        /// </summary>
        private static Configuration instance;

        /// <summary>
        /// Singleton instance.
        /// </summary>
        public static Configuration Instance => instance ?? (instance = new Configuration());

        /// <summary>
        /// Singleton constructor.
        /// </summary>
        private Configuration()
        {
            Location = Path.GetDirectoryName(Assembly.GetAssembly(GetType()).Location);
            Trace.TraceInformation("Location=" + Location);
            // GetDirectoryName returns null for a root path, and every file path below is built
            // from Location.
            if (Location == null)
            {
                throw new InvalidOperationException("Calling assembly location is not found");
            }
            // Must run after Location is set, because ReadConfigurationData combines paths with
            // it.
            Data = ReadConfigurationData();
        }

        private ConfigurationData ReadConfigurationData()
        {
            var fileName = Path.Combine(Location, ConfigFileName);
            var encryptedFileName = fileName + "." + EncryptedConfigFileExtension;
            // The encrypted copy is used even when the plain file is also present.
            if (File.Exists(encryptedFileName))
            {
                using (var encrypter = new ConfigurationFileEncrypter())
                {
                    return ConfigurationData.Deserialize(encrypter.DecryptFile(encryptedFileName));
                }
            }
            else if (File.Exists(fileName))
            {
                return ConfigurationData.Deserialize(File.ReadAllText(fileName));
            }
            else
            {
                throw new FileNotFoundException("The configuration file was not found.");
            }
        }

        /// <summary>
        /// Directory of the assembly that holds the configuration folder.
        /// </summary>
        public string Location { get; }

        /// <summary>
        /// Data wrapped into a strong type.
        /// </summary>
        public ConfigurationData Data { get; }

        /// <summary>
        /// Convenience accessor to features-toggles
        /// </summary>
        public FeaturesToggles Features => Data.Features;

        /// <summary>
        /// Encrypts the config file in the given directory.
        /// </summary>
        /// <param name="directory">Directory that contains the config file</param>
        public static void EncryptConfigurationFile(string directory)
        {
            var configFileName = Path.Combine(directory, ConfigFileName);
            if (!File.Exists(configFileName))
            {
                throw new FileNotFoundException("The configuration file was not found.");
            }
            var encryptedConfigFileName = configFileName + "." + EncryptedConfigFileExtension;
            // The plain JSON must deserialize before anything is encrypted, and EncryptFile
            // receives the parsed object rather than the raw text.
            var data = ConfigurationData.Deserialize(File.ReadAllText(configFileName));
            using (var encrypter = new ConfigurationFileEncrypter())
            {
                encrypter.EncryptFile(data, encryptedConfigFileName);
            }
        }
    }
}
