/*
 * Turns validated configuration into a token table and applies it to files and resource strings.
 * On first read, PropertyNamesAndValues validates the configuration and throws
 * InvalidWhiteLabelConfigFileException if it fails. It then maps each string property and each
 * localized entry to its value and caches the result. FindAndReplace swaps every "[Key]" token
 * using that table. ReplaceTextAtPreCompilation rewrites a file through it, and
 * WhitelabelResourceManager routes every looked-up resource string through it.
 * ReplaceFilesAtPreCompilation separately copies matching files from the configuration folder over
 * files of the same name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;

namespace ElsaFen.LANDENEX.WhiteLabel
{
    public static class Replacer
    {
        /// <summary>
        /// Filled once on the first read of PropertyNamesAndValues and never rebuilt afterwards.
        /// </summary>
        private static IDictionary<string, string> propertyNamesAndValues;

        public static IDictionary<string, string> PropertyNamesAndValues
        {
            get
            {
                if (propertyNamesAndValues == null)
                {
                    propertyNamesAndValues = GetConfigurationValues();
                }

                return propertyNamesAndValues;
            }
        }

        private static IDictionary<string, string> GetConfigurationValues()
        {
            var configuration = Configuration.Instance.Data;

            if (!configuration.IsValid())
            {
                throw new InvalidWhiteLabelConfigFileException(configuration.GetInvalidConfigurations());
            }

            // Validation has already passed here, so no string property is null and the ToString
            // calls below cannot meet a null. A plain property name equal to a localized key would
            // make the merge's ToDictionary throw.
            var configurationValues = GetConfigurationValues(configuration);
            var localizedValues = GetLocalizedValues(configuration);

            return configurationValues.Concat(localizedValues).ToDictionary(v => v.Key, v => v.Value);
        }

        private static IDictionary<string, string> GetConfigurationValues(ConfigurationData configuration)
        {
            // Only string properties are taken, e.g. Product = "Foo" gives key "Product" with
            // value "Foo"; IsDemo, Features, CustomerIds and HelpUrls are left out.
            return configuration.GetType().GetProperties()
                                .Where(pi => pi.PropertyType == typeof(string) && pi.GetGetMethod() != null)
                                .ToDictionary(pi => pi.Name, pi => pi.GetGetMethod().Invoke(configuration, null).ToString());
        }

        private static IDictionary<string, string> GetLocalizedValues(ConfigurationData configuration)
        {
            return configuration.GetType().GetProperties()
                                .Where(pi => pi.PropertyType == typeof(Dictionary<CultureInfo, string>) && pi.GetGetMethod() != null)
                                .SelectMany(pi => pi.ToDistinctLocalizedValues(configuration))
                                .ToDictionary(d => d.Key, d => d.Value);
        }

        public static void ReplaceTextAtPreCompilation(string path)
        {
            Console.WriteLine("Replacing in file " + path + "...");
            File.WriteAllText(path, FindAndReplace(File.ReadAllText(path)));
        }

        public static void ReplaceFilesAtPreCompilation(string path, params Regex[] regex)
        {
            var configPath = Path.Combine(Configuration.Instance.Location, "Configuration");
            var configFiles = Directory.EnumerateFiles(configPath, "*.*", SearchOption.AllDirectories).Select(f => new FileInfo(f)).Where(s => regex.Any(r => r.IsMatch(s.Name))).ToList();
            // Target files whose full path contains "Configuration" are excluded, so the source
            // folder's own copies are not overwritten when that folder lies under path.
            var pathFiles = Directory.EnumerateFiles(path, "*.*", SearchOption.AllDirectories).Select(f => new FileInfo(f)).Where(s => regex.Any(r => r.IsMatch(s.Name)) && !s.FullName.Contains("Configuration")).ToList();
            Console.WriteLine("Copying files from : " + configPath + " to " + path);
            var hasFound = false;

            foreach (var file in pathFiles)
            {
                // Names match case-insensitively; if several configuration files share a name, the
                // first one enumerated is copied.
                var foundFile = configFiles.FirstOrDefault(f => f.Name.Equals(file.Name, StringComparison.InvariantCultureIgnoreCase));
                if (foundFile != null)
                {
                    File.Delete(file.FullName);
                    Console.WriteLine("Copying file " + foundFile.FullName + "...");
                    File.Copy(foundFile.FullName, file.FullName, true);
                    Console.WriteLine("... to " + file.FullName);
                }

                hasFound = true;
            }

            Console.WriteLine(!hasFound ? "Error: No file found!" : "Done.");
        }

        internal static string FindAndReplace(string inputText)
        {
            if (inputText == null)
            {
                return null;
            }

            var outPutText = inputText;
            // Example: with Product = "Foo", "Welcome to [Product]" becomes "Welcome to Foo";
            // tokens without a table entry stay as they are.
            foreach (var replacementText in PropertyNamesAndValues)
            {
                outPutText = outPutText.Replace("[" + replacementText.Key + "]", replacementText.Value);
            }

            return outPutText;
        }
    }

    public class WhitelabelResourceManager : ResourceManager
    {
        public WhitelabelResourceManager(string baseName, Assembly assembly) : base(baseName, assembly)
        { }

        public WhitelabelResourceManager(System.Type type) : base(type)
        { }

        public override string GetString(string name, CultureInfo culture)
        {
            return Replacer.FindAndReplace(base.GetString(name, culture));
        }

        public override string GetString(string name)
        {
            return Replacer.FindAndReplace(base.GetString(name));
        }

        /// <summary>
        /// Replaces the static private resourceMan field, where Visual Studio's strongly typed
        /// resource classes cache their ResourceManager, so that class's lookups go through this
        /// subclass. A type without that field is left unchanged.
        /// </summary>
        public static void SetUp(System.Type resource)
        {
            var field = resource.GetField("resourceMan", BindingFlags.Static | BindingFlags.NonPublic);
            if (field != null)
            {
                field.SetValue(null, new WhitelabelResourceManager(resource.FullName, resource.Assembly));
            }
        }
    }
}
