/*
 * Checks the Default and ESH buttons of BBPThresholdsViewModel. Each test puts a known threshold
 * on the shared study helper, builds the panel with no threshold or a custom one, runs the
 * button's command and reads back all four values. The helper's original threshold is restored in
 * finally so later tests in the collection see it unchanged.
 */
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Tests.Report;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.ABPMStudy
{
    /// <summary>The brachial threshold panel of the threshold settings window (BBPThresholdsViewModel).</summary>
    [Collection("ABPStudyDataHelper")]
    public class ThresholdSettingsTests
    {
        /// <summary>
        /// The order is awake systolic, awake diastolic, asleep systolic, asleep diastolic,
        /// matching the expected arrays.
        /// </summary>
        private static int[] Values(BBPThresholdsViewModel panel) =>
            new[] { panel.AwakeSysValue, panel.AwakeDiaValue, panel.AsleepSysValue, panel.AsleepDiaValue };

        // A panel with no stored threshold starts at 0/0; Default (135/85 awake, 120/70 asleep) sets all four values.
        [Fact]
        public void Default_button_sets_the_diastolic_values_of_a_panel_that_starts_empty()
        {
            var study = ReportDataTests.Study();
            var saved = study.BrachialDefaultThreshold;
            study.BrachialDefaultThreshold = new BPThreshold { AwakeSystolic = 135, AwakeDiastolic = 85, AsleepSystolic = 120, AsleepDiastolic = 70 };
            try
            {
                // Passing null gives a panel with no stored threshold.
                var panel = new BBPThresholdsViewModel(null);

                panel.DefaultButtonCommand.Execute(null);

                Assert.Equal(new[] { 135, 85, 120, 70 }, Values(panel));
                // Besides filling the values, Default marks the default standard as the selected
                // one.
                Assert.True(panel.IsDefaultStandardSelected);
            }
            finally
            {
                study.BrachialDefaultThreshold = saved;
            }
        }

        // Custom 170/140 awake and 150/125 asleep: ESH (135/85, 120/70) has a systolic below the panel's diastolic and still applies whole.
        [Fact]
        public void ESH_button_replaces_a_custom_threshold_whose_diastolic_is_above_the_ESH_systolic()
        {
            var study = ReportDataTests.Study();
            var saved = study.BrachialESHThreshold;
            study.BrachialESHThreshold = new BPThreshold { AwakeSystolic = 135, AwakeDiastolic = 85, AsleepSystolic = 120, AsleepDiastolic = 70 };
            try
            {
                // The awake diastolic of 140 is above ESH's awake systolic of 135, so all four
                // values must be replaced together for the assertion to hold.
                var panel = new BBPThresholdsViewModel(new BPThreshold { AwakeSystolic = 170, AwakeDiastolic = 140, AsleepSystolic = 150, AsleepDiastolic = 125 });

                panel.ESHButtonCommand.Execute(null);

                Assert.Equal(new[] { 135, 85, 120, 70 }, Values(panel));
            }
            finally
            {
                study.BrachialESHThreshold = saved;
            }
        }
    }
}
