using System;

namespace ElsaFen.LANDENEX.Localization
{
    /// <summary>
    /// Interface all localization providers
    /// </summary>
    public interface ILocalizationProvider
    {
        /// <summary>
        /// Localization method for specified key value
        /// </summary>
        /// <param name="key">Localization key</param>
        /// <param name="resourceType">Type of resource</param>
        /// <returns>Translated value</returns>
        object Translate(string key, Type resourceType);
    }
}
