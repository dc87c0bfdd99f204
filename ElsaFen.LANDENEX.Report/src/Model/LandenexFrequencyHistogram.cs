/*
 * Builds frequency histograms of blood-pressure readings in 5-unit bins for a report. The
 * constructor captures awake and asleep time ranges from the shared ABPStudyDataHelper instance,
 * and GetValidReading uses them to fetch filtered brachial or central readings through
 * StatisticsCalculationsModel. Each GetFrequencyHistogramPoints call first recomputes one shared X
 * range from a fixed set of readings and rebuilds the bins, so every chart gets the same axis. It
 * then zeroes the bins, counts the requested metric into them and sets integer percentages. The
 * list it returns is the instance's bin list, which is replaced by new Bin objects on the next
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Model;

namespace ElsaFen.LANDENEX.Report.Model
{
    public class LandenexFrequencyHistogram
    {
        /// <summary>
        /// Awake span, from the awake time to the asleep time, read from the helper once at
        /// construction.
        /// </summary>
        private readonly TimeRange m_awakeTime;
        /// <summary>
        /// Asleep span, the reverse of the awake span, from the asleep time back to the awake time.
        /// </summary>
        private readonly TimeRange m_asleepTime;
        /// <summary>
        /// Bins rebuilt by CalculateXMinAndXMaxForAllCharts on every request and filled by
        /// PutItemsInBin; since each request creates new Bin objects, a list returned earlier is
        /// not changed by later requests.
        /// </summary>
        private List<Bin> histogramBins = new List<Bin>();

        /// <summary>
        /// Lower edge of the shared axis, a multiple of 5 and never below 0; overwritten on each
        /// histogram request.
        /// </summary>
        public int XMin { get; set; }

        /// <summary>
        /// Upper edge of the shared axis, a multiple of 5 and at least 160; overwritten on each
        /// histogram request.
        /// </summary>
        public int XMax { get; set; }

        public LandenexFrequencyHistogram()
        {
            m_awakeTime = new TimeRange { DtStart = ABPStudyDataHelper.Instance.AwakeTime, DtEnd = ABPStudyDataHelper.Instance.AsleepTime };
            m_asleepTime = new TimeRange { DtStart = ABPStudyDataHelper.Instance.AsleepTime, DtEnd = ABPStudyDataHelper.Instance.AwakeTime };
        }

        /// <summary>
        /// Scans ten value sets: brachial and central systolic and diastolic for awake and asleep,
        /// plus overall brachial heart rate, pulse pressure, MAP and PRP1000, widening XMin and
        /// XMax as it goes. Augmentation values are not part of this scan, so the axis does not
        /// widen for them. Example: values spanning 62 to 187 give XMin 60 and XMax 190, so the
        /// bins run 60-65 up to 185-190.
        /// </summary>
        private void CalculateXMinAndXMaxForAllCharts()
        {
            XMin = 0;
            // Floor for the upper edge: the axis reaches at least 160 even when every reading is
            // lower.
            XMax = 160;
            var histogramPoints = new List<int>();
            var brachialData = GetValidReading(StatisticType.Awake, BPType.Brachial);
            brachialData.ToList().ForEach(c => histogramPoints.Add(c.Systolic));

            if (histogramPoints.Count > 0)
            {
                // This first set sets XMin outright, even above 0; later sets can only lower it.
                // If this set is empty, XMin stays 0, and any later lower value is negative and is
                // reset to 0 by GetXMinValue.
                XMin = histogramPoints.Min();
                if (histogramPoints.Max() > XMax)
                {
                    XMax = histogramPoints.Max();
                }
            }
            // The same list is reused for each set, so it must be cleared before the next set is
            // added.
            histogramPoints.Clear();
            brachialData.ToList().ForEach(c => histogramPoints.Add(c.Diastolic));

            if (histogramPoints.Count > 0)
            {
                if (XMin > histogramPoints.Min())
                {
                    XMin = histogramPoints.Min();
                }
                if (histogramPoints.Max() > XMax)
                {
                    XMax = histogramPoints.Max();
                }
            }
            histogramPoints.Clear();
            // Asleep brachial readings; like every set below, each one can only lower XMin or
            // raise XMax.
            var brachialDataAvg = GetValidReading(StatisticType.Asleep, BPType.Brachial);
            brachialDataAvg.ToList().ForEach(c => histogramPoints.Add(c.Systolic));
            if (histogramPoints.Count > 0)
            {
                if (XMin > histogramPoints.Min())
                {
                    XMin = histogramPoints.Min();
                }
                if (histogramPoints.Max() > XMax)
                {
                    XMax = histogramPoints.Max();
                }
            }
            histogramPoints.Clear();
            brachialDataAvg.ToList().ForEach(c => histogramPoints.Add(c.Diastolic));
            if (histogramPoints.Count > 0)
            {
                if (XMin > histogramPoints.Min())
                {
                    XMin = histogramPoints.Min();
                }
                if (histogramPoints.Max() > XMax)
                {
                    XMax = histogramPoints.Max();
                }
            }
            histogramPoints.Clear();
            // Central readings for the awake span.
            var centralData = GetValidReading(StatisticType.Awake, BPType.Central);
            centralData.ToList().ForEach(c => histogramPoints.Add(c.Systolic));
            if (histogramPoints.Count > 0)
            {
                if (XMin > histogramPoints.Min())
                {
                    XMin = histogramPoints.Min();
                }
                if (histogramPoints.Max() > XMax)
                {
                    XMax = histogramPoints.Max();
                }
            }
            histogramPoints.Clear();
            centralData.ToList().ForEach(c => histogramPoints.Add(c.Diastolic));
            if (histogramPoints.Count > 0)
            {
                if (XMin > histogramPoints.Min())
                {
                    XMin = histogramPoints.Min();
                }
                if (histogramPoints.Max() > XMax)
                {
                    XMax = histogramPoints.Max();
                }
            }
            histogramPoints.Clear();
            // Central readings for the asleep span.
            var centralDataAsleep = GetValidReading(StatisticType.Asleep, BPType.Central);
            centralDataAsleep.ToList().ForEach(c => histogramPoints.Add(c.Systolic));
            if (histogramPoints.Count > 0)
            {
                if (XMin > histogramPoints.Min())
                {
                    XMin = histogramPoints.Min();
                }
                if (histogramPoints.Max() > XMax)
                {
                    XMax = histogramPoints.Max();
                }
            }
            histogramPoints.Clear();
            centralDataAsleep.ToList().ForEach(c => histogramPoints.Add(c.Diastolic));
            if (histogramPoints.Count > 0)
            {
                if (XMin > histogramPoints.Min())
                {
                    XMin = histogramPoints.Min();
                }
                if (histogramPoints.Max() > XMax)
                {
                    XMax = histogramPoints.Max();
                }
            }
            histogramPoints.Clear();
            // Overall brachial readings add heart rate, pulse pressure, MAP and PRP1000, so those
            // charts share the pressure axis.
            var brachialDataRestricedToCriteria = GetValidReading(StatisticType.Overall, BPType.Brachial);
            brachialDataRestricedToCriteria.ToList().ForEach(c => histogramPoints.Add(c.HeartRate));
            if (histogramPoints.Count > 0)
            {
                if (XMin > histogramPoints.Min())
                {
                    XMin = histogramPoints.Min();
                }
                if (histogramPoints.Max() > XMax)
                {
                    XMax = histogramPoints.Max();
                }
            }
            histogramPoints.Clear();
            brachialDataRestricedToCriteria.ToList().ForEach(c => histogramPoints.Add(c.PulsePressure));
            if (histogramPoints.Count > 0)
            {
                if (XMin > histogramPoints.Min())
                {
                    XMin = histogramPoints.Min();
                }
                if (histogramPoints.Max() > XMax)
                {
                    XMax = histogramPoints.Max();
                }
            }
            histogramPoints.Clear();
            brachialDataRestricedToCriteria.ToList().ForEach(c => histogramPoints.Add(c.MeanArterialPressure));
            if (histogramPoints.Count > 0)
            {
                if (XMin > histogramPoints.Min())
                {
                    XMin = histogramPoints.Min();
                }
                if (histogramPoints.Max() > XMax)
                {
                    XMax = histogramPoints.Max();
                }
            }
            histogramPoints.Clear();
            brachialDataRestricedToCriteria.ToList().ForEach(c => histogramPoints.Add(c.PRP1000));
            if (histogramPoints.Count > 0)
            {
                if (XMin > histogramPoints.Min())
                {
                    XMin = histogramPoints.Min();
                }
                if (histogramPoints.Max() > XMax)
                {
                    XMax = histogramPoints.Max();
                }
            }
            // Rounds outward to multiples of 5, so every bin edge falls on a multiple of 5.
            XMin = GetXMinValue(XMin, 5);
            XMax = GetXMaxValue(XMax, 5);
            histogramBins = new List<Bin>();
            // Bins depend on the rounded range, so this must come after the rounding above.
            histogramBins = CreateBins(XMin, XMax);
        }

        /// <summary>
        /// Makes consecutive 5-wide bins from XMin to XMax; the parameters hide the properties of
        /// the same name. With XMin 60 and XMax 190 the loop stops at i = 185 and yields 26 bins;
        /// equal bounds yield none.
        /// </summary>
        private List<Bin> CreateBins(int XMin, int XMax)
        {
            var bins = new List<Bin>();
            for (var i = XMin; i <= (XMax - 5); i = i + 5)
            {
                var bin = new Bin() { Start = i, End = i + 5 };
                // Display label, for example "60-65".
                bin.BinRange = bin.Start + "-" + bin.End;
                bins.Add(bin);
            }
            return bins;
        }

        /// <summary>
        /// Counts each value into the bins by checking every bin, so the cost is values times bins.
        /// The first bin includes both edges and the others exclude their lower edge, so a value on
        /// a shared edge such as 65 lands once, in 60-65, and the lowest value, for example 60,
        /// still counts. A value outside every bin is counted in none, but it still counts in
        /// TotalReadings and in the percent denominator.
        /// </summary>
        private void PutItemsInBin(ref List<Bin> histogramBins, List<int> histogramPoints)
        {
            foreach (var item in histogramPoints)
            {
                foreach (var b in histogramBins)
                {
                    // Set on every bin only when at least one value exists; an empty list leaves
                    // TotalReadings as it was.
                    b.TotalReadings = histogramPoints.Count;
                    // Treats the bin whose Start equals the first bin's Start as the first bin;
                    // with 5-wide consecutive bins only one bin matches.
                    if (b.Start == histogramBins[0].Start)
                    {
                        if (item >= b.Start && item <= b.End)
                            b.Count = b.Count + 1;
                    }
                    else
                    {
                        if (item > b.Start && item <= b.End)
                            b.Count = b.Count + 1;
                    }
                }
            }

            foreach (var bin in histogramBins)
            {
                // A bin has a count only when values exist, so this guard also keeps the divisor
                // above zero.
                if (bin.Count > 0)
                {
                    var y = bin.Count;
                    // Integer division truncates: 1 of 3 readings gives 33, so the percents can
                    // add up to less than 100.
                    bin.Percent = (y * 100) / histogramPoints.Count;
                }
            }
        }

        /// <summary>
        /// Returns the bins for one metric. The readings come from the given BP type and statistic
        /// type (brachial and overall by default), while the axis always comes from the fixed sets
        /// scanned in CalculateXMinAndXMaxForAllCharts. That scan must run first because it
        /// replaces histogramBins. A bpStatisticType with no case below returns the new bins with
        /// no counts.
        /// </summary>
        public List<Bin> GetFrequencyHistogramPoints(BPStatisticType bpStatisticType, BPType bPType = BPType.Brachial, StatisticType statisticType = StatisticType.Overall)
        {
            try
            {
                var histogramPoints = new List<int>();
                var brachialData = GetValidReading(statisticType, bPType);
                CalculateXMinAndXMaxForAllCharts();
                switch (bpStatisticType)
                {
                    case BPStatisticType.Systolic:
                        brachialData.ToList().ForEach(c => histogramPoints.Add(c.Systolic));
                        // Zeroes counts and percents before counting so the bins begin empty.
                        foreach (var b in histogramBins)
                        {
                            b.Count = 0;
                            b.Percent = 0;
                        }
                        PutItemsInBin(ref histogramBins, histogramPoints);
                        break;
                    case BPStatisticType.Diastolic:
                        brachialData.ToList().ForEach(c => histogramPoints.Add(c.Diastolic));
                        foreach (var b in histogramBins)
                        {
                            b.Count = 0;
                            b.Percent = 0;
                        }
                        PutItemsInBin(ref histogramBins, histogramPoints);
                        break;
                    case BPStatisticType.HeartRate:
                        brachialData.ToList().ForEach(c => histogramPoints.Add(c.HeartRate));
                        foreach (var b in histogramBins)
                        {
                            b.Count = 0;
                            b.Percent = 0;
                        }
                        PutItemsInBin(ref histogramBins, histogramPoints);
                        break;
                    case BPStatisticType.PulsePressure:
                        brachialData.ToList().ForEach(c => histogramPoints.Add(c.PulsePressure));
                        foreach (var b in histogramBins)
                        {
                            b.Count = 0;
                            b.Percent = 0;
                        }
                        PutItemsInBin(ref histogramBins, histogramPoints);
                        break;
                    case BPStatisticType.MeanArterialPressure:
                        brachialData.ToList().ForEach(c => histogramPoints.Add(c.MeanArterialPressure));
                        foreach (var b in histogramBins)
                        {
                            b.Count = 0;
                            b.Percent = 0;
                        }
                        PutItemsInBin(ref histogramBins, histogramPoints);
                        break;
                    case BPStatisticType.AugmentationIndex:
                        brachialData.ToList().ForEach(c => histogramPoints.Add(c.AugmentationIndex));
                        foreach (var b in histogramBins)
                        {
                            b.Count = 0;
                            b.Percent = 0;
                        }
                        PutItemsInBin(ref histogramBins, histogramPoints);
                        break;
                    case BPStatisticType.AugmentationIndexAt75BPM:
                        brachialData.ToList().ForEach(c => histogramPoints.Add(c.AugmentationIndex_75));
                        foreach (var b in histogramBins)
                        {
                            b.Count = 0;
                            b.Percent = 0;
                        }
                        PutItemsInBin(ref histogramBins, histogramPoints);
                        break;
                    case BPStatisticType.AugmentationPressure:
                        brachialData.ToList().ForEach(c => histogramPoints.Add(c.AugmentationPressure));
                        foreach (var b in histogramBins)
                        {
                            b.Count = 0;
                            b.Percent = 0;
                        }
                        PutItemsInBin(ref histogramBins, histogramPoints);
                        break;
                    case BPStatisticType.PRP:
                        brachialData.ToList().ForEach(c => histogramPoints.Add(c.PRP1000));
                        foreach (var b in histogramBins)
                        {
                            b.Count = 0;
                            b.Percent = 0;
                        }
                        PutItemsInBin(ref histogramBins, histogramPoints);
                        break;
                }
                // Returns the instance's own list, not a copy.
                return histogramBins;
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Rounds a non-negative value up to the next multiple of step: 187 % 5 = 2, so 187 + 3 =
        /// 190; 185 stays 185. A negative value has a non-positive remainder and is returned
        /// unchanged.
        /// </summary>
        private int GetXMaxValue(int XMax, int step)
        {
            var value = 0;
            if ((XMax % step) > 0)
            {
                value = XMax + (step - XMax % step);
            }
            else
            {
                value = XMax;
            }
            return value;
        }

        /// <summary>
        /// Rounds down to a multiple of step, with negatives clamped to 0: 62 becomes 60, 65 stays
        /// 65, -3 becomes 0.
        /// </summary>
        private int GetXMinValue(int XMin, int step)
        {
            var value = 0;
            if (XMin < 0)
            {
                value = 0;
            }
            else if ((XMin % step) > 0)
            {
                value = XMin - XMin % step;
            }
            else
            {
                value = XMin;
            }
            return value;
        }

        /// <summary>
        /// Picks the awake or asleep span for those statistic types and null for any other, such as
        /// Overall. It takes brachial or central readings from the helper, or an empty list for any
        /// other BP type, and returns what GetValidBpReadings keeps.
        /// </summary>
        private IEnumerable<BPRecord> GetValidReading(StatisticType statisticType, BPType bpType)
        {
            try
            {
                var calculationsModel = new StatisticsCalculationsModel();
                TimeRange timeRange = null;
                if (statisticType == StatisticType.Awake)
                {
                    timeRange = m_awakeTime;
                }
                else if (statisticType == StatisticType.Asleep)
                {
                    timeRange = m_asleepTime;
                }
                IEnumerable<BPRecord> readings = new List<BPRecord>();
                switch (bpType)
                {
                    case BPType.Brachial:
                        readings = ABPStudyDataHelper.Instance.BrachialBPDataReadings;
                        break;
                    case BPType.Central:
                        readings = ABPStudyDataHelper.Instance.CentralBPDataReadings;
                        break;
                }
                var validList = calculationsModel.GetValidBpReadings(readings, timeRange, statisticType);
                // The calculations model is disposed once the filtered readings are obtained.
                calculationsModel.Dispose();
                calculationsModel = null;
                return validList;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
