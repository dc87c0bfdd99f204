using System;

namespace ElsaFen.LANDENEX.Localization
{
    public class LocalizationData : ILocalizationData
    {
        /// <summary>
        /// ResourceKey
        /// </summary>
        private string _key;

        /// <summary>
        /// ResourceDefaultValue
        /// </summary>
        private string _defaultValue;

        /// <summary>
        /// ResourceType - type of resource. If null, than the default resource of the localization provider is used
        /// </summary>
        private Type _resourceType;

        #region ILocalizationData members

        /// <summary>
        /// Current value
        /// </summary>
        public object Value => LocalizationManager.Instance().Translate(_key, _defaultValue, _resourceType);

        #endregion
        public LocalizationData()
        {
            _key = string.Empty;
            _defaultValue = string.Empty;
            _resourceType = null;
        }

        public LocalizationData(string key, string defaultValue, Type resourceType)
        {
            _key = key;
            _defaultValue = defaultValue;
            _resourceType = resourceType;
        }
        /// <summary>
        /// Get the localized value
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <param name="resourceType"></param>
        /// <returns></returns>
        public string GetLocalizedValue(string key, string defaultValue, Type resourceType)
        {
            _key = key;
            _defaultValue = defaultValue;
            if (resourceType != null)
            {
                _resourceType = resourceType;
            }
            return Value.ToString();
        }
    }
}
