using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Reflection;
using ElsaFen.LANDENEX.CommonFunctions;
using ElsaFen.LANDENEX.DatabaseConnection;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ProgramMonitor.ViewModel;
using ElsaFen.LANDENEX.WhiteLabel;
using HarmonyLib;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.ProgramMonitor
{
    public class ProgramTemplateTests
    {
        private class Store : IProgramMonitorModel
        {
            public ProgramConfigurationTemplate Last;
            public bool ContinueWithUpload { get; set; }
            public List<SpecialTimePeriod> ScheduleTableEntries { get; set; }
            public event EventHandler<UploadProgressEventArgs> UploadProgressChanged { add { } remove { } }
            public event EventHandler<EventArgs> SphygmoCorNotSupported { add { } remove { } }
            public void OnUploadProgressChanged(UploadProgressEventArgs e) { }
            public void OnSphygmoCorNotSupported(EventArgs e) { }
            public bool SaveProgramPrescribe(LANDENEXMonitorConfigurationSettings p, IEnumerable<LANDENEXAdditionalTimePeriod> a, IEnumerable<LANDENEXDoseResponseSequence> d) { throw new NotSupportedException(); }
            public IEnumerable<string> GetProgramTemplates() { return new string[0]; }
            public ProgramConfigurationTemplate GetProgramTemplate(string name) { throw new NotSupportedException(); }
            public bool SaveProgramTemplate(ProgramConfigurationTemplate t) { throw new NotSupportedException(); }
            public bool DeleteTemplate(string name) { throw new NotSupportedException(); }
            public ProgramConfigurationTemplate OpenLastTemplate() { return Last; }
            public void SetLastOpenTemplate(long id) { }
            public bool TryInitializeDevice(IntPtr h, MonitorConfigurationParameters p, string port, bool log) { throw new NotSupportedException(); }
            public bool UploadProgram(MonitorConfigurationParameters p, List<SpecialTimePeriod> a, List<int> i, IEnumerable<LANDENEXDoseResponseSequence> d) { throw new NotSupportedException(); }
            public void Cancel() { }
            public void CreateOrUpdateScheduleTableEntries(List<SpecialTimePeriod> a, TimeRange t, Collection<int> aw, Collection<int> asl) { }
        }

        private class Configuration : IConfigurationProvider
        {
            public ConfigurationData Data { get; set; }
            public FeaturesToggles Features { get; set; }
        }

        // The template as GetProgramTemplate reads it back: central BP lives in BrachialBPonly only.
        [Fact]
        public void A_template_keeps_its_interval_type_and_central_bp_choice()
        {
            // No SQL Server here: the patient and order lookups are built on a local configuration but never run.
            var saved = ConnectionStringHelper.ConnectionConfiguration;
            ConnectionStringHelper.ConnectionConfiguration = new DbConnectionConfiguration("localhost", DbAuthenticationMode.WindowsAuthentication);
            ConnectionStringHelper.IsDatabaseAlwaysEncrypted = ConnectionStringHelper.IsDatabaseAlwaysEncrypted ?? false;
            // The view models' texts name no resource type, so Translate would search their assembly's types, whose views
            // need WPF's PresentationFramework (not here): look the same keys up in the same resources first.
            foreach (var key in new[] { "None", "mins", "Check_Patient" })
            {
                key.Translate(key, typeof(global::ElsaFen.LANDENEX.ProgramMonitor.Properties.Resources));
            }

            // Mono's System.Data does not implement SqlConnectionStringBuilder.ColumnEncryptionSetting (it throws): skip
            // setting it to Disabled, a new builder's default, while the view model builds those lookups.
            var harmony = new Harmony(nameof(ProgramTemplateTests));
            harmony.Patch(typeof(SqlConnectionStringBuilder).GetProperty("ColumnEncryptionSetting").GetSetMethod(), new HarmonyMethod(typeof(ProgramTemplateTests).GetMethod(nameof(SetUnlessDisabled), BindingFlags.NonPublic | BindingFlags.Static)));
            try
            {
                var store = new Store { Last = new ProgramConfigurationTemplate { TemplateName = "T", AwakeTimeHour = "7:00", SleepTimeHour = "22:00", IntervalType = "Standard", BrachialBPonly = false, MaxPressure = 220 } };
                var viewModel = new ProgramMonitorViewModel(IntPtr.Zero, store, new Configuration { Features = new FeaturesToggles { CentralBloodPressure = true, SpecialPeriodsLimits = 2 } }, null);
                Func<ProgramConfigurationTemplate> save = () => (ProgramConfigurationTemplate)typeof(ProgramMonitorViewModel).GetMethod("BuildTemplate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(viewModel, new object[] { "T" });

                Assert.Equal(new object[] { "Standard", true }, new object[] { viewModel.IntervalType, viewModel.SphygmoCor });
                Assert.Equal(new object[] { "Standard", false }, new object[] { save().IntervalType, save().BrachialBPonly });
                viewModel.IntervalType = IntervalDto.Fixed.Key;
                viewModel.SphygmoCor = false;
                Assert.Equal(new object[] { "Fixed", true }, new object[] { save().IntervalType, save().BrachialBPonly });
            }
            finally
            {
                ConnectionStringHelper.ConnectionConfiguration = saved;
                harmony.UnpatchAll(harmony.Id);
            }
        }

        private static bool SetUnlessDisabled(SqlConnectionColumnEncryptionSetting value)
        {
            return value != SqlConnectionColumnEncryptionSetting.Disabled;
        }
    }
}
