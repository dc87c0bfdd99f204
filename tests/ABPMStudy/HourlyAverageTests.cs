/*
 * Exercises HourlyAverageCalculator.Calculate. It takes the open study's readings, optional
 * brachial and central reference records, and a flag for central pressure. It returns one row per
 * clock hour, followed by a closing row over all readings. The tests build readings on a fixed day
 * through two helpers. They check row order, the rounded means in each value's First, the
 * reference means in Second, and which readings are left out of every mean.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElsaFen.LANDENEX.ABPMStudy;
using ElsaFen.LANDENEX.DataComponents;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.ABPMStudy
{
    public class HourlyAverageTests
    {
        /// <summary>
        /// Midnight base: the helpers add fractional hours to it, so 8.5 is 08:30 and 25.25 is
        /// 01:15 on the next day.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2024, 3, 5);

        /// <summary>
        /// The mean arterial value is (sys + 2·dia) / 3, rounded; for example 120/80 gives 106.67,
        /// which becomes 107. Central values default to 0, and the central test shows that such
        /// readings are left out of the central means.
        /// </summary>
        private static BPDataReading Reading(double hour, double sys, double dia, double hr = 60, bool isEvent = false, double cSys = 0, double cDia = 0) =>
            new BPDataReading
            {
                ReadingDateTime = Day.AddHours(hour),
                BrachialSysValue = sys,
                BrachialDiaValue = dia,
                HeartRate = hr,
                BrachialMAPValue = Math.Round((sys + 2 * dia) / 3),
                IsEvent = isEvent,
                CentralSysValue = cSys,
                CentralDiaValue = cDia
            };

        /// <summary>
        /// Reference records carry whole-number pressures and a fixed heart rate of 70; tagged ones
        /// are excluded from the reference means.
        /// </summary>
        private static BPRecord Record(double hour, int sys, int dia, bool tagged = false) =>
            new BPRecord { ReadingDateTime = Day.AddHours(hour), Systolic = sys, Diastolic = dia, HeartRate = 70, IsTagged = tagged };

        [Fact]
        public void AveragesEachClockHourFromTheFirstReadingThenAllReadings()
        {
            var rows = HourlyAverageCalculator.Calculate(new[]
            {
                Reading(8 + 10 / 60.0, 120, 80, 60),
                Reading(8 + 40 / 60.0, 130, 90, 70),
                Reading(10 + 5 / 60.0, 141, 85, 80)
            }, null, null, false);

            // There are 24 hourly rows starting at the first reading's hour (08:00 here), then one
            // row over all readings.
            Assert.Equal(25, rows.Count);
            var eight = rows[0];
            Assert.Equal(Day.AddHours(8), eight.HourDate);
            Assert.Equal(8, eight.Time);
            Assert.Equal("08:00", eight.Displaytime);
            // Only the two 08:xx readings fall in this row: 120 and 130 average to 125, 80 and 90
            // to 85, 60 and 70 to 65, and both pulse pressures are 40.
            Assert.Equal(2, eight.Total);
            Assert.True(eight.IsValidReading);
            Assert.Equal(125, eight.BrachialSysValue.First);
            Assert.Equal(85, eight.BrachialDiaValue.First);
            Assert.Equal(65, eight.HeartRate.First);
            Assert.Equal(40, eight.PP.First);
            Assert.Equal(8, eight.PPR.First); // (7.2 + 9.1) / 2 rounded

            var nine = rows[1];
            // An hour without readings still gets a row, but it is invalid and shows empty text.
            Assert.False(nine.IsValidReading);
            Assert.Equal(0, nine.Total);
            Assert.Equal(string.Empty, nine.BrachialSysValue.FirstDisplay);

            var all = rows.Last();
            // The all-readings row has Time -1 and is dated one day after the first hour. Its
            // systolic mean is (120 + 130 + 141) / 3 = 130.33, which rounds to 130.
            Assert.Equal(-1, all.Time);
            Assert.False(all.IsValidReading);
            Assert.Equal(3, all.Total);
            Assert.Equal(Day.AddHours(8).AddDays(1), all.HourDate);
            Assert.Equal(130, all.BrachialSysValue.First);
        }

        [Fact]
        public void EventsAndReadingsWithoutSystolicValueDoNotCount()
        {
            var rows = HourlyAverageCalculator.Calculate(new[]
            {
                Reading(9.1, 0, 0, isEvent: true),
                Reading(9.2, 200, 100, isEvent: true),
                Reading(9.3, 0, 70),
                Reading(9.5, 120, 80)
            }, null, null, false);

            // Both events are dropped whatever their values. The 0-systolic reading is dropped
            // whole, so its diastolic 70 does not pull the mean below 80.
            Assert.Equal(1, rows[0].Total);
            Assert.Equal(120, rows[0].BrachialSysValue.First);
            Assert.Equal(80, rows[0].BrachialDiaValue.First);
        }

        [Fact]
        public void NoReadingsGiveNoRows()
        {
            // When every reading is an event, the result is empty, with no all-readings row
            // either.
            Assert.Empty(HourlyAverageCalculator.Calculate(new[] { Reading(9, 150, 90, isEvent: true) }, null, null, true));
        }

        [Fact]
        public void HoursWrapPastMidnightAndSameClockHoursOfDifferentDaysAreAveragedTogether()
        {
            var rows = HourlyAverageCalculator.Calculate(new[]
            {
                Reading(22.5, 120, 80),
                Reading(25.25, 110, 70), // 01:15 next day
                Reading(46.5, 140, 90)   // 22:30 next day
            }, null, null, false);

            // Rows follow clock order from 22:00 and wrap to 00:00. The 22:30 readings of both
            // days share one row, so 120 and 140 average to 130.
            Assert.Equal(new[] { 22, 23, 0, 1 }, rows.Take(4).Select(r => r.Time));
            Assert.Equal(130, rows[0].BrachialSysValue.First);
            Assert.Equal(2, rows[0].Total);
            Assert.Equal(110, rows[3].BrachialSysValue.First);
        }

        [Fact]
        public void ComparesWithTheUntaggedReadingsOfTheReferenceStudy()
        {
            // The second argument holds the reference study's brachial records.
            var rows = HourlyAverageCalculator.Calculate(
                new[] { Reading(8.5, 130, 80), Reading(10.5, 120, 75) },
                new[] { Record(8.2, 120, 70), Record(8.4, 124, 74), Record(8.6, 200, 120, tagged: true), Record(9.5, 118, 72) },
                null,
                false);

            var eight = rows[0];
            // The tagged 200/120 record is skipped, so the reference mean is (120 + 124) / 2 = 122
            // and the difference is 130 − 122 = 8.
            Assert.Equal(122, eight.BrachialSysValue.Second);
            Assert.Equal(8, eight.BrachialSysValue.Difference);
            Assert.Equal("8", eight.BrachialSysValue.DifferenceDisplay);

            var nine = rows[1];
            Assert.True(nine.IsValidReading); // only the reference study has a reading at 09:00
            Assert.Equal(0, nine.Total);
            // A row with only a reference value shows that value but leaves the difference blank.
            Assert.Equal("118", nine.BrachialSysValue.SecondDisplay);
            Assert.Equal(string.Empty, nine.BrachialSysValue.DifferenceDisplay);
        }

        [Theory]
        [InlineData(true, 118, 78, 40)]
        [InlineData(false, 0, 0, 0)]
        public void CentralValuesCountOnlyWhenTheStudyHasCentralPressure(bool hasCentral, double cSys, double cDia, double cPp)
        {
            // The third argument carries central reference records. With the flag on, cSys
            // averages 116 and 120 to 118, cDia 77 and 79 to 78, and the central pulse pressures
            // 39 and 41 to 40; the third reading's zero central values are left out. With the flag
            // off, every central value is 0.
            var rows = HourlyAverageCalculator.Calculate(
                new[] { Reading(8.2, 130, 80, cSys: 116, cDia: 77), Reading(8.4, 132, 82, cSys: 120, cDia: 79), Reading(8.6, 134, 84) },
                null,
                new List<BPRecord> { Record(8.3, 110, 70) },
                hasCentral);

            Assert.Equal(cSys, rows[0].CentralSysValue.First);
            Assert.Equal(cDia, rows[0].CentralDiaValue.First);
            Assert.Equal(cPp, rows[0].CentralPulsePressure.First);
            Assert.Equal(hasCentral ? 110 : 0, rows[0].CentralSysValue.Second);
        }
    }
}
