/*
 * Renders SummaryViewModel's interpretive summary for a prepared study under the two paediatric
 * options and compares it line by line. The test fills the shared study helper with readings and a
 * threshold, and makes sure the configuration singleton exists. It points the localization
 * provider at the ABPMStudy resources and routes the paediatric standards lookup to a fixed row
 * before reading the text. The provider is put back afterwards. The Collection attribute keeps
 * this class from running alongside other classes that touch the same study helper.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using ElsaFen.LANDENEX.ABPMStudy.Properties;
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
using ElsaFen.LANDENEX.AppConfig;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.Tests.Report;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.ABPMStudy
{
    /// <summary>The summary tab (and the report's summary page) of a made study, through SummaryViewModel.</summary>
    [Collection("ABPStudyDataHelper")]
    public class SummaryTabTests
    {
        private static readonly DateTime Day = new DateTime(2024, 3, 5);

        /// <summary>Stands in for the reference row of the paediatric standards table (unseeded here, no SQL Server).</summary>
        private static bool ReferenceRow(ref PediatricBpStandard __result)
        {
            // These are the values the study's means are judged against. 24-hour 118/76 is within
            // 120 for SYS and above 75 for DIA. Awake 130/80 is above 125/78. Asleep 100 is within
            // 110, and asleep 70 is above 65. Each matches the expected text.
            __result = new PediatricBpStandard
            {
                StdOverallSystolic = 120, StdOverallDiatoslic = 75, StdAwakeSystolic = 125, StdAwakeDiastolic = 78, StdAsleepSystolic = 110, StdAsleepDiastolic = 65
            };
            return false;
        }

        /// <summary>The configuration singleton without its start-up database read, with the default data settings.</summary>
        internal static LandenexConfiguration Configuration()
        {
            // This is the private static field behind Instance.
            var configuration = typeof(LandenexConfiguration).GetField("m_LandenexConfiguration", BindingFlags.NonPublic | BindingFlags.Static);
            // Only the first call creates an object; a configuration already stored, by this or
            // another test, is kept as it is.
            if (configuration.GetValue(null) == null)
            {
                // GetUninitializedObject creates the instance without running any constructor, so
                // its data field must be set by hand before settings are read.
                var loaded = FormatterServices.GetUninitializedObject(typeof(LandenexConfiguration));
                typeof(LandenexConfiguration).GetField("m_LandenexData", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(loaded, new DataContainer());
                configuration.SetValue(null, loaded);
            }
            return LandenexConfiguration.Instance;
        }

        // Awake 130/80 (14 readings), asleep 100/70 (9): awake both above, 24 hours and asleep SYS within and DIA above.
        [Theory]
        [InlineData(InterpretiveSummaryOptions.Wuhl, "Summary according to the paediatric reference values (Wuhl).",
            "24 hour SYS blood pressure is within the normal range (118 mmHg, prehypertension); 24 hour DIA blood pressure is above the normal range (76 mmHg, severe hypertension).",
            "Awake SYS and DIA blood pressure are above the normal range (130/80 mmHg, severe hypertension).",
            "Asleep SYS blood pressure is within the normal range (100 mmHg, normal); asleep DIA blood pressure is above the normal range (70 mmHg, severe hypertension).")]
        [InlineData(InterpretiveSummaryOptions.Soergel, "Summary according to the paediatric reference values (Soergel).",
            "24 hour SYS blood pressure is within the normal range (118 mmHg); 24 hour DIA blood pressure is above the normal range (76 mmHg).",
            "Awake SYS and DIA blood pressure are above the normal range (130/80 mmHg).",
            "Asleep SYS blood pressure is within the normal range (100 mmHg); asleep DIA blood pressure is above the normal range (70 mmHg).")]
        public void Paediatric_summary_lists_the_period_statements_with_their_values(InterpretiveSummaryOptions option, params string[] expected)
        {
            // Study() hands out the shared helper, and the fields set here remain on it for later
            // tests in the collection.
            var study = ReportDataTests.Study();
            study.AwakeTime = Day.AddHours(7);
            study.AsleepTime = Day.AddHours(22);
            study.Gender = GenderEnum.Male;
            study.HeightInCentimeters = 140;
            study.PediatricThreshold = new BPThreshold();
            // There are 23 hourly readings from 08:00. The first 14 (08:00 to 21:00) at 130/80
            // fall before the 22:00 asleep time, and the other 9 at 100/70 fall after it. The
            // 24-hour means are (14·130 + 9·100) / 23 = 118.3, giving 118, and (14·80 + 9·70) / 23
            // = 76.1, giving 76.
            study.BrachialBPDataReadings = Enumerable.Range(0, 23).Select(i => new BPRecord
            {
                RecordId = i + 1, ReadingDateTime = Day.AddHours(8 + i), Systolic = i < 14 ? 130 : 100, Diastolic = i < 14 ? 80 : 70, HeartRate = 70
            }).ToList();
            // This swaps the helper's private patient program for an empty one.
            typeof(ABPStudyDataHelper).GetField("m_LANDENEXPatientProgram", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(study, new LANDENEXPatientProgram());
            Configuration();

            // The program's start sets the provider the texts are read through.
            var localization = LocalizationManager.Instance();
            // The current provider is saved here so the finally block can restore it for other
            // tests.
            var provider = localization.LocalizationProvider;
            localization.LocalizationProvider = new LocalizationProvider(typeof(Resources).FullName, typeof(Resources).Assembly);
            string summary;
            using (new LocalDatabaseConfiguration()
                .StandIn(typeof(ABPMStudyModel).GetMethod(nameof(ABPMStudyModel.GetPediatricBpStandard)), typeof(SummaryTabTests), nameof(ReferenceRow)))
            {
                try
                {
                    // The option is selected by its enum name, and reading InterpretiveSummary
                    // builds the text.
                    summary = new SummaryViewModel { SelectedSummaryOption = option.ToString() }.InterpretiveSummary;
                }
                finally
                {
                    localization.LocalizationProvider = provider;
                }
            }

            // Each statement is its own line, and a line on the study's validity always closes the
            // summary.
            Assert.Equal(expected.Concat(new[] { "The study has enough readings for a valid test." }), summary.Split(new[] { Environment.NewLine }, StringSplitOptions.None));
        }
    }
}
