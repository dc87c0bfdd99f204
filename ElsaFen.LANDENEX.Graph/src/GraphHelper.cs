/*
 * Turns a series of readings into one chart line split into awake and asleep periods by a daily
 * awake and asleep clock time, each period carrying its own threshold. CreateSeries drops tagged
 * points, then clones and classifies each remaining point. For each pair of neighbours it inserts
 * extra points at the switch times found by IsAcrossThresholds and where the segment meets the
 * threshold line, as found by GetIntersectionPoint, then sorts everything by X. A lone remaining
 * point is instead widened into three points by SinglePointInPeriod. The shared instance keeps the
 * latest thresholds in fields, which CreateSeries sets before AddThresholdPoints reads them.
 */
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Helpers;
using Steema.TeeChart.WPF.Tools;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace ElsaFen.LANDENEX.Graph
{
    /// <summary>
    /// The private constructor and Instance make every caller share one object, so the four
    /// threshold fields hold whatever the latest CreateSeries call with two or more untagged points
    /// stored.
    /// </summary>
    public class GraphHelper
    {
        // Singleton for Graphhelper
        private static GraphHelper m_GraphHelper;

        /// <summary>
        /// Awake and asleep thresholds of that latest call; AddThresholdPoints compares a point's
        /// Threshold with m_AwakeThreshold to choose the opposite value.
        /// </summary>
        int m_AwakeThreshold;
        int m_AsleepThreshold;
        /// <summary>
        /// Larger and smaller of the two thresholds, used to spot segments lying wholly above or
        /// wholly below both lines. Example: awake 135 and asleep 120 give upper 135 and lower 120.
        /// </summary>
        int m_UpperThreshold;
        int m_LowerThreshold;

        private GraphHelper()
        { }

        public static GraphHelper Instance
        {
            // Created on first read and reused for every later read.
            get { return (m_GraphHelper ?? (m_GraphHelper = new GraphHelper())); }
        }

        /// <summary>
        /// Checks if time is between time spans
        /// </summary>
        /// <param name="time"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        private bool IsTimeOfDayBetween(DateTime time, TimeSpan startTime, TimeSpan endTime)
        {
            // Equal start and end mean there is no switch, so every time of day counts as inside.
            if (endTime == startTime)
            {
                return true;
            }
            // Range wrapping midnight: with start 22:00 and end 06:00, 23:30 and 05:00 are inside,
            // while 12:00 is outside.
            if (endTime < startTime)
            {
                return time.TimeOfDay < endTime ||
                time.TimeOfDay >= startTime;
            }
            // Plain range with the start inclusive and the end exclusive: 07:00 to 22:00 includes
            // 07:00 but not 22:00.
            return time.TimeOfDay >= startTime &&
            time.TimeOfDay < endTime;
        }

        /// <summary>
        /// Determine whether the data point is awake
        /// </summary>
        /// <param name="awakeTime">awake time</param>
        /// <param name="sleepTime">asleep time</param>
        /// <param name="readingTime">data point time</param>
        /// <returns>true for awake</returns>
        public bool IsAwake(DateTime awakeTime, DateTime sleepTime, DateTime readingTime)
        {
            // Only the clock part counts, and dates and milliseconds are dropped. With awake 07:00
            // and sleep 22:00, a reading on any day is awake from 07:00 up to, but not including,
            // 22:00.
            TimeSpan asleepSpan = new TimeSpan(sleepTime.Hour, sleepTime.Minute, sleepTime.Second);
            TimeSpan awakenSpan = new TimeSpan(awakeTime.Hour, awakeTime.Minute, awakeTime.Second);
            return this.IsTimeOfDayBetween(readingTime, awakenSpan, asleepSpan);
        }

        /// <summary>
        /// Create series of data points and thresholds
        /// </summary>
        /// <param name="bpDataPointsCollection"></param>
        /// <param name="awakeDataPointsCollection"></param>
        /// <param name="awakeTime"></param>
        /// <param name="asleepTime"></param>
        /// <param name="awakethreshold"></param>
        /// <param name="asleepthreshold"></param>
        /// <param name="thresholdDataPoints"></param>
        public void CreateSeries(BPDataPointCollection bpDataPointsCollection,
            out Dictionary<int, List<BPDataPoint>> awakeDataPointsCollection, DateTime awakeTime, DateTime asleepTime,
            int awakethreshold, int asleepthreshold, Collection<BPDataPoint> thresholdDataPoints)
        {

            //filter the data point collection for deactivated points
            BPDataPointCollection dataPointsCollection = new BPDataPointCollection();
            // Only points whose IsTagged is false go on. The Y bounds and the single-point date
            // range below still read the unfiltered collection.
            foreach (BPDataPoint dp in bpDataPointsCollection)
            {
                if (dp.IsTagged == false)
                {
                    dataPointsCollection.Add(dp);
                }
            }

            // The out dictionary is always assigned. It stays empty when no untagged point
            // remains; otherwise it holds one list under key 1.
            awakeDataPointsCollection = new Dictionary<int, List<BPDataPoint>>();

            // Two or more points: the work runs segment by segment between neighbours, in
            // collection order.
            if (dataPointsCollection.Count > 1)
            {
                BPDataPoint datapoint1, datapoint2;

                List<BPDataPoint> awakeDataPoints = new List<BPDataPoint>();

                // Stored in the shared fields first, because AddThresholdPoints reads them instead
                // of taking parameters.
                m_AwakeThreshold = awakethreshold;
                m_AsleepThreshold = asleepthreshold;

                m_UpperThreshold = m_AwakeThreshold > m_AsleepThreshold ? m_AwakeThreshold : m_AsleepThreshold;
                m_LowerThreshold = m_AwakeThreshold < m_AsleepThreshold ? m_AwakeThreshold : m_AsleepThreshold;

                // The date range of the untagged points bounds the search for switch times in
                // IsAcrossThresholds.
                DateTime minimunDateTime = dataPointsCollection.Min(e => e.ReadingDate);
                DateTime maximumDateTime = dataPointsCollection.Max(e => e.ReadingDate);

                for (int i = 0; i < dataPointsCollection.Count(); i++)
                {
                    // The clone, not the input item, is classified, given the threshold of its
                    // period, and put in the result.
                    datapoint1 = dataPointsCollection[i].Clone();
                    datapoint1.IsAwake = HelperFunctions.IsAwake(awakeTime, asleepTime, datapoint1.ReadingDate);
                    datapoint1.AwakeThreshold = awakethreshold;
                    datapoint1.AsleepThreshold = asleepthreshold;
                    datapoint1.Threshold = datapoint1.IsAwake ? awakethreshold : asleepthreshold;
                    awakeDataPoints.Add(datapoint1);

                    // Every point except the last also opens a segment to its successor; the last
                    // point is only added.
                    if (i < dataPointsCollection.Count - 1)
                    {
                        // This second clone serves only the segment tests; the successor's entry
                        // in the result is the clone made on the next pass.
                        datapoint2 = dataPointsCollection[i + 1].Clone();
                        datapoint2.IsAwake = HelperFunctions.IsAwake(awakeTime, asleepTime, datapoint2.ReadingDate);

                        Collection<BPDataPoint> dataPoints = new Collection<BPDataPoint>();
                        dataPoints.Add(datapoint1);
                        dataPoints.Add(datapoint2);

                        #region Migth needed for Supporting SINGLE-POINT RANGE

                        TimeSpan awakeTimeSpan = new TimeSpan(awakeTime.Hour, awakeTime.Minute, awakeTime.Second);
                        TimeSpan asleepTimeSpan = new TimeSpan(asleepTime.Hour, asleepTime.Minute, asleepTime.Second);
                        Collection<DateTime> thresholdDates = new Collection<DateTime>();

                        // Both ends in the same period: when IsAcrossThresholds finds switch times
                        // inside the span, this block draws threshold steps, and the continue
                        // skips the Y tests. Otherwise, and whenever the periods differ, control
                        // falls through to those tests.
                        if ((datapoint1.IsAwake && datapoint2.IsAwake) ||
                                (!datapoint1.IsAwake && !datapoint2.IsAwake))
                        {
                            if (IsAcrossThresholds(datapoint1.ReadingDate, datapoint2.ReadingDate, awakeTimeSpan, asleepTimeSpan, minimunDateTime, maximumDateTime, thresholdDates))
                            {
                                // A single switch time: the first crossing of the segment with the
                                // threshold line is added, unless a point with the same Y and date
                                // is already in the result.
                                if (thresholdDates.Count == 1)
                                {
                                    Collection<Point> intersectionPoints = GetPentrationPoints(thresholdDataPoints, dataPoints);
                                    if (intersectionPoints.Count > 0)
                                    {
                                        BPDataPoint intersectionPoint = GetBpDataPoint(intersectionPoints[0]);
                                        if (!awakeDataPoints.Exists(item => (item.Y.Equals(intersectionPoint.Y)
                                                                             && item.ReadingDate.Equals(intersectionPoint.ReadingDate))))
                                        {
                                            intersectionPoint.IsAwake = HelperFunctions.IsAwake(awakeTime, asleepTime, intersectionPoint.ReadingDate);
                                            intersectionPoint.AwakeThreshold = m_AwakeThreshold;
                                            intersectionPoint.AsleepThreshold = m_AsleepThreshold;
                                            // A crossing lies on the threshold line, so its Y is
                                            // also its threshold.
                                            intersectionPoint.Threshold = intersectionPoint.Y;
                                            awakeDataPoints.Add(intersectionPoint);
                                        }
                                    }
                                }
                                else
                                {
                                    // Switch times are taken in pairs, one leaving datapoint1's
                                    // period and one returning. Each date gets two points with
                                    // that date and the two thresholds as Y, which draws a
                                    // vertical step.
                                    for (int j = 0; j < thresholdDates.Count; j = j + 2)
                                    {
                                        BPDataPoint tPoint1 = new BPDataPoint();
                                        BPDataPoint tPoint2 = new BPDataPoint();
                                        BPDataPoint tPoint3 = null;
                                        BPDataPoint tPoint4 = null;

                                        DateTime instartDate = thresholdDates[j];

                                        tPoint1.ReadingDate = instartDate;
                                        tPoint1.Y = datapoint1.IsAwake ? awakethreshold : asleepthreshold;
                                        tPoint1.Threshold = datapoint1.IsAwake ? awakethreshold : asleepthreshold;

                                        tPoint2.ReadingDate = instartDate;
                                        tPoint2.Y = datapoint1.IsAwake ? asleepthreshold : awakethreshold;
                                        tPoint2.Threshold = datapoint1.IsAwake ? asleepthreshold : awakethreshold;

                                        //Data for endtime
                                        if (j + 1 < thresholdDates.Count)
                                        {
                                            // An odd count leaves the last date unpaired; it then
                                            // gets only its two step points and no closing ones.
                                            DateTime endDate = thresholdDates[j + 1];
                                            tPoint3 = new BPDataPoint();
                                            tPoint4 = new BPDataPoint();
                                            tPoint3.ReadingDate = endDate;
                                            tPoint3.Y = datapoint1.IsAwake ? asleepthreshold
                                                : awakethreshold;

                                            tPoint3.Threshold = datapoint1.IsAwake ? asleepthreshold
                                            : awakethreshold;

                                            tPoint4.ReadingDate = endDate;
                                            tPoint4.Y = datapoint1.IsAwake ? awakethreshold
                                                : asleepthreshold;
                                            tPoint4.Threshold = datapoint1.IsAwake ? awakethreshold
                                           : asleepthreshold;
                                        }

                                        // Example: awake 07:00, sleep 22:00, thresholds 135/120,
                                        // readings at 20:00 and 09:00 next day. The points come
                                        // out as (20:00,135), (22:00,135), (22:00,120),
                                        // (07:00,120), (07:00,135), (09:00,135). This opening
                                        // point is added only before the first complete pair.
                                        if (tPoint3 != null && j == 0)
                                        {
                                            BPDataPoint tPoint0 = new BPDataPoint()
                                            {
                                                ReadingDate = datapoint1.ReadingDate,
                                                Y = datapoint1.IsAwake ? awakethreshold : asleepthreshold,
                                                Threshold = datapoint1.IsAwake ? awakethreshold : asleepthreshold
                                            };
                                            awakeDataPoints.Add(tPoint0);
                                        }

                                        awakeDataPoints.Add(tPoint1);
                                        awakeDataPoints.Add(tPoint2);

                                        if (tPoint3 != null)
                                        {
                                            awakeDataPoints.Add(tPoint3);
                                            awakeDataPoints.Add(tPoint4);

                                            // After the last complete pair, a closing point at
                                            // datapoint2's date brings the line back to
                                            // datapoint1's threshold.
                                            if (j == thresholdDates.Count - 2)
                                            {
                                                BPDataPoint tPoint5 = new BPDataPoint()
                                                {
                                                    ReadingDate = datapoint2.ReadingDate,
                                                    Y = datapoint1.IsAwake ? awakethreshold : asleepthreshold,
                                                    Threshold = datapoint1.IsAwake ? awakethreshold : asleepthreshold
                                                };

                                                awakeDataPoints.Add(tPoint5);
                                            }
                                        }
                                    }
                                }


                                // The segment is fully handled here, so the continue skips the
                                // Y-based crossing tests for it.
                                thresholdDates.Clear();
                                continue;
                            }
                        }
                        #endregion

                        // Y bounds over all input points, tagged ones included. AddThresholdPoints
                        // uses them to build a vertical line reaching 2 beyond both ends of the
                        // data range.
                        double minY = bpDataPointsCollection.Min(item => item.Y);
                        double maxY = bpDataPointsCollection.Max(item => item.Y);

                        // process of adding threshold points for data points above/below the thresholds
                        if (datapoint1.Y > m_UpperThreshold && datapoint2.Y > m_UpperThreshold || datapoint1.Y < m_LowerThreshold && datapoint2.Y < m_LowerThreshold)
                        {

                            //scenario when are between the upper and lower thresholds
                            Collection<DateTime> thresholdDatesPentration = new Collection<DateTime>();
                            // Both ends lie above the upper threshold, or both lie below the lower
                            // one, so the threshold line is not tested. Only the switch dates
                            // inside the span get points. The bool result is ignored, and the
                            // filled collection is used instead.
                            IsAcrossThresholds(datapoint1.ReadingDate, datapoint2.ReadingDate, awakeTimeSpan, asleepTimeSpan, minimunDateTime, maximumDateTime, thresholdDatesPentration);

                            if (thresholdDatesPentration.Count > 0)
                            {
                                AddThresholdPoints(awakeDataPoints, datapoint1, datapoint2, awakeTimeSpan, asleepTimeSpan, thresholdDatesPentration, minY, maxY);
                            }

                        }
                        else //scenario when penetration through the threshold line
                        {

                            // Otherwise the data segment is tested against each piece of the
                            // threshold line, and every crossing becomes a point.
                            for (int j = 0; j < thresholdDataPoints.Count - 1; j++)
                            {
                                BPDataPoint sPoint1 = thresholdDataPoints[j];
                                BPDataPoint sPoint2 = thresholdDataPoints[j + 1];
                                // Vertical pieces are the steps at switch times. A crossing there
                                // is added without the duplicate check and keeps datapoint1's
                                // Threshold.
                                bool vertical = sPoint1.X.Equals(sPoint2.X);
                                Point intersectionPoint = GetIntersectionPoint(sPoint1, sPoint2, datapoint1, datapoint2);

                                // GetIntersectionPoint signals that there is no crossing with a
                                // NaN X.
                                if (!double.IsNaN(intersectionPoint.X))
                                {
                                    if (vertical)
                                    {
                                        BPDataPoint insertPoint = GetBpDataPoint(intersectionPoint);
                                        insertPoint.IsAwake = HelperFunctions.IsAwake(awakeTime, asleepTime, insertPoint.ReadingDate);
                                        insertPoint.Threshold = datapoint1.Threshold;
                                        awakeDataPoints.Add(insertPoint);
                                    }
                                    else
                                    {
                                        BPDataPoint intersectionPoint1 = GetBpDataPoint(intersectionPoint);

                                        // Skipped when an equal point, same Y and same date, is
                                        // already in the result. This happens, for example, when a
                                        // crossing sits at the shared end of two neighbouring
                                        // threshold pieces that both report it.
                                        if (!awakeDataPoints.Exists(item => (item.Y.Equals(intersectionPoint1.Y) &&
                                                                              item.ReadingDate.Equals(intersectionPoint1.ReadingDate))))
                                        {
                                            intersectionPoint1.IsAwake = HelperFunctions.IsAwake(awakeTime, asleepTime, intersectionPoint1.ReadingDate);
                                            intersectionPoint1.AwakeThreshold = m_AwakeThreshold;
                                            intersectionPoint1.AsleepThreshold = m_AsleepThreshold;
                                            intersectionPoint1.Threshold = intersectionPoint1.Y;

                                            awakeDataPoints.Add(intersectionPoint1);
                                        }
                                    }
                                }
                            }
                            // After the threshold crossings, the switch dates inside the span also
                            // get their paired points.
                            Collection<DateTime> thresholdDatesPentration1 = new Collection<DateTime>();
                            IsAcrossThresholds(datapoint1.ReadingDate, datapoint2.ReadingDate, awakeTimeSpan, asleepTimeSpan, minimunDateTime, maximumDateTime, thresholdDatesPentration1);
                            if (thresholdDatesPentration1.Count > 0)
                            {
                                AddThresholdPoints(awakeDataPoints, datapoint1, datapoint2, awakeTimeSpan, asleepTimeSpan, thresholdDatesPentration1, minY, maxY);
                            }
                        }
                    }
                }

                // Sorted by X so the inserted points fall between their neighbours. OrderBy is
                // stable, so points sharing an X keep their insertion order.
                awakeDataPointsCollection.Add(1, awakeDataPoints.OrderBy(item => item.X).ToList());

                return;
            }

            // only one data point and no previous point.
            if (dataPointsCollection.Count.Equals(1))
            {
                // A single untagged point: the range runs from the earliest input reading to the
                // latest. GetMaxDateTime adds 12 hours when the input holds just one reading.
                DateTime minimunDateTime = bpDataPointsCollection.Min(e => e.ReadingDate);
                DateTime maximumDateTime = GetMaxDateTime(bpDataPointsCollection);

                // Returns three points: a start, the reading itself, and an end.
                List<BPDataPoint> bpDataPoints = SinglePointInPeriod(dataPointsCollection[0], awakeTime, asleepTime, minimunDateTime, maximumDateTime, awakethreshold, asleepthreshold);
                awakeDataPointsCollection.Add(1, bpDataPoints);
            }
        }

        /// <summary>
        /// Get the GraphPoints that passed through the threshold lines
        /// </summary>
        /// <returns></returns>
        public BPDataReadings GetThresholdLinePoints(DateTime maxDateTime, DateTime minDateTime, TimeSpan awakeTimespan, TimeSpan asleepTimespan)
        {
            // Returns the range start, then every awake and asleep switch time on each calendar
            // day from Min to Max that lies within [Min, Max], then the range end.
            DateTime Max = maxDateTime;
            DateTime Min = minDateTime;
            TimeSpan awakeSpan = awakeTimespan;
            TimeSpan asleepSpan = asleepTimespan;

            DateTime startDate = Min.Date;

            BPDataReadings xReadings = new BPDataReadings();
            BPDataReading startPoint = new BPDataReading { ReadingDateTime = Min, IsAwake = HelperFunctions.IsAwake(awakeSpan, asleepSpan, Min) };
            xReadings.Add(startPoint);

            // Equal switch times mean no change, so only the two ends are returned.
            if (awakeSpan != asleepSpan)
            {
                int timeDiff = Max.Date.Subtract(Min.Date).Days;
                for (int k = 0; k <= timeDiff; k++)
                {
                    DateTime awakeDate = new DateTime(startDate.Year, startDate.Month, startDate.Day,
                    awakeSpan.Hours, awakeSpan.Minutes, awakeSpan.Seconds);
                    DateTime asleepDate = new DateTime(startDate.Year, startDate.Month, startDate.Day,
                    asleepSpan.Hours, asleepSpan.Minutes, asleepSpan.Seconds);

                    // Within a day, switch times are added in clock order. Example: Min day 1
                    // 20:00, Max day 2 10:00, awake 07:00 and asleep 22:00 give 20:00, 22:00, day
                    // 2 07:00, then 10:00.
                    if (asleepSpan > awakeSpan)
                    {
                        if (awakeDate >= Min && awakeDate <= Max)
                        {
                            BPDataReading awake = new BPDataReading() { ReadingDateTime = awakeDate, IsAwake = true };
                            xReadings.Add(awake);
                        }

                        if (asleepDate >= Min && asleepDate <= Max)
                        {
                            BPDataReading asleep = new BPDataReading() { ReadingDateTime = asleepDate, IsAwake = false };
                            xReadings.Add(asleep);
                        }
                    }
                    else
                    {
                        if (asleepDate >= Min && asleepDate <= Max)
                        {
                            BPDataReading asleep = new BPDataReading() { ReadingDateTime = asleepDate, IsAwake = false };
                            xReadings.Add(asleep);
                        }

                        if (awakeDate >= Min && awakeDate <= Max)
                        {
                            BPDataReading awake = new BPDataReading() { ReadingDateTime = awakeDate, IsAwake = true };
                            xReadings.Add(awake);
                        }
                    }
                    // Counting from Min gives the same calendar day as adding one day to
                    // startDate.
                    startDate = Min.AddDays(k + 1).Date;
                }
            }

            // The start and end points take their flag from HelperFunctions.IsAwake at their own
            // times, while switch points carry fixed flags.
            BPDataReading endPoint = new BPDataReading { ReadingDateTime = Max, IsAwake = HelperFunctions.IsAwake(awakeSpan, asleepSpan, Max) };
            xReadings.Add(endPoint);

            return xReadings;
        }

        /// <summary>
        /// Gets the Max Date Time From BPDataPointCollection
        /// </summary>
        /// <param name="bpDataPoints"></param>
        /// <returns></returns>
        private DateTime GetMaxDateTime(BPDataPointCollection bpDataPoints)
        {
            // With one reading the minimum equals the maximum, so 12 hours are added: a lone
            // reading at 08:00 gives a range ending at 20:00.
            DateTime maxDateTime = bpDataPoints.Max(e => e.ReadingDate);

            if (bpDataPoints.Count == 1)
            {
                maxDateTime = maxDateTime.AddHours(12);
            }

            return maxDateTime;
        }

        /// <summary>
        /// Inserts BP Point In a TimeSpan Period
        /// </summary>
        /// <param name="currentPoint"></param>
        /// <param name="awakeDateTime"></param>
        /// <param name="asleepDataTime"></param>
        /// <param name="minDateTime"></param>
        /// <param name="maxDateTime"></param>
        /// <param name="awakeThreshold"></param>
        /// <param name="asleepThreshold"></param>
        private List<BPDataPoint> SinglePointInPeriod(BPDataPoint currentPoint, DateTime awakeDateTime, DateTime asleepDataTime,
            DateTime minDateTime, DateTime maxDateTime, int awakeThreshold, int asleepThreshold)
        {
            // Builds three points with the reading's Y: one up to 30 minutes before, the reading
            // itself, and one up to 30 minutes after. An end is pulled in to a switch time when
            // the 30 minutes would cross into the other period, and is clamped to the date range.
            List<BPDataPoint> list = new List<BPDataPoint>();

            BPDataPoint minPoint = new BPDataPoint();
            BPDataPoint maxPoint = new BPDataPoint();

            // Sets IsAwake and Threshold on the point it is given, using this class's IsAwake, and
            // returns that same point in the list.
            currentPoint.IsAwake = IsAwake(awakeDateTime, asleepDataTime, currentPoint.ReadingDate);

            minPoint.Y = currentPoint.Y;
            currentPoint.Threshold = currentPoint.IsAwake ? awakeThreshold : asleepThreshold;

            minPoint.Threshold = (currentPoint.IsAwake ? awakeThreshold : asleepThreshold);
            maxPoint.Threshold = (currentPoint.IsAwake ? awakeThreshold : asleepThreshold);
            maxPoint.Y = currentPoint.Y;
            DateTime newMinDateTime = currentPoint.ReadingDate.Subtract(new TimeSpan(0, 30, 0));
            DateTime newMaxDateTime = currentPoint.ReadingDate.Add(new TimeSpan(0, 30, 0));
            TimeSpan awake = new TimeSpan(awakeDateTime.Hour, awakeDateTime.Minute, awakeDateTime.Second);
            TimeSpan asleep = new TimeSpan(asleepDataTime.Hour, asleepDataTime.Minute, asleepDataTime.Second);

            // Still in the same period 30 minutes earlier: the offset is kept unless it falls
            // before minDateTime. When the input holds only this reading, minDateTime equals its
            // time, so the first point lands on the reading itself.
            if ((currentPoint.IsAwake && IsAwake(awakeDateTime, asleepDataTime, newMinDateTime))
            || (!currentPoint.IsAwake && !IsAwake(awakeDateTime, asleepDataTime, newMinDateTime)))
            {
                if (newMinDateTime >= minDateTime)
                {
                    minPoint.ReadingDate = newMinDateTime;
                    minPoint.X = newMinDateTime.ToOADate();
                }
                else
                {
                    minPoint.ReadingDate = minDateTime;
                    minPoint.X = minDateTime.ToOADate();
                }
            }
            else
            {
                // A switch time lies in the previous 30 minutes. GetNearestDateTime looks between
                // minDateTime and the reading; a default result means none was found, and
                // minDateTime is used.
                DateTime nearestDateTime = GetNearestDateTime(currentPoint.ReadingDate, minDateTime, awake, asleep);
                if (nearestDateTime == default(DateTime))
                {
                    nearestDateTime = minDateTime;
                }
                minPoint.ReadingDate = nearestDateTime;
                minPoint.X = nearestDateTime.ToOADate();
            }
            list.Add(minPoint);
            list.Add(currentPoint);

            if ((currentPoint.IsAwake && IsAwake(awakeDateTime, asleepDataTime, newMaxDateTime))
            || (!currentPoint.IsAwake && !IsAwake(awakeDateTime, asleepDataTime, newMaxDateTime)))
            {
                // Mirror of the start: 30 minutes after is kept unless it passes maxDateTime. With
                // one input reading, maxDateTime is 12 hours later, so the offset usually stays.
                if (newMaxDateTime <= maxDateTime)
                {
                    maxPoint.X = newMaxDateTime.ToOADate();
                    maxPoint.ReadingDate = newMaxDateTime;
                }
                else
                {
                    maxPoint.ReadingDate = maxDateTime;
                    maxPoint.X = maxDateTime.ToOADate();
                }

            }
            else
            {
                // Switch time between the reading and maxDateTime; a default result falls back to
                // maxDateTime.
                DateTime nearestDateTime = GetNearestDateTime(currentPoint.ReadingDate, maxDateTime, awake, asleep);
                if (nearestDateTime == default(DateTime))
                {
                    nearestDateTime = maxDateTime;
                }
                maxPoint.ReadingDate = nearestDateTime;
                maxPoint.X = nearestDateTime.ToOADate();
            }

            list.Add(maxPoint);
            return list;
        }

        /// <summary>
        /// Gets nearest date time
        /// </summary>
        /// <param name="currentDateTime"></param>
        /// <param name="extremeDateTime"></param>
        /// <param name="awakeTimeSpan"></param>
        /// <param name="asleepTimeSpan"></param>
        private DateTime GetNearestDateTime(DateTime currentDateTime, DateTime extremeDateTime, TimeSpan awakeTimeSpan, TimeSpan asleepTimeSpan)
        {
            // Collects, day by day in ascending order with each day's awake time before its asleep
            // time, every switch time between the two dates. When extremeDateTime is earlier, the
            // last collected item is taken; otherwise the first is taken. default(DateTime) means
            // none was collected. Example: current day 2 07:20, extreme day 1 20:00, awake 07:00,
            // asleep 22:00 collect day 1 22:00 and day 2 07:00 and return 07:00.
            DateTime dateTime = currentDateTime;
            Collection<DateTime> allDates = new Collection<DateTime>();
            bool isGreater = (currentDateTime > extremeDateTime);
            DateTime startDate = isGreater ? extremeDateTime.Date : currentDateTime.Date;
            // Whole days between the dates in either order; the loop visits timeDiff + 1 days from
            // the earlier date.
            int timeDiff = Math.Abs(extremeDateTime.Date.Subtract(currentDateTime.Date).Days);

            for (int k = 0; k <= timeDiff; k++)
            {
                DateTime awakeDate = new DateTime(startDate.Year, startDate.Month, startDate.Day,
                    awakeTimeSpan.Hours, awakeTimeSpan.Minutes, awakeTimeSpan.Seconds);
                DateTime asleepDate = new DateTime(startDate.Year, startDate.Month, startDate.Day,
                    asleepTimeSpan.Hours, asleepTimeSpan.Minutes, asleepTimeSpan.Seconds);

                if (isGreater)
                {
                    if (awakeDate >= extremeDateTime && awakeDate <= currentDateTime)
                    {
                        allDates.Add(awakeDate);
                    }

                    if (asleepDate >= extremeDateTime && asleepDate <= currentDateTime)
                    {
                        allDates.Add(asleepDate);
                    }
                }
                else
                {
                    if (awakeDate >= currentDateTime && awakeDate <= extremeDateTime)
                    {
                        allDates.Add(awakeDate);
                    }

                    if (asleepDate >= currentDateTime && asleepDate <= extremeDateTime)
                    {
                        allDates.Add(asleepDate);
                    }
                }
                startDate = startDate.AddDays(1);
            }

            if (isGreater)
            {
                dateTime = allDates.LastOrDefault(item => item <= currentDateTime);
            }
            else
            {
                dateTime = allDates.FirstOrDefault(item => item >= currentDateTime);
            }

            return dateTime;
        }

        /// <summary>
        /// Gets the Color Band
        /// </summary>
        /// <param name="start">Start Position</param>
        /// <param name="end">End Position</param>
        /// <param name="color">Color of the Banded Area</param>
        /// <param name="tag">Tag Name</param>
        /// <returns>Returns Color Band</returns>
        public ColorBand GetColorBand(double start, double end, Color color, string tag)
        {
            // A band from start to end that cannot be resized, drawn behind the series with its
            // pen hidden and Transparency set to 100.
            ColorBand colorBandTool = new ColorBand();

            {
                colorBandTool.Tag = tag;
                colorBandTool.Active = true;
                colorBandTool.ResizeStart = false;
                colorBandTool.ResizeEnd = false;
                colorBandTool.DrawBehind = true;
                colorBandTool.Transparency = 100;
                colorBandTool.Start = start;
                colorBandTool.End = end;
                colorBandTool.Color = color;
                colorBandTool.Pen.Visible = false;
            }

            return colorBandTool;
        }

        /// <summary>
        /// Analyze if between points there is a penetration through the threshold line
        /// </summary>
        /// <param name="currentPointDateTime">Start date</param>
        /// <param name="nextPointDateTime">End date</param>
        /// <param name="awakeTimeSpan"></param>
        /// <param name="asleepTimeSpan"></param>
        private bool IsAcrossThresholds(DateTime currentPointDateTime, DateTime nextPointDateTime, TimeSpan awakeTimeSpan,
                                                    TimeSpan asleepTimeSpan, DateTime minimunDateTime, DateTime maximumDateTime, Collection<DateTime> thresholdDates)
        {


            // Clears the caller's collection, then fills it with the switch times of every day in
            // the chart range that lie within [current, next], in clock order per day. Returns
            // whether any were found. Example: awake 07:00, asleep 22:00, and a segment from day 1
            // 20:00 to day 2 09:00 give 22:00, then 07:00.
            thresholdDates.Clear();
            Collection<DateTime> allDates = new Collection<DateTime>();

            // Equal switch times mean there are no switches, so the result is false and the
            // collection stays empty.
            if (awakeTimeSpan != asleepTimeSpan)
            {

                int timeDiff = maximumDateTime.Date.Subtract(minimunDateTime.Date).Days;
                DateTime startDate = minimunDateTime.Date;

                for (int k = 0; k <= timeDiff; k++)
                {
                    DateTime awakeDate = new DateTime(startDate.Year, startDate.Month, startDate.Day,
                       awakeTimeSpan.Hours, awakeTimeSpan.Minutes, awakeTimeSpan.Seconds);
                    DateTime asleepDate = new DateTime(startDate.Year, startDate.Month, startDate.Day,
                        asleepTimeSpan.Hours, asleepTimeSpan.Minutes, asleepTimeSpan.Seconds);

                    if (asleepTimeSpan > awakeTimeSpan)
                    {
                        if (awakeDate >= minimunDateTime && awakeDate <= maximumDateTime)
                        {
                            allDates.Add(awakeDate);
                        }

                        if (asleepDate >= minimunDateTime && asleepDate <= maximumDateTime)
                        {
                            allDates.Add(asleepDate);
                        }
                    }
                    else
                    {
                        if (asleepDate >= minimunDateTime && asleepDate <= maximumDateTime)
                        {
                            allDates.Add(asleepDate);
                        }

                        if (awakeDate >= minimunDateTime && awakeDate <= maximumDateTime)
                        {
                            allDates.Add(awakeDate);
                        }
                    }
                    startDate = minimunDateTime.AddDays(k + 1).Date;
                }

                // Inclusive at both ends, so a switch time equal to a reading's time is reported
                // for both segments sharing that reading.
                var innerDates = allDates.Where(item => item >= currentPointDateTime && item <= nextPointDateTime);

                for (int i = 0; i < innerDates.Count(); i++)
                {
                    DateTime selectedDate = innerDates.ElementAt(i);
                    thresholdDates.Add(selectedDate);
                }
            }

            return (thresholdDates.Count > 0);

        }

        /// <summary>
        /// Add threshold points where the data line crosses the threshold dates
        /// </summary>
        /// <param name="awakeDataPoints"></param>
        /// <param name="currentPoint"></param>
        /// <param name="nextPoint"></param>
        /// <param name="awakeTimeSpan"></param>
        /// <param name="asleepTimeSpan"></param>
        /// <param name="thresholdDates"></param>
        private void AddThresholdPoints(List<BPDataPoint> awakeDataPoints, BPDataPoint currentPoint, BPDataPoint nextPoint, TimeSpan awakeTimeSpan,
                                                  TimeSpan asleepTimeSpan, Collection<DateTime> thresholdDates, double yMin = 0.00, double yMax = 0.00)
        {

            // For each switch date, a vertical line from yMax+2 down to yMin-2 is met with the
            // data segment. At the meeting point, two points with the crossing's Y are added at
            // that date: one keeps currentPoint's threshold and one gets the other, so the period
            // changes there.
            foreach (DateTime datetime in thresholdDates)
            {
                Point intersectionPoint = GetIntersectionPoint(currentPoint, nextPoint,
                                                                    new BPDataPoint { ReadingDate = datetime, Y = (yMax + 2) },
                                                                    new BPDataPoint { ReadingDate = datetime, Y = (yMin - 2) });

                if (!double.IsNaN(intersectionPoint.X) && !double.IsNaN(intersectionPoint.Y))
                {
                    BPDataPoint tPoint1 = new BPDataPoint { ReadingDate = datetime, Y = intersectionPoint.Y };
                    BPDataPoint tPoint2 = new BPDataPoint { ReadingDate = datetime, Y = intersectionPoint.Y };

                    tPoint1.Threshold = currentPoint.Threshold;
                    // A threshold equal to the shared m_AwakeThreshold flips to the asleep value,
                    // and anything else flips to the awake value. When both thresholds are equal,
                    // both points get the same one.
                    tPoint2.Threshold = currentPoint.Threshold == m_AwakeThreshold ? m_AsleepThreshold : m_AwakeThreshold;

                    awakeDataPoints.Add(tPoint1);
                    awakeDataPoints.Add(tPoint2);
                }
            }
        }


        /// <summary>
        /// Reads X as an OLE Automation date and marks the new point IsFake; used for the inserted
        /// crossing points.
        /// </summary>
        private BPDataPoint GetBpDataPoint(Point point)
        {
            return new BPDataPoint { ReadingDate = DateTime.FromOADate(point.X), Y = point.Y, IsFake = true };
        }

        /// <summary>
        /// Returns intersection points
        /// </summary>
        /// <param name="thresholdPoints">Threshold data points</param>
        /// <param name="dataPoints">Collection of starting and ending data points</param>
        /// <returns>Intersection points</returns>
        private static Collection<Point> GetPentrationPoints(Collection<BPDataPoint> thresholdPoints, Collection<BPDataPoint> dataPoints)
        {
            // Tests the two-point data segment against each neighbouring pair of threshold points
            // and returns every crossing in threshold-line order. The result is empty with fewer
            // than two threshold points or no crossing. dataPoints must hold at least two items.
            Collection<Point> intersectionPoints = new Collection<Point>();

            BPDataPoint sPoint = dataPoints[0];
            BPDataPoint ePoint = dataPoints[1];
            for (int j = 0; j < thresholdPoints.Count - 1; j++)
            {
                BPDataPoint sPoint2 = thresholdPoints[j];
                BPDataPoint ePoint2 = thresholdPoints[j + 1];

                Point intersectionPoint = GetIntersectionPoint(sPoint2, ePoint2, sPoint, ePoint);
                if (!double.IsNaN(intersectionPoint.X))
                {
                    //save object
                    intersectionPoints.Add(intersectionPoint);
                }
            }

            return intersectionPoints;
        }

        /// <summary>
        /// Get interseccion point
        /// </summary>
        /// <param name="startPoint1">Start Point 1</param>
        /// <param name="endPoint1">End Point 1</param>
        /// <param name="startPoint2">Start Point 2</param>
        /// <param name="endPoint2">End Point 2</param>
        /// <returns>Intersection point</returns>
        private static Point GetIntersectionPoint(BPDataPoint startPoint1, BPDataPoint endPoint1, BPDataPoint startPoint2, BPDataPoint endPoint2)
        {
            // Segments in parametric form: P1 + u(P2 − P1) and P3 + v(P4 − P3). d is the cross
            // product of their directions; it is zero for parallel or collinear segments, which
            // return NaN.
            Point found = new Point(double.NaN, double.NaN);
            double x1 = startPoint1.X;
            double y1 = startPoint1.Y;
            double x2 = endPoint1.X;
            double y2 = endPoint1.Y;
            double x3 = startPoint2.X;
            double y3 = startPoint2.Y;
            double x4 = endPoint2.X;
            double y4 = endPoint2.Y;
            double d = (x2 - x1) * (y4 - y3) - (y2 - y1) * (x4 - x3);

            if (d != 0)
            { // difference cannot equal 0
                double u = ((y1 - y3) * (x4 - x3) - (x1 - x3) * (y4 - y3)) / d;
                double v = ((y1 - y3) * (x2 - x1) - (x1 - x3) * (y2 - y1)) / d;

                // u and v both in [0, 1] put the point on both segments, ends included. Example:
                // (0,0)-(2,2) against (0,2)-(2,0) gives d = −8, u = −4/−8 = 0.5 and v = 0.5, so
                // the result is (1,1).
                if (!(u < 0.0 || u > 1.0 || v < 0.0 || v > 1.0))
                { // skip if not on segments
                    double x = x1 + u * (x2 - x1);
                    double y = y1 + u * (y2 - y1);
                    found = new Point(x, y);
                }
            }
            return found;
        }
    }
}
