/*
 * Keeps named export configurations in one JSON file, export.config, in a folder under the user's
 * application data directory. Every read and every save loads the whole file into a dictionary
 * keyed by configuration name. Saving adds or replaces one entry and then rewrites the whole file.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.ConfigurationContainers.Models;

namespace ElsaFen.LANDENEX.Model
{
    public class ExportConfigurationModel: IExportConfigurationModel
    {
        private static readonly string AppDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
        private static readonly string DirectoryPath = Path.Combine(AppDataPath, "ElsaFen.LANDENEX.AccuWinPro");
        private static readonly string FilePath = Path.Combine(DirectoryPath, "export.config");

        public LANDENEXExportConfiguration GetExportConfigurationByConfigurationName(string configurationName)
        {
            LANDENEXExportConfiguration exportConfiguration;
            var exportConfigurations = ReadFromFile();

            exportConfigurations.TryGetValue(configurationName, out exportConfiguration);

            // An unknown name returns a new default configuration rather than null.
            return exportConfiguration ?? new LANDENEXExportConfiguration();
        }

        public void SaveExportConfiguration(string configurationName, LANDENEXExportConfiguration exportConfiguration)
        {
            // Only saving creates the folder, because reading a missing file simply gives an empty
            // dictionary.
            if (!Directory.Exists(DirectoryPath))
            {
                Directory.CreateDirectory(DirectoryPath);
            }

            var exportConfigurations = ReadFromFile();

            // The indexer overwrites an existing entry of the same name instead of throwing on a
            // duplicate key.
            exportConfigurations[configurationName] = exportConfiguration;

            var serializedConfigurations = JsonConvert.SerializeObject(exportConfigurations);
            File.WriteAllText(FilePath, serializedConfigurations);
        }

        private Dictionary<string, LANDENEXExportConfiguration> ReadFromFile()
        {
            if (File.Exists(FilePath))
            {
                var serializedContent = File.ReadAllText(FilePath);
                var exportConfigurations = JsonConvert.DeserializeObject<Dictionary<string, LANDENEXExportConfiguration>>(serializedContent);

                // A file whose JSON is null deserializes to null, which is replaced by an empty
                // dictionary.
                return exportConfigurations ?? new Dictionary<string, LANDENEXExportConfiguration>();
            }

            return new Dictionary<string, LANDENEXExportConfiguration>();
        }
    }
}
