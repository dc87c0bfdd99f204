/*
 * Turns ambulatory readings held by ABPStudyDataHelper.Instance into above/below threshold shares
 * for pie charts, and into threshold rows for display. The constructor copies thresholds and
 * awake/asleep times from the helper into a brachial and a central parameter set and builds two
 * time ranges. GetBpLoadStatistics then picks readings and parameters by BP type and asks
 * StatisticsCalculationsModel for a summary of the whole day or one period. GetBpLoad turns that
 * summary's percentage above the systolic or diastolic threshold into an above/below pair.
 * GetBPLoadThresholdSettings reads the helper directly on every call instead of using the stored
 * parameter sets.
 */
using System;
using System.Collections.Generic;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
using ElsaFen.LANDENEX.Logger;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Model;

namespace ElsaFen.LANDENEX.Report.Model
{
    /// <summary>
    /// Initializes statistics - BP load class and its member variables.    
    /// Contains various methods related to BP load calculations.
    /// </summary>
    public class LandenexBpLoad
    {
        /// <summary>
        /// Initializes Base Model as Statistics calculation model and store as member variable.
        /// </summary>  
        private StatisticsCalculationsModel m_StatisticsModel;

        /// <summary>
        /// The statistic summary data holds various statistical values (avg, max, min etc)
        /// category wise.Which is displayed in the reports in tabular format
        /// </summary>
        private StatisticSummaryData m_StatisticSummaryData;

        /// <summary>
        /// The m_ awake time holds the time range for Awake 
        /// </summary>
        private TimeRange m_AwakeTime;

        /// <summary>
        /// The m_ asleep time
        /// </summary>
        private TimeRange m_AsleepTime;

        /// <summary>
        /// The m_ summary params for brachial sbp/dbp.
        /// </summary>
        private StatisticsSummaryParameters m_Brachial;

