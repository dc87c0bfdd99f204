/*
 * Checks the report data sets that the report model classes build from the ABPStudyDataHelper
 * singleton. Study() makes that singleton exist without running its constructor. Each test then
 * sets the awake and asleep times, thresholds, readings or patient program directly on it before
 * building a histogram, BP-load or error-code data set. Because every test changes the same static
 * instance, the class belongs to the ABPStudyDataHelper collection, so xUnit does not run it in
 * parallel with other classes in that collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Report.Model;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.Report
{
    /// <summary>The report's data sets built from the open study (ABPStudyDataHelper), as the sub-report processing asks for them.</summary>
    [Collection("ABPStudyDataHelper")]
    public class ReportDataTests
    {
        /// <summary>
        /// Fixed study day that readings are placed on by hour, so the awake and asleep comparisons
        /// do not depend on the run date.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2024, 3, 5);

        /// <summary>The open-study singleton without its start-up settings query (no SQL Server here).</summary>
        internal static ABPStudyDataHelper Study()
        {
            // Filling the singleton's static field before Instance is read is what keeps the
            // start-up settings query from running.
            var field = typeof(ABPStudyDataHelper).GetField("m_ABPStudyDataHelper", BindingFlags.NonPublic | BindingFlags.Static);
            if (field.GetValue(null) == null)
            {
                // GetUninitializedObject skips all constructors and field initialisers, so every
                // field starts null or zero and each test sets what it needs.
                field.SetValue(null, FormatterServices.GetUninitializedObject(typeof(ABPStudyDataHelper)));
            }
            return ABPStudyDataHelper.Instance;
        }

        /// <summary>
        /// A reading at the given hour of Day with HR 70 and derived pressures. For example, 140/81
        /// gives PP 59 and MAP (140 + 162) / 3 = 100 by integer division.
        /// </summary>
        private static BPRecord Record(int hour, int sys, int dia, bool tagged = false) =>
            new BPRecord { ReadingDateTime = Day.AddHours(hour), Systolic = sys, Diastolic = dia, HeartRate = 70, PulsePressure = sys - dia, MeanArterialPressure = (sys + 2 * dia) / 3, IsTagged = tagged };

        [Theory]
        [InlineData(BPStatisticType.Diastolic, "60-65 65-70 75-80 80-85")]
        [InlineData(BPStatisticType.PRP, "5-10")]
        public void HistogramBinsTheStudyReadingsInFiveStepsFromTheLowestValueOfAllCharts(BPStatisticType statistic, string filledBins)
        {
            var helper = Study();
            helper.AwakeTime = Day.AddHours(7);
            helper.AsleepTime = Day.AddHours(22);
            helper.CentralBPDataReadings = new List<BPRecord>();
            // Six readings, of which only four count: the tagged 200/120 and the 0/0 reading are
            // left out, as the totals of 4 below require.
            helper.BrachialBPDataReadings = new List<BPRecord>
            {
                Record(9, 75, 63), Record(10, 125, 70), Record(11, 131, 78), Record(12, 140, 81),
                Record(13, 200, 120, tagged: true), Record(14, 0, 0)
            };

            // The axis of all histograms starts at the lowest value of any of them: PRP (sys x HR / 1000 = 5), which the first bin holds.
            var bins = new LandenexFrequencyHistogram().GetFrequencyHistogramPoints(statistic, BPType.Brachial, StatisticType.Overall);

            // The axis starts at the PRP low of 75 x 70 / 1000 = 5.25 and runs in steps of 5 up to
            // 155-160.
            Assert.Equal("5-10", bins.First().BinRange);
            Assert.Equal("155-160", bins.Last().BinRange);
            // Every bin reports the same four counted readings as its total.
            Assert.Equal(4, bins.Sum(b => b.Count));
            Assert.All(bins, b => Assert.Equal(4, b.TotalReadings));
            var filled = bins.Where(b => b.Count > 0).ToList();
            // Diastolic 63, 70, 78 and 81 land in 60-65, 65-70, 75-80 and 80-85, so a value on a
            // bin's upper edge (70) counts in the lower bin. PRP 5.25, 8.75, 9.17 and 9.8 all land
            // in 5-10.
            Assert.Equal(filledBins, string.Join(" ", filled.Select(b => b.BinRange)));
            // Percents of the filled bins add up to 100, e.g. four diastolic bins at 25 each.
            Assert.Equal(100, filled.Sum(b => b.Percent));
        }

        // The BP-load page asks for SYS and DIA; the loads are the systolic and diastolic statistics.
        [Fact]
        public void BpLoadPageHasTheAboveAndBelowShareOfTheStudyReadings()
        {
            var helper = Study();
            helper.AwakeTime = Day.AddHours(7);
            helper.AsleepTime = Day.AddHours(22);
            helper.BrachialThreshold = new BPThreshold { AwakeSystolic = 135, AwakeDiastolic = 85, AsleepSystolic = 120, AsleepDiastolic = 70 };
            helper.BrachialBPDataReadings = new List<BPRecord> { Record(9, 140, 90), Record(10, 150, 80), Record(11, 130, 80), Record(12, 120, 75) };

            LandenexBpLoad load;
            using (new LocalDatabaseConfiguration())
            {
                load = new LandenexBpLoad();
            }

            // All four readings are awake. SYS against 135: 140 and 150 above, 130 and 120 below,
            // giving 50/50. DIA against 85: only 90 above, giving 25/75.
            Assert.Equal("50/50 25/75", string.Join(" ", new[] { BPStatisticType.SYS, BPStatisticType.DIA }
                .Select(s => load.GetBpLoadStatistics(StatisticType.Overall, BPType.Brachial, s).Single()).Select(p => p.AboveThreshold + "/" + p.BelowThreshold)));
        }

        [Theory]
        [InlineData("0", "1", 108, 111)]
        [InlineData("1", "0", 111, 108)]
        public void ErrorCodesLeaveOutDisabledMonitorActionsAndFillTwoColumns(string eventMarking, string dayNightButton, int absent, int present)
        {
            // Set as the study reader leaves it, without reading the (empty) study's readings.
            typeof(ABPStudyDataHelper).GetField("m_LANDENEXPatientProgram", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Study(), new LANDENEXPatientProgram
            {
                MonitorConfigurationSettings = new LANDENEXMonitorConfigurationSettings { EventMarking = eventMarking, DayNightButton = dayNightButton }
            });

            // Each case sets one of the two options to "0" and the other to "1". The disabled
            // option's codes (absent and absent + 1) must drop out, while the enabled one's code
            // (present) stays.
            var table = new LandenexMonitorConfiguration().GetErrorCodes();

            var rows = Enumerable.Range(0, table.Rows.Count).Select(i => table[i]).ToList();
            // Both columns are flattened, all Column1 cells first and then all Column2 cells, and
            // the number before " = " is parsed as the code. Null cells are the unused ones at the
            // end of the second column.
            var codes = rows.Select(r => r.Column1).Concat(rows.Select(r => r.Column2)).Where(c => c != null)
                .Select(c => int.Parse(c.Substring(0, c.IndexOf(" = ", StringComparison.Ordinal)))).ToList();
            // Sorted after concatenation means Column1 fills top to bottom before Column2 starts.
            Assert.Equal(codes.OrderBy(c => c), codes);
            // Rows hold two codes each, rounded up: 9 codes give (9 + 1) / 2 = 5 rows, with 4 in
            // the second column.
            Assert.Equal((codes.Count + 1) / 2, rows.Count);
            Assert.DoesNotContain(absent, codes);
            Assert.DoesNotContain(absent + 1, codes);
            Assert.Contains(present, codes);
        }
    }
}
