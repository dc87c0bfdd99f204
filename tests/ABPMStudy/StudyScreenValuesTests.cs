using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using ElsaFen.LANDENEX.ABPMStudy;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Model;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.ABPMStudy
{
    /// <summary>
    /// The values the study screens show for a made study, through the calculations the panels call.
    /// </summary>
    public class StudyScreenValuesTests
    {
        private static readonly DateTime Day = new DateTime(2024, 3, 5);

        private static BPRecord R(int id, double hour, int sys, int dia, int ap = 0) =>
            new BPRecord { RecordId = id, ReadingDateTime = Day.AddHours(hour), Systolic = sys, Diastolic = dia, HeartRate = 70, AugmentationPressure = ap };

        // Central readings: cSYS 120 and 124, AP 10 and 14; the AP row is the mean AP, not the mean cSYS (122).
        [Fact]
        public void AP_row_shows_the_mean_augmentation_pressure()
        {
            var ap = new BPReadingsStatistic { BPParameterType = BPParameters.AP };

            new StatisticsCalculationsModel().FillBPReadingsStatistics(ap, new[] { R(1, 9, 120, 80, 10), R(2, 10, 124, 80, 14) }, StatisticType.Overall);

            Assert.Equal(12.0, ap.Mean);
        }

        // TimeSliceViewModel shows the time and samples line and the load of the white-coat panel in its Start case,
        // which also drops the readings of later days.
        [Fact]
        public void White_coat_panel_is_the_start_case_of_the_time_slice_panel()
        {
            Assert.Equal(StatisticType.Start, StatisticType.WhiteCoatPeriod);
        }

        // TimeSliceViewModel shows the value when the index carries no message (None), and a message text otherwise.
        [Fact]
        public void Smoothness_index_of_a_made_study_carries_no_message()
        {
            var reference = Enumerable.Range(0, 24).Select(h => R(h + 1, h, 140, 90)).ToList();
            var open = Enumerable.Range(0, 24).Select(h => h % 2 == 0 ? R(h + 1, h + 0.25, 130, 85) : R(h + 1, h + 0.25, 120, 75)).ToList();

            var index = new StatisticsCalculationsModel().CalculateSmoothnessIndex(open, reference);

            Assert.Equal(SmoothnessIndexMessage.None, index.SmoothnessIndexMessage);
            Assert.Equal(-2.45, index.SmoothnessIndexValue);
            // Then the panel names the reference study by its date.
            var resources = new ResourceManager("ElsaFen.LANDENEX.ABPMStudy.Properties.Resources", typeof(HourlyAverageCalculator).Assembly);
            Assert.Contains(Day.ToString("d"), string.Format(resources.GetString("ReferenceStudy", CultureInfo.InvariantCulture), Day.ToString("d")));
        }

        // 120 and 121 in one hour: 120.5 rounds away from zero, as the statistics' means do.
        [Fact]
        public void Hourly_mean_rounds_half_away_from_zero()
        {
            var rows = HourlyAverageCalculator.Calculate(new[] { 120, 121 }.Select((sys, i) => new BPDataReading
            {
                ReadingDateTime = Day.AddHours(8 + i * 0.5), BrachialSysValue = sys, BrachialDiaValue = 80, HeartRate = 60
            }).ToList(), null, null, false);

            Assert.Equal(121, rows[0].BrachialSysValue.First);
        }

        // Awake 140/80 (14 readings), asleep 110/70 (9): the summary tab shows one text of ABPMStudy's resources per statement.
        [Theory]
        [InlineData(InterpretiveSummaryOptions.JNC, "The awake mean systolic blood pressure is high.")]
        [InlineData(InterpretiveSummaryOptions.ESH, "The awake systolic mean is high.")]
        public void Summary_has_a_resource_text_for_each_statement_of_a_made_study(InterpretiveSummaryOptions option, string awakeText)
        {
            var readings = Enumerable.Range(0, 23).Select(i => i < 14 ? R(i + 1, 8 + i, 140, 80) : R(i + 1, 8 + i, 110, 70)).ToList();
            var program = new LANDENEXPatientProgram();
            foreach (var r in readings)
            {
                program.BrachialBPData.Add(new AWPBPData
                {
                    RecordId = r.RecordId, Systolic = r.Systolic.ToString(), Diastolic = r.Diastolic.ToString(), HeartRate = "70",
                    ReadingDate = r.ReadingDateTime.ToString(CultureInfo.CurrentCulture), IsTagged = "False", ErrorCode = "0"
                });
            }

            var model = new InterpretiveSummaryModel { CurrentSummaryOptions = option };
            model.InitializeSummaryModel(false, Day.AddHours(7), Day.AddHours(22), readings, program);
            model.InitializeStandards();
            model.GetSummaryStatments();
            var resources = new ResourceManager("ElsaFen.LANDENEX.ABPMStudy.Properties.Resources", typeof(HourlyAverageCalculator).Assembly);

            var texts = model.SummaryStatments.Keys.Select(statement => resources.GetString(statement, CultureInfo.InvariantCulture)).ToList();

            Assert.All(texts, text => Assert.False(string.IsNullOrEmpty(text)));
            Assert.Contains(awakeText, texts);
        }
    }
}
