/*
 * Tests how LocalizationManager.Translate falls back and brands its text. With no provider it
 * returns the default prefixed with "%". With a resource-backed provider it returns the resource
 * string with the configured device name filled in, or the default wrapped in "#" when the key has
 * no usable entry. The manager is a shared singleton, so every test swaps its provider in and
 * restores the previous one in a finally block. A last test uses a provider that echoes the
 * resource type, showing that one key gives separate results for separate resource types.
 */
using System;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.WhiteLabel;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.Localization
{
    /// <summary>The resource type of LocalizationStrings.resx (embedded under this class's full name).</summary>
    internal static class LocalizationStrings
    {
    }

    public class LocalizationManagerTests
    {
        /// <summary>
        /// Swaps the provider on the shared manager only for one Translate call; the finally
        /// restores the previous provider even if Translate throws, so no other test sees this
        /// one's provider.
        /// </summary>
        private static string TranslateWith(ILocalizationProvider provider, string key, string defaultValue, Type resourceType)
        {
            var manager = LocalizationManager.Instance();
            var previous = manager.LocalizationProvider;
            manager.LocalizationProvider = provider;
            try
            {
                return manager.Translate(key, defaultValue, resourceType);
            }
            finally
            {
                manager.LocalizationProvider = previous;
            }
        }

        [Fact]
        public void Translate_without_a_provider_returns_the_default_marked_with_a_percent_sign()
        {
            Assert.Equal("%Device", TranslateWith(null, "Greeting", "Device", typeof(LocalizationStrings)));
        }

        [Theory]
        [InlineData("Greeting", null, "Measured with {0}")]
        [InlineData("Greeting", typeof(LocalizationStrings), "Measured with {0}")]
        [InlineData("Absent", null, "#Fallback#")]
        [InlineData("Absent", typeof(LocalizationStrings), "#Fallback#")]
        [InlineData("Untranslated", typeof(LocalizationStrings), "#Fallback#")]
        public void Translate_returns_the_branded_string_or_the_default_between_hashes_when_the_key_is_missing(string key, Type resourceType, string expected)
        {
            // Reads the embedded resources stored under the full name of LocalizationStrings in
            // the test assembly, which is why that empty class exists.
            var provider = new LocalizationProvider(typeof(LocalizationStrings).FullName, typeof(LocalizationStrings).Assembly);

            // Expected values may hold "{0}", filled with the configured device name; if the
            // device were "X", "Measured with {0}" becomes "Measured with X", while "#Fallback#"
            // has no placeholder and stays as it is.
            Assert.Equal(string.Format(expected, global::ElsaFen.LANDENEX.WhiteLabel.Configuration.Instance.Data.Device), TranslateWith(provider, key, "Fallback", resourceType));
        }

        private sealed class ResourceNameProvider : ILocalizationProvider
        {
            /// <summary>
            /// Ignores the key and answers with the resource type's name, so the result shows which
            /// resource set was asked.
            /// </summary>
            public object Translate(string key, Type resourceType) => resourceType.Name;
        }

        [Fact]
        public void Translate_extension_keeps_each_resource_set_apart_for_the_same_key()
        {
            // A fresh key per run ensures that no earlier translation of the same key can decide
            // these results.
            string key = "Key" + Guid.NewGuid().ToString("N");
            var manager = LocalizationManager.Instance();
            var previous = manager.LocalizationProvider;
            manager.LocalizationProvider = new ResourceNameProvider();
            try
            {
                Assert.Equal("LocalizationStrings", "Default".Translate(key, typeof(LocalizationStrings)));
                // Same key as the line before but another resource type: getting
                // "LocalizationManager" here proves the first answer was not reused.
                Assert.Equal("LocalizationManager", "Default".Translate(key, typeof(LocalizationManager)));
            }
            finally
            {
                manager.LocalizationProvider = previous;
            }
        }
    }
}
