/*
 * Checks that a HardwareContainer becomes dirty once its port is set, and that its serialized
 * section stores SelectedPort as an attribute of the section element with no child elements.
 */
using System.Xml.Linq;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.ViewModelHelper
{
    public class ConfigurationSectionXmlTests
    {
        [Fact]
        public void A_changed_section_is_saved_with_its_settings_only()
        {
            var hardware = new HardwareContainer { SelectedPort = "COM4" };
            Assert.True(hardware.IsDirty);

            var xml = XElement.Parse(XMLSerializer.Serialize(hardware, ConfigSection.Hardware.ToString()).CreateNavigator().InnerXml);

            Assert.Equal("COM4", (string)xml.Attribute("SelectedPort"));
            Assert.Empty(xml.Elements());
        }
    }
}
