using System;
using ElsaFen.LANDENEX.Logger;
using ElsaFen.LANDENEX.Model;

namespace ElsaFen.LANDENEX.Localization
{
    /// <summary> Singleton for translating all <code>Resources are stored in the Localization resource file</code> </summary>
    public class LocalizationManager
    {
        private static readonly object SyncLock = new object();
        private static LocalizationManager localizationManager;

        private LocalizationManager()
        {
        }

        /// <summary>
        /// Provider that stores localized data
        /// </summary>
        public ILocalizationProvider LocalizationProvider { get; set; }

        /// <summary>
        /// Get localized value for specified key
        /// </summary>
        /// <param name="key">Resource Key</param>
        /// <param name="defaultValue">Default Value</param>
        /// <param name="resource">Resource Type</param>
        /// <returns>Translated value</returns>
        public string Translate(string key, string defaultValue, Type resource)
        {
            // if there is no provider installed than return default value
            if (LocalizationProvider == null)
            {
                Log.Instance.DiagnosticsOn = true;
                Log.Instance.Write("No localization provider for " + key + " using default value " + defaultValue, "LocalizationManager");
                return "%" + defaultValue;
            }

            // try to get the translated value
            var value = LocalizationProvider.Translate(key, resource);

            // if the key was not found in the Localization string table than return the marked default value
            if (value == null)
            {
                Log.Instance.DiagnosticsOn = true;
                Log.Instance.Write("Localization key " + key + " is missing, using default value " + defaultValue, "LocalizationManager");
                return "#" + defaultValue + "#";
            }

            return value.ToString();
        }

        /// <summary> Returns the single instance, creating it on first access </summary>
        /// <returns></returns>
        public static LocalizationManager Instance()
        {
            if (localizationManager != null)
            {
                return localizationManager;
            }
            lock (SyncLock)
            {
                // If this is FIRST access, reference is null
                if (localizationManager == null)
                {
                    localizationManager = new LocalizationManager();
                }
                return localizationManager;
            }
        }
    }
}
