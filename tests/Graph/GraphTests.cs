/*
 * Exercises the graph layer that turns blood-pressure readings into chart points and shaded
 * threshold areas. The builder test feeds a small reading set with awake and sleep times. It
 * checks which readings become points in each series, what thresholds they carry, and the awake
 * flags written back onto the readings. Other tests call the GraphHelper singleton directly:
 * IsAwake over the daily cycle, GetThresholdLinePoints across a study, and CreateSeries, where
 * Area wraps points into a collection and returns the first series or null. All times are hour
 * offsets from one fixed midnight, Day.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Graph;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.Graph
{
    public class GraphTests
    {
        private static readonly DateTime Day = new DateTime(2026, 3, 2);

        /// <summary>
        /// Builds a reading at Day plus the given hour, with heart rate fixed at 70 so every
        /// reading has a heart-rate value. The builder test sets a pressure to 0 to see which
        /// series leave that reading out.
        /// </summary>
        private static BPDataReading Reading(int srNo, double hour, double sys, double dia, double centralSys = 0)
        {
            return new BPDataReading
            {
                SrNo = srNo, ReadingDateTime = Day.AddHours(hour), BrachialSysValue = sys, BrachialDiaValue = dia,
                HeartRate = 70, CentralSysValue = centralSys
            };
        }

        [Fact]
        public void Builder_makes_point_series_with_thresholds_and_awake_flags()
        {
            // Awake from 7h, asleep from 22h; the readings fall at 10h (awake), 23h (asleep) and
            // 32h, which is 08:00 the next day and so awake again.
            var readings = new BPDataReadings { AwakeTime = Day.AddHours(7), SleepTime = Day.AddHours(22) };
            readings.Add(Reading(1, 10, 150, 95, 140));
            readings.Add(Reading(2, 23, 125, 0, 118));
            readings[1].CPP = 55;
            readings.Add(Reading(3, 32, 0, 70));
            var threshold = new BPThreshold { AwakeSystolic = 135, AwakeDiastolic = 85, AsleepSystolic = 120, AsleepDiastolic = 70 };

            var builder = new BPDataPointCollectionBuilder(readings, new List<LANDENEXCentralBPData> { new LANDENEXCentralBPData { RecordId = 2 } },
                threshold, new BPThreshold { AwakeCpp = 50, AsleepCpp = 45 });

            // Reading 3 has a systolic of 0 and is expected in no systolic series, just as reading
            // 2, with a diastolic of 0, is left out of the diastolic series.
            Assert.Equal(new[] { 1, 2 }, builder.BrachialSysDataPoints.Select(p => p.SrNo));
            Assert.Equal(new[] { true, false }, builder.BrachialSysDataPoints.Select(p => p.IsAwake));
            Assert.All(builder.BrachialSysDataPoints, p => Assert.Equal(new[] { 135.0, 120.0 }, new[] { p.AwakeThreshold, p.AsleepThreshold }));
            Assert.Equal(new[] { 1, 3 }, builder.BrachialDiaDataPoints.Select(p => p.SrNo));
            Assert.Equal(Day.AddHours(32).ToOADate(), builder.BrachialDiaDataPoints[1].X);
            // Heart rate is 70 on all three readings, so unlike the pressure series none is left
            // out.
            Assert.Equal(3, builder.BrachialheartRateDataPoints.Count);
            // Reading 1 also has a central value (140), yet only reading 2, whose number matches
            // the one central record's RecordId, is expected to give a central point.
            Assert.Equal(118, Assert.Single(builder.CentralSysDataPoints).Y);
            var pulsePressure = Assert.Single(builder.CentralPulsePressureDataPoints);
            // Pulse-pressure thresholds come from the second BPThreshold's AwakeCpp and AsleepCpp,
            // not from the brachial threshold, and the single point comes from the CPP of 55 set
            // on reading 2.
            Assert.Equal(new[] { 50.0, 45.0 }, new[] { pulsePressure.AwakeThreshold, pulsePressure.AsleepThreshold });
            // The builder is expected to write the awake flag back onto every reading, including
            // reading 3, which appears in fewer series.
            Assert.Equal(new[] { true, false, true }, readings.Select(r => r.IsAwake));
        }

        [Theory]
        [InlineData(7, 22, 7, true)]
        [InlineData(7, 22, 21.99, true)]
        [InlineData(7, 22, 22, false)]
        [InlineData(7, 22, 3, false)]
        [InlineData(22, 7, 23, true)]
        [InlineData(22, 7, 12, false)]
        [InlineData(8, 8, 3, true)]
        public void IsAwake_runs_from_the_awake_time_up_to_the_sleep_time(double awake, double sleep, double hour, bool expected)
        {
            // The checked time is one day after Day, so only the time of day decides. 22h counts
            // as asleep because the sleep time is exclusive. A 22-to-7 window wraps past midnight,
            // so 23h is awake and 12h asleep. Equal awake and sleep times mean awake all day.
            Assert.Equal(expected, GraphHelper.Instance.IsAwake(Day.AddHours(awake), Day.AddHours(sleep), Day.AddDays(1).AddHours(hour)));
        }

        [Fact]
        public void GetThresholdLinePoints_marks_each_sleep_and_wake_change_in_the_study()
        {
            // End (36h) comes before start (10h) in the argument list; expected points are the
            // start at 10h, sleep at 22h, waking at 31h (07:00 next day) and the end at 36h, each
            // flagged with the state that holds from there.
            var points = GraphHelper.Instance.GetThresholdLinePoints(Day.AddHours(36), Day.AddHours(10), TimeSpan.FromHours(7), TimeSpan.FromHours(22));

            Assert.Equal(new[] { 10.0, 22, 31, 36 }, points.Select(p => (p.ReadingDateTime - Day).TotalHours));
            Assert.Equal(new[] { true, false, true, true }, points.Select(p => p.IsAwake));

            var constant = GraphHelper.Instance.GetThresholdLinePoints(Day.AddHours(36), Day.AddHours(10), TimeSpan.FromHours(7), TimeSpan.FromHours(7));
            // With equal awake and sleep times there is no change to mark, so only the start and
            // end points remain.
            Assert.Equal(2, constant.Count);
        }

        private static BPDataPoint Point(double hour, double value, bool tagged = false)
        {
            // Serial number 0, with the same 135 and 120 that Area passes to CreateSeries, so
            // point and series thresholds agree.
            return new BPDataPoint(0, Day.AddHours(hour), value, tagged, 135, 120);
        }

        private static List<BPDataPoint> Area(Collection<BPDataPoint> threshold, params BPDataPoint[] points)
        {
            var collection = new BPDataPointCollection();
            foreach (var point in points)
            {
                collection.Add(point);
            }

            Dictionary<int, List<BPDataPoint>> result;
            // Awake 7h, sleep 22h, awake threshold 135, asleep threshold 120; the threshold line
            // gives the steps the area has to follow.
            GraphHelper.Instance.CreateSeries(collection, out result, Day.AddHours(7), Day.AddHours(22), 135, 120, threshold);
            // Only series key 1 is inspected; an empty dictionary means no series was made.
            return result.Count == 0 ? null : result[1];
        }

        [Fact]
        public void CreateSeries_adds_the_point_where_the_readings_cross_the_threshold()
        {
            var line = new Collection<BPDataPoint> { Point(9, 135), Point(12, 135) };

            // 120 at 10h rising to 150 at 11h passes 135 halfway: 120 + 30 × 0.5 = 135 at 10.5h,
            // expected as a fake point between the two readings.
            var area = Area(line, Point(10, 120), Point(11, 150));

            Assert.Equal(3, area.Count);
            Assert.True(area[1].IsFake);
            Assert.Equal(135, area[1].Y, 6);
            Assert.Equal(Day.AddHours(10.5), area[1].ReadingDate);
            Assert.Equal(new double[] { 135, 135, 135 }, area.Select(p => p.Threshold));
        }

        [Fact]
        public void CreateSeries_adds_threshold_steps_where_sleep_starts_between_readings()
        {
            var line = new Collection<BPDataPoint> { Point(20, 135), Point(22, 135), Point(22, 120), Point(23, 120) };

            // Values fall from 110 at 21h to 100 at 23h, so the line is at 105 at 22h; two points
            // are expected there, one on each threshold (135 then 120), giving four in all.
            var area = Area(line, Point(21, 110), Point(23, 100));

            Assert.Equal(4, area.Count);
            Assert.Equal(Day.AddHours(22), area[1].ReadingDate);
            Assert.Equal(new double[] { 135, 135, 120, 120 }, area.Select(p => p.Threshold));
            Assert.Equal(105, area[1].Y, 6);
        }

        [Fact]
        public void CreateSeries_leaves_out_tagged_readings_and_spreads_a_single_point()
        {
            // A collection holding only a tagged reading yields no series at all.
            Assert.Null(Area(new Collection<BPDataPoint>(), Point(10, 140, true)));

            var area = Area(new Collection<BPDataPoint>(), Point(10, 140), Point(12, 150, true));

            // The tagged 12h reading is dropped, leaving one point; it is widened into three
            // points at 10h, 10h and 10.5h, all at 140, so the area has width.
            Assert.Equal(new[] { 10.0, 10, 10.5 }, area.Select(p => (p.ReadingDate - Day).TotalHours));
            Assert.All(area, p => Assert.Equal(140, p.Y));
            Assert.Equal(135, area[1].Threshold);
        }

        [Fact]
        public void CreateSeries_keeps_a_single_point_just_after_waking_within_the_study()
        {
            var area = Area(new Collection<BPDataPoint>(), Point(7.25, 140));

            // A lone point at 7.25h spreads forward to 7.75h, staying after the 7h wake time.
            Assert.Equal(new[] { 7.25, 7.25, 7.75 }, area.Select(p => (p.ReadingDate - Day).TotalHours));
        }

        [Fact]
        public void CreateSeries_keeps_a_single_last_point_just_before_sleep_within_the_study()
        {
            var area = Area(new Collection<BPDataPoint>(), Point(20, 150, true), Point(21.75, 140));

            // Here the lone untagged point at 21.75h spreads back to 21.25h instead; spreading
            // forward would reach 22.25h, past the 22h sleep time and past the last reading.
            Assert.Equal(new[] { 21.25, 21.75, 21.75 }, area.Select(p => (p.ReadingDate - Day).TotalHours));
        }
    }
}
