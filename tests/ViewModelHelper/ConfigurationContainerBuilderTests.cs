/*
 * Tests how ConfigurationContainerBuilder is filled when LANDENEXConfigurationContainer reads a
 * Landenex XML element, whose child sections are written by XMLSerializer, together with a
 * LANDENEXExportConfiguration record. The container's constructor drives the builder, so the tests
 * discard the container and inspect the builder's properties. A section missing from the XML
 * leaves its builder container null. In the export section, folders, file names and enable
 * switches are taken from the export configuration and not from the XML.
 */
using System.Linq;
using System.Xml.Linq;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.ViewModelHelper
{
    public class ConfigurationContainerBuilderTests
    {
        // A section as the configuration dialog writes it.
        private static XElement Section<T>(T container, ConfigSection section) =>
            XElement.Parse(XMLSerializer.Serialize(container, section.ToString()).CreateNavigator().InnerXml);

        [Fact]
        public void Build_reads_the_sections_and_takes_folders_files_and_switches_from_the_export_configuration()
        {
            var report = new ReportContainer();
            report.ReportFormatContainer.ReportCollection.Add(new ReportDataCollection { Name = "Standard" });
            report.ReportFormatContainer.ReportCollection.Add(new ReportDataCollection { Name = "Short", ReportTitle = "24h ABPM", ReportPages = new ReportPages { IsSummaryPage = true, IsHistogramPage = true } });
            // The selection is set as a format object; the assertions expect it back as the name
            // Short in SelectedReportFomatName.
            report.ReportFormatContainer.SelectedReportFormatName = report.ReportFormatContainer.ReportCollection[1];
            report.ReportDetailContainer.HorizontalSightLine = 140;
            var export = new ExportContainer();
            export.ExportGDTContainer.DefaultTestId = "ABPM01";
            export.ExportGDTContainer.IsCloseAfterExport = true;
            // These paths differ from the export configuration's values, so the assertions can
            // tell which source won.
            export.ExportGDTContainer.ExportFolderPath = "only in the database";
            export.ExportButtonContainer.FolderPath = "only in the database";
            export.ExportPDFContainer.ReportName = "Short";
            // No email section is written, which is why EmailContainer stays null.
            var xml = new XElement(ConfigSection.Landenex.ToString(), new XAttribute("name", "Clinic"),
                Section(new HardwareContainer { SelectedPort = "COM3" }, ConfigSection.Hardware),
                Section(report, ConfigSection.Report),
                Section(export, ConfigSection.Export));
            var exportConfiguration = new LANDENEXExportConfiguration
            {
                ButtonFolderPath = "/data/export", PDFFilename = "%PATID%.pdf", AsciiFilename = "%PATID%.asc", IsExportPDFEnabled = true,
                ExportGDTFolderPath = "/data/gdt", ExportGDTFile = "ABPM.gdt", ImportGDTFolderPath = "/data/gdt/in", ImportGDTFile = "PRAX.gdt", IsExportGDTEnabled = true
            };
            var builder = new ConfigurationContainerBuilder();

            // Only the constructor's effect on the builder matters here; the container itself is
            // not kept.
            new LANDENEXConfigurationContainer(xml, exportConfiguration, builder);

            Assert.Equal("COM3", builder.HardwareContainer.SelectedPort);
            Assert.Null(builder.EmailContainer);
            var formats = builder.ReportContainer.ReportFormatContainer;
            Assert.Equal("Short", formats.SelectedReportFomatName);
            Assert.Equal(new[] { "Standard", "Short" }, formats.ReportCollection.Select(f => f.Name));
            Assert.Equal("24h ABPM", formats.ReportCollection[1].ReportTitle);
            // Page flags are kept per format, so only the second format has the histogram page.
            Assert.True(formats.ReportCollection[1].ReportPages.IsHistogramPage && !formats.ReportCollection[0].ReportPages.IsHistogramPage);
            Assert.Equal(140, builder.ReportContainer.ReportDetailContainer.HorizontalSightLine);
            var gdt = builder.ExportContainer.ExportGDTContainer;
            // The test id comes from the XML section, while both folders and both file names come
            // from the export configuration.
            Assert.Equal(new[] { "ABPM01", "/data/gdt", "ABPM.gdt", "/data/gdt/in", "PRAX.gdt" },
                new[] { gdt.DefaultTestId, gdt.ExportFolderPath, gdt.ExportFile, gdt.ImportFolderPath, gdt.ImportFile });
            Assert.True(gdt.IsExportGDTEnabled && gdt.IsCloseAfterExport && gdt.ShouldValidateField);
            var button = builder.ExportContainer.ExportButtonContainer;
            // The export configuration gives no XML file name, so XMLFilename stays null; ASCII
            // export stays off even though an ASCII file name is given.
            Assert.Equal(new[] { "/data/export", "%PATID%.pdf", "%PATID%.asc", null },
                new[] { button.FolderPath, button.PDFFilename, button.AsciiFilename, button.XMLFilename });
            Assert.True(button.IsExportPDFEnabled && !button.IsExportAsciiEnabled);
            Assert.Equal("Short", builder.ExportContainer.ExportPDFContainer.ReportName);
        }

        [Fact]
        public void Build_without_an_export_section_leaves_the_export_container_empty()
        {
            var xml = new XElement(ConfigSection.Landenex.ToString(), new XAttribute("name", "Clinic"),
                Section(new HardwareContainer { SelectedPort = "COM3" }, ConfigSection.Hardware));
            var builder = new ConfigurationContainerBuilder();

            // Even with a button folder in the export configuration, a missing export section
            // means no ExportContainer is made.
            new LANDENEXConfigurationContainer(xml, new LANDENEXExportConfiguration { ButtonFolderPath = "/data/export" }, builder);

            Assert.Equal("COM3", builder.HardwareContainer.SelectedPort);
            Assert.Null(builder.ExportContainer);
        }
    }
}
