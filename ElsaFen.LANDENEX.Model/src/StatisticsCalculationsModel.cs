namespace ElsaFen.LANDENEX.Model
{
    #region NameSpaces

    using System;
    using System.Collections.ObjectModel;

    using ElsaFen.LANDENEX.CommonFunctions;
    using ElsaFen.LANDENEX.DataComponents;
    using ElsaFen.LANDENEX.Domain.Helpers;
    using ElsaFen.LANDENEX.Helper;

    using System.Collections.Generic;
    using System.Linq;

    #endregion

    /// <summary>
    /// This class contains operations for Statistics.
    /// </summary>
    public class StatisticsCalculationsModel : IDisposable
    {
       #region Constants

        /// <summary>
        /// Marker for a derived field that holds no usable number: readings whose pulse pressure,
        /// mean arterial pressure or augmentation value equals it are skipped by the mean,
        /// deviation, maximum and threshold code. Its negation, -9999, is what GetBPReadingMean
        /// returns for an augmentation statistic with no usable reading. The positive value is what
        /// CalculateAsleepDip stores when a dip cannot be computed.
        /// </summary>
        private const int INVALID9999 = 9999;

        #endregion

        #region Variables

        #endregion

        #region Properties

        public long ValidBBPReadingsCount { get; set; }

        #endregion

        #region Constructor/Destructor

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the BP reading mean.
        /// </summary>
        /// <param name="bpReadings">The BP readings.</param>
        /// <param name="bpStatisticType">Type of the bp statistic.</param>
        /// <returns></returns>
        /// <exception cref="Helper.LANDENEXApplicationException"></exception>
        public double GetBPReadingMean(List<BPRecord> bpReadings, BPStatisticType bpStatisticType)
        {
            // Any exception here, including one caused by a null list, comes back as
            // LANDENEXDbContextException. The other public methods rethrow that type unchanged, so
            // it reaches their callers without a second wrapper.
            try
            {
                // Systolic, diastolic and heart rate are averaged over every reading in the list
                // with no marker filter. The derived statistics first drop readings whose field
                // equals INVALID9999 and call the helper only when at least one value is left.
                // Example: pulse pressures 40, 9999 and 50 give the helper the list 40, 50.
                switch (bpStatisticType)
                {
                    case BPStatisticType.Systolic:
                        return HelperFunctions.GetMean(bpReadings.Select(t => t.Systolic).ToList());

                    case BPStatisticType.Diastolic:
                        return HelperFunctions.GetMean(bpReadings.Select(t => t.Diastolic).ToList());

                    case BPStatisticType.HeartRate:
                        return HelperFunctions.GetMean(bpReadings.Select(t => t.HeartRate).ToList());

                    // When every pulse pressure is INVALID9999 this case breaks out and the method
                    // returns 0, the same as for mean arterial pressure below.
                    case BPStatisticType.PulsePressure:
                        if (bpReadings.Count(x => x.PulsePressure != INVALID9999) > 0)
                        {
                            return HelperFunctions.GetMean((from bpReading in bpReadings where bpReading.PulsePressure != INVALID9999 select bpReading.PulsePressure).ToList());
                        }
                        break;
                    case BPStatisticType.MeanArterialPressure:
                        if (bpReadings.Count(x => x.MeanArterialPressure != INVALID9999) > 0)
                        {
                            return HelperFunctions.GetMean((from bpReading in bpReadings where bpReading.MeanArterialPressure != INVALID9999 select bpReading.MeanArterialPressure).ToList());
                        }
                        break;
                    // The augmentation cases differ from pulse pressure and mean arterial
                    // pressure: with no usable value they return -INVALID9999 rather than 0.
                    // FillBPReadingsStatistics compares the mean against that value to decide
                    // whether to set DisplayMean.
                    case BPStatisticType.AugmentationPressure:
                        if (bpReadings.Count(x => x.AugmentationPressure != INVALID9999) > 0)
                        {
                            return HelperFunctions.GetMean((from bpReading in bpReadings where bpReading.AugmentationPressure != INVALID9999 select bpReading.AugmentationPressure).ToList());
                        }
                        else
                        {
                            return -INVALID9999;
                        }
                    case BPStatisticType.AugmentationIndex:
                        if (bpReadings.Count(x => x.AugmentationIndex != INVALID9999) > 0)
                        {
                            return HelperFunctions.GetMean((from bpReading in bpReadings where bpReading.AugmentationIndex != INVALID9999 select bpReading.AugmentationIndex).ToList());
                        }
                        else
                        {
                            return -INVALID9999;
                        }
                    case BPStatisticType.AugmentationIndex_75:
                        if (bpReadings.Count(x => x.AugmentationIndex_75 != INVALID9999) > 0)
                        {
                            return HelperFunctions.GetMean((from bpReading in bpReadings where bpReading.AugmentationIndex_75 != INVALID9999 select bpReading.AugmentationIndex_75).ToList());
                        }
                        else
                        {
                            return -INVALID9999;
                        }
                }

                // Reached only by pulse pressure or mean arterial pressure with no usable value,
                // or by a statistic type the switch does not list.
                return 0;
            }
            catch (Exception ex)
            {
                throw new LANDENEXDbContextException(ex);
            }
        }

        /// <summary>
        /// Gets the BP reading standard deviation.
        /// </summary>
        /// <param name="bpReadings">The BP readings.</param>
        /// <param name="bpType">Type of the bp.</param>
        /// <param name="bpStatisticType">Type of the bp statistic.</param>
        /// <returns></returns>
        /// <exception cref="Helper.LANDENEXApplicationException"></exception>
        public double GetBPReadingStandardDeviation(List<BPRecord> bpReadings, BPType bpType, BPStatisticType bpStatisticType)
        {
            // Exceptions are wrapped the same way as in GetBPReadingMean, so callers see
            // LANDENEXDbContextException.
            try
            {
                // Only BPType.Brachial produces a value; any other type skips the switch and the
                // method returns 0. Both statistics builders in this class pass Brachial.
                if (bpType == BPType.Brachial)
                {
                    switch (bpStatisticType)
                    {
                        // The raw fields go to HelperFunctions.GetStandardDeviation unfiltered, as
                        // in the mean calculation. The deviation and the mean are therefore
                        // computed from the same values before both reach
                        // GetCoefficientOfVariation.
                        case BPStatisticType.Systolic:
                            return HelperFunctions.GetStandardDeviation(bpReadings.Select(t => t.Systolic).ToList());

                        case BPStatisticType.Diastolic:
                            return HelperFunctions.GetStandardDeviation(bpReadings.Select(t => t.Diastolic).ToList());

                        case BPStatisticType.HeartRate:
                            return HelperFunctions.GetStandardDeviation(bpReadings.Select(t => t.HeartRate).ToList());

                        // Each derived field leaves out INVALID9999 values. When none is left,
                        // every case here breaks out to 0, including the augmentation cases, for
                        // which GetBPReadingMean returns -INVALID9999 instead. A caller with no
                        // usable augmentation values therefore sees a mean of -9999 and a
                        // deviation of 0.
                        case BPStatisticType.PulsePressure:
                            if (bpReadings.Count(x => x.PulsePressure != INVALID9999) > 0)
                            {
                                return HelperFunctions.GetStandardDeviation((from bpReading in bpReadings where bpReading.PulsePressure != INVALID9999 select bpReading.PulsePressure).ToList());
                            }
                            break;
                        case BPStatisticType.MeanArterialPressure:
                            if (bpReadings.Count(x => x.MeanArterialPressure != INVALID9999) > 0)
                            {
                                return HelperFunctions.GetStandardDeviation((from bpReading in bpReadings where bpReading.MeanArterialPressure != INVALID9999 select bpReading.MeanArterialPressure).ToList());
                            }
                            break;
                        case BPStatisticType.AugmentationPressure:
                            if (bpReadings.Count(x => x.AugmentationPressure != INVALID9999) > 0)
                            {
                                return HelperFunctions.GetStandardDeviation((from bpReading in bpReadings where bpReading.AugmentationPressure != INVALID9999 select bpReading.AugmentationPressure).ToList());
                            }
                            break;
                        case BPStatisticType.AugmentationIndex:
                            if (bpReadings.Count(x => x.AugmentationIndex != INVALID9999) > 0)
                            {
                                return HelperFunctions.GetStandardDeviation((from bpReading in bpReadings where bpReading.AugmentationIndex != INVALID9999 select bpReading.AugmentationIndex).ToList());
                            }
                            break;
                        case BPStatisticType.AugmentationIndex_75:
                            if (bpReadings.Count(x => x.AugmentationIndex_75 != INVALID9999) > 0)
                            {
                                return HelperFunctions.GetStandardDeviation((from bpReading in bpReadings where bpReading.AugmentationIndex_75 != INVALID9999 select bpReading.AugmentationIndex_75).ToList());
                            }
                            break;                            
                    }
                }

                return 0;
            }
            catch (Exception ex)
            {
                throw new LANDENEXDbContextException(ex);
            }
        }

        /// <summary>
        /// Gets the BP reading max.
        /// </summary>
        /// <param name="bpReadings">The BP readings.</param>
        /// <param name="bpStatisticType">Type of the bp statistic.</param>
        /// <returns></returns>
        /// <exception cref="Helper.LANDENEXApplicationException"></exception>
        public BPRecord GetBPReadingMax(List<BPRecord> bpReadings, BPStatisticType bpStatisticType)
        {
            try
            {
                // Stays null for a statistic type the switch does not list and for a derived field
                // with no usable value. The statistics builders test for null and then leave the
                // max and min text fields unset.
                BPRecord bpReadingMax = null;

                switch (bpStatisticType)
                {
                    case BPStatisticType.Systolic:
                        // FirstOrDefault returns the earliest reading in list order whose systolic
                        // equals the list maximum, so ties go to the first one. The inner Max is
                        // evaluated inside the predicate. On an empty list the predicate never
                        // runs, so the result is null rather than an exception.
                        bpReadingMax = bpReadings.FirstOrDefault(x => x.Systolic == bpReadings.Max(t => t.Systolic));
                        break;

                    case BPStatisticType.Diastolic:
                        bpReadingMax = bpReadings.FirstOrDefault(x => x.Diastolic == bpReadings.Max(t => t.Diastolic));
                        break;

                    case BPStatisticType.HeartRate:
                        bpReadingMax = bpReadings.FirstOrDefault(x => x.HeartRate == bpReadings.Max(t => t.HeartRate));
                        break;

                    // For derived fields the maximum is taken only over readings whose value is
                    // not INVALID9999, so the marker can never be reported as the highest value.
                    // Example: pulse pressures 40, 9999, 55, 55 give a maximum of 55, and the
                    // third reading is returned.
                    case BPStatisticType.PulsePressure:
                        if (bpReadings.Count(x => x.PulsePressure != INVALID9999) > 0)
                        {
                            bpReadingMax = bpReadings.FirstOrDefault(x => (x.PulsePressure == bpReadings.Where(bpReading => bpReading.PulsePressure != INVALID9999).ToList().Max(t => t.PulsePressure)) && x.PulsePressure != INVALID9999);
                        }                        
                        break;
                    case BPStatisticType.MeanArterialPressure:
                        if (bpReadings.Count(x => x.MeanArterialPressure != INVALID9999) > 0)
                        {
                            bpReadingMax = bpReadings.FirstOrDefault(x => (x.MeanArterialPressure == bpReadings.Where(bpReading => bpReading.MeanArterialPressure != INVALID9999).ToList().Max(t => t.MeanArterialPressure)) && x.MeanArterialPressure != INVALID9999);
                        }                        
                        break;
                    case BPStatisticType.AugmentationPressure:
                        if (bpReadings.Count(x => x.AugmentationPressure != INVALID9999) > 0)
                        {
                            bpReadingMax = bpReadings.FirstOrDefault(x => (x.AugmentationPressure == bpReadings.Where(bpReading => bpReading.AugmentationPressure != INVALID9999).ToList().Max(t => t.AugmentationPressure)) && x.AugmentationPressure != INVALID9999);
                        }
                        break;
                    case BPStatisticType.AugmentationIndex:
                        if (bpReadings.Count(x => x.AugmentationIndex != INVALID9999) > 0)
                        {
                            bpReadingMax = bpReadings.FirstOrDefault(x => (x.AugmentationIndex == bpReadings.Where(bpReading => bpReading.AugmentationIndex != INVALID9999).ToList().Max(t => t.AugmentationIndex)) && x.AugmentationIndex != INVALID9999);
                        }
                        break;
                    case BPStatisticType.AugmentationIndex_75:
                        if (bpReadings.Count(x => x.AugmentationIndex_75 != INVALID9999) > 0)
                        {
                            bpReadingMax = bpReadings.FirstOrDefault(x => (x.AugmentationIndex_75 == bpReadings.Where(bpReading => bpReading.AugmentationIndex_75 != INVALID9999).ToList().Max(t => t.AugmentationIndex_75)) && x.AugmentationIndex_75 != INVALID9999);
                        }
                        break;
                    
                }

                return bpReadingMax;
            }
            catch (Exception ex)
            {
                throw new LANDENEXDbContextException(ex);
            }
        }

        /// <summary>
        /// Gets the BP reading min.
        /// </summary>
        /// <param name="bpReadings">The BP readings.</param>
        /// <param name="bpStatisticType">Type of the bp statistic.</param>
        /// <returns></returns>
        /// <exception cref="Helper.LANDENEXApplicationException"></exception>
        public BPRecord GetBPReadingMin(List<BPRecord> bpReadings, BPStatisticType bpStatisticType)
        {
            try
            {
                BPRecord bpReadingMax;

                switch (bpStatisticType)
                {
                    // Same rule as the maximum: the first reading in list order holding the
                    // minimum systolic is returned. An empty list yields null because the
                    // predicate is never called.
                    case BPStatisticType.Systolic:
                        bpReadingMax = bpReadings.FirstOrDefault(x => x.Systolic == bpReadings.Min(t => t.Systolic));
                        break;

                    case BPStatisticType.Diastolic:
                        bpReadingMax = bpReadings.FirstOrDefault(x => x.Diastolic == bpReadings.Min(t => t.Diastolic));
                        break;

                    case BPStatisticType.HeartRate:
                        bpReadingMax = bpReadings.FirstOrDefault(x => x.HeartRate == bpReadings.Min(t => t.HeartRate));
                        break;

                    case BPStatisticType.PulsePressure:
                        bpReadingMax = bpReadings.FirstOrDefault(x => x.PulsePressure == bpReadings.Min(t => t.PulsePressure));
                        break;
                    case BPStatisticType.MeanArterialPressure:
                        bpReadingMax = bpReadings.FirstOrDefault(x => x.MeanArterialPressure == bpReadings.Min(t => t.MeanArterialPressure));
                        break;
                    case BPStatisticType.AugmentationPressure:
                        bpReadingMax = bpReadings.FirstOrDefault(x => x.AugmentationPressure == bpReadings.Min(t => t.AugmentationPressure));
                        break;
                    case BPStatisticType.AugmentationIndex:
                        bpReadingMax = bpReadings.FirstOrDefault(x => x.AugmentationIndex == bpReadings.Min(t => t.AugmentationIndex));
                        break;
                    case BPStatisticType.AugmentationIndex_75:
                        bpReadingMax = bpReadings.FirstOrDefault(x => x.AugmentationIndex_75 == bpReadings.Min(t => t.AugmentationIndex_75));
                        break;                    
                    // An unlisted statistic type gets an empty BPRecord instead of null.
                    // GetBPReadingMax returns null for the same type, so the callers' null check
                    // still skips the max and min output.
                    default:
                        bpReadingMax = new BPRecord();
                        break;
                }

                return bpReadingMax;
            }
            catch (Exception ex)
            {
                throw new LANDENEXDbContextException(ex);
            }
        }

        /// <summary>
        /// Gets the valid bp readings.
        /// </summary>
        /// <param name="awpbpData">The awpbp data.</param>
        /// <param name="timeRange">The time range.</param>
        /// <returns></returns>
        /// <exception cref="Helper.LANDENEXApplicationException"></exception>
        public List<BPRecord> GetValidBpReadings(IEnumerable<AWPBPData> awpbpData, TimeRange timeRange = null)
        {
            try
            {
                // Starts true and is reset only when a range is given. With a null timeRange,
                // every record that passes the tag and zero checks is kept.
                var isInTimeResult = true;
                var validBpReadings = new List<BPRecord>();
                foreach (var landenexCuffData in awpbpData)
                {
                    int errorCode;
                    int.TryParse(landenexCuffData.ErrorCode, out errorCode);
                    // A record is dropped when its IsTagged text equals "true" in any letter case,
                    // or when both pressure strings are exactly "0". Other spellings of zero, such
                    // as "00", do not match this test. A null IsTagged throws, and the catch turns
                    // that into LANDENEXModelException.
                    if (!landenexCuffData.IsTagged.Equals("true", StringComparison.OrdinalIgnoreCase) && !(landenexCuffData.Systolic == "0" && landenexCuffData.Diastolic == "0"))
                    {
                        DateTime readingDate = landenexCuffData.ReadingDate.StringToDate();

                        if (timeRange != null)
                        {
                            isInTimeResult = false;

                            var timeStart = new TimeSpan(timeRange.DtStart.Hour, timeRange.DtStart.Minute, timeRange.DtStart.Minute);
                            var timeEnd = new TimeSpan(timeRange.DtEnd.Hour, timeRange.DtEnd.Minute, timeRange.DtEnd.Minute);
                            var timeReading = new TimeSpan(readingDate.Hour, readingDate.Minute, readingDate.Minute);

                            // Only the hour and minute of each time are compared, so a range
                            // spanning several dates acts as a daily window. When start is before
                            // end the window is half-open: start is included and end is excluded.
                            // When end is before start the window wraps midnight, and a time
                            // counts if it is before end or at or after start. When they are equal
                            // nothing is kept. Example: 22:00 to 06:00 keeps 23:30 and 05:00 but
                            // not 12:00.
                            if (timeStart < timeEnd)
                            {
                                if (timeReading >= timeStart && timeReading < timeEnd)
                                {
                                    isInTimeResult = true;
                                }
                            }
                            else if (timeEnd < timeStart)
                            {
                                if (timeReading < timeEnd || timeReading >= timeStart)
                                {
                                    isInTimeResult = true;
                                }
                            }
                        }

                        if (isInTimeResult)
                        {
                            int systolic;
                            // TryParse leaves 0 for any text it cannot parse, so a missing heart
                            // rate or pulse pressure becomes 0 rather than an error. Only these
                            // five values and the reading date are set on the new record.
                            int.TryParse(landenexCuffData.Systolic, out systolic);
                            int diastolic;
                            int.TryParse(landenexCuffData.Diastolic, out diastolic);
                            int heartRate;
                            int.TryParse(landenexCuffData.HeartRate, out heartRate);
                            int pulsePressure;
                            int.TryParse(landenexCuffData.PulsePressure, out pulsePressure);
                            int meanArterialPressure;
                            int.TryParse(landenexCuffData.MeanArterialPressure, out meanArterialPressure);

                            validBpReadings.Add(new BPRecord()
                            {
                                Systolic = systolic,
                                Diastolic = diastolic,
                                HeartRate = heartRate,
                                PulsePressure = pulsePressure,
                                MeanArterialPressure = meanArterialPressure,
                                ReadingDateTime = readingDate
                            });
                        }
                    }
                }

                return validBpReadings;
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        /// Gets the valid bp readings.
        /// </summary>
        /// <param name="bpRecords">The bp records.</param>
        /// <param name="timeRange">The time range.</param>
        /// <param name="statisticType">Type of the statistic.</param>
        /// <returns>
        ///   <br />
        /// </returns>
        /// <exception cref="Helper.LANDENEXApplicationException"></exception>
        public List<BPRecord> GetValidBpReadings(IEnumerable<BPRecord> bpRecords, TimeRange timeRange = null, StatisticType statisticType = StatisticType.ByInterval)
            {
            try
            {
            // Declared outside the loop, but every path that has a timeRange sets it to false
            // before testing, so one record's result never carries over to the next.
            var isInTimeResult = true;

            // Hourly-type statistics compare full date and time, so the range marks one specific
            // stretch. Every other type compares time of day only, so the range repeats daily.
            var hourInterval = statisticType == StatisticType.Hourly ||
                                        statisticType == StatisticType.Hour_8 ||
                                        statisticType == StatisticType.Hour_2 ||
                                        statisticType == StatisticType.Hour_1 ||
                                        statisticType == StatisticType.HourlyScheduledReadings;
                var validBpReadings = new List<BPRecord>();
                foreach (var bpRecord in bpRecords)
                {
                    // Tagged records, records with an erroneous event code and records whose
                    // systolic and diastolic are both 0 are never returned, whatever the range.
                    if (!bpRecord.IsTagged && !bpRecord.IsErroneousEventCode)
                    {
                        if (!(bpRecord.Systolic == 0 && bpRecord.Diastolic == 0))
                        {
                            if (timeRange != null)
                            {
                                if (hourInterval)
                                {
                                    isInTimeResult = false;
                                    // Full date-time comparison. A forward range is half-open,
                                    // keeping the start and excluding the end. A reversed range
                                    // keeps times before end or at or after start. Equal bounds
                                    // keep nothing. Example: 10:00 to 10:59:59 on one date keeps
                                    // 10:59:58 but not 10:59:59, and not the same clock time on
                                    // the next day.
                                    if (timeRange.DtStart < timeRange.DtEnd)
                                    {
                                        if (bpRecord.ReadingDateTime >= timeRange.DtStart &&
                                            bpRecord.ReadingDateTime < timeRange.DtEnd)
                                        {
                                            isInTimeResult = true;
                                        }
                                    }
                                    else if (timeRange.DtEnd < timeRange.DtStart)
                                    {
                                        if (bpRecord.ReadingDateTime < timeRange.DtEnd ||
                                            bpRecord.ReadingDateTime >= timeRange.DtStart)
                                        {
                                            isInTimeResult = true;
                                        }
                                    }
                                }
                                else
                                {
                                isInTimeResult = false;

                                var timeStart = new TimeSpan(timeRange.DtStart.Hour, timeRange.DtStart.Minute, timeRange.DtStart.Second);
                                    var timeEnd = new TimeSpan(timeRange.DtEnd.Hour, timeRange.DtEnd.Minute, timeRange.DtEnd.Second);
                                    var timeReading = new TimeSpan(bpRecord.ReadingDateTime.Hour, bpRecord.ReadingDateTime.Minute, bpRecord.ReadingDateTime.Second);
                                    // Equal bounds mean a whole day only for Awake and ByInterval.
                                    // For any other type, such as FlaggedValid or Asleep, neither
                                    // test below passes and the record is left out.
                                    if (timeStart == timeEnd)
                                    {
                                        if (statisticType == StatisticType.Awake || statisticType == StatisticType.ByInterval)
                                        {
                                            isInTimeResult = true;
                        }
                    }
                    // Both arms of the type check below apply the same half-open test, so for a
                    // forward window the statistic type does not change which readings pass.
                    // Example: 07:00 to 22:00 keeps 07:00:00 and 21:59:59 but not 22:00:00.
                    if (timeStart < timeEnd)
                    {
                                if (statisticType == StatisticType.Awake)
                                {
                                    if (timeReading >= timeStart && timeReading < timeEnd)
                                    {
                                        isInTimeResult = true;
                                    }
                                }
                                else
                                {
                                    if (timeReading >= timeStart && timeReading < timeEnd)
                                    {
                                        isInTimeResult = true;
                                    }
                                }
                    }
                    else if (timeEnd < timeStart)
                    {
                                // A reversed window wraps midnight; as above, both arms test the
                                // same thing. Example: 22:00 to 07:00 keeps 23:15 and 06:59:59 but
                                // not 07:00:00 or 12:00.
                                if (statisticType == StatisticType.Asleep)
                                {
                                    if (timeReading < timeEnd || timeReading >= timeStart)
                                    {
                                        isInTimeResult = true;
                                    }
                                }
                                else
                                {
                                    if (timeReading < timeEnd || timeReading >= timeStart)
                                    {
                                        isInTimeResult = true;
                                    }
                                }
                            }
                        }
                    }
                            if (isInTimeResult)
                            {
                                // The output holds new BPRecord objects built from the input's
                                // fields, so reassigning their fields leaves the input records as
                                // they were. PRP1000 uses integer arithmetic: systolic 123 and
                                // heart rate 75 give 9225 / 1000 = 9, with the fraction dropped.
                                validBpReadings.Add(new BPRecord()
                                {
                                    RecordId = bpRecord.RecordId,
                                    Systolic = bpRecord.Systolic,
                                    Diastolic = bpRecord.Diastolic,
                                    HeartRate = bpRecord.HeartRate,
                                    PulsePressure = bpRecord.PulsePressure,
                                    MeanArterialPressure = bpRecord.MeanArterialPressure,
                                    ReadingDateTime = bpRecord.ReadingDateTime,
                                    AugmentationIndex = bpRecord.AugmentationIndex,
                                    AugmentationIndex_75 = bpRecord.AugmentationIndex_75,
                                    AugmentationPressure = bpRecord.AugmentationPressure,
                                    DiaryComment = bpRecord.DiaryComment,
                                    ErrorCode = bpRecord.ErrorCode,
                                    EventCode = bpRecord.EventCode,
                                    IsTagged = bpRecord.IsTagged,
                                    QualityControlFlag = bpRecord.QualityControlFlag,
                                    PRP1000 = bpRecord.Systolic * bpRecord.HeartRate / 1000
                                });
                            }
                        }
                    }
                }

                return validBpReadings;
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        /// Gets the total bp readings count.
        /// </summary>
        /// <param name="bpRecords">The bp records.</param>
        /// <param name="timeRange">The time range.</param>
        /// <returns></returns>
        /// <exception cref="Helper.LANDENEXApplicationException"></exception>
        public int GetTotalBpReadingsCount(IEnumerable<BPRecord> bpRecords, TimeRange timeRange = null)
        {
            try
            {
                // Unlike GetValidBpReadings, this counts every record in the window, tagged and
                // erroneous ones included; GetQualityControlResults divides the valid count by
                // this total. A null timeRange counts all records, and equal bounds count none.
                var isInTimeResult = true;
                var totalBpReadings = 0;
                foreach (var bpRecord in bpRecords)
                {
                    if (timeRange != null)
                    {
                        isInTimeResult = false;

                        var timeStart = new TimeSpan(timeRange.DtStart.Hour, timeRange.DtStart.Minute, timeRange.DtStart.Minute);
                        var timeEnd = new TimeSpan(timeRange.DtEnd.Hour, timeRange.DtEnd.Minute, timeRange.DtEnd.Minute);
                        var timeReading = new TimeSpan(bpRecord.ReadingDateTime.Hour, bpRecord.ReadingDateTime.Minute, bpRecord.ReadingDateTime.Minute);

                        // Only the hour and minute of each time are compared. A forward window is
                        // half-open and a reversed one wraps midnight. Example: 20:00 to 08:00
                        // counts 23:00 and 07:59 but not 08:00.
                        if (timeEnd > timeStart)
                        {
                            if (timeReading >= timeStart && timeReading < timeEnd)
                            {
                                isInTimeResult = true;
                            }
                        }
                        else if (timeStart > timeEnd)
                        {
                            if (timeReading >= timeStart || timeReading < timeEnd)
                            {
                                isInTimeResult = true;
                            }
                        }                        
                    }

                    if (isInTimeResult)
                    {
                        totalBpReadings = totalBpReadings + 1;
                    }
                }

                return totalBpReadings;
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        /// Gets the valid dose response bp readings.
        /// </summary>
        /// <param name="bpDataReadings">The bp data readings.</param>
        /// <param name="timeRange">The time range.</param>
        /// <returns></returns>
        /// <exception cref="Helper.LANDENEXApplicationException"></exception>
        public Collection<BPDataReading> GetValidDoseResponseBpReadings(IEnumerable<BPDataReading> bpDataReadings, TimeRange timeRange)
        {
            try
            {
                var isInTimeResult = true;
                var validDosageBpReadings = new Collection<BPDataReading>();
                foreach (var bpReading in bpDataReadings)
                {
                    // Only untagged IntervalReading records without an erroneous event code
                    // qualify. The range test uses full date-times and is inclusive at both ends,
                    // unlike the half-open tests in GetValidBpReadings. A null range keeps every
                    // qualifying reading, and equal bounds keep none. Each kept entry is the
                    // result of Clone, not the input object.
                    if (!bpReading.IsTagged && !bpReading.IsErroneousEventCode && bpReading.BPReadingType == ReadingType.IntervalReading)
                    {
                        if (timeRange != null)
                        {
                            isInTimeResult = false;

                            if (timeRange.DtStart < timeRange.DtEnd)
                            {
                                if (bpReading.ReadingDateTime >= timeRange.DtStart && bpReading.ReadingDateTime <= timeRange.DtEnd)
                                {
                                    isInTimeResult = true;
                                }
                            }
                            else if (timeRange.DtEnd < timeRange.DtStart)
                            {
                                if (bpReading.ReadingDateTime <= timeRange.DtEnd || bpReading.ReadingDateTime >= timeRange.DtStart)
                                {
                                    isInTimeResult = true;
                                }
                            }
                        }

                        if (isInTimeResult)
                        {
                            validDosageBpReadings.Add(bpReading.Clone());
                        }
                    }
                }

                return validDosageBpReadings;
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        /// Gets the total dosage readings.
        /// </summary>
        /// <param name="bpDataReadings">The bp data readings.</param>
        /// <param name="dosageEventStartDateTime">The dosage event start date time.</param>
        /// <param name="dosageEventEndTime">The dosage event end time.</param>
        /// <param name="bpDataIndex">Index of the bp data.</param>
        /// <param name="startDateTime">The start date time.</param>
        /// <returns></returns>
        /// <exception cref="Helper.LANDENEXApplicationException"></exception>
        public Collection<BPDataReading> GetTotalDosageReadings(IEnumerable<BPDataReading> bpDataReadings, DateTime dosageEventStartDateTime, DateTime dosageEventEndTime, int bpDataIndex, out DateTime startDateTime)
        {
            // There is no try block here, so exceptions reach the caller unwrapped.
            var dataReadings = new Collection<BPDataReading>();
            startDateTime = dosageEventStartDateTime;
            // Scanning starts at bpDataIndex, which lets a caller skip readings it has already
            // handled. A negative index makes ElementAt throw ArgumentOutOfRangeException.
            for (var i = bpDataIndex; i < bpDataReadings.Count(); i++)
            {
                var bpDataReading = bpDataReadings.ElementAt(i);
                // Interval, tonometry and PWT readings are considered; every other reading type is
                // ignored whatever its time.
                if (bpDataReading.BPReadingType == ReadingType.IntervalReading || bpDataReading.BPReadingType == ReadingType.Tonometry || bpDataReading.BPReadingType == ReadingType.PWT)
                {
                    // A reading is taken when it starts at or after the event start and ends
                    // before the event end, or, failing that, when only its end lies inside the
                    // event. In the second case startDateTime moves to that reading's end, and a
                    // later such reading overwrites it. The out value is therefore the end of the
                    // last overlapping reading in sequence order, or the event start if there is
                    // none. Example: an event from 10:00 to 12:00 and a reading from 09:58 to
                    // 10:01 give startDateTime 10:01.
                    if (bpDataReading.ReadingDateTime >= dosageEventStartDateTime && bpDataReading.ReadingEndDateTime < dosageEventEndTime)
                    {
                        dataReadings.Add(bpDataReading.Clone());
                    }
                    else if (bpDataReading.ReadingEndDateTime >= dosageEventStartDateTime && bpDataReading.ReadingEndDateTime < dosageEventEndTime)
                    {
                        startDateTime = bpDataReading.ReadingEndDateTime;
                        dataReadings.Add(bpDataReading.Clone());
                    }
                }
            }

            return dataReadings;
        }

        /// <summary>
        /// Gets the valid dosage readings.
        /// </summary>
        /// <param name="bpDataReadings">The bp data readings.</param>
        /// <returns></returns>
        public Collection<BPDataReading> GetValidDosageReadings(IEnumerable<BPDataReading> bpDataReadings)
        {
            var validDosageReadings = new Collection<BPDataReading>();
            foreach (var bpDataReading in bpDataReadings)
            {
                // Keeps clones of every untagged reading without an erroneous event code. Reading
                // type and time are not checked, and there is no exception wrapping.
                if (!bpDataReading.IsTagged && !bpDataReading.IsErroneousEventCode)
                {
                    validDosageReadings.Add(bpDataReading.Clone());
                }
            }

            return validDosageReadings;
        }

        /// <summary>
        /// Calculates the morning surge.
        /// </summary>
        /// <param name="validBpRecords">The valid bp records.</param>
        /// <param name="asleepTime">The asleep time.</param>
        /// <returns></returns>
        /// <exception cref="Helper.LANDENEXApplicationException"></exception>
        public List<MorningSurge> CalculateMorningSurge(IEnumerable<BPRecord> validBpRecords, TimeRange asleepTime)
        {
            try
            {
                var morningSurges = new List<MorningSurge>();
                // Null or empty input returns an empty list, not a single InsufficientData entry.
                if (validBpRecords == null || validBpRecords.Count() == 0)
                {
                    return morningSurges;
                }

                // Create a copy and set that Second to 0. Else find distinct is getting affected.
                List<BPRecord> bpReadings = validBpRecords.Select(validBpRecord => validBpRecord.Clone()).ToList();
                foreach (BPRecord bpReading in bpReadings)
                {
                    bpReading.ReadingDateTime = new DateTime(bpReading.ReadingDateTime.Year, bpReading.ReadingDateTime.Month, bpReading.ReadingDateTime.Day, bpReading.ReadingDateTime.Hour, bpReading.ReadingDateTime.Minute, 0);
                }

                // Sorted by the truncated times; the per-day lists built from it keep that order.
                var sortByDate = bpReadings.OrderBy(x => x.ReadingDateTime).ToList();

                if (sortByDate.Count > 0)
                {
                    // Distinct calendar dates of the readings in ascending order; only the first
                    // and last are used, as the bounds of the day loop.
                    List<DateTime> initialDates = sortByDate.GroupBy(x => x.ReadingDateTime.Date).ToList().OrderBy(x => x.Key).ToList().Select(x => x.Key).ToList();

                    // One entry is produced for each date from the first up to but not including
                    // the last, so readings spread over three dates give two entries and a single
                    // date gives none. A date with no readings still gets an InsufficientData
                    // entry. Each day's window runs from the wake-up clock time (asleepTime.DtEnd)
                    // on that date to the same time the next day.
                    for (DateTime date = initialDates[0]; date < initialDates[initialDates.Count - 1]; date = date.AddDays(1))
                    {
                        DateTime currentDateStartTime = new DateTime(date.Year, date.Month, date.Day, asleepTime.DtEnd.Hour, asleepTime.DtEnd.Minute, asleepTime.DtEnd.Second);
                        DateTime currentDateEndTime = currentDateStartTime.AddDays(1);

                        var morningSurge = new MorningSurge();
                        var dateRecords = (from x in sortByDate where x.ReadingDateTime >= currentDateStartTime && x.ReadingDateTime < currentDateEndTime select x).ToList();
                        // Sleep starts at the asleepTime.DtStart clock on the window's first date
                        // and ends at the wake-up clock the next day. The morning window is the
                        // two hours after that, both ends included, and is taken from all readings
                        // rather than from the day window. Example: asleep 22:00 to 06:00 gives,
                        // for day D, a day window from 06:00 on D to 06:00 on D+1, sleep from
                        // 22:00 on D to 06:00 on D+1, and a morning window from 06:00 to 08:00 on
                        // D+1.
                        DateTime sleepStart = new DateTime(currentDateStartTime.Year, currentDateStartTime.Month, currentDateStartTime.Day, asleepTime.DtStart.Hour, asleepTime.DtStart.Minute, asleepTime.DtStart.Second);
                        DateTime sleepEnd = new DateTime(currentDateStartTime.Year, currentDateStartTime.Month, currentDateStartTime.Day, asleepTime.DtEnd.Hour, asleepTime.DtEnd.Minute, asleepTime.DtEnd.Second).AddDays(1);
                        List<BPRecord> asleepRecords = (from x in dateRecords where x.ReadingDateTime >= sleepStart && x.ReadingDateTime < sleepEnd select x).ToList();
                        DateTime morningSurgeAwakeDateTime = sleepEnd.AddHours(2);

                        List<BPRecord> awakeRecords = (from x in sortByDate where x.ReadingDateTime >= sleepEnd && x.ReadingDateTime <= morningSurgeAwakeDateTime select x).ToList();

                        // The day needs at least five readings in the day window, two in the
                        // morning window and three in the sleep period. Otherwise an entry with
                        // only InsufficientData set is added and the loop moves to the next date.
                        if (dateRecords.Count < 5 || awakeRecords.Count < 2 || asleepRecords.Count < 3)
                        {
                            morningSurge.InsufficientData = true;
                            morningSurges.Add(morningSurge);
                            continue;
                        }

                        List<BPRecord> validBPRecords = dateRecords != null ? dateRecords.ToList() : null;

                        // GetLowestSBP returns a new MorningSurge that replaces the one created
                        // above, so the fields set from here on belong to that object.
                        morningSurge = GetLowestSBP(asleepRecords, validBPRecords);

                        // A LowestSBP below zero is the -1 that GetLowestSBP keeps when no
                        // candidate low reading had enough neighbours.
                        if (morningSurge.LowestSBP < 0)
                        {
                            morningSurge.InsufficientData = true;
                            morningSurges.Add(morningSurge);
                            continue;
                        }

                        morningSurge.MorningSBP = GetMorningSBP(awakeRecords);
                        // The surge is the morning systolic value minus the night low, rounded by
                        // Math.Round's default to-even rule. Example: 138.4 minus 112.0 is 26.4,
                        // stored as 26; a difference of 12.5 would give 12.
                        morningSurge.MornigSurgeValue = (long)Math.Round(morningSurge.MorningSBP - morningSurge.LowestSBP);

                        // The latest morning reading supplies the date for MorningStartDateTime
                        // and MorningEndDateTime, whose clock times are the wake-up time and two
                        // hours later.
                        BPRecord bpRecord = awakeRecords.First(x => x.ReadingDateTime == awakeRecords.Max(y => y.ReadingDateTime));
                        DateTime startTime = asleepTime.DtEnd;
                        DateTime endTime = asleepTime.DtEnd.AddHours(2);
                        morningSurge.MorningStartDateTime = new DateTime(bpRecord.ReadingDateTime.Year, bpRecord.ReadingDateTime.Month, bpRecord.ReadingDateTime.Day, startTime.Hour, startTime.Minute, startTime.Second);
                        morningSurge.MorningEndDateTime = new DateTime(bpRecord.ReadingDateTime.Year, bpRecord.ReadingDateTime.Month, bpRecord.ReadingDateTime.Day, endTime.Hour, endTime.Minute, endTime.Second);

                        morningSurges.Add(morningSurge);
                    }
                }
                else
                {
                    MorningSurge morningSurge = new MorningSurge { InsufficientData = true };
                    morningSurges.Add(morningSurge);
                }

                return morningSurges;
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        /// Gets the morning SBP.
        /// </summary>
        /// <param name="awakeRecords">The awake records.</param>
        /// <returns></returns>
        private double GetMorningSBP(List<BPRecord> awakeRecords)
        {
            // Hands the morning readings' systolic values to HelperFunctions.GetMean.
            // CalculateMorningSurge calls this only after checking there are at least two.
            return HelperFunctions.GetMean(awakeRecords.Select(x => x.Systolic).ToList());
        }

        /// <summary>
        /// Gets the lowest SBP.
        /// </summary>
        /// <param name="asleepRecords">The asleep records.</param>
        /// <param name="validBpRecords">The valid bp records.</param>
        /// <returns></returns>
        private MorningSurge GetLowestSBP(List<BPRecord> asleepRecords, List<BPRecord> validBpRecords)
        {
            // -1 is the failure marker that CalculateMorningSurge checks. It is returned when
            // there are no sleep readings or when no candidate qualifies.
            var morningSurge = new MorningSurge { LowestSBP = -1 };
            if (asleepRecords != null && asleepRecords.Count > 0)
            {
                // Every sleep reading tied at the lowest systolic is a candidate, tried in time
                // order. The first one with enough neighbours sets the result and stops the loop.
                int lowestSystolic = asleepRecords.Min(z => z.Systolic);
                List<BPRecord> asleepBpReadings = (from y in asleepRecords where y.Systolic == lowestSystolic select y).OrderBy(x => x.ReadingDateTime).ToList();

                foreach (BPRecord lowestSystolicBpReading in asleepBpReadings)
                {                    
                    List<BPRecord> otherBpReadings = null;
                    if (validBpRecords != null)
                    {
                        // The neighbourhood runs from 30 minutes before to 30 minutes after the
                        // candidate, both ends included. It is drawn from the whole day window, so
                        // it can include readings outside the sleep period.
                        otherBpReadings = (from x in validBpRecords where x.ReadingDateTime >= lowestSystolicBpReading.ReadingDateTime.AddMinutes(-30) && x.ReadingDateTime <= lowestSystolicBpReading.ReadingDateTime.AddMinutes(-30).AddMinutes(60) select x).ToList();
                    }

                    if (otherBpReadings != null)
                    {
                        // A candidate qualifies only if the window holds at least three readings,
                        // including one with a smaller RecordId and one with a larger RecordId
                        // than the candidate. LowestSBP is then what HelperFunctions.GetMean
                        // returns for the whole window's systolic values, the candidate's
                        // included. Example: readings at 02:00, 02:20 (lowest) and 02:40 with ids
                        // rising over time give a window from 01:50 to 02:50 holding all three,
                        // which passes.
                        BPRecord lessItems = otherBpReadings.FirstOrDefault(c => c.RecordId < lowestSystolicBpReading.RecordId);
                        BPRecord mostItems = otherBpReadings.FirstOrDefault(c => c.RecordId > lowestSystolicBpReading.RecordId);

                        if (otherBpReadings.Count >= 3 && lessItems != null && mostItems != null)
                        {
                            List<int> systolics = (from asleepRecord in otherBpReadings select asleepRecord.Systolic).ToList();
                            morningSurge.LowestSBP = HelperFunctions.GetMean(systolics);                           
                            morningSurge.NightTimeLowestSBPStartDateTime = lowestSystolicBpReading.ReadingDateTime.AddMinutes(-30);
                            morningSurge.NightTimeLowestSBPEndDateTime = lowestSystolicBpReading.ReadingDateTime.AddMinutes(-30).AddMinutes(60);
                            break;
                        }
                    }
                }

                return morningSurge;
            }

            return morningSurge;
        }

        /// <summary>
        /// Calculates the aasi.
        /// </summary>
        /// <param name="validBpRecords">The valid bp records.</param>
        /// <returns></returns>
        /// <exception cref="Helper.LANDENEXApplicationException"></exception>
        public double CalculateAASI(IEnumerable<BPRecord> validBpRecords)
        {
            try
            {
                // NaN is returned for an empty input, and also when every systolic value is the
                // same, because the denominator is then zero. A null input throws and is wrapped
                // in LANDENEXModelException.
                double answer = Double.NaN;
                if (validBpRecords.Count() > 0)
                {
                    // Both means come from GetBPReadingMean over all records, with no marker
                    // filtering for these raw fields.
                    double systolicmean = GetBPReadingMean(validBpRecords.ToList(), BPStatisticType.Systolic);
                    double diastolicMean = GetBPReadingMean(validBpRecords.ToList(), BPStatisticType.Diastolic);

                    double systolic; // systolic - systolicmean
                    double diastolic; // diastolic - diastolicMean
                    double sumNumerator = 0;
                    double sumDenominator = 0;

                    // The loop sums the products of systolic and diastolic deviations and the
                    // squared systolic deviations. Their ratio is the slope of diastolic on
                    // systolic, and the result is one minus that slope, rounded to two decimals.
                    // Example: systolic 110 and 130 with diastolic 70 and 80 give means 120 and
                    // 75, sums 100 and 200, slope 0.5 and a result of 0.5.
                    foreach (BPRecord row in validBpRecords)
                    {
                        systolic = row.Systolic - systolicmean;
                        diastolic = row.Diastolic - diastolicMean;
                        sumNumerator = sumNumerator + (systolic * diastolic);
                        sumDenominator = sumDenominator + (systolic * systolic);
                    }

                    if (sumDenominator > 0)
                    {
                        answer = 1 - (sumNumerator / sumDenominator);
                        answer = Math.Round(answer, 2);
                    }
                }

                return answer;
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        /// Calculates the smoothness index.
        /// </summary>
        /// <param name="openStudyValidBpRecords">The open study valid bp records.</param>
        /// <param name="referenceStudyValidBpRecords">The reference study valid bp records.</param>
        /// <returns></returns>
        public SmoothnessIndex CalculateSmoothnessIndex(IEnumerable<BPRecord> openStudyValidBpRecords, IEnumerable<BPRecord> referenceStudyValidBpRecords)
        {
            try
            {
                // SI is calculated from Open Capture = X and Reference capture = Y
                List<double> meanBpX = new List<double>();
                List<double> meanBpY = new List<double>();

                int totalNoOfAttempts = 0;

                // Each of the 24 clock hours is a bucket covering h:00:00 to h:59:59 inclusive.
                // Readings are matched on time of day only, so readings from different dates share
                // a bucket.
                for (int hourIter = 0; hourIter < 24; hourIter++)
                {
                    TimeSpan startTime = new TimeSpan(hourIter, 0, 0);
                    TimeSpan endTime = new TimeSpan(hourIter, 59, 59);

                    List<BPRecord> validBpReadingsOpenStudyCaptureAtCurrentHour = (from b in (from validBpRecord in openStudyValidBpRecords
                                                                                              let time = new TimeSpan(validBpRecord.ReadingDateTime.Hour, validBpRecord.ReadingDateTime.Minute, validBpRecord.ReadingDateTime.Second)
                                                                                              select new { validBpRecord, time })
                                                                                   where b.time >= startTime && b.time <= endTime
                                                                                   select b.validBpRecord).ToList();

                    List<BPRecord> validBpReadingsReferenceStudyCaptureAtCurrentHour = (from b in (from validBpRecord in referenceStudyValidBpRecords
                                                                                                   let time = new TimeSpan(validBpRecord.ReadingDateTime.Hour, validBpRecord.ReadingDateTime.Minute, validBpRecord.ReadingDateTime.Second)
                                                                                                   select new { validBpRecord, time })
                                                                                        where b.time >= startTime && b.time <= endTime
                                                                                        select b.validBpRecord).ToList();

                    // An hour is skipped when either study has no reading in it. Up to six such
                    // hours are tolerated; the seventh ends the calculation with InsufficientData
                    // and a value of 0. A successful result therefore rests on at least 18 hours.
                    if (validBpReadingsOpenStudyCaptureAtCurrentHour.Count == 0 || validBpReadingsReferenceStudyCaptureAtCurrentHour.Count == 0)
                    {
                        totalNoOfAttempts++;

                        // If noOfAttempts is 7, then we break the loop and return 0.
                        if (totalNoOfAttempts != 7)
                        {
                            continue;
                        }

                        return new SmoothnessIndex { SmoothnessIndexMessage =  SmoothnessIndexMessage.InsufficientData, SmoothnessIndexValue = 0 };
                    }

                    // All four values go through GetBPReadingMean, whose systolic and diastolic
                    // cases use every reading in the bucket without marker filtering.
                    double meanSystolicListX = GetBPReadingMean(validBpReadingsOpenStudyCaptureAtCurrentHour, BPStatisticType.Systolic);
                    double meanDiastolicDataOpenStudyCaptureAtCurrentHour = GetBPReadingMean(validBpReadingsOpenStudyCaptureAtCurrentHour, BPStatisticType.Diastolic);
                    double meanDiastolicDataReferenceStudyCaptureAtCurrentHour = GetBPReadingMean(validBpReadingsReferenceStudyCaptureAtCurrentHour, BPStatisticType.Diastolic);
                    double meanSystolicDataReferenceStudyCaptureAtCurrentHour = GetBPReadingMean(validBpReadingsReferenceStudyCaptureAtCurrentHour, BPStatisticType.Systolic);

                    //// Calculate (x(k) = S(k) - S_bar(k))
                    meanBpX.Add(meanSystolicListX - meanSystolicDataReferenceStudyCaptureAtCurrentHour);

                    //// Calculate (y(k) = S(k) - S_bar(k))
                    meanBpY.Add(meanDiastolicDataOpenStudyCaptureAtCurrentHour - meanDiastolicDataReferenceStudyCaptureAtCurrentHour);
                }

                // The index is the average of two ratios: the mean over the standard deviation of
                // the hourly systolic differences, and the same for diastolic. A zero systolic
                // deviation ends with DataDispersionZero. A non-positive diastolic deviation is
                // replaced by 1, so that ratio becomes the plain mean. Example: systolic
                // differences with mean 4 and deviation 2, and diastolic with mean 3 and deviation
                // 3, give ratios 2 and 1 and an index of 1.5.
                double mean2 = HelperFunctions.GetMean(meanBpX);
                double sx = HelperFunctions.GetStandardDeviation(meanBpX);

                if (Math.Abs(sx - 0) < double.Epsilon)
                {
                    return new SmoothnessIndex { SmoothnessIndexMessage = SmoothnessIndexMessage.DataDispersionZero, SmoothnessIndexValue = 0 };
                }

                double sxx = (mean2 / sx);

                double mean3 = HelperFunctions.GetMean(meanBpY);
                double sy = HelperFunctions.GetStandardDeviation(meanBpY);
                double syy = (mean3 / (sy > 0 ? sy : 1));

                double smoothnessIndexValue = HelperFunctions.GetMean(new List<double> { sxx, syy });

                return new SmoothnessIndex { SmoothnessIndexMessage = SmoothnessIndexMessage.Success, SmoothnessIndexValue = Math.Round(smoothnessIndexValue, 2) };
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        /// Calculates the maximum change.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <returns></returns>
        public double CalculateMaxChange(Collection<double> values)
        {
            // double.MinValue is returned when there are fewer than two values. Otherwise the
            // result is the change from the first value with the largest magnitude, sign kept, and
            // an earlier change wins a tie. Example: 100, 95, 108, 90 give changes -5, +8 and -10,
            // so the result is -10. A null collection throws, with no wrapping.
            double maxChange = double.MinValue;
            if (values.Count > 1)
            {
                double initialValue = values[0];
                maxChange = 0;
                for (int i = 1; i < values.Count; i++)
                {
                    double currentChange = values[i] - initialValue;
                    if (Math.Abs(currentChange) > Math.Abs(maxChange))
                    {
                        maxChange = currentChange;
                    }
                }
            }

            return maxChange;
        }

        /// <summary>
        /// Gets the brachial bp reading count.
        /// </summary>
        /// <param name="bpReadings">The bp readings.</param>
        /// <param name="timeRange">The time range.</param>
        /// <param name="considerDate">if set to <c>true</c> [consider date].</param>
        /// <returns></returns>
        public int GetBrachialBpReadingCount(IEnumerable<BPRecord> bpReadings, TimeRange timeRange, bool considerDate = false)
        {
            try
            {
                // A null range returns the plain count of all readings. No validity filter is
                // applied on any path of this method.
                if (timeRange == null)
                {
                    return bpReadings.Count();
                }

                var brachialBpCount = 0;

                foreach (var bpReading in bpReadings)
                {
                    // With considerDate, full date-times are compared inclusive at both ends, so a
                    // reading exactly at DtEnd is counted here although the hourly path of
                    // GetValidBpReadings excludes it. GetStatisticSummary passes true for its
                    // hourly statistic types.
                    if (considerDate)
                    {
                        if (timeRange.DtStart < timeRange.DtEnd)
                        {
                            if (bpReading.ReadingDateTime >= timeRange.DtStart && bpReading.ReadingDateTime <= timeRange.DtEnd)
                            {
                                brachialBpCount++;
                            }
                        }
                        else if (timeRange.DtEnd < timeRange.DtStart)
                        {
                            if (bpReading.ReadingDateTime <= timeRange.DtEnd || bpReading.ReadingDateTime >= timeRange.DtStart)
                            {
                                brachialBpCount++;
                            }
                        }
                    }
                    else
                    {
                        var timeStart = new TimeSpan(timeRange.DtStart.Hour, timeRange.DtStart.Minute, timeRange.DtStart.Second);
                        var timeEnd = new TimeSpan(timeRange.DtEnd.Hour, timeRange.DtEnd.Minute, timeRange.DtEnd.Second);
                        var timeReading = new TimeSpan(bpReading.ReadingDateTime.Hour, bpReading.ReadingDateTime.Minute, bpReading.ReadingDateTime.Second);

                        // When comparing time of day, equal bounds count every reading as a whole
                        // day. GetValidBpReadings, by contrast, treats equal bounds as a whole day
                        // only for Awake and ByInterval.
                        if (timeStart == timeEnd)
                        {
                            brachialBpCount++;
                            continue;
                        }

                        // Forward windows are half-open and reversed windows wrap midnight,
                        // matching the time-of-day tests in GetValidBpReadings.
                        if (timeStart < timeEnd)
                        {
                            if (timeReading >= timeStart && timeReading < timeEnd)
                            {
                                brachialBpCount++;
                            }
                        }
                        else if (timeEnd < timeStart)
                        {
                            if (timeReading < timeEnd || timeReading >= timeStart)
                            {
                                brachialBpCount++;
                            }
                        }
                    }
                }

                return brachialBpCount;
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        /// Fills the bp readings statistics.
        /// </summary>
        /// <param name="bpReadingsStatistic">The BP readings statistic.</param>
        /// <param name="bpDataReadings">The bp data readings.</param>
        /// <param name="statisticType">Type of the statistic.</param>
        /// <param name="centralSummaryParameters">The central summary parameters.</param>
        /// <exception cref="Helper.LANDENEXApplicationException"></exception>
        public void FillBPReadingsStatistics(BPReadingsStatistic bpReadingsStatistic, IEnumerable<BPRecord> bpDataReadings, StatisticType statisticType = StatisticType.Hour_1, StatisticsSummaryParameters centralSummaryParameters = null)
        {
            try
            {
                // The statistic type is derived from the object's own BPParameterType through
                // BPDataConverter. Results are written onto the passed object rather than
                // returned.
                var bpStatisticType = BPDataConverter.GetStatisticsType(bpReadingsStatistic.BPParameterType);

                // Materialized once so that every statistic below reads the same list.
                List<BPRecord> bpReadings = bpDataReadings.ToList();
                bpReadingsStatistic.Mean = GetBPReadingMean(bpReadings, bpStatisticType);
                bpReadingsStatistic.StandardDeviation = GetBPReadingStandardDeviation(bpReadings, BPType.Brachial, bpStatisticType);

                // DisplayMean is set when negative values may be shown and the mean is not the
                // -9999 no-data value; otherwise it is set only when the mean is positive. In any
                // other case it keeps whatever value it had. Example: an augmentation index mean
                // of -3.5 is shown only with ShowNegativeValues.
                if (bpReadingsStatistic.ShowNegativeValues && bpReadingsStatistic.Mean != -INVALID9999)
                {
                    bpReadingsStatistic.DisplayMean = bpReadingsStatistic.Mean.ToString();
                }
                else if (bpReadingsStatistic.Mean > 0)
                {
                    bpReadingsStatistic.DisplayMean = bpReadingsStatistic.Mean.ToString();
                }

                // The coefficient of variation needs two or more readings. It is rounded to one
                // decimal and written as, for example, "12.3%", while a zero or negative result
                // becomes "--". The number uses the current culture's decimal separator.
                if (bpReadings.Count >= 2)
                {
                    var cov = Math.Round(HelperFunctions.GetCoefficientOfVariation(bpReadingsStatistic.StandardDeviation, bpReadingsStatistic.Mean), 1);
                    bpReadingsStatistic.CoefficientOfVariation = cov > 0 ? string.Format("{0}{1}", string.Format("{0:0.0}", cov), "%") : "--";
                }
                else
                {
                    bpReadingsStatistic.CoefficientOfVariation = "--";
                }

                // Both extreme readings must be present before the text fields are filled. A
                // derived field with no usable value gives a null maximum, and then MaxWithTime,
                // MinWithTime and the plain max and min text are left unchanged.
                var bpReadingMax = GetBPReadingMax(bpReadings, bpStatisticType);
                var bpReadingMin = GetBPReadingMin(bpReadings, bpStatisticType);

                if (bpReadingMax != null && bpReadingMin != null)
                {
                    int max = 0;
                    int min = 0;

                    // Picks the field matching the statistic. The above-threshold percentage is
                    // computed only for pulse pressure and the augmentation statistics, and only
                    // when summary parameters are supplied.
                    switch (bpStatisticType)
                    {
                        case BPStatisticType.Systolic:
                            max = bpReadingMax.Systolic;
                            min = bpReadingMin.Systolic;
                            break;

                        case BPStatisticType.Diastolic:
                            max = bpReadingMax.Diastolic;
                            min = bpReadingMin.Diastolic;
                            break;

                        case BPStatisticType.HeartRate:
                            max = bpReadingMax.HeartRate;
                            min = bpReadingMin.HeartRate;
                            break;

                        case BPStatisticType.MeanArterialPressure:
                            max = bpReadingMax.MeanArterialPressure;
                            min = bpReadingMin.MeanArterialPressure;
                            break;

                        case BPStatisticType.PulsePressure:
                            max = bpReadingMax.PulsePressure;
                            min = bpReadingMin.PulsePressure;
                            if (centralSummaryParameters != null)
                            {
                                bpReadingsStatistic.AboveThreshold = CalculateAboveThresholdPercent(bpReadings, bpStatisticType, centralSummaryParameters, statisticType);
                            }

                            break;
                        case BPStatisticType.AugmentationPressure:
                            max = bpReadingMax.AugmentationPressure;
                            min = bpReadingMin.AugmentationPressure;

                            if (centralSummaryParameters != null)
                            {
                                bpReadingsStatistic.AboveThreshold = CalculateAboveThresholdPercent(bpReadings, bpStatisticType, centralSummaryParameters, statisticType);
                            }

                            break;
                        case BPStatisticType.AugmentationIndex:
                            max = bpReadingMax.AugmentationIndex;
                            min = bpReadingMin.AugmentationIndex;
                            if (centralSummaryParameters != null)
                            {
                                bpReadingsStatistic.AboveThreshold = CalculateAboveThresholdPercent(bpReadings, bpStatisticType, centralSummaryParameters, statisticType);
                            }

                            break;
                        case BPStatisticType.AugmentationIndex_75:
                            max = bpReadingMax.AugmentationIndex_75;
                            min = bpReadingMin.AugmentationIndex_75;
                            if (centralSummaryParameters != null)
                            {
                                bpReadingsStatistic.AboveThreshold = CalculateAboveThresholdPercent(bpReadings, bpStatisticType, centralSummaryParameters, statisticType);
                            }

                            break;
                    }

                    // The DateTime format adds a space and the clock time in parentheses. Example:
                    // a maximum of 145 at 14:05 gives "145 (14:05)", and MaxWithoutTime becomes
                    // "145".
                    bpReadingsStatistic.MaxWithTime = max + bpReadingMax.ReadingDateTime.ToString(" (HH:mm)");
                    bpReadingsStatistic.MinWithTime = min + bpReadingMin.ReadingDateTime.ToString(" (HH:mm)");
                    bpReadingsStatistic.MaxWithoutTime = max.ToString();
                    bpReadingsStatistic.MinWithoutTime = min.ToString();
                }
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        /// Gets the bp readings statistics.
        /// </summary>
        /// <param name="bpStatisticType">Type of the bp statistic.</param>
        /// <param name="bpDataReadings">The bp data readings.</param>
        /// <param name="statisticType">Type of the statistic.</param>
        /// <param name="centralSummaryParameters">The central summary parameters.</param>
        /// <returns></returns>
        public BPReadingsStatistic GetBPReadingsStatistics(BPStatisticType bpStatisticType, IEnumerable<BPRecord> bpDataReadings, StatisticType statisticType = StatisticType.Hour_1, StatisticsSummaryParameters centralSummaryParameters = null)
        {
            try
            {
                // Builds and returns a new statistics object for the given type instead of filling
                // one passed in. The rest follows FillBPReadingsStatistics except for the display
                // rule.
                var bpReadings = bpDataReadings.ToList();
                var returnBPReadingsStatistic = new BPReadingsStatistic
                                                    {
                                                        Mean = GetBPReadingMean(bpReadings, bpStatisticType),
                                                        StandardDeviation = GetBPReadingStandardDeviation(bpReadings, BPType.Brachial, bpStatisticType)
                                                    };

                // For the augmentation statistics, DisplayMean is set whenever the list has any
                // reading, whatever the mean, so a negative mean is shown too. Other statistics
                // show it only when the mean is positive.
                if (bpStatisticType == BPStatisticType.AugmentationIndex || bpStatisticType == BPStatisticType.AugmentationIndex_75 || bpStatisticType == BPStatisticType.AugmentationPressure)
                {
                    if (bpReadings.Count > 0)
                    {
                        returnBPReadingsStatistic.DisplayMean = returnBPReadingsStatistic.Mean.ToString();
                    }
                }
                else if (returnBPReadingsStatistic.Mean > 0)
                {
                    returnBPReadingsStatistic.DisplayMean = returnBPReadingsStatistic.Mean.ToString();
                }

                // Same coefficient-of-variation formatting as in FillBPReadingsStatistics.
                if (bpReadings.Count >= 2)
                {
                    var cov = Math.Round(HelperFunctions.GetCoefficientOfVariation(returnBPReadingsStatistic.StandardDeviation, returnBPReadingsStatistic.Mean), 1);
                    returnBPReadingsStatistic.CoefficientOfVariation = cov > 0 ? string.Format("{0}{1}", string.Format("{0:0.0}", cov), "%") : "--";
                }
                else
                {
                    returnBPReadingsStatistic.CoefficientOfVariation = "--";
                }

                var bpReadingMax = GetBPReadingMax(bpReadings, bpStatisticType);
                var bpReadingMin = GetBPReadingMin(bpReadings, bpStatisticType);

                // A null maximum leaves the max and min text fields unset on the returned object.
                if (bpReadingMax != null && bpReadingMin != null)
                {
                    int max = 0;
                    int min = 0;

                    switch (bpStatisticType)
                    {
                        case BPStatisticType.Systolic:
                            max = bpReadingMax.Systolic;
                            min = bpReadingMin.Systolic;
                            break;

                        case BPStatisticType.Diastolic:
                            max = bpReadingMax.Diastolic;
                            min = bpReadingMin.Diastolic;
                            break;

                        case BPStatisticType.HeartRate:
                            max = bpReadingMax.HeartRate;
                            min = bpReadingMin.HeartRate;
                            break;

                        case BPStatisticType.MeanArterialPressure:
                            max = bpReadingMax.MeanArterialPressure;
                            min = bpReadingMin.MeanArterialPressure;
                            break;

                        case BPStatisticType.PulsePressure:
                            max = bpReadingMax.PulsePressure;
                            min = bpReadingMin.PulsePressure;
                            if (centralSummaryParameters != null)
                            {
                                returnBPReadingsStatistic.AboveThreshold = CalculateAboveThresholdPercent(bpReadings, bpStatisticType, centralSummaryParameters, statisticType);
                            }

                            break;
                        case BPStatisticType.AugmentationPressure:
                            max = bpReadingMax.AugmentationPressure;
                            min = bpReadingMin.AugmentationPressure;

                            if (centralSummaryParameters != null)
                            {
                                returnBPReadingsStatistic.AboveThreshold = CalculateAboveThresholdPercent(bpReadings, bpStatisticType, centralSummaryParameters, statisticType);
                            }

                            break;
                        case BPStatisticType.AugmentationIndex:
                            max = bpReadingMax.AugmentationIndex;
                            min = bpReadingMin.AugmentationIndex;
                            if (centralSummaryParameters != null)
                            {
                                returnBPReadingsStatistic.AboveThreshold = CalculateAboveThresholdPercent(bpReadings, bpStatisticType, centralSummaryParameters, statisticType);
                            }

                            break;
                        case BPStatisticType.AugmentationIndex_75:
                            max = bpReadingMax.AugmentationIndex_75;
                            min = bpReadingMin.AugmentationIndex_75;
                            if (centralSummaryParameters != null)
                            {
                                returnBPReadingsStatistic.AboveThreshold = CalculateAboveThresholdPercent(bpReadings, bpStatisticType, centralSummaryParameters, statisticType);
                            }

                            break;
                    }

                    returnBPReadingsStatistic.MaxWithTime = max + bpReadingMax.ReadingDateTime.ToString(" (HH:mm)");
                    returnBPReadingsStatistic.MinWithTime = min + bpReadingMin.ReadingDateTime.ToString(" (HH:mm)");
                    returnBPReadingsStatistic.MaxWithoutTime = max.ToString();
                    returnBPReadingsStatistic.MinWithoutTime = min.ToString();
                }

                return returnBPReadingsStatistic;
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        /// Gets the statistic summary.
        /// </summary>
        /// <param name="brachialBPDataReadings">The brachial BP data readings.</param>
        /// <param name="timeRange">The time range.</param>
        /// <param name="summaryParameters">The summary parameters.</param>
        /// <param name="statisticType">Type of the statistic.</param>
        /// <returns></returns>
        /// <exception cref="Helper.LANDENEXApplicationException"></exception>
        public StatisticSummaryData GetStatisticSummary(IEnumerable<BPRecord> brachialBPDataReadings, TimeRange timeRange, StatisticsSummaryParameters summaryParameters, StatisticType statisticType)
        {
            try
            {
                // Unlike GetValidBpReadings, this set leaves out HourlyScheduledReadings. The flag
                // chooses date-aware counting for the total and the time-of-day type used for the
                // awake and asleep splits.
                var hourInterval = statisticType == StatisticType.Hourly ||
                                        statisticType == StatisticType.Hour_8 ||
                                        statisticType == StatisticType.Hour_2 ||
                                        statisticType == StatisticType.Hour_1;


                // A null summaryParameters throws here and is wrapped in LANDENEXModelException.
                var bpThreshold = summaryParameters.Threshold;
                var awakeTime = summaryParameters.AwakeTime;
                var asleepTime = summaryParameters.AsleepTime;

                // The total counts every reading in the range, tagged and erroneous ones included.
                // The valid count below keeps only readings that pass GetValidBpReadings.
                var statisticSummary = new StatisticSummaryData
                {
                    TotalRecordCount = GetBrachialBpReadingCount(brachialBPDataReadings, timeRange, hourInterval)
                };

                // Valid readings are filtered with the statistic type itself, so hourly types
                // compare full date-times here.
                List<BPRecord> validReadings = GetValidBpReadings(brachialBPDataReadings, timeRange, statisticType);

                statisticSummary.ValidRecordCount = validReadings.Count;

                // With no valid readings, only the counts and zero percentages are returned; AASI
                // and PercentageOfValidRecords are not set.
                if (statisticSummary.ValidRecordCount == 0)
                {
                    statisticSummary.PercentageOfRecordsAboveDiastolicThreshold = 0;
                    statisticSummary.PercentageOfRecordsAboveSystolicThreshold = 0;
                    return statisticSummary;
                }

                // AASI is computed only for ByInterval, over the valid readings before any Hour_2
                // trimming.
                if (statisticType == StatisticType.ByInterval)
                {
                    statisticSummary.AASI = CalculateAASI(validReadings);
                }

                // For Hour_2, only readings on the same calendar date as the earliest valid
                // reading are kept, and ValidRecordCount is updated. TotalRecordCount is not
                // changed.
                if (statisticType == StatisticType.Hour_2 && validReadings.Count>0)
                {
                    var firstRecord = validReadings.First(x => x.ReadingDateTime == validReadings.Min(y => y.ReadingDateTime));
                    validReadings.RemoveAll(x => x.ReadingDateTime.Date != firstRecord.ReadingDateTime.Date);
                    statisticSummary.ValidRecordCount = validReadings.Count;
                }

                if (statisticSummary.TotalRecordCount > 0)
                {
                    // Integer division truncates: 47 valid out of 50 gives 94, and 2 out of 3
                    // gives 66.
                    statisticSummary.PercentageOfValidRecords = (statisticSummary.ValidRecordCount * 100) / statisticSummary.TotalRecordCount;

                    //// Get the current date from the server.
                    DateTime dateTimeUtcNow = DateTime.UtcNow;
                    // Only the clock times in these DateTimes matter; today's UTC date just fills
                    // the date part. The awake range runs from the awake time to the asleep time.
                    var timeOfDayAwake = new DateTime(dateTimeUtcNow.Year, dateTimeUtcNow.Month, dateTimeUtcNow.Day, awakeTime.Hour, awakeTime.Minute, awakeTime.Second);
                    var timeOfDayAsleep = new DateTime(dateTimeUtcNow.Year, dateTimeUtcNow.Month, dateTimeUtcNow.Day, asleepTime.Hour, asleepTime.Minute, asleepTime.Second);
                    var timeRangeAwake = new TimeRange { DtStart = timeOfDayAwake, DtEnd = timeOfDayAsleep };
                    // Without a range, the split starts from all readings, which
                    // GetValidBpReadings filters again. With a range, it starts from the already
                    // filtered valid readings. Hourly types are split with ByInterval, so the
                    // awake and asleep ranges are matched on time of day.
                    List<BPRecord> awakeReadings = GetValidBpReadings(timeRange == null ? brachialBPDataReadings : validReadings, timeRangeAwake, hourInterval ? StatisticType.ByInterval : statisticType);

                    timeOfDayAwake = new DateTime(dateTimeUtcNow.Year, dateTimeUtcNow.Month, dateTimeUtcNow.Day, asleepTime.Hour, asleepTime.Minute, asleepTime.Second);
                    timeOfDayAsleep = new DateTime(dateTimeUtcNow.Year, dateTimeUtcNow.Month, dateTimeUtcNow.Day, awakeTime.Hour, awakeTime.Minute, awakeTime.Second);

                    var asleepReadings = new List<BPRecord>();
                    // The asleep range is the awake range reversed. When the awake and asleep
                    // times are equal, it is skipped and the asleep list stays empty.
                    if (!timeOfDayAwake.Equals(timeOfDayAsleep))
                    {
                        var timeRangeAsleep = new TimeRange { DtStart = timeOfDayAwake, DtEnd = timeOfDayAsleep };
                        asleepReadings = GetValidBpReadings(timeRange == null ? brachialBPDataReadings : validReadings, timeRangeAsleep, hourInterval ? StatisticType.ByInterval : statisticType);
                    }

                    if (statisticSummary.ValidRecordCount > 0)
                    {
                        // Each percentage adds the awake readings strictly above the awake
                        // threshold to the asleep readings strictly above the asleep threshold,
                        // divided by ValidRecordCount. Convert.ToInt32 then rounds to the nearest
                        // whole number, with halves to even. Example: 7 readings above out of 16
                        // valid give 43.75, stored as 44.
                        var awakeSystolicExceedCount = awakeReadings.Count(x => x.Systolic > bpThreshold.AwakeSystolic);
                        var asleepSystolicExceedCount = asleepReadings.Count(x => x.Systolic > bpThreshold.AsleepSystolic);
                        statisticSummary.RecordCountAboveSystolicThreshold = awakeSystolicExceedCount + asleepSystolicExceedCount;
                        statisticSummary.PercentageOfRecordsAboveSystolicThreshold = Convert.ToInt32(Convert.ToDouble(((awakeSystolicExceedCount + asleepSystolicExceedCount) * 100)) / statisticSummary.ValidRecordCount);

                        var awakeDiastolicExceedCount = awakeReadings.Count(x => x.Diastolic > bpThreshold.AwakeDiastolic);
                        var asleepDiastolicExceedCount = asleepReadings.Count(x => x.Diastolic > bpThreshold.AsleepDiastolic);
                        statisticSummary.RecordCountAboveDiastolicThreshold = awakeDiastolicExceedCount + asleepDiastolicExceedCount;
                        statisticSummary.PercentageOfRecordsAboveDiastolicThreshold = Convert.ToInt32(Convert.ToDouble(((awakeDiastolicExceedCount + asleepDiastolicExceedCount) * 100)) / statisticSummary.ValidRecordCount);
                    }
                }

                return statisticSummary;
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        /// Calculates the asleep dip.
        /// </summary>
        /// <param name="brachialBPDataReadings">The brachial BP data readings.</param>
        /// <param name="awakeTime">The awake time.</param>
        /// <param name="asleepTime">The asleep time.</param>
        /// <returns></returns>
        /// <exception cref="Helper.LANDENEXApplicationException"></exception>
        public StatisticSummaryData CalculateAsleepDip(IEnumerable<BPRecord> brachialBPDataReadings, DateTime awakeTime, DateTime asleepTime)
        {
            try
            {
                //// Get the current date from the server.
                DateTime dateTimeUtcNow = DateTime.UtcNow;
                // The awake range runs from the awake clock time to the asleep clock time, and the
                // asleep range runs the other way. Both use GetValidBpReadings' default ByInterval
                // type, so times of day are compared, and equal clock times make both ranges the
                // whole day.
                var timeOfDayAwake = new DateTime(dateTimeUtcNow.Year, dateTimeUtcNow.Month, dateTimeUtcNow.Day, awakeTime.Hour, awakeTime.Minute, awakeTime.Second);
                var timeOfDayAsleep = new DateTime(dateTimeUtcNow.Year, dateTimeUtcNow.Month, dateTimeUtcNow.Day, asleepTime.Hour, asleepTime.Minute, asleepTime.Second);
                var timeRangeAwake = new TimeRange { DtStart = timeOfDayAwake, DtEnd = timeOfDayAsleep };
                List<BPRecord> awakeReadings = GetValidBpReadings(brachialBPDataReadings, timeRangeAwake);

                timeOfDayAwake = new DateTime(dateTimeUtcNow.Year, dateTimeUtcNow.Month, dateTimeUtcNow.Day, asleepTime.Hour, asleepTime.Minute, asleepTime.Second);
                timeOfDayAsleep = new DateTime(dateTimeUtcNow.Year, dateTimeUtcNow.Month, dateTimeUtcNow.Day, awakeTime.Hour, awakeTime.Minute, awakeTime.Second);
                var timeRangeAsleep = new TimeRange { DtStart = timeOfDayAwake, DtEnd = timeOfDayAsleep };
                List<BPRecord> asleepReadings = GetValidBpReadings(brachialBPDataReadings, timeRangeAsleep);

                var response = new StatisticSummaryData();
                double awakeSystolicMean = GetBPReadingMean(awakeReadings, BPStatisticType.Systolic);
                double asleepSystolicMean = GetBPReadingMean(asleepReadings, BPStatisticType.Systolic);
                if (awakeSystolicMean > 0 && asleepSystolicMean > 0)
                {
                    // The dip is the fall from the awake mean to the asleep mean as a percentage
                    // of the awake mean, rounded to one decimal. Example: awake 135 and asleep 118
                    // give 17 × 100 / 135 = 12.59, stored as 12.6. When either mean is not
                    // positive, the dip is set to INVALID9999.
                    response.AsleepSystolicDip = ((awakeSystolicMean - asleepSystolicMean) * 100) / awakeSystolicMean;
                    response.AsleepSystolicDip = Math.Round(response.AsleepSystolicDip, 1);
                }
                else
                {
                    response.AsleepSystolicDip = INVALID9999;
                }

                double awakeDiastolicMean = GetBPReadingMean(awakeReadings, BPStatisticType.Diastolic);
                double asleepDiastolicMean = GetBPReadingMean(asleepReadings, BPStatisticType.Diastolic);
                // The diastolic dip uses the same formula, rounding and INVALID9999 fallback as
                // the systolic dip.
                if (awakeDiastolicMean > 0 && asleepDiastolicMean > 0)
                {
                    response.AsleepDiastolicDip = ((awakeDiastolicMean - asleepDiastolicMean) * 100) / awakeDiastolicMean;
                    response.AsleepDiastolicDip = Math.Round(response.AsleepDiastolicDip, 1);
                }
                else
                {
                    response.AsleepDiastolicDip = INVALID9999;
                }

                return response;
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        /// Gets the white coat time range.
        /// </summary>
        /// <param name="brachialBPDataReadings">The brachial BP data readings.</param>
        /// <returns></returns>
        /// <exception cref="Helper.LANDENEXApplicationException"></exception>
        public TimeRange GetWhiteCoatTimeRange(IEnumerable<BPRecord> brachialBPDataReadings)
        {
            try
            {
                var whiteCoatTimeRange = new TimeRange();
                // With no readings, the result is a default-constructed TimeRange. Otherwise it
                // starts at the earliest reading and ends 59 minutes later. Example: a first
                // reading at 09:12 gives 09:12 to 10:11.
                if (brachialBPDataReadings != null && brachialBPDataReadings.Count() > 0)
                {
                    BPRecord bpRecord = brachialBPDataReadings.OrderBy(x => x.ReadingDateTime).First();
                    whiteCoatTimeRange = new TimeRange { DtStart = bpRecord.ReadingDateTime, DtEnd = bpRecord.ReadingDateTime.AddMinutes(59) };
                }

                return whiteCoatTimeRange;
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        /// Gets the total dose response bp readings count.
        /// </summary>
        /// <param name="bpDataReadings">The bp data readings.</param>
        /// <param name="timeRange">The time range.</param>
        /// <returns></returns>
        /// <exception cref="Helper.LANDENEXApplicationException"></exception>
        public int GetTotalDoseResponseBpReadingsCount(IEnumerable<BPDataReading> bpDataReadings, TimeRange timeRange)
        {
            try
            {
                var totalBpReadings = 0;
                foreach (var bpReading in bpDataReadings)
                {
                    // Counts interval, tonometry and PWT readings inside the range, tagged and
                    // erroneous ones included, with both ends inclusive.
                    // GetValidDoseResponseBpReadings, by contrast, keeps only interval readings. A
                    // null range gives 0 here, while the valid counterpart keeps every qualifying
                    // reading.
                    if ((bpReading.BPReadingType == ReadingType.IntervalReading || bpReading.BPReadingType == ReadingType.Tonometry || bpReading.BPReadingType == ReadingType.PWT) && timeRange != null)
                    {
                        if (timeRange.DtStart < timeRange.DtEnd)
                        {
                            if (bpReading.ReadingDateTime >= timeRange.DtStart && bpReading.ReadingDateTime <= timeRange.DtEnd)
                            {
                                totalBpReadings++;
                            }
                        }
                        else if (timeRange.DtEnd < timeRange.DtStart)
                        {
                            if (bpReading.ReadingDateTime <= timeRange.DtEnd || bpReading.ReadingDateTime >= timeRange.DtStart)
                            {
                                totalBpReadings++;
                            }
                        }
                    }
                }

                return totalBpReadings;
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        /// Gets the quality control results.
        /// </summary>
        /// <param name="monitorConfiguration">The monitor configuration.</param>
        /// <param name="brachialBpData">The brachial bp data.</param>
        /// <returns></returns>
        public List<QualityControlResult> GetQualityControlResults(MonitorConfigurationParameters monitorConfiguration, List<BPRecord> brachialBpData)
        {
            // Returns null when quality control is off or there is no data. There is no exception
            // wrapping in this method.
            if (!monitorConfiguration.IsQualityControlSelected || brachialBpData == null)
            {
                return null;
            }

            //// Get the current date from the server.
            DateTime dateTimeUtcNow = DateTime.UtcNow;

            int hours, minutes;
            int seconds = 0;

            // The QC period bounds are expected as two colon-separated parts. Any other shape
            // leaves the bound at DateTime.MinValue, and the method returns null. Parts that fail
            // to parse become 0, and an hour or minute out of range makes the DateTime constructor
            // throw.
            var qCStartSplits = monitorConfiguration.QCReviewPeriodStart.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
            var qCEndSplits = monitorConfiguration.QCReviewPeriodEnd.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
            DateTime qCStart = DateTime.MinValue;
            DateTime qCEnd = DateTime.MinValue;

            if (qCStartSplits.Count() == 2)
            {
                int.TryParse(qCStartSplits[0], out hours);
                int.TryParse(qCStartSplits[1], out minutes);
                qCStart = new DateTime(dateTimeUtcNow.Year, dateTimeUtcNow.Month, dateTimeUtcNow.Day, hours, minutes, seconds);
            }

            if (qCEndSplits.Count() == 2)
            {
                int.TryParse(qCEndSplits[0], out hours);
                int.TryParse(qCEndSplits[1], out minutes);
                // An end hour of 24 is mapped to 23:59:59 on the same date, since a DateTime
                // cannot hold hour 24. Example: "24:00" becomes 23:59:59.
                if (hours == 24)
                {
                    hours = 23;
                    minutes = 59;
                    seconds = 59;
                }

                qCEnd = new DateTime(dateTimeUtcNow.Year, dateTimeUtcNow.Month, dateTimeUtcNow.Day, hours, minutes, seconds);
            }

            // A period of 00:00 to 00:00 counts as not configured and returns null. A period of
            // 00:00 to 24:00 passes because its end has become 23:59.
            if (qCStart == DateTime.MinValue || qCEnd == DateTime.MinValue || (qCStart.Hour == 0 && qCStart.Minute == 0 && qCEnd.Hour == 0 && qCEnd.Minute == 0))
            {
                return null;
            }

            var listQualityControlResult = new List<QualityControlResult>();
            var qCPeriod = new TimeRange { DtStart = qCStart, DtEnd = qCEnd };
            // FlaggedValid is not an hourly type, so the QC period is matched on time of day
            // across all dates, and a period whose bounds are equal keeps no readings.
            IEnumerable<BPRecord> bpRecords = GetValidBpReadings(brachialBpData, qCPeriod, StatisticType.FlaggedValid);

            int percentCompletedReading = 0;
            if (bpRecords != null && bpRecords.Count() > 0)
            {
                // Completion is the valid readings in the period times 100, divided by all
                // readings in the period, using integer division. Example: 38 of 45 gives 84. With
                // no valid readings the percentage stays 0 and the total is not computed.
                int totalCount = GetTotalBpReadingsCount(brachialBpData, qCPeriod);
                percentCompletedReading = (bpRecords.Count() * 100) / totalCount;
            }

            // The first result compares completion with ScheduledReadingsCaptured; a value equal
            // to the target passes.
            listQualityControlResult.Add(new QualityControlResult
            {
                QualityControlParameter = QualityControlParameter.MinimumOverallPercentageOfValidReadings,
                QualityControlParameterValue = monitorConfiguration.ScheduledReadingsCaptured,
                IsCriteriaSatisfied = percentCompletedReading >= monitorConfiguration.ScheduledReadingsCaptured
            });

            bool isCriteriaSatisfied = true;
            int daysContainingReadings = 0;
            // Distinct reading dates in ascending order; only the first and last bound the loop.
            var dates = brachialBpData.GroupBy(x => x.ReadingDateTime.Date).ToList().OrderBy(x => x.Key).ToList()
                                        .Select(x => x.Key)
                                        .ToList();
            // Walks every calendar date from the first to the last inclusive, so dates without
            // readings are visited and then fail the check below.
            for (DateTime date = dates.FirstOrDefault(); date <= dates.LastOrDefault(); date = date.AddDays(1))
            {
                // A date is examined only if some reading on it falls at or after the QC start
                // hour, whatever that reading's validity.
                if (brachialBpData.Exists(x => x.ReadingDateTime.Year == date.Year && x.ReadingDateTime.Month == date.Month && x.ReadingDateTime.Day == date.Day && x.ReadingDateTime.Hour >= qCPeriod.DtStart.Hour))
                {
                    double hourInterval = 0;
                    // The number of hourly slots is the period length in hours taken modulo 24, so
                    // reversed periods wrap midnight. Example: 08:00 to 20:00 gives 12 slots,
                    // 22:00 to 06:00 gives -16 + 24 = 8, and 00:00 to 24:00, stored as 23:59:59,
                    // gives 24.
                    while (hourInterval < ((qCPeriod.DtEnd - qCPeriod.DtStart).TotalHours + 24) % 24)
                    {
                        // Each slot starts at the QC start clock plus the slot number in hours on
                        // that date and spans 59:59. HourlyScheduledReadings makes
                        // GetValidBpReadings compare full date-times, so with a 22:00 start on day
                        // D the later slots fall on day D+1.
                        DateTime timeStart = new DateTime(date.Year, date.Month, date.Day, qCPeriod.DtStart.Hour, qCPeriod.DtStart.Minute, 0).AddHours(hourInterval);
                        DateTime endTime = timeStart.AddMinutes(59).AddSeconds(59);
                        var timeRange = new TimeRange { DtStart = timeStart, DtEnd = endTime };
                        IEnumerable<BPRecord> validBpReadings = GetValidBpReadings(brachialBpData, timeRange, StatisticType.HourlyScheduledReadings);

                        int noOfReadingsInTheGivenInterval = 0;
                        if (validBpReadings != null)
                        {
                            noOfReadingsInTheGivenInterval = validBpReadings.Count();
                        }

                        // Empty slots are neither failed nor counted. Every slot that has readings
                        // must have at least ReadingsCapturedPerHour of them. Each such slot adds
                        // one to daysContainingReadings, which is later compared with
                        // HoursContainingReadings.
                        if (noOfReadingsInTheGivenInterval > 0)
                        {
                            isCriteriaSatisfied = isCriteriaSatisfied && (noOfReadingsInTheGivenInterval >= monitorConfiguration.ReadingsCapturedPerHour);
                            daysContainingReadings++;
                        }

                        hourInterval++;
                    }
                }
            }

            // The per-hour criterion also fails when no slot held any reading.
            listQualityControlResult.Add(new QualityControlResult
            {
                QualityControlParameter = QualityControlParameter.MinimumNumberOfValidReadingsRequiredPerHour,
                QualityControlParameterValue = monitorConfiguration.ReadingsCapturedPerHour,
                IsCriteriaSatisfied = isCriteriaSatisfied && daysContainingReadings > 0
            });

            listQualityControlResult.Add(new QualityControlResult
            {
                QualityControlParameter = QualityControlParameter.MinimumNumberOfHoursContainingValidReadings,
                QualityControlParameterValue = monitorConfiguration.HoursContainingReadings,
                IsCriteriaSatisfied = daysContainingReadings >= monitorConfiguration.HoursContainingReadings
            });

            return listQualityControlResult;
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Calculates the above threshold percent.
        /// </summary>
        /// <param name="bpReadings">The bp readings.</param>
        /// <param name="bpStatisticType">Type of the bp statistic.</param>
        /// <param name="summaryParameters">The summary parameters.</param>
        /// <param name="statisticType">Type of the statistic.</param>
        /// <returns></returns>
        private double CalculateAboveThresholdPercent(List<BPRecord> bpReadings, BPStatisticType bpStatisticType, StatisticsSummaryParameters summaryParameters, StatisticType statisticType)
        {
            // Returns a whole-number percentage of usable readings that exceed the threshold for
            // the chosen central statistic. The denominator counts readings whose field is not
            // INVALID9999. A threshold of 0 or below switches the check off and leaves the result
            // at 0. Empty input, a null Threshold and statistic types with no case also leave it
            // at 0.
            int awakeThreshold;
            int asleepThreshold;
            double percent = 0;
            double dayReadingsCount;
            IEnumerable<BPRecord> aboveThresholdsBpReadings = null;
            
            List<BPRecord> awakeThresholdBpReadings = new List<BPRecord>();
            List<BPRecord> asleepThresholdBpReadings = new List<BPRecord>();
            if (bpReadings != null && bpReadings.Count > 0 && summaryParameters.Threshold != null)
            {
                switch (bpStatisticType)
                {
                    case BPStatisticType.PulsePressure:
                        awakeThreshold = summaryParameters.Threshold.AwakeCpp;
                        asleepThreshold = summaryParameters.Threshold.AsleepCpp;
                        dayReadingsCount = bpReadings.Count(c => c.PulsePressure != INVALID9999);
                        // For Awake or Asleep statistics the list already covers one period, so a
                        // single threshold is applied to all of it through GetPercent.
                        if (statisticType.Equals(StatisticType.Awake) || statisticType.Equals(StatisticType.Asleep))
                        {
                            int thresholdValue = statisticType.Equals(StatisticType.Awake) ? awakeThreshold : asleepThreshold;
                            if (thresholdValue > 0)
                            {
                                aboveThresholdsBpReadings = bpReadings.Where(c => c.PulsePressure != INVALID9999 && c.PulsePressure > thresholdValue);
                                percent = GetPercent(dayReadingsCount, aboveThresholdsBpReadings);
                            }
                        }
                        else if (summaryParameters.AwakeTime.Equals(summaryParameters.AsleepTime))
                        {
                            if (awakeThreshold > 0)
                            {
                                aboveThresholdsBpReadings = bpReadings.Where(c => c.PulsePressure != INVALID9999 && c.PulsePressure > awakeThreshold);
                                percent = GetPercent(dayReadingsCount, aboveThresholdsBpReadings);
                                aboveThresholdsBpReadings = null;
                            }
                        }
                        else
                        {
                            switch (statisticType)
                            {
                                // ByInterval splits the readings into awake and asleep by time of
                                // day through GetAboveThresholdBpReadings. It counts each side
                                // above its own threshold and divides the sum by all usable
                                // readings; both thresholds must be positive. Example: 20 usable
                                // readings, 5 awake above the awake threshold and 2 asleep above
                                // the asleep threshold give 35.
                                case StatisticType.ByInterval:
                                    if (awakeThreshold > 0 && asleepThreshold > 0)
                                    {
                                        aboveThresholdsBpReadings = GetAboveThresholdBpReadings(true, summaryParameters, bpReadings, statisticType).Where(c => c.PulsePressure != INVALID9999 && c.PulsePressure > awakeThreshold);
                                        int awakeCount = (aboveThresholdsBpReadings != null) ? aboveThresholdsBpReadings.Count() : 0;
                                        aboveThresholdsBpReadings = null;
                                        aboveThresholdsBpReadings = GetAboveThresholdBpReadings(false, summaryParameters, bpReadings, statisticType).Where(c => c.PulsePressure != INVALID9999 && c.PulsePressure > asleepThreshold);
                                        percent = ((awakeCount + ((aboveThresholdsBpReadings != null) ? aboveThresholdsBpReadings.Count() : 0)) * 100) / dayReadingsCount;
                                        aboveThresholdsBpReadings = null;
                                    }

                                    break;
                                // For Day, Hourly and Hour_2, the range bounds decide which
                                // thresholds apply. Both bounds awake uses only the awake split,
                                // and both asleep uses only the asleep split. A mixed range uses
                                // both splits and needs both thresholds positive. Any other
                                // statistic type, such as the callers' Hour_1 default, falls
                                // through with 0 unless the awake and asleep times are equal.
                                case StatisticType.Day:
                                case StatisticType.Hourly:
                                case StatisticType.Hour_2:
                                    // A null summaryParameters.TimeRange throws here; the public
                                    // callers wrap that in LANDENEXModelException.
                                    bool isTimeStartAwake = HelperFunctions.IsAwake(summaryParameters.AwakeTime, summaryParameters.AsleepTime, summaryParameters.TimeRange.DtStart);
                                    bool isTimeEndAwake = HelperFunctions.IsAwake(summaryParameters.AwakeTime, summaryParameters.AsleepTime, summaryParameters.TimeRange.DtEnd);
                                    if (isTimeStartAwake && isTimeEndAwake)
                                    {
                                        if (awakeThreshold > 0)
                                        {
                                            aboveThresholdsBpReadings = GetAboveThresholdBpReadings(true, summaryParameters, bpReadings, statisticType).Where(c => c.PulsePressure != INVALID9999 && c.PulsePressure > awakeThreshold);
                                            percent = ((aboveThresholdsBpReadings != null ? aboveThresholdsBpReadings.Count() : 0) * 100) / dayReadingsCount;
                                            aboveThresholdsBpReadings = null;
                                        }
                                    }
                                    else if (!isTimeStartAwake && !isTimeEndAwake)
                                    {
                                        if (asleepThreshold > 0)
                                        {
                                            aboveThresholdsBpReadings = GetAboveThresholdBpReadings(false, summaryParameters, bpReadings, statisticType).Where(c => c.PulsePressure != INVALID9999 && c.PulsePressure > asleepThreshold);
                                            percent = ((aboveThresholdsBpReadings != null ? aboveThresholdsBpReadings.Count() : 0) * 100) / dayReadingsCount;
                                            aboveThresholdsBpReadings = null;
                                        }
                                    }
                                    else if (awakeThreshold > 0 && asleepThreshold > 0)
                                    {
                                        aboveThresholdsBpReadings = GetAboveThresholdBpReadings(true, summaryParameters, bpReadings, statisticType).Where(c => c.PulsePressure != INVALID9999 && c.PulsePressure > awakeThreshold);
                                        int awakeCount = (aboveThresholdsBpReadings != null) ? aboveThresholdsBpReadings.Count() : 0;
                                        aboveThresholdsBpReadings = null;
                                        aboveThresholdsBpReadings = GetAboveThresholdBpReadings(false, summaryParameters, bpReadings, statisticType).Where(c => c.PulsePressure != INVALID9999 && c.PulsePressure > asleepThreshold);
                                        percent = ((awakeCount + ((aboveThresholdsBpReadings != null) ? aboveThresholdsBpReadings.Count() : 0)) * 100) / dayReadingsCount;
                                        aboveThresholdsBpReadings = null;
                                    }

                                    break;
                            }
                        }

                        break;

                    // Augmentation index follows the pulse-pressure logic above, using the
                    // AwakeCaix and AsleepCaix thresholds.
                    case BPStatisticType.AugmentationIndex:
                        awakeThreshold = summaryParameters.Threshold.AwakeCaix;
                        asleepThreshold = summaryParameters.Threshold.AsleepCaix;
                        dayReadingsCount = bpReadings.Count(c => c.AugmentationIndex != INVALID9999);
                        if (statisticType.Equals(StatisticType.Awake) || statisticType.Equals(StatisticType.Asleep))
                        {
                            int thresholdValue = statisticType.Equals(StatisticType.Awake) ? awakeThreshold : asleepThreshold;
                            if (thresholdValue > 0)
                            {
                                aboveThresholdsBpReadings = bpReadings.Where(c => c.AugmentationIndex != INVALID9999 && c.AugmentationIndex > thresholdValue);
                                percent = GetPercent(dayReadingsCount, aboveThresholdsBpReadings);
                            }
                        }
                        else if (summaryParameters.AwakeTime.Equals(summaryParameters.AsleepTime))
                        {
                            if (awakeThreshold > 0)
                            {
                                aboveThresholdsBpReadings = bpReadings.Where(c => c.AugmentationIndex != INVALID9999 && c.AugmentationIndex > awakeThreshold);
                                percent = GetPercent(dayReadingsCount, aboveThresholdsBpReadings);
                                aboveThresholdsBpReadings = null;
                            }
                        }
                        else
                        {
                            switch (statisticType)
                            {
                                case StatisticType.ByInterval:
                                    if (awakeThreshold > 0 && asleepThreshold > 0)
                                    {
                                        aboveThresholdsBpReadings = GetAboveThresholdBpReadings(true, summaryParameters, bpReadings, statisticType).Where(c => c.AugmentationIndex != INVALID9999 && c.AugmentationIndex > awakeThreshold);
                                        int awakeCount = (aboveThresholdsBpReadings != null) ? aboveThresholdsBpReadings.Count() : 0;
                                        aboveThresholdsBpReadings = null;
                                        aboveThresholdsBpReadings = GetAboveThresholdBpReadings(false, summaryParameters, bpReadings, statisticType).Where(c => c.AugmentationIndex != INVALID9999 && c.AugmentationIndex > asleepThreshold);
                                        percent = ((awakeCount + ((aboveThresholdsBpReadings != null) ? aboveThresholdsBpReadings.Count() : 0)) * 100) / dayReadingsCount;
                                        aboveThresholdsBpReadings = null;
                                    }

                                    break;
                                case StatisticType.Day:
                                case StatisticType.Hourly:
                                case StatisticType.Hour_2:
                                    bool isTimeStartAwake = HelperFunctions.IsAwake(summaryParameters.AwakeTime, summaryParameters.AsleepTime, summaryParameters.TimeRange.DtStart);
                                    bool isTimeEndAwake = HelperFunctions.IsAwake(summaryParameters.AwakeTime, summaryParameters.AsleepTime, summaryParameters.TimeRange.DtEnd);
                                    if (isTimeStartAwake && isTimeEndAwake)
                                    {
                                        if (awakeThreshold > 0)
                                        {
                                            aboveThresholdsBpReadings = GetAboveThresholdBpReadings(true, summaryParameters, bpReadings, statisticType).Where(c => c.AugmentationIndex != INVALID9999 && c.AugmentationIndex > awakeThreshold);
                                            percent = ((aboveThresholdsBpReadings != null ? aboveThresholdsBpReadings.Count() : 0) * 100) / dayReadingsCount;
                                            aboveThresholdsBpReadings = null;
                                        }
                                    }
                                    else if (!isTimeStartAwake && !isTimeEndAwake)
                                    {
                                        if (asleepThreshold > 0)
                                        {
                                            aboveThresholdsBpReadings = GetAboveThresholdBpReadings(false, summaryParameters, bpReadings, statisticType).Where(c => c.AugmentationIndex != INVALID9999 && c.AugmentationIndex > asleepThreshold);
                                            percent = ((aboveThresholdsBpReadings != null ? aboveThresholdsBpReadings.Count() : 0) * 100) / dayReadingsCount;
                                            aboveThresholdsBpReadings = null;
                                        }
                                    }
                                    else if (awakeThreshold > 0 && asleepThreshold > 0)
                                    {
                                        aboveThresholdsBpReadings = GetAboveThresholdBpReadings(true, summaryParameters, bpReadings, statisticType).Where(c => c.AugmentationIndex != INVALID9999 && c.AugmentationIndex > awakeThreshold);
                                        int awakeCount = (aboveThresholdsBpReadings != null) ? aboveThresholdsBpReadings.Count() : 0;
                                        aboveThresholdsBpReadings = null;
                                        aboveThresholdsBpReadings = GetAboveThresholdBpReadings(false, summaryParameters, bpReadings, statisticType).Where(c => c.AugmentationIndex != INVALID9999 && c.AugmentationIndex > asleepThreshold);
                                        percent = ((awakeCount + ((aboveThresholdsBpReadings != null) ? aboveThresholdsBpReadings.Count() : 0)) * 100) / dayReadingsCount;
                                        aboveThresholdsBpReadings = null;
                                    }

                                    break;
                            }
                        }

                        break;

                    // The 75 variant of the augmentation index follows the same logic, using the
                    // AwakeCaix75 and AsleepCaix75 thresholds.
                    case BPStatisticType.AugmentationIndex_75:
                        awakeThreshold = summaryParameters.Threshold.AwakeCaix75;
                        asleepThreshold = summaryParameters.Threshold.AsleepCaix75;
                        dayReadingsCount = bpReadings.Count(c => c.AugmentationIndex_75 != INVALID9999);
                        if (statisticType.Equals(StatisticType.Awake) || statisticType.Equals(StatisticType.Asleep))
                        {
                            int thresholdValue = statisticType.Equals(StatisticType.Awake) ? awakeThreshold : asleepThreshold;
                            if (thresholdValue > 0)
                            {
                                aboveThresholdsBpReadings = bpReadings.Where(c => c.AugmentationIndex_75 != INVALID9999 && c.AugmentationIndex_75 > thresholdValue);
                                percent = GetPercent(dayReadingsCount, aboveThresholdsBpReadings);
                            }
                        }
                        else if (summaryParameters.AwakeTime.Equals(summaryParameters.AsleepTime))
                        {
                            if (awakeThreshold > 0)
                            {
                                aboveThresholdsBpReadings = bpReadings.Where(c => c.AugmentationIndex_75 != INVALID9999 && c.AugmentationIndex_75 > awakeThreshold);
                                percent = GetPercent(dayReadingsCount, aboveThresholdsBpReadings);
                                aboveThresholdsBpReadings = null;
                            }
                        }
                        else
                        {
                            switch (statisticType)
                            {
                                case StatisticType.ByInterval:
                                    if (awakeThreshold > 0 && asleepThreshold > 0)
                                    {
                                        aboveThresholdsBpReadings = GetAboveThresholdBpReadings(true, summaryParameters, bpReadings, statisticType).Where(c => c.AugmentationIndex_75 != INVALID9999 && c.AugmentationIndex_75 > awakeThreshold);
                                        int awakeCount = (aboveThresholdsBpReadings != null) ? aboveThresholdsBpReadings.Count() : 0;
                                        aboveThresholdsBpReadings = null;
                                        aboveThresholdsBpReadings = GetAboveThresholdBpReadings(false, summaryParameters, bpReadings, statisticType).Where(c => c.AugmentationIndex_75 != INVALID9999 && c.AugmentationIndex_75 > asleepThreshold);
                                        percent = ((awakeCount + ((aboveThresholdsBpReadings != null) ? aboveThresholdsBpReadings.Count() : 0)) * 100) / dayReadingsCount;
                                        aboveThresholdsBpReadings = null;
                                    }

                                    break;
                                case StatisticType.Day:
                                case StatisticType.Hourly:
                                case StatisticType.Hour_2:
                                    bool isTimeStartAwake = HelperFunctions.IsAwake(summaryParameters.AwakeTime, summaryParameters.AsleepTime, summaryParameters.TimeRange.DtStart);
                                    bool isTimeEndAwake = HelperFunctions.IsAwake(summaryParameters.AwakeTime, summaryParameters.AsleepTime, summaryParameters.TimeRange.DtEnd);
                                    if (isTimeStartAwake && isTimeEndAwake)
                                    {
                                        if (awakeThreshold > 0)
                                        {
                                            aboveThresholdsBpReadings = GetAboveThresholdBpReadings(true, summaryParameters, bpReadings, statisticType).Where(c => c.AugmentationIndex_75 != INVALID9999 && c.AugmentationIndex_75 > awakeThreshold);
                                            percent = ((aboveThresholdsBpReadings != null ? aboveThresholdsBpReadings.Count() : 0) * 100) / dayReadingsCount;
                                            aboveThresholdsBpReadings = null;
                                        }
                                    }
                                    else if (!isTimeStartAwake && !isTimeEndAwake)
                                    {
                                        if (asleepThreshold > 0)
                                        {
                                            aboveThresholdsBpReadings = GetAboveThresholdBpReadings(false, summaryParameters, bpReadings, statisticType).Where(c => c.AugmentationIndex_75 != INVALID9999 && c.AugmentationIndex_75 > asleepThreshold);
                                            percent = ((aboveThresholdsBpReadings != null ? aboveThresholdsBpReadings.Count() : 0) * 100) / dayReadingsCount;
                                            aboveThresholdsBpReadings = null;
                                        }
                                    }
                                    else if (awakeThreshold > 0 && asleepThreshold > 0)
                                    {
                                        aboveThresholdsBpReadings = GetAboveThresholdBpReadings(true, summaryParameters, bpReadings, statisticType).Where(c => c.AugmentationIndex_75 != INVALID9999 && c.AugmentationIndex_75 > awakeThreshold);
                                        int awakeCount = (aboveThresholdsBpReadings != null) ? aboveThresholdsBpReadings.Count() : 0;
                                        aboveThresholdsBpReadings = null;
                                        aboveThresholdsBpReadings = GetAboveThresholdBpReadings(false, summaryParameters, bpReadings, statisticType).Where(c => c.AugmentationIndex_75 != INVALID9999 && c.AugmentationIndex_75 > asleepThreshold);
                                        percent = ((awakeCount + ((aboveThresholdsBpReadings != null) ? aboveThresholdsBpReadings.Count() : 0)) * 100) / dayReadingsCount;
                                        aboveThresholdsBpReadings = null;
                                    }

                                    break;
                            }
                        }

                        break;

                    // Augmentation pressure follows the same logic, using the AwakeCap and
                    // AsleepCap thresholds.
                    case BPStatisticType.AugmentationPressure:
                        awakeThreshold = summaryParameters.Threshold.AwakeCap;
                        asleepThreshold = summaryParameters.Threshold.AsleepCap;
                        dayReadingsCount = bpReadings.Count(c => c.AugmentationPressure != INVALID9999);
                        if (statisticType.Equals(StatisticType.Awake) || statisticType.Equals(StatisticType.Asleep))
                        {
                            int thresholdValue = statisticType.Equals(StatisticType.Awake) ? awakeThreshold : asleepThreshold;
                            if (thresholdValue > 0)
                            {
                                aboveThresholdsBpReadings = bpReadings.Where(c => c.AugmentationPressure != INVALID9999 && c.AugmentationPressure > thresholdValue);
                                percent = GetPercent(dayReadingsCount, aboveThresholdsBpReadings);
                            }
                        }
                        else if (summaryParameters.AwakeTime.Equals(summaryParameters.AsleepTime))
                        {
                            if (awakeThreshold > 0)
                            {
                                aboveThresholdsBpReadings = bpReadings.Where(c => c.AugmentationPressure != INVALID9999 && c.AugmentationPressure > awakeThreshold);
                                percent = GetPercent(dayReadingsCount, aboveThresholdsBpReadings);
                                aboveThresholdsBpReadings = null;
                            }
                        }
                        else
                        {
                            switch (statisticType)
                            {
                                case StatisticType.ByInterval:
                                    if (awakeThreshold > 0 && asleepThreshold > 0)
                                    {
                                        aboveThresholdsBpReadings = GetAboveThresholdBpReadings(true, summaryParameters, bpReadings, statisticType).Where(c => c.AugmentationPressure != INVALID9999 && c.AugmentationPressure > awakeThreshold);
                                        int awakeCount = (aboveThresholdsBpReadings != null) ? aboveThresholdsBpReadings.Count() : 0;
                                        aboveThresholdsBpReadings = null;
                                        aboveThresholdsBpReadings = GetAboveThresholdBpReadings(false, summaryParameters, bpReadings, statisticType).Where(c => c.AugmentationPressure != INVALID9999 && c.AugmentationPressure > asleepThreshold);
                                        percent = ((awakeCount + ((aboveThresholdsBpReadings != null) ? aboveThresholdsBpReadings.Count() : 0)) * 100) / dayReadingsCount;
                                        aboveThresholdsBpReadings = null;
                                    }

                                    break;
                                case StatisticType.Day:
                                case StatisticType.Hourly:
                                case StatisticType.Hour_2:
                                    bool isTimeStartAwake = HelperFunctions.IsAwake(summaryParameters.AwakeTime, summaryParameters.AsleepTime, summaryParameters.TimeRange.DtStart);
                                    bool isTimeEndAwake = HelperFunctions.IsAwake(summaryParameters.AwakeTime, summaryParameters.AsleepTime, summaryParameters.TimeRange.DtEnd);
                                    if (isTimeStartAwake && isTimeEndAwake)
                                    {
                                        if (awakeThreshold > 0)
                                        {
                                            aboveThresholdsBpReadings = GetAboveThresholdBpReadings(true, summaryParameters, bpReadings, statisticType).Where(c => c.AugmentationPressure != INVALID9999 && c.AugmentationPressure > awakeThreshold);
                                            percent = ((aboveThresholdsBpReadings != null ? aboveThresholdsBpReadings.Count() : 0) * 100) / dayReadingsCount;
                                            aboveThresholdsBpReadings = null;
                                        }
                                    }
                                    else if (!isTimeStartAwake && !isTimeEndAwake)
                                    {
                                        if (asleepThreshold > 0)
                                        {
                                            aboveThresholdsBpReadings = GetAboveThresholdBpReadings(false, summaryParameters, bpReadings, statisticType).Where(c => c.AugmentationPressure != INVALID9999 && c.AugmentationPressure > asleepThreshold);
                                            percent = ((aboveThresholdsBpReadings != null ? aboveThresholdsBpReadings.Count() : 0) * 100) / dayReadingsCount;
                                            aboveThresholdsBpReadings = null;
                                        }
                                    }
                                    else if (awakeThreshold > 0 && asleepThreshold > 0)
                                    {
                                        aboveThresholdsBpReadings = GetAboveThresholdBpReadings(true, summaryParameters, bpReadings, statisticType).Where(c => c.AugmentationPressure != INVALID9999 && c.AugmentationPressure > awakeThreshold);
                                        int awakeCount = (aboveThresholdsBpReadings != null) ? aboveThresholdsBpReadings.Count() : 0;
                                        aboveThresholdsBpReadings = null;
                                        aboveThresholdsBpReadings = GetAboveThresholdBpReadings(false, summaryParameters, bpReadings, statisticType).Where(c => c.AugmentationPressure != INVALID9999 && c.AugmentationPressure > asleepThreshold);
                                        percent = ((awakeCount + ((aboveThresholdsBpReadings != null) ? aboveThresholdsBpReadings.Count() : 0)) * 100) / dayReadingsCount;
                                        aboveThresholdsBpReadings = null;
                                    }

                                    break;
                            }
                        }

                        break;                    
                }
            }

            // Math.Round uses to-even rounding for halves: 37.5 becomes 38 and 12.5 becomes 12.
            return Math.Round(percent);
        }

        /// <summary>
        /// Gets the percent.
        /// </summary>
        /// <param name="totalReadings">The total readings.</param>
        /// <param name="readings">The readings.</param>
        /// <returns></returns>
        private double GetPercent(double totalReadings, IEnumerable<BPRecord> readings)
        {
            // Returns 0 when no reading exceeds the threshold; otherwise it returns 100 times the
            // count over the total, as a double. Example: 3 of 8 gives 37.5.
            double percent = 0;
            if (readings != null && readings.Count() > 0)
            {
                percent = (100 * readings.Count()) / totalReadings;
            }

            return percent;
        }

        /// <summary>
        /// Gets the above threshold bp readings.
        /// </summary>
        /// <param name="isAwake">if set to <c>true</c> [is awake].</param>
        /// <param name="summaryParameters">The summary parameters.</param>
        /// <param name="bpReadings">The bp readings.</param>
        /// <param name="statisticType">Type of the statistic.</param>
        /// <returns></returns>
        private List<BPRecord> GetAboveThresholdBpReadings(bool isAwake, StatisticsSummaryParameters summaryParameters, List<BPRecord> bpReadings, StatisticType statisticType)
        {
            StatisticType awakeAsleepStatisticsType = statisticType;

            var timeRangeAwake = summaryParameters.TimeRange;
            var timeOfDayAwake = summaryParameters.AwakeTime;
            var timeOfDayAsleep = summaryParameters.AsleepTime;
            // Readings pass through GetValidBpReadings again with the summary range and the
            // caller's statistic type. Tagged, erroneous and out-of-range readings drop out, and
            // the result holds new BPRecord objects. The awake or asleep split is then decided by
            // HelperFunctions.IsAwake on each reading's time of day.
            var bpReadingsInTheTimeRange = GetValidBpReadings(bpReadings, timeRangeAwake, awakeAsleepStatisticsType);
            if (isAwake)
            {
                bpReadingsInTheTimeRange = (from x in bpReadingsInTheTimeRange where HelperFunctions.IsAwake(timeOfDayAwake.TimeOfDay, timeOfDayAsleep.TimeOfDay, x.ReadingDateTime.TimeOfDay) select x).ToList();
            }
            else
            {
                bpReadingsInTheTimeRange = (from x in bpReadingsInTheTimeRange where !HelperFunctions.IsAwake(timeOfDayAwake.TimeOfDay, timeOfDayAsleep.TimeOfDay, x.ReadingDateTime.TimeOfDay) select x).ToList();
            }

            return bpReadingsInTheTimeRange;
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Releases resources held by this instance.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion

    }
}
