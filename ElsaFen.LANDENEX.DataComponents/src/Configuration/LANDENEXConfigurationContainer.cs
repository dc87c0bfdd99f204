using System.Xml.Linq;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// A named configuration: its XML sections and its export settings. Creating it hands it to
    /// the builder, which reads the sections into its setting objects.
    /// </summary>
    public class LANDENEXConfigurationContainer
    {
        public LANDENEXConfigurationContainer(XElement configurationXml, LANDENEXExportConfiguration exportConfiguration, IConfigurationContainerBuilder configurationContainerBuilder)
        {
            this.ConfigurationXml = configurationXml;
            this.ExportConfiguration = exportConfiguration;
            if (configurationContainerBuilder != null)
            {
                configurationContainerBuilder.Build(this);
            }
        }

        public XElement ConfigurationXml { get; set; }

        public LANDENEXExportConfiguration ExportConfiguration { get; set; }
    }
}
