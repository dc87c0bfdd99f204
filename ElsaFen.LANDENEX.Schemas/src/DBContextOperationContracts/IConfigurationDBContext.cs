/*
 * Contract of the named-configuration context. The models (Model) reach the database through it
 * without depending on the Entity Framework contexts of this assembly.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.Model.DBContextOperationContracts
{
    public interface IConfigurationDBContext
    {
        XElement GetDefaultConfig(ConfigSection configSection);
        XElement GetDefaultConfig();
        bool SaveConfiguration(XElement config, string configName, string loggedInUserId);
        bool SaveConfiguration(string configName, string loggedInUserId);
        bool SetSeletedConfiguration(string configName);
        string GetPreviousConfiguration();
        bool DeleteConfiguration(string configName, string loggedInUserId);
        IDictionary<string, string> GetConfigList();
        XElement GetConfigByName(string configname);
    }
}
