using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.Schemas
{
    public interface ISystemParametersDBContext
    {
        /// <summary>
        /// Get system parameter value by given key
        /// </summary>
        /// <param name="sysParameterKey">Parameter key</param>
        /// <returns>Parameter Value</returns>
        string GetSystemParameterValue(string sysParameterKey);

        /// <summary>
        /// Set system parameter value by given key and value
        /// </summary>
        /// <param name="sysParameterKey">System Parameter Key</param>
        /// <param name="sysParameterValue">System Parameter Value</param>
        bool SetSystemParameterValue(string sysParameterKey, string sysParameterValue);

        string GetCurrentLanguageCode();

        bool SetCurrentLanguage(LanguageDetail languageDetail);

    }
}
