/*
 * Turns a list of blood-pressure readings into nine chartable point series, each BPDataPoint
 * carrying its reading's SrNo, time, value, tag flag, awake and asleep thresholds and an
 * awake/asleep flag. Brachial systolic, diastolic and heart-rate series take every reading with a
 * positive value; the central pressure, heart-rate, CPP, CAP and AIx series also require a central
 * record whose RecordId equals the reading's SrNo. The constructor copies the thresholds and
 * builds all series at once, so everything it needs must be passed in.
 * AdjustPointAsPerThresholdTime later moves the awake/sleep boundary and re-flags existing points
 * in place, walking the readings in the same order and with the same filters as the build.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Helpers;

namespace ElsaFen.LANDENEX.Graph
{
    public class BPDataPointCollectionBuilder
    {
        
        /// <summary>
        /// Each series collection is replaced wholesale by CreateDataPointsCollection; assigning
        /// one through its setter also changes which points AdjustPointAsPerThresholdTime re-flags,
        /// since that method indexes these fields by position.
        /// </summary>
        BPDataPointCollection brachialSysDataPoints;
        public BPDataPointCollection BrachialSysDataPoints
        {
            get { return brachialSysDataPoints; }
            set { brachialSysDataPoints = value; }
        }

        BPDataPointCollection brachialDiaDataPoints;
        
        public BPDataPointCollection BrachialDiaDataPoints
        {
            get { return brachialDiaDataPoints; }
            set { brachialDiaDataPoints = value; }
        }

        BPDataPointCollection centralSysDataPoints;
        
        public BPDataPointCollection CentralSysDataPoints
        {
            get { return centralSysDataPoints; }
            set { centralSysDataPoints = value; }
        }

        BPDataPointCollection centralDiaDataPoints;
        
        public BPDataPointCollection CentralDiaDataPoints
        {
            get { return centralDiaDataPoints; }
            set { centralDiaDataPoints = value; }
        }

        BPDataPointCollection brachialheartRateDataPoints;
        
        public BPDataPointCollection BrachialheartRateDataPoints
        {
            get { return brachialheartRateDataPoints; }
            set { brachialheartRateDataPoints = value; }
        }

        BPDataPointCollection centralheartRateDataPoints;
        
        public BPDataPointCollection CentralheartRateDataPoints
        {
            get { return centralheartRateDataPoints; }
            set { centralheartRateDataPoints = value; }
        }

        BPDataPointCollection m_CentralAugmentationIndexDataPoints;

        public BPDataPointCollection CentralAugmentationIndexDataPoints
        {
            get { return m_CentralAugmentationIndexDataPoints; }
            set { m_CentralAugmentationIndexDataPoints = value; }
        }

        BPDataPointCollection m_CentralAugmentationPressureDataPoints;

        public BPDataPointCollection CentralAugmentationPressureDataPoints
        {
            get { return m_CentralAugmentationPressureDataPoints; }
            set { m_CentralAugmentationPressureDataPoints = value; }
        }

        BPDataPointCollection m_CentralPulsePressureDataPoints;

        public BPDataPointCollection CentralPulsePressureDataPoints
        {
            get { return m_CentralPulsePressureDataPoints; }
            set { m_CentralPulsePressureDataPoints = value; }
        }
        
        /// <summary>
        /// Holds the caller's collection itself, not a copy: the build and
        /// AdjustPointAsPerThresholdTime both write IsAwake onto its readings, and the adjust
        /// method also overwrites its AwakeTime and SleepTime.
        /// </summary>
        readonly BPDataReadings bpDataReadings;
        /// <summary>
        /// Only membership is used: a reading contributes central points when some entry here has a
        /// RecordId equal to its SrNo. Each lookup scans the list from the start, so cost grows
        /// with readings times central entries.
        /// </summary>
        readonly IList<LANDENEXCentralBPData> m_CentralDataReadings;

        /// <summary>
        /// Fixed once the constructor copies them; the brachial four come from bpThreshold and the
        /// central four from centralThreshold.
        /// </summary>
        readonly double brachialAwakeSysThreshold;
        readonly double brachialAwakeDiaThreshold;
        readonly double brachialAsleepSysThreshold;
        readonly double brachialAsleepDiaThreshold;
        readonly double centralAwakeSysThreshold;
        readonly double centralAwakeDiaThreshold;
        readonly double centralAsleepSysThreshold;
        readonly double centralAsleepDiaThreshold;
        
        public int CppThreshold { get; set; }
        public int CapThreshold { get; set; }
        public int CaixThreshold { get; set; }

        /// <summary>
        /// Copied from centralThreshold before the build; the Cpp, Cap and Caix pairs are handed to
        /// the matching points at creation, so setting them afterwards leaves existing points
        /// unchanged.
        /// </summary>
        public int AwakeCppThreshold { get; set; }
        public int AlseepCppThreshold { get; set; }
        public int AwakeCapThreshold { get; set; }
        public int AlseepCapThreshold { get; set; }
        public int AwakeCaixThreshold { get; set; }
        public int AlseepCaixThreshold { get; set; }
        public int AwakeCaix75Threshold { get; set; }
        public int AlseepCaix75Threshold { get; set; }



        /// <summary>
        /// A null reading list or threshold object throws NullReferenceException before the
        /// constructor returns. The central list is only used once there is at least one reading,
        /// since its lookup runs inside the build loop.
        /// </summary>
        public BPDataPointCollectionBuilder(BPDataReadings bpDataReadings, IList<LANDENEXCentralBPData> centralDataReadings,
            BPThreshold bpThreshold, BPThreshold centralThreshold)
        {
            this.bpDataReadings = bpDataReadings;
            this.m_CentralDataReadings = centralDataReadings;

            brachialAwakeSysThreshold = bpThreshold.AwakeSystolic;
            brachialAwakeDiaThreshold = bpThreshold.AwakeDiastolic;
            brachialAsleepSysThreshold = bpThreshold.AsleepSystolic;
            brachialAsleepDiaThreshold = bpThreshold.AsleepDiastolic;

            centralAwakeSysThreshold = centralThreshold.AwakeSystolic;
            centralAwakeDiaThreshold = centralThreshold.AwakeDiastolic;
            centralAsleepSysThreshold = centralThreshold.AsleepSystolic;
            centralAsleepDiaThreshold = centralThreshold.AsleepDiastolic;

            AwakeCppThreshold = centralThreshold.AwakeCpp;
            AlseepCppThreshold = centralThreshold.AsleepCpp;
            AwakeCapThreshold = centralThreshold.AwakeCap;
            AlseepCapThreshold = centralThreshold.AsleepCap;
            AwakeCaixThreshold = centralThreshold.AwakeCaix;
            AlseepCaixThreshold = centralThreshold.AsleepCaix;
            AwakeCaix75Threshold = centralThreshold.AwakeCaix75;
            AlseepCaix75Threshold = centralThreshold.AsleepCaix75;

            // The object is ready as soon as it exists, with awake flags judged against the
            // boundary already stored on the readings.
            CreateDataPointsCollection(bpDataReadings.AwakeTime, bpDataReadings.SleepTime);
        }

        /// <summary>
        /// Re-flags the brachial and central systolic, diastolic and heart-rate points for a new
        /// awake/sleep boundary without rebuilding them, so point objects, values and thresholds
        /// stay the same. The new times are also stored on the readings, so a later rebuild or
        /// Clone sees them.
        /// </summary>
        public void AdjustPointAsPerThresholdTime(DateTime awakeTime, DateTime sleepTime)
        {
            try
            {
                bpDataReadings.AwakeTime = awakeTime;
                bpDataReadings.SleepTime = sleepTime;

                int nCount = bpDataReadings.Count;
                // One cursor per series, advanced only when the reading would have produced a
                // point in that series, so each cursor follows the build order. Example: brachial
                // systolic values 120, 0, 130 gave two points; reading 0 updates point 0, reading
                // 1 is skipped, reading 2 updates point 1.
                int bs = 0, bd = 0, bh = 0, cs = 0, cd = 0, ch = 0;
                for (int i = 0; i < nCount; i++)
                {
                    BPDataReading reading = bpDataReadings[i];
                    bool isAwake = HelperFunctions.IsAwake(awakeTime, sleepTime, reading.ReadingDateTime);
                    // The reading's own flag is refreshed too, keeping it consistent with the
                    // points derived from it.
                    reading.IsAwake = isAwake;
                    // The Count check stops a cursor from running past its series when more
                    // readings now have positive values than points were built.
                    if (reading.BrachialSysValue > 0 && bs < brachialSysDataPoints.Count)
                        brachialSysDataPoints[bs++].IsAwake = isAwake;
                    if (reading.BrachialDiaValue > 0 && bd < brachialDiaDataPoints.Count)
                        brachialDiaDataPoints[bd++].IsAwake = isAwake;
                    if (reading.HeartRate > 0 && bh < brachialheartRateDataPoints.Count)
                        brachialheartRateDataPoints[bh++].IsAwake = isAwake;
                    // Same membership test as the build, so readings without a central record
                    // leave the central cursors untouched.
                    if (m_CentralDataReadings.FirstOrDefault(item => item.RecordId.Equals(reading.SrNo)) != null)
                    {
                        if (reading.CentralHeartRate > 0 && ch < centralheartRateDataPoints.Count)
                            centralheartRateDataPoints[ch++].IsAwake = isAwake;
                        if (reading.CentralSysValue > 0 && cs < centralSysDataPoints.Count)
                            centralSysDataPoints[cs++].IsAwake = isAwake;
                        if (reading.CentralDiaValue > 0 && cd < centralDiaDataPoints.Count)
                            centralDiaDataPoints[cd++].IsAwake = isAwake;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        
        /// <summary>
        /// Creates new collections rather than emptying the old ones, so a collection obtained
        /// earlier through a property keeps its old points. Readings are processed in list order
        /// and each adds at most one point per series.
        /// </summary>
        private void CreateDataPointsCollection(DateTime awakeTime, DateTime sleepTime)
        {
            //Clear all data points first
            brachialSysDataPoints = new BPDataPointCollection();
            brachialDiaDataPoints = new BPDataPointCollection();
            centralSysDataPoints = new BPDataPointCollection();
            centralDiaDataPoints = new BPDataPointCollection();
            brachialheartRateDataPoints = new BPDataPointCollection();
            centralheartRateDataPoints = new BPDataPointCollection();
            m_CentralAugmentationIndexDataPoints = new BPDataPointCollection();
            m_CentralAugmentationPressureDataPoints = new BPDataPointCollection();
            m_CentralPulsePressureDataPoints = new BPDataPointCollection();

            int BPDataCount = bpDataReadings.Count();
            for (int i = 0; i < BPDataCount; i++)
            {
                BPDataReading currentData = bpDataReadings[i];
                int srNumber = currentData.SrNo;
                DateTime readingTime = currentData.ReadingDateTime;
                // Computed once per reading, shared by every point that reading produces and
                // written back onto the reading.
                bool isAwake = GraphHelper.Instance.IsAwake(awakeTime, sleepTime, currentData.ReadingDateTime);
                currentData.IsAwake = isAwake;

                if (currentData.BrachialSysValue > 0)
                {
                    BPDataPoint bpdp = CreateBPDataPoint(currentData.SrNo, currentData.BrachialSysValue, currentData.ReadingDateTime, isAwake, currentData.IsTagged, brachialAwakeSysThreshold, brachialAsleepSysThreshold);
                    brachialSysDataPoints.Add(bpdp);
                }
                if (currentData.BrachialDiaValue > 0)
                {
                    BPDataPoint bpdp = CreateBPDataPoint(currentData.SrNo, currentData.BrachialDiaValue, currentData.ReadingDateTime, isAwake, currentData.IsTagged, brachialAwakeDiaThreshold, brachialAsleepDiaThreshold);
                    brachialDiaDataPoints.Add(bpdp);
                }
                if (currentData.HeartRate > 0)
                {
                    // Heart-rate points get zero for both thresholds, and the central heart rate
                    // below does the same.
                    BPDataPoint bpdp = CreateBPDataPoint(currentData.SrNo, currentData.HeartRate, currentData.ReadingDateTime, isAwake, currentData.IsTagged, 0, 0);
                    brachialheartRateDataPoints.Add(bpdp);
                }
                // Values of zero or below count as absent, so a reading can feed some series and
                // not others; the central series additionally need a matching RecordId, whatever
                // the central values are.
                if (m_CentralDataReadings.FirstOrDefault(item => item.RecordId.Equals(srNumber)) != null)
                {
                    if (currentData.CentralSysValue > 0)
                    {
                        BPDataPoint bpdp = CreateBPDataPoint(currentData.SrNo, currentData.CentralSysValue, currentData.ReadingDateTime, isAwake, currentData.IsTagged, centralAwakeSysThreshold, centralAsleepSysThreshold);
                        centralSysDataPoints.Add(bpdp);
                    }
                    if (currentData.CentralDiaValue > 0)
                    {
                        BPDataPoint bpdp = CreateBPDataPoint(currentData.SrNo, currentData.CentralDiaValue, currentData.ReadingDateTime, isAwake, currentData.IsTagged, centralAwakeDiaThreshold, centralAsleepDiaThreshold);
                        centralDiaDataPoints.Add(bpdp);
                    }
                    if (currentData.CentralHeartRate > 0)
                    {
                        BPDataPoint bpdp = CreateBPDataPoint(currentData.SrNo, currentData.CentralHeartRate, currentData.ReadingDateTime, isAwake, currentData.IsTagged, 0, 0);
                        centralheartRateDataPoints.Add(bpdp);
                    }
                    // Pulse pressure, augmentation pressure and augmentation index use the int
                    // Awake/Asleep threshold properties, widened to double by the call.
                    if(currentData.CPP > 0)
                    {
                        BPDataPoint bpdp = CreateBPDataPoint(currentData.SrNo, currentData.CPP, currentData.ReadingDateTime, isAwake, currentData.IsTagged, AwakeCppThreshold, AlseepCppThreshold);        
                        m_CentralPulsePressureDataPoints.Add(bpdp);
                    }
                    if (currentData.CAP > 0)
                    {
                        BPDataPoint bpdp = CreateBPDataPoint(currentData.SrNo, currentData.CAP, currentData.ReadingDateTime, isAwake, currentData.IsTagged, AwakeCapThreshold, AlseepCapThreshold);
                        m_CentralAugmentationPressureDataPoints.Add(bpdp);
                    }
                    if (currentData.AIx > 0)
                    {
                        BPDataPoint bpdp = CreateBPDataPoint(currentData.SrNo, currentData.AIx, currentData.ReadingDateTime, isAwake, currentData.IsTagged, AwakeCaixThreshold, AlseepCaixThreshold);
                        m_CentralAugmentationIndexDataPoints.Add(bpdp);
                    }
                }
            }
        }

        /// <summary>
        /// Thresholds go through the BPDataPoint constructor, while the awake flag is set
        /// afterwards through its property.
        /// </summary>
        private BPDataPoint CreateBPDataPoint(int srNo, double value, DateTime readingTime, bool isAwake, bool isTagged, double awakeThreshold, double asleepThreshold)
        {
            BPDataPoint bpDataPoint = new BPDataPoint(srNo, readingTime, value, isTagged, awakeThreshold, asleepThreshold);
            bpDataPoint.IsAwake = isAwake;
            return bpDataPoint;
        }


    }
}
