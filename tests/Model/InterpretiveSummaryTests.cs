/*
 * Builds a day of hourly blood-pressure readings and feeds them to InterpretiveSummaryModel. For
 * the adult JNC and ESH guidelines it checks the statement keys, their order and the dipper flag.
 * It also checks that statement text carries the level and the 24-hour means, and that the
 * paediatric Wuhl and Soergel summaries give the dip statement and text from a standard set by
 * hand. Each reading is passed twice, as a BPRecord and as a string-typed AWPBPData in the study.
 * InitializeStandards runs before the adult statements are asked for.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Model;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.Model
{
    public class InterpretiveSummaryTests
    {
        /// <summary>
        /// Shares the day with StatisticsTests so both sets of tests use the same timestamps.
        /// </summary>
        private static readonly DateTime Day = StatisticsTests.Day;

        /// <summary>
        /// Hourly readings: awake 08:00-21:00 (14, the first one may differ), asleep 22:00-06:00 (9).
        /// </summary>
        private static InterpretiveSummaryModel Summary(InterpretiveSummaryOptions option, int[] first, int[] awake, int[] asleep, bool whiteCoat = false, int awakeCount = 14)
        {
            // Awake hours are 8 up to 7 + awakeCount, and only hour 8 takes "first". The time is
            // Day + 8 + i + 14 - awakeCount, so with 13 awake readings they start at 09:00, while
            // the asleep readings stay at 22:00 to 06:00. A null asleep array adds no readings,
            // and record ids count from 1.
            var readings = Enumerable.Range(8, awakeCount).Select(h => h == 8 ? first : awake)
                .Concat(Enumerable.Repeat(asleep, asleep == null ? 0 : 9))
                .Select((bp, i) => new BPRecord { RecordId = i + 1, ReadingDateTime = Day.AddHours(8 + i + 14 - awakeCount), Systolic = bp[0], Diastolic = bp[1], HeartRate = 70 })
                .ToList();
            // The study holds the same readings as strings, with dates in the current culture,
            // untagged and with error code 0.
            var study = new LANDENEXPatientProgram();
            foreach (var r in readings)
            {
                study.BrachialBPData.Add(new AWPBPData
                {
                    RecordId = r.RecordId, Systolic = r.Systolic.ToString(), Diastolic = r.Diastolic.ToString(), HeartRate = "70",
                    ReadingDate = r.ReadingDateTime.ToString(CultureInfo.CurrentCulture), IsTagged = "False", ErrorCode = "0"
                });
            }

            var model = new InterpretiveSummaryModel { CurrentSummaryOptions = option };
            // Passes awake at 07:00 and sleep at 22:00 with the readings and study; the readings
            // at 22:00 and after count as asleep in the worked cases.
            model.InitializeSummaryModel(whiteCoat, Day.AddHours(7), Day.AddHours(22), readings, study);
            return model;
        }

        /// <summary>
        /// Blood pressures as {systolic, diastolic}; the A and B sets are the two worked cases
        /// described below.
        /// </summary>
        private static readonly int[] A140_80 = { 140, 80 }, A110_70 = { 110, 70 }, B160_100 = { 160, 100 }, B130_80 = { 130, 80 }, B125_80 = { 125, 80 };

        // A: 24 h 2950/23 = 128, 1750/23 = 76; awake 140/80; asleep 110/70; dip 21.4 %.
        // B: 24 h 2975/23 = 129, 1860/23 = 81; awake 1850/14 = 132, 1140/14 = 81 with a first hour
        // up to 160/100 (white coat); asleep 125/80; dip 5.4 %.
        public static IEnumerable<object[]> Cases => new[]
        {
            new object[] { InterpretiveSummaryOptions.JNC, A140_80, A140_80, A110_70, false, 14, true,
                "NoJncSummaryAvailable NormOverAllMean SysHighAwakeMean JncMaybe NormAsleepMean ValidTest" },
            new object[] { InterpretiveSummaryOptions.JNC, B160_100, B130_80, B125_80, true, 14, false,
                "NoJncSummaryAvailable DiasHighOverAllMean JncPriorRisk NormAwakeMean HighAsleepMean WhiteCoatPresent ValidTest" },
            new object[] { InterpretiveSummaryOptions.JNC, A140_80, A140_80, A110_70, false, 13, false, "NoValidTest" },
            new object[] { InterpretiveSummaryOptions.ESH, A140_80, A140_80, A110_70, false, 14, true,
                "NoEshSummaryAvailable CaseA_NormalBothSystolicAndDiastolic HighSystolicStatmentAwake NormalDystolicStatmentAwake NormalSystolicStatmentAsleep HighDystolicStatmentAsleep ValidTest" }
        };

        [Theory]
        [MemberData(nameof(Cases))]
        public void Adult_summaries_give_the_statements_of_their_guideline(InterpretiveSummaryOptions option, int[] first, int[] awake, int[] asleep, bool whiteCoat, int awakeCount, bool dipper, string statements)
        {
            var model = Summary(option, first, awake, asleep, whiteCoat, awakeCount);

            model.InitializeStandards();
            model.GetSummaryStatments();

            // Compared as a sequence, so the order of the statements matters, not just which ones
            // appear.
            Assert.Equal(statements.Split(' '), model.SummaryStatments.Keys);
            Assert.Equal(dipper, model.IsDipper);
        }

        [Fact]
        public void Statement_text_takes_the_level_and_the_24_hour_means()
        {
            var model = Summary(InterpretiveSummaryOptions.JNC, A140_80, A140_80, A110_70);
            model.InitializeStandards();

            // "{0}" gets the level and "{1}" the 24-hour means; in case A, 2950/23 and 1750/23
            // give 128/76.
            Assert.Equal("normal (128/76)", model.GetStatment(SummaryStatment.AvgOverall24Hrs, "{0} ({1})"));
            // The first JNC standard's systolic limit, as text.
            Assert.Equal("<  130/80", model.Jnc.Standards.First().Systolic);
        }

        // The paediatric reference values come from the database; here the standard is given, and
        // the study decides the dip statement (no asleep reading: indeterminate).
        [Theory]
        [InlineData(InterpretiveSummaryOptions.Wuhl, true, "ValidTest", "24 hour above (128/76)")]
        [InlineData(InterpretiveSummaryOptions.Soergel, false, "NoDipIndeterminate", "24 hour above (140/80)")]
        public void Paediatric_summaries_give_the_dip_statement_and_the_standard_text(InterpretiveSummaryOptions option, bool withNight, string statement, string text)
        {
            var model = Summary(option, A140_80, A140_80, withNight ? A110_70 : null);
            // Both paediatric models derive from InterpretiveSummaryBase; the chosen one is put in
            // both slots below, so the option decides which one is read.
            var paediatric = option == InterpretiveSummaryOptions.Wuhl ? (InterpretiveSummaryBase)new WuhlSummaryModel() : new SoregelSummaryModel();
            paediatric.SummaryStatmentDictionary = new Dictionary<string, string>();
            // The 24-hour means and their status are set by hand here, not computed from the
            // readings: 128/76 with night readings, 140/80 without.
            paediatric.PediatricBpStandard = new PediatricBpStandard
            {
                ActualOverallSystolic = withNight ? 128 : 140, ActualOverallDiatoslic = withNight ? 76 : 80, OverallSystolicBpStatus = PediatricBpStauts.Above
            };
            model.Wuhl = model.Sorgel = paediatric;

            model.GetSummaryStatments();

            // Only the dip statement is made: "ValidTest" when there are asleep readings,
            // "NoDipIndeterminate" when there are none.
            Assert.Equal(new[] { statement }, model.SummaryStatments.Keys);
            Assert.Equal(withNight, model.IsDipper);
            // The four placeholders take the period text, the status and the systolic and
            // diastolic means, giving e.g. "24 hour above (128/76)".
            Assert.Equal(text, model.GetPediatricBpStatment("{0} {1} ({2}/{3})", StatisticType.OverAll,
                option == InterpretiveSummaryOptions.Wuhl ? PediatricBpReference.Wuhl : PediatricBpReference.Soergel, true));
        }
    }
}
