/*
 * Turns the configuration XML held by a LANDENEXConfigurationContainer into typed section objects,
 * one for each section read in Build, by finding a child element named after the ConfigSection
 * value and deserializing it. Build must run before the properties are read, and a section with no
 * element is left at the default value of its type. Export settings kept separately on the
 * container's ExportConfiguration are then copied onto the deserialized export section, so they
 * replace what the XML held for those fields.
 */
using System.Xml.Serialization;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;
using System.Linq;

namespace ElsaFen.LANDENEX.ViewModelHelper
{
    public class ConfigurationContainerBuilder : IConfigurationContainerBuilder
    {
        public HardwareContainer HardwareContainer { get; set; }
        public DataContainer DataContainer { get; set; }
        public DisplayContainer DisplayContainer { get; set; }
        public DiaryCommentsContainer DiaryCommentsContainer { get; set; }
        public EmailContainer EmailContainer { get; set; }
        public ReportContainer ReportContainer { get; set; }
        public ExportContainer ExportContainer { get; set; }

        public void Build(LANDENEXConfigurationContainer landenexConfigurationContainer)
        {
            // Each section is read independently, so one missing section does not stop the others.
            HardwareContainer = Deserialize<HardwareContainer>(ConfigSection.Hardware, landenexConfigurationContainer);
            DataContainer = Deserialize<DataContainer>(ConfigSection.Data, landenexConfigurationContainer);
            DisplayContainer = Deserialize<DisplayContainer>(ConfigSection.Display, landenexConfigurationContainer);
            DiaryCommentsContainer = Deserialize<DiaryCommentsContainer>(ConfigSection.DiaryComments, landenexConfigurationContainer);
            EmailContainer = Deserialize<EmailContainer>(ConfigSection.Email, landenexConfigurationContainer);
            ReportContainer = Deserialize<ReportContainer>(ConfigSection.Report, landenexConfigurationContainer);
            ExportContainer = Deserialize<ExportContainer>(ConfigSection.Export, landenexConfigurationContainer);
            // Copying needs an export section to write into. When the Export element is absent,
            // ExportContainer keeps its default value and the copy is skipped.
            if (ExportContainer != null)
                DeserializeExport(landenexConfigurationContainer.ExportConfiguration);
        }

        /// <summary>
        /// Returns the default value of type T when the section is missing.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="configSection"></param>
        /// <param name="landenexConfigurationContainer"></param>
        /// <returns></returns>
        private T Deserialize<T>(ConfigSection configSection, LANDENEXConfigurationContainer landenexConfigurationContainer)
        {
            // The element name is the enum value's text, so ConfigSection.Display looks for a
            // child named Display; Element returns only the first match.
            var element = landenexConfigurationContainer.ConfigurationXml.Element(configSection.ToString());
            if (element == null)
                return default(T);

            // Because element was found, the Any() test is true at this point, so the element's
            // full XML text is deserialized together with the section name.
            return
                XMLSerializer.Deserialize<T>(
                    landenexConfigurationContainer.ConfigurationXml.Elements(configSection.ToString()).Any()
                        ? element.ToString()
                        : string.Empty,
                    configSection.ToString());
        }

        /// <summary>
        /// Overwrites nine button settings and five GDT settings. Both ExportButtonContainer and
        /// ExportGDTContainer must already be non-null after deserialization.
        /// </summary>
        private void DeserializeExport(LANDENEXExportConfiguration exportConfiguration)
        {
            ExportContainer.ExportButtonContainer.AsciiFilename = exportConfiguration.AsciiFilename;
            ExportContainer.ExportButtonContainer.LANDENEX4Filename = exportConfiguration.LANDENEX4Filename;
            ExportContainer.ExportButtonContainer.FolderPath = exportConfiguration.ButtonFolderPath;
            ExportContainer.ExportButtonContainer.IsExportAsciiEnabled = exportConfiguration.IsExportAsciiEnabled;
            ExportContainer.ExportButtonContainer.IsExportLANDENEX4Enabled = exportConfiguration.IsExportLANDENEX4Enabled;
            ExportContainer.ExportButtonContainer.IsExportPDFEnabled = exportConfiguration.IsExportPDFEnabled;
            ExportContainer.ExportButtonContainer.IsExportXMLEnabled = exportConfiguration.IsExportXMLEnabled;
            ExportContainer.ExportButtonContainer.PDFFilename = exportConfiguration.PDFFilename;
            ExportContainer.ExportButtonContainer.XMLFilename = exportConfiguration.XMLFilename;

            ExportContainer.ExportGDTContainer.ExportFile = exportConfiguration.ExportGDTFile;
            ExportContainer.ExportGDTContainer.ExportFolderPath = exportConfiguration.ExportGDTFolderPath;
            ExportContainer.ExportGDTContainer.ImportFile = exportConfiguration.ImportGDTFile;
            ExportContainer.ExportGDTContainer.ImportFolderPath = exportConfiguration.ImportGDTFolderPath;
            ExportContainer.ExportGDTContainer.IsExportGDTEnabled = exportConfiguration.IsExportGDTEnabled;
        }
    }
}
