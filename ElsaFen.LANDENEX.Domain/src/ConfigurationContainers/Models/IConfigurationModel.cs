/*
 * Declares the contract for managing named configurations: listing, loading by name, current or
 * default, saving, deleting, selecting, and reading the previous one. The loading methods take an
 * IConfigurationContainerBuilder, which the implementation uses to build the returned
 * LANDENEXConfigurationContainer.
 */
using System.Collections.Generic;
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.Domain.ConfigurationContainers.Models
{
    public interface IConfigurationModel
    {
        bool DeleteConfiguration(string configName);
        LANDENEXConfigurationContainer GetConfigByName(string configName, IConfigurationContainerBuilder configurationContainerBuilder);
        IDictionary<string, string> GetConfigList();
        LANDENEXConfigurationContainer GetCurrentConfiguration(IConfigurationContainerBuilder configurationContainerBuilder);
        LANDENEXConfigurationContainer GetDefaultConfig(ConfigSection configSection, IConfigurationContainerBuilder configurationContainerBuilder);
        string GetPreviousConfiguration();
        bool SaveConfiguration(string configName);
        /// <summary>
        /// Unlike the name-only overload, this overload takes the configuration to store along with
        /// the current configuration name.
        /// </summary>
        bool SaveConfiguration(LANDENEXConfigurationContainer configuration, string currentConfigurationName);
        bool SetSeletedConfiguration(string configName);
    }
}
