using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Model;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.Model
{
    /// <summary>
    /// A one-day study, awake 07:00-22:00: four awake and four asleep valid readings, plus a tagged,
    /// a 0/0 and an erroneous-event reading that no statistic may count as valid. Expected values
    /// are worked out by hand in the comments.
    /// </summary>
    public class StatisticsTests
    {
        internal static readonly DateTime Day = new DateTime(2024, 3, 4);

        internal static BPRecord R(int id, double hour, int sys, int dia, bool tagged = false, bool erroneous = false) =>
            new BPRecord { RecordId = id, ReadingDateTime = Day.AddHours(hour), Systolic = sys, Diastolic = dia, HeartRate = 70, IsTagged = tagged, IsErroneousEventCode = erroneous };

        internal static List<BPRecord> Study() => new List<BPRecord>
        {
            R(1, 8, 130, 80), R(2, 10, 140, 90), R(3, 12, 150, 85), R(4, 14, 120, 75),
            R(5, 16, 200, 120, tagged: true), R(6, 18, 0, 0), R(7, 20, 190, 100, erroneous: true),
            R(8, 23, 110, 70), R(9, 25, 100, 60), R(10, 27, 105, 65), R(11, 29, 115, 65)
        };

        private static TimeRange Range(double from, double to) => new TimeRange { DtStart = Day.AddHours(from), DtEnd = Day.AddHours(to) };

        // Awake sys 130,140,150,120: mean 135, SD sqrt(500/3)=12.91; asleep 110,100,105,115: mean 107.5
        // (shown 108), SD sqrt(125/3)=6.45; all eight: mean 121.25, SD sqrt(2137.5/7)=17.47.
        [Theory]
        [InlineData(StatisticType.Awake, 7, 22, 4, 135, 12.9, "150 (12:00)", "120 (14:00)", 82.5)]
        [InlineData(StatisticType.Asleep, 22, 7, 4, 108, 6.5, "115 (05:00)", "100 (01:00)", 65)]
        [InlineData(StatisticType.OverAll, 0, 0, 8, 121, 17.5, "150 (12:00)", "100 (01:00)", 73.75)]
        public void Means_SD_max_and_min_count_only_the_valid_readings_of_the_period(StatisticType type, int from, int to, int count, double mean, double sd, string max, string min, double diastolicMean)
        {
            var model = new StatisticsCalculationsModel();
            var valid = model.GetValidBpReadings(Study(), type == StatisticType.OverAll ? null : Range(from, to), type);

            var systolic = model.GetBPReadingsStatistics(BPStatisticType.Systolic, valid, type);

            Assert.Equal(count, valid.Count);
            Assert.Equal(mean, systolic.Mean);
            Assert.Equal(sd, systolic.StandardDeviation);
            Assert.Equal(max, systolic.MaxWithTime);
            Assert.Equal(min, systolic.MinWithTime);
            Assert.Equal(diastolicMean, model.GetBPReadingMean(valid, BPStatisticType.Diastolic));
        }

        [Fact]
        public void Asleep_dip_is_the_fall_from_the_awake_mean_in_percent()
        {
            var model = new StatisticsCalculationsModel();

            // (135-107.5)/135 = 20.37 %, (82.5-65)/82.5 = 21.21 %.
            var dip = model.CalculateAsleepDip(Study(), Day.AddHours(7), Day.AddHours(22));
            var noNight = model.CalculateAsleepDip(Study().Take(4), Day.AddHours(7), Day.AddHours(22));

            Assert.Equal(new[] { 20.4, 21.2 }, new[] { dip.AsleepSystolicDip, dip.AsleepDiastolicDip });
            Assert.Equal(new[] { 9999.0, 9999.0 }, new[] { noNight.AsleepSystolicDip, noNight.AsleepDiastolicDip });
        }

        // Thresholds awake 135/85, asleep 105/65. Whole study: 11 readings, 8 valid (72 %); systolic
        // above: 140,150 awake + 110,115 asleep = 4/8; diastolic: 90 + 70 = 2/8. AASI = 1 - 1212.5/2137.5.
        // Interval 07-22: 7 readings, 4 valid (57 %), 2/4 and 1/4 above; AASI = 1 - 200/500.
        // Hour 12-13: the 150/85 reading only. Hour 16-17: only the tagged one, so nothing is valid.
        [Theory]
        [InlineData(StatisticType.ByInterval, -1, -1, 11, 8, 72, 50, 25, 0.43)]
        [InlineData(StatisticType.ByInterval, 7, 22, 7, 4, 57, 50, 25, 0.6)]
        [InlineData(StatisticType.Hourly, 12, 13, 1, 1, 100, 100, 0, 0)]
        [InlineData(StatisticType.Hourly, 16, 17, 1, 0, 0, 0, 0, 0)]
        public void Interval_and_hourly_summaries_give_counts_bp_load_and_aasi(StatisticType type, int from, int to, int total, int valid, int percentValid, int systolicLoad, int diastolicLoad, double aasi)
        {
            var parameters = new StatisticsSummaryParameters
            {
                Threshold = new BPThreshold { AwakeSystolic = 135, AwakeDiastolic = 85, AsleepSystolic = 105, AsleepDiastolic = 65 },
                AwakeTime = Day.AddHours(7),
                AsleepTime = Day.AddHours(22)
            };

            var summary = new StatisticsCalculationsModel().GetStatisticSummary(Study(), from < 0 ? null : Range(from, to), parameters, type);

            Assert.Equal(new[] { total, valid, percentValid, systolicLoad, diastolicLoad },
                new[] { summary.TotalRecordCount, summary.ValidRecordCount, summary.PercentageOfValidRecords, summary.PercentageOfRecordsAboveSystolicThreshold, summary.PercentageOfRecordsAboveDiastolicThreshold });
            Assert.Equal(aasi, summary.AASI);
        }

        // Night 22-07: lowest 98 at 02:30 with neighbours 104 (02:00) and 101 (03:00): 101; the two
        // hours after waking hold 140 (07:00) and 146 (08:00): 143; surge 42.
        [Theory]
        [InlineData(true, false, 42, 101, 143)]
        [InlineData(false, true, 0, 0, 0)]
        public void Morning_surge_is_the_morning_mean_less_the_lowest_night_mean(bool withSecondMorningReading, bool insufficient, long surge, double lowest, double morning)
        {
            var readings = new List<BPRecord>
            {
                R(1, 8, 130, 80), R(2, 12, 135, 85), R(3, 23, 118, 75), R(4, 26, 104, 65), R(5, 26.5, 98, 60),
                R(6, 27, 101, 62), R(7, 29, 110, 70), R(8, 31, 140, 88), R(10, 33.5, 150, 90)
            };
            if (withSecondMorningReading)
            {
                readings.Add(R(9, 32, 146, 89));
            }

            var result = new StatisticsCalculationsModel().CalculateMorningSurge(readings, new TimeRange { DtStart = Day.AddHours(22), DtEnd = Day.AddHours(7) }).Single();

            Assert.Equal(insufficient, result.InsufficientData);
            Assert.Equal(new[] { surge, (long)lowest, (long)morning }, new[] { result.MornigSurgeValue, (long)result.LowestSBP, (long)result.MorningSBP });
            if (!insufficient)
            {
                Assert.Equal(Day.AddHours(26), result.NightTimeLowestSBPStartDateTime);
                Assert.Equal(Day.AddHours(27), result.NightTimeLowestSBPEndDateTime);
                Assert.Equal(Day.AddHours(31), result.MorningStartDateTime);
            }
        }

        // Reference 140/90 every hour; open study 130/85 in even hours, 120/75 in odd ones, so the
        // hourly differences alternate -10/-20 and -5/-15. All 24 hours: (-15/sd + -10/sd)/2 with
        // sd = sqrt(600/23): -2.45. Hours 6-23 only: sd = sqrt(450/17): -2.43. A seventh missing
        // hour makes the data insufficient; equal differences have no dispersion.
        [Theory]
        [InlineData(0, false, SmoothnessIndexMessage.Success, -2.45)]
        [InlineData(6, false, SmoothnessIndexMessage.Success, -2.43)]
        [InlineData(7, false, SmoothnessIndexMessage.InsufficientData, 0)]
        [InlineData(0, true, SmoothnessIndexMessage.DataDispersionZero, 0)]
        public void Smoothness_index_compares_the_hourly_means_of_two_studies(int missingHours, bool constantDifference, SmoothnessIndexMessage message, double value)
        {
            var reference = Enumerable.Range(0, 24).Select(h => R(h, h, 140, 90)).ToList();
            var open = Enumerable.Range(missingHours, 24 - missingHours)
                .Select(h => h % 2 == 0 || constantDifference ? R(h, h + 0.25, 130, 85) : R(h, h + 0.25, 120, 75)).ToList();

            var index = new StatisticsCalculationsModel().CalculateSmoothnessIndex(open, reference);

            Assert.Equal(message, index.SmoothnessIndexMessage);
            Assert.Equal(value, index.SmoothnessIndexValue);
        }

        [Fact]
        public void White_coat_range_is_the_first_59_minutes_of_the_study()
        {
            var range = new StatisticsCalculationsModel().GetWhiteCoatTimeRange(Study().OrderByDescending(r => r.ReadingDateTime));

            Assert.Equal(Day.AddHours(8), range.DtStart);
            Assert.Equal(Day.AddHours(8).AddMinutes(59), range.DtEnd);
        }

        internal static MonitorConfigurationParameters QualityControl() => new MonitorConfigurationParameters
        {
            IsQualityControlSelected = true, QCReviewPeriodStart = "08:00", QCReviewPeriodEnd = "12:00",
            ScheduledReadingsCaptured = 80, ReadingsCapturedPerHour = 2, HoursContainingReadings = 4
        };

        // Readings every 30 minutes from 07:30 to 12:00, the 09:30 one tagged. In the review period
        // 08:00-12:00 lie the eight readings 08:00-11:30, seven of them valid: 87 % >= 80 %. The hour
        // from 09:00 holds one valid reading (< 2 per hour); four hours hold readings (>= 4).
        internal static List<BPRecord> QualityControlReadings() =>
            Enumerable.Range(0, 10).Select(i => R(i + 1, 7.5 + i * 0.5, 120, 80, tagged: i == 4)).ToList();

        [Fact]
        public void Quality_control_results_check_the_three_criteria_of_the_review_period()
        {
            var model = new StatisticsCalculationsModel();

            var results = model.GetQualityControlResults(QualityControl(), QualityControlReadings());
            var off = QualityControl();
            off.IsQualityControlSelected = false;

            // The names the QC results screen looks its labels up by.
            Assert.Equal(new[] { "MinimumOverallPercentageOfValidReadings", "MinimumNumberOfValidReadingsRequiredPerHour", "MinimumNumberOfHoursContainingValidReadings" },
                results.Select(r => r.QualityControlParameter.ToString()));
            Assert.Equal(new[] { 80, 2, 4 }, results.Select(r => r.QualityControlParameterValue));
            Assert.Equal(new[] { true, false, true }, results.Select(r => r.IsCriteriaSatisfied));
            Assert.Null(model.GetQualityControlResults(off, QualityControlReadings()));
        }

        // Review period 22:00-02:00 crosses midnight. Readings every 30 minutes from 21:30 to 02:30: the
        // eight from 22:00 to 01:30 lie in it, all valid (100 %), two in each of its four hours.
        [Fact]
        public void Quality_control_review_period_may_cross_midnight()
        {
            var configuration = QualityControl();
            configuration.QCReviewPeriodStart = "22:00";
            configuration.QCReviewPeriodEnd = "02:00";
            var readings = Enumerable.Range(0, 11).Select(i => R(i + 1, 21.5 + i * 0.5, 120, 80)).ToList();

            var results = new StatisticsCalculationsModel().GetQualityControlResults(configuration, readings);

            Assert.Equal(new[] { true, true, true }, results.Select(r => r.IsCriteriaSatisfied));
        }
    }
}
