using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace ElsaFen.LANDENEX.Localization
{
    public static class LocalizationExtensions
    {

        /// <summary>
        /// Caching mechanism to reduce the number of calls to local resources
        /// </summary>
        private static readonly IDictionary<string, string> _caching = new Dictionary<string, string>();

        /// <summary>
        /// Convert Extension
        /// </summary>
        /// <param name="defaultValue">Default Value</param>
        /// <param name="key">Resource Key</param>
        /// <param name="resourceType">Resource Type - type of resource. If null, than type is searched by reflection in calling assembly</param>
        /// <returns></returns>
        public static String Translate(this string defaultValue, string key, Type resourceType = null)
        {
            var resourceAssembly = resourceType == null ? new StackFrame(1).GetMethod().DeclaringType.Assembly : resourceType.Assembly;
            var cacheKey = resourceAssembly.FullName + "\u0000" + key + "\u0000" + defaultValue;
            if (_caching.ContainsKey(cacheKey))
            {
                return _caching[cacheKey];
            }
            else
            {
                if (resourceType == null)
                {
                    resourceType = resourceAssembly.GetTypes().Single(s => s.Name=="Resources");
                }
                var value = LocalizationManager.Instance().Translate(key, defaultValue, resourceType).ToString();
                _caching.Add(cacheKey, value);
                return value;
            }
        }
    }
}