        /// <summary>
        /// The m_ summary params for central sbp.
        /// </summary>
        private StatisticsSummaryParameters m_Central;

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="LandenexBpLoad" /> class.
        /// </summary>
        public LandenexBpLoad()
        {
            // All fields are assigned here, once per instance, so the load methods always use the
            // settings the helper held at construction.
            Initialize();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Initializes various member values like member variable for BP load class.
        /// Initializes Base Model as Statistics calculation model and store as member variable.
        /// Initializes Study Model as ABPMStudy Model and store as member variable.
        /// Initializes various member values likeAwake and Asleep times
        /// </summary>
        private void Initialize()
        {

            m_Brachial = new StatisticsSummaryParameters();
            m_Central = new StatisticsSummaryParameters();
            new ABPMStudyModel();
            m_StatisticsModel = new StatisticsCalculationsModel();
            // The brachial and central sets get the same awake and asleep times and differ only in
            // their threshold object.
            m_Brachial.Threshold = ABPStudyDataHelper.Instance.BrachialThreshold;
            m_Brachial.AwakeTime = ABPStudyDataHelper.Instance.AwakeTime;
            m_Brachial.AsleepTime = ABPStudyDataHelper.Instance.AsleepTime;

            m_Central.Threshold = ABPStudyDataHelper.Instance.CentralThreshold;
            m_Central.AwakeTime = ABPStudyDataHelper.Instance.AwakeTime;
            m_Central.AsleepTime = ABPStudyDataHelper.Instance.AsleepTime;

            // The two ranges use the same two times with start and end swapped, so the awake range
            // ends where the asleep range begins and the reverse. For example, awake 07:00 and
            // asleep 22:00 give awake 07:00 to 22:00 and asleep 22:00 to 07:00.
            m_AwakeTime = new TimeRange() { DtStart = ABPStudyDataHelper.Instance.AwakeTime, DtEnd = ABPStudyDataHelper.Instance.AsleepTime };
            m_AsleepTime = new TimeRange() { DtStart = ABPStudyDataHelper.Instance.AsleepTime, DtEnd = ABPStudyDataHelper.Instance.AwakeTime };
        }
        #endregion

        /// <summary>
        /// To Get BP Load for SBP whole parameter of dose,duration and mean load 
        /// Method to get BP load for whole percentage above and below.
        /// Method to get BP load for Awake percentage above and below.
        /// Method to get BP load for ASleep percentage above and below.
        /// Method to get BP load for SBP AVG Dose percentage above and below.
        /// Method to get BP load for DBP AVG Dose percentage above and below.
        /// </summary>
        /// <param name="statisticSummaryData">BP readings</param>
        /// <param name="bpStatisticType">BP load Summarys  BP Type</param>
        /// <returns></returns>
        private IEnumerable<BPLoadPiChart> GetBpLoad(StatisticSummaryData statisticSummaryData, BPStatisticType bpStatisticType)
        {
            // The catch only rethrows with a bare throw, so callers see the original exception and
            // stack trace.
            try
            {
                // If the type is neither SBPLoad nor DBPLoad, the switch matches nothing and this
                // empty list is returned.
                var bpLoads = new List<BPLoadPiChart>();

                switch (bpStatisticType)
                {
                    case BPStatisticType.SBPLoad:
                        bpLoads = new List<BPLoadPiChart>()
                        {
                            new BPLoadPiChart()
                            {
                               // Below is derived as 100 minus above, so the pair always sums to
                               // 100. For example, 23.5 percent above gives 76.5 percent below.
                               AboveThreshold = statisticSummaryData.PercentageOfRecordsAboveSystolicThreshold,
                               BelowThreshold = 100-statisticSummaryData.PercentageOfRecordsAboveSystolicThreshold
                            }
                        };
                        break;

                    case BPStatisticType.DBPLoad:
                        bpLoads = new List<BPLoadPiChart>()
                        {
                            new BPLoadPiChart()
                            {
                               // The same derivation as the systolic case, using the diastolic
                               // percentage, so 40 above gives 60 below.
                               AboveThreshold=statisticSummaryData.PercentageOfRecordsAboveDiastolicThreshold,
                               BelowThreshold=100-statisticSummaryData.PercentageOfRecordsAboveDiastolicThreshold
                            }
                        };
                        break;
                }
                return bpLoads;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Method to get BP load for whole, Awake and ASleep statistic summary data 
        /// </summary>
        /// <param name="bpDataReadings">BP readings</param>
        /// <param name="timeRange">Awake or ASleep time range</param>
        /// <param name="summaryParameters">Brachial and Central statistics summary parameters.and it Contain Threshold,
        ///                                 AwakeTime and AsleepTime</param>
        /// <param name="statisticType">Time-range of whole ,Awake and Asleep</param>
        private StatisticSummaryData GetStatisticSummary(IEnumerable<BPRecord> bpDataReadings, TimeRange timeRange, StatisticsSummaryParameters summaryParameters, StatisticType statisticType)
        {
            // A null time range is passed for the whole-day summary. Awake and asleep summaries
            // pass one of the two ranges built in Initialize.
            return m_StatisticsModel.GetStatisticSummary(bpDataReadings, timeRange, summaryParameters, statisticType);
        }

        /// <summary>
        /// To Get BP Load for awake,Asleep,whole parameter of dose,duration and mean load 
        /// </summary>
        /// <param name="statisticesType">Time-range of whole ,Awake and Asleep</param>
        /// <param name="bPType">BP load Brachial and Central BP Type</param>
        /// <param name="bpStatisticType">BP load Summarys  BP Type</param>
        /// <returns></returns>
        public IEnumerable<BPLoadPiChart> GetBpLoadStatistics(StatisticType statisticesType, BPType bPType, BPStatisticType bpStatisticType)
        {
            try
            {
                // The field is replaced on every call and only holds the summary of the most
                // recent request. The switch below overwrites it again for the three known
                // statistic types.
                m_StatisticSummaryData = new StatisticSummaryData();
                // A BP type other than Brachial or Central gets an empty list of readings. That
                // list does not hit the central guard below and goes on to the summary
                // calculation.
                var readings = bPType.Equals(BPType.Brachial) ? ABPStudyDataHelper.Instance.BrachialBPDataReadings : bPType.Equals(BPType.Central) ? ABPStudyDataHelper.Instance.CentralBPDataReadings : new List<BPRecord>();

                // Support for Central BP readings missing.
                // The application under such case shows the percentage as 100 against 0%.
                if (readings != null && readings.Count == 0 && bPType.Equals(BPType.Central))
                {
                    // This guard applies only to a central request whose reading list exists but
                    // is empty, and it returns a single slice of 100 above and 0 below. A null
                    // reading list skips the guard.
                    var LstBPStatistics = new List<BPLoadPiChart>();
                    var entityLst = new BPLoadPiChart { AboveThreshold = 100, BelowThreshold = 0 };
                    LstBPStatistics.Add(entityLst);
                    return LstBPStatistics;

                }

                // Every type other than Brachial, including the fallback case with empty readings,
                // uses the central parameters.
                StatisticsSummaryParameters summaryParameters =
                    bPType.Equals(BPType.Brachial)
                        ? m_Brachial
                        : m_Central;



                // A statistic type outside these three cases keeps the fresh summary created at
                // the top of the method.
                switch (statisticesType)
                {
                    //summary of whole parameter
                    case StatisticType.Whole:
                        // Passing no time range asks for all readings regardless of time of day.
                        m_StatisticSummaryData = GetStatisticSummary(readings, null, summaryParameters,
                            statisticesType);
                        break;

                    //summary of awake parameter
                    case StatisticType.Awake:
                        // Awake uses the range from awake time to asleep time.
                        m_StatisticSummaryData = GetStatisticSummary(readings, m_AwakeTime, summaryParameters,
                            statisticesType);
                        break;

                    //summary of Asleep parameter
                    case StatisticType.Asleep:
                        // Asleep uses the range from asleep time back to awake time.
                        m_StatisticSummaryData = GetStatisticSummary(readings, m_AsleepTime, summaryParameters,
                            statisticesType);
                        break;
                }

                // A summary with zero or fewer valid records gets the same 100 above and 0 below
                // result as missing central readings. This keeps the chart from being built from
                // an empty percentage. A null summary skips this check and is passed on to
                // GetBpLoad.
                if (m_StatisticSummaryData != null && m_StatisticSummaryData.ValidRecordCount <= 0)
                {
                    var LstBPStatistics = new List<BPLoadPiChart>();
                    var entityLst = new BPLoadPiChart { AboveThreshold = 100, BelowThreshold = 0 };
                    LstBPStatistics.Add(entityLst);
                    return LstBPStatistics;
                }

                // The statistic type chooses between the systolic and diastolic percentage of the
                // same summary.
                return GetBpLoad(m_StatisticSummaryData, bpStatisticType);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// to get BP load for Threashold value  
        /// </summary>
        public IEnumerable<BPLoadThreshold> GetBPLoadThresholdSettings()
        {
            // Labels and unit are fixed strings, and each value is formatted as number, space,
            // unit, so a threshold of 135 shows as "135 mmHg".
            var mmhg = "mmHg";
            var Sys = "SYS";
            var Dia = "DIA";
            var CSys = "cSYS";

            // The brachial systolic and diastolic rows are always present and always come first,
            // in that order.
            var LstBPStatistics = new List<BPLoadThreshold>()
                                    {
                                        new BPLoadThreshold()
                                        {
                                            ReadingType = Sys,
                                            AwakeValue = string.Format("{0} {1}", ABPStudyDataHelper.Instance.BrachialThreshold.AwakeSystolic,mmhg),
                                            ASleepValue = string.Format("{0} {1}",ABPStudyDataHelper.Instance.BrachialThreshold.AsleepSystolic,mmhg)
                                        },
                                        new BPLoadThreshold()
                                        {
                                            ReadingType =Dia,
                                            AwakeValue =string.Format("{0} {1}", ABPStudyDataHelper.Instance.BrachialThreshold.AwakeDiastolic,mmhg),
                                            ASleepValue = string.Format("{0} {1}",ABPStudyDataHelper.Instance.BrachialThreshold.AsleepDiastolic,mmhg)
                                        }
                                    };
            // The central row is added only when the helper reports central readings, and it has
            // no diastolic counterpart.
            if (ABPStudyDataHelper.Instance.HasCentralBloodPressureReadings)
            {
                LstBPStatistics.Add(new BPLoadThreshold()
                {
                    ReadingType = CSys,
                    AwakeValue = ABPStudyDataHelper.Instance.CentralThreshold.AwakeSystolic > 0 ? string.Format("{0} {1}", ABPStudyDataHelper.Instance.CentralThreshold.AwakeSystolic, mmhg) : "--",
                    ASleepValue = ABPStudyDataHelper.Instance.CentralThreshold.AsleepSystolic > 0 ? string.Format("{0} {1}", ABPStudyDataHelper.Instance.CentralThreshold.AsleepSystolic, mmhg) : "--"
                });
            }

            // The list holds two rows for brachial-only studies and three when central readings
            // exist.
            return LstBPStatistics;
        }
    }
}
