using System.Collections.Generic;
using ElsaFen.LANDENEX.Configuration.ViewModel;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.Schemas;
using ElsaFen.LANDENEX.Tests.ABPMStudy;
using HarmonyLib;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.ConfigurationPart
{
    /// <summary>"Select/Edit Configurations" on the stored configurations (the configuration singleton is shared with the study tests).</summary>
    [Collection("ABPStudyDataHelper")]
    public class PreferenceTests
    {
        /// <summary>Stands in for the configurations table: the default configuration is listed beside the stored ones.</summary>
        private static bool ConfigList(ref IDictionary<string, string> __result)
        {
            __result = new Dictionary<string, string> { { "Default", "Global" }, { "Clinic", "Global" }, { "Ward", "Global" } };
            return false;
        }

        private static bool PreviousConfiguration(ref string __result)
        {
            __result = "Clinic";
            return false;
        }

        /// <summary>Skips the default configuration's read when the data layer is built.</summary>
        private static bool NoRead() => false;

        // With Clinic in use, Ward can be deleted; the default configuration is the installer's, always listed.
        [Fact]
        public void Delete_is_offered_on_a_stored_configuration_not_in_use_only()
        {
            SummaryTabTests.Configuration().ConfigurationName = "Clinic";
            PreferenceViewModel preferences;
            using (new LocalDatabaseConfiguration()
                .StandIn(AccessTools.Method(typeof(ConfigurationDBContext), "LoadDefaultConfig"), typeof(PreferenceTests), nameof(NoRead))
                .StandIn(typeof(ConfigurationModel).GetMethod(nameof(ConfigurationModel.GetConfigList)), typeof(PreferenceTests), nameof(ConfigList))
                .StandIn(typeof(ConfigurationModel).GetMethod(nameof(ConfigurationModel.GetPreviousConfiguration)), typeof(PreferenceTests), nameof(PreviousConfiguration)))
            {
                preferences = new PreferenceViewModel();
            }

            Assert.Equal(new[] { "Clinic", "Default", "Ward" }, preferences.Configurations);
            Assert.False(preferences.DeleteConfigurationCommand.CanExecute(null));
            preferences.SelectedConfiguration = "Ward";
            Assert.True(preferences.DeleteConfigurationCommand.CanExecute(null));
            preferences.SelectedConfiguration = "Default";
            Assert.False(preferences.DeleteConfigurationCommand.CanExecute(null));
        }
    }
}
