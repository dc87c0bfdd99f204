/*
 * Tests WhitelabelResourceManager, which returns resource strings with their bracketed
 * placeholders filled from the WhiteLabel configuration, and the parsing and validation of
 * ConfigurationData. BrandingResources copies the shape of a generated resources class so that
 * SetUp can be checked against its lazily filled field.
 */
using System.Globalization;
using System.Resources;
using ElsaFen.LANDENEX.WhiteLabel;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.WhiteLabel
{
    /// <summary>Shaped like a Designer resources class: a private static resourceMan filled on first use.</summary>
    internal static class BrandingResources
    {
        private static ResourceManager resourceMan;

        /// <summary>
        /// Returns resourceMan once it is set, so a manager stored there before first use is used
        /// and the default one is never created.
        /// </summary>
        internal static ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new ResourceManager(typeof(BrandingResources).FullName, typeof(BrandingResources).Assembly));

        internal static string Welcome => ResourceManager.GetString("Welcome");
    }

    public class WhitelabelResourceManagerTests
    {
        private static ConfigurationData Data => global::ElsaFen.LANDENEX.WhiteLabel.Configuration.Instance.Data;

        [Fact]
        public void SetUp_makes_a_resources_class_return_strings_with_the_configuration_values()
        {
            WhitelabelResourceManager.SetUp(typeof(BrandingResources));

            // Only a manager placed in resourceMan by SetUp can make this a
            // WhitelabelResourceManager, because otherwise the getter creates a plain
            // ResourceManager.
            Assert.IsType<WhitelabelResourceManager>(BrandingResources.ResourceManager);
            Assert.Equal("Welcome to " + Data.Product + " by " + Data.Publisher, BrandingResources.Welcome);
        }

        [Theory]
        [InlineData("Help", "Help: {0}")]
        [InlineData("Plain", "[Unknown] stays")]
        [InlineData("Missing", null)]
        public void GetString_with_a_culture_replaces_known_keys_and_leaves_the_rest(string key, string expected)
        {
            var manager = new WhitelabelResourceManager(typeof(BrandingResources));

            // Asked for the invariant culture, Help still gets the en-US help URL; an unknown
            // placeholder stays as written and a missing key gives null.
            Assert.Equal(expected == null ? null : string.Format(expected, Data.HelpUrls[new CultureInfo("en-US")]),
                manager.GetString(key, CultureInfo.InvariantCulture));
        }

        [Theory]
        [InlineData("\"Device\": \"LANDENEX Monitor\",", "", "Device: should not be null")]
        [InlineData("\"SpecialPeriodsLimits\": 24", "\"SpecialPeriodsLimits\": 25", "SpecialPeriodsLimits: should not exceed 24")]
        [InlineData("\"HelpUrls\"", "\"Unused\"", "HelpUrls: should not be null")]
        public void Configuration_with_a_missing_or_too_large_value_is_invalid(string from, string to, string message)
        {
            var json = System.IO.File.ReadAllText(System.IO.Path.Combine(global::ElsaFen.LANDENEX.WhiteLabel.Configuration.Instance.Location, "Configuration", "config.json"));
            // The shipped file is first shown to be valid, so each failure comes from the one
            // edit: removing Device, raising SpecialPeriodsLimits past 24 or renaming HelpUrls
            // each yields exactly one message.
            Assert.True(ConfigurationData.Deserialize(json).IsValid());

            var data = ConfigurationData.Deserialize(json.Replace(from, to));

            Assert.False(data.IsValid());
            Assert.Equal(new[] { message }, data.GetInvalidConfigurations());
        }

        [Fact]
        public void Customer_ids_default_to_one_and_the_file_list_replaces_the_default()
        {
            // Without CustomerIds the list is just 1; a list in the JSON replaces that default
            // instead of being added to it.
            Assert.Equal(new ushort[] { 1 }, ConfigurationData.Deserialize("{}").CustomerIds);
            Assert.Equal(new ushort[] { 7, 9 }, ConfigurationData.Deserialize("{\"CustomerIds\": [7, 9]}").CustomerIds);
        }
    }
}
