/*
 * Declares how an export configuration is loaded and saved, keyed by the name of its
 * configuration.
 */
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.Domain.ConfigurationContainers.Models
{
    public interface IExportConfigurationModel
    {
        LANDENEXExportConfiguration GetExportConfigurationByConfigurationName(string configurationName);
        void SaveExportConfiguration(string configurationName, LANDENEXExportConfiguration exportConfiguration);
    }
}
