/*
 * Tests the view helpers that turn awake and sleep hour strings and special times into date
 * ranges, fill the combo box lists, and move pre-study blood pressure readings between patient
 * records and the clinic and out-of-clinic slots. Each test builds a helper, drives it through its
 * public update, fill, load or save call, and checks the collections, ranges or records that
 * result. Expected times are built from DateTime.Today, so they match only while the test runs
 * within one day.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.ViewHelper;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.ViewHelper
{
    public class ViewHelperTests
    {
        /// <summary>
        /// Builds an observer from one awake hour, one sleep hour and any special times, so the
        /// theory below can check one parsed hour at a time.
        /// </summary>
        private static TimeRangeObserver Observe(string awake, string sleep, params SpecialTime[] specials)
        {
            var observer = new TimeRangeObserver();
            observer.UpdateTimeSlice(new TimeIntervals { SelectedHour = awake }, new TimeIntervals { SelectedHour = sleep },
                new ObservableCollection<SpecialTime>(specials));
            return observer;
        }

        [Fact]
        public void TimeRangeObserver_turns_the_hours_and_special_times_into_ranges()
        {
            var start = new DateTime(2026, 3, 1, 9, 0, 0);
            var observer = new TimeRangeObserver();
            var raised = new List<string>();
            // Records every PropertyChanged name in order, so the final assertion checks both
            // which properties are raised and in what sequence.
            observer.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            observer.UpdateTimeSlice(new TimeIntervals { SelectedHour = "7:30" }, new TimeIntervals { SelectedHour = "22:00" },
                new ObservableCollection<SpecialTime> { new SpecialTime { Startime = start, EndTime = start.AddHours(2) } });

            // The sleep range runs from the sleep hour to the awake hour on the same day: with
            // 22:00 and 7:30, DtStart is today at 22:00 and DtEnd is today at 7:30, earlier than
            // DtStart.
            Assert.Equal(DateTime.Today.AddHours(22), observer.SleepTimeRange.DtStart);
            Assert.Equal(DateTime.Today.AddHours(7.5), observer.SleepTimeRange.DtEnd);
            // The special time becomes the only interval and keeps its own start and end, not
            // moved to today.
            var range = Assert.Single(observer.TimeIntervals);
            Assert.Equal(start, range.DtStart);
            Assert.Equal(start.AddHours(2), range.DtEnd);
            Assert.Equal(new[] { "TimeIntervals", "SleepTimeRange" }, raised);
        }

        /// <summary>
        /// Hours are read as H:MM with a half hour as .5, so 10:30 gives 10.5; empty, null or
        /// non-time text gives today at midnight instead of an exception.
        /// </summary>
        [Theory]
        [InlineData("10:30", 10.5)]
        [InlineData("0:30", 0.5)]
        [InlineData("23:00", 23)]
        [InlineData("", 0)]
        [InlineData(null, 0)]
        [InlineData("late", 0)]
        public void TimeRangeObserver_reads_half_hours_and_falls_back_to_midnight(string sleep, double hours)
        {
            Assert.Equal(DateTime.Today.AddHours(hours), Observe("7:00", sleep).SleepTimeRange.DtStart);
        }

        [Fact]
        public void TimeIntervalCollection_fills_the_combo_lists()
        {
            var lists = new TimeIntervalCollection();
            // The first argument becomes the leading empty choice and the second is appended to
            // each minute count.
            lists.FillIntervalCollection("None", "mins");
            Assert.Equal(new[] { "None", "5 mins", "10 mins", "15 mins", "20 mins", "30 mins", "45 mins", "60 mins", "90 mins", "120 mins" },
                lists.IntervalCollection);

            lists.FillQcCollection("None");
            // 50 entries: the empty choice plus 49 half-hour steps from 0:00 up to and including
            // 24:00.
            Assert.Equal(50, lists.HourValueCollection.Count);
            Assert.Equal(new[] { "None", "0:00", "0:30", "1:00" }, lists.HourValueCollection.Take(4));
            Assert.Equal(new[] { "23:30", "24:00" }, lists.HourValueCollection.Skip(48));

            // This call replaces the list instead of adding to it: the count drops to 49 because
            // the list now stops at 23:30.
            lists.FillHourValueCollection("None");
            Assert.Equal(49, lists.HourValueCollection.Count);
            Assert.Equal("23:30", lists.HourValueCollection.Last());

            Assert.Equal(new[] { 160, 180, 200, 220, 240, 260, 280 }, lists.FillMaxPressureCollection());
            Assert.Equal(Enumerable.Range(1, 24), lists.FillDurationCollection());
            // Unlike the string lists, these are 48 DateTime values for today with no empty
            // choice, ending at 23:30.
            var times = lists.FillTimeValueCollection();
            Assert.Equal(48, times.Count);
            Assert.Equal(DateTime.Today.AddHours(23.5), times.Last());
        }

        private static LANDENEXPreStudyBPReading Reading(string no, string sys, string dia, string date = null)
        {
            return new LANDENEXPreStudyBPReading { No = no, Systolic = sys, Diastolic = dia, BPReadingDate = date };
        }

        [Fact]
        public void PreStudyBpReadings_load_and_save_the_five_readings()
        {
            var date = new DateTime(2026, 2, 3, 8, 15, 0);
            // The date text is written in the current culture, so the load and save round trip
            // holds under whatever culture runs the tests.
            var text = date.ToString(System.Threading.Thread.CurrentThread.CurrentCulture);
            var readings = new PreStudyBpReadings();
            // Readings are matched by No regardless of case: 1a fills the a values and date of
            // in-clinic slot 1, 1B its b values, and 1 goes to out-of-clinic slot 1; slot 2 gets
            // nothing, leaving empty strings and a null date.
            readings.LoadPreStudyBpReading(new Collection<LANDENEXPreStudyBPReading>
            {
                Reading("1a", "140", "90", text), Reading("1B", "138", "88"), Reading("1", "130", "80", text)
            });

            Assert.Equal("138", readings.PreStudyBpReadingInClinic1.SysB);
            Assert.Equal(date, readings.PreStudyBpReadingInClinic1.PreStudyDate);
            Assert.Equal(string.Empty, readings.PreStudyBpReadingInClinic2.SysA);
            Assert.Null(readings.PreStudyBpReadingInClinic2.PreStudyDate);

            // Saving stamps each record with the given patient program id and writes No in lower
            // case; here the two in-clinic rows come before the out-of-clinic one and empty slots
            // give no record.
            var saved = readings.SavePreBpReading(42);
            Assert.Equal(new[] { "1a", "1b", "1" }, saved.Select(r => r.No));
            Assert.All(saved, r => Assert.Equal(42, r.PatientProgramID));
            Assert.Equal(new[] { "InClinic", "InClinic", "OutOFClinic" }, saved.Select(r => r.BPReadingAt));
            Assert.Equal("88", saved[1].Diastolic);
            Assert.Equal(text, saved[2].BPReadingDate);
        }

        [Fact]
        public void PreStudyBpReadings_save_a_reading_with_only_a_date_and_no_b_reading_out_of_clinic()
        {
            // An in-clinic slot with only a date is saved as both its a and b records with empty
            // values, while an out-of-clinic slot holding only a b systolic value is not saved at
            // all.
            var readings = new PreStudyBpReadings();
            readings.PreStudyBpReadingInClinic3.PreStudyDate = new DateTime(2026, 2, 3);
            readings.PreStudyBpReadingOutClinic2.SysB = "120";

            var saved = readings.SavePreBpReading(1);
            Assert.Equal(new[] { "3a", "3b" }, saved.Select(r => r.No));
            Assert.Equal(string.Empty, saved[0].Systolic);
        }
    }
}
