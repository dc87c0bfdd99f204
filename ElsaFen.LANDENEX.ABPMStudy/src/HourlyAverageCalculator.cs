/*
 * Averages a study's valid readings, and a reference study's records, per clock hour over 24 rows
 * and once more over all of them. Calculate filters and sorts the inputs, builds each row's header
 * from the hour of the first reading, and hands the matching readings to Fill. Fill sets each
 * measure's First value from the study and its Second value from the reference, always through
 * Average, which ignores values of zero or below.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.ABPMStudy
{
    /// <summary>
    /// Hourly averages of a study (and of a reference study): 24 rows, one per clock hour starting with the hour of the
    /// first reading, then one row of all readings. Only readings (no events) with a systolic value count.
    /// </summary>
    public static class HourlyAverageCalculator
    {
        public static IList<HourlyAverage> Calculate(IEnumerable<BPDataReading> readings, IEnumerable<BPRecord> referenceReadings, IEnumerable<BPRecord> referenceCentralReadings, bool hasCentral)
        {
            // Events and readings without a systolic value are dropped. Sorting makes study[0] the
            // earliest reading, which fixes the hour of the first row.
            var study = readings.Where(r => !r.IsEvent && r.BrachialSysValue > 0).OrderBy(r => r.ReadingDateTime).ToList();
            var reference = Valid(referenceReadings);
            var referenceCentral = Valid(referenceCentralReadings);
            var result = new List<HourlyAverage>();
            // With no study readings the list is empty, with no summary row, even when reference
            // records exist.
            if (study.Count == 0)
            {
                return result;
            }

            var first = study[0].ReadingDateTime;
            // The first row starts on the whole hour of the first reading: a first reading at
            // 22:37 gives rows 22:00, 23:00, 00:00 … 21:00.
            var start = new DateTime(first.Year, first.Month, first.Day, first.Hour, 0, 0);
            for (int i = 0; i < 24; i++)
            {
                var hourDate = start.AddHours(i);
                // Readings are matched by clock hour only, not by date, so readings from different
                // days in the same hour share one row.
                var inHour = study.Where(r => r.ReadingDateTime.Hour == hourDate.Hour).ToList();
                var referenceInHour = reference.Where(r => r.ReadingDateTime.Hour == hourDate.Hour).ToList();
                var referenceCentralInHour = referenceCentral.Where(r => r.ReadingDateTime.Hour == hourDate.Hour).ToList();
                var row = new HourlyAverage
                {
                    HourDate = hourDate,
                    Time = hourDate.Hour,
                    Displaytime = hourDate.ToString("HH:mm", CultureInfo.InvariantCulture),
                    Total = inHour.Count,
                    IsValidReading = inHour.Count > 0 || referenceInHour.Count > 0
                };
                Fill(row, inHour, referenceInHour, referenceCentralInHour, hasCentral);
                result.Add(row);
            }

            // The summary row has Time -1 and a date one day after start, which set it apart from
            // the 24 hour rows.
            var all = new HourlyAverage
            {
                HourDate = start.AddDays(1),
                Time = -1,
                Displaytime = "All",
                Total = study.Count,
                IsValidReading = false
            };
            Fill(all, study, reference, referenceCentral, hasCentral);
            result.Add(all);
            return result;
        }

        private static void Fill(HourlyAverage row, IList<BPDataReading> study, IList<BPRecord> reference, IList<BPRecord> referenceCentral, bool hasCentral)
        {
            row.BrachialSysValue.First = Average(study, r => r.BrachialSysValue);
            row.BrachialDiaValue.First = Average(study, r => r.BrachialDiaValue);
            row.HeartRate.First = Average(study, r => r.HeartRate);
            // A reading whose diastolic value is equal to or above its systolic value gives zero
            // or less here, and Average leaves it out.
            row.PP.First = Average(study, r => r.BrachialSysValue - r.BrachialDiaValue);
            // Systolic times heart rate over 1000: 120 and 70 give 8.4. The 1000.0 keeps the
            // division in floating point.
            row.PPR.First = Average(study, r => r.BrachialSysValue * r.HeartRate / 1000.0);
            row.MAP.First = Average(study, r => r.BrachialMAPValue);

            row.BrachialSysValue.Second = Average(reference, r => r.Systolic);
            row.BrachialDiaValue.Second = Average(reference, r => r.Diastolic);
            row.HeartRate.Second = Average(reference, r => r.HeartRate);
            row.PP.Second = Average(reference, r => r.Systolic - r.Diastolic);
            row.PPR.Second = Average(reference, r => r.Systolic * r.HeartRate / 1000.0);
            row.MAP.Second = Average(reference, r => r.MeanArterialPressure);

            if (hasCentral)
            {
                // Only readings with a central systolic value count toward the central averages.
                var central = study.Where(r => r.CentralSysValue > 0).ToList();
                row.CentralSysValue.First = Average(central, r => r.CentralSysValue);
                row.CentralDiaValue.First = Average(central, r => r.CentralDiaValue);
                row.CentralPulsePressure.First = Average(central, r => r.CentralSysValue - r.CentralDiaValue);
                row.CentralSysValue.Second = Average(referenceCentral, r => r.Systolic);
                row.CentralDiaValue.Second = Average(referenceCentral, r => r.Diastolic);
                row.CentralPulsePressure.Second = Average(referenceCentral, r => r.Systolic - r.Diastolic);
            }
        }

        private static List<BPRecord> Valid(IEnumerable<BPRecord> records)
        {
            // A null sequence counts as empty. Tagged records and records without a systolic value
            // are dropped.
            return (records ?? Enumerable.Empty<BPRecord>()).Where(r => !r.IsTagged && r.Systolic > 0).ToList();
        }

        private static double Average<T>(ICollection<T> items, Func<T, double> value)
        {
            var values = items.Select(value).Where(v => v > 0).ToList();
            // Values 120, 121 and 0 average 120.5, because the 0 is ignored, and 120.5 rounds to
            // 121. If no value is positive the result is 0.
            return values.Count == 0 ? 0 : Math.Round(values.Average(), MidpointRounding.AwayFromZero);
        }
    }
}
