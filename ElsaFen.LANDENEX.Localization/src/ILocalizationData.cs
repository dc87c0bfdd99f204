using System;
using System.Windows;
using System.Windows.Markup;

namespace ElsaFen.LANDENEX.Localization
{
    public interface ILocalizationData
    {
        /// <summary>
        /// Get the localized value
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <param name="resourceType"></param>
        /// <returns></returns>
        string GetLocalizedValue(string key, string defaultValue, Type resourceType);
    }
}
