/*
 * Builds blood-pressure interpretive summaries from a set of brachial readings against one of four
 * reference standards: JNC, ESH, and the pediatric Soergel and Wuhl. InitializeSummaryModel stores
 * the awake and asleep times and splits the readings into overall, awake and asleep lists. After
 * CurrentSummaryOptions is set (plus height, gender and PediatricThreshold for the pediatric
 * options), InitializeStandards creates only the matching summary object and copies that stored
 * state into it. GetSummaryStatments then works out the asleep dip and fills SummaryStatments.
 * GetStatment and GetPediatricBpStatment read means and normality levels back from that object to
 * format localized sentences. InitializeSummaryModel, InitializeStandards, GetSummaryStatments,
 * GetSummaryOptions and GetNormalityLevel pass LANDENEXDbContextException through unchanged and
 * wrap any other exception in LANDENEXModelException.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.WhiteLabel;

namespace ElsaFen.LANDENEX.Model
{
    /// <summary>
    /// This class is used for getting the bp reading and pass values to interpretive summary.
    /// </summary>
    public class InterpretiveSummaryModel
    {
        #region Member variables

        /// <summary>
        /// Instance of LandenexPrograms
        /// </summary>
        private LANDENEXPatientProgram m_LandenexPatientProgram;

        /// <summary>
        /// Instance of AsleepBpReadingsList
        /// </summary>
        private List<BPRecord> m_AsleepTimeBpReadings;

        /// <summary>
        /// Instance of OverallBpReadingsList
        /// </summary>
        private List<BPRecord> m_OverallBpReadings;

        /// <summary>
        /// Instance of AwakeBpReadingsList
        /// </summary>
        private List<BPRecord> m_AwakeTimeBpReadings;

        /// <summary>
        /// Instance of AwakeTime
        /// </summary>
        private DateTime m_AwakeTime;

        /// <summary>
        /// Instance of AsleepTime
        /// </summary>
        private DateTime m_AsleepTime;

        /// <summary>
        /// Instance of ReadingDate
        /// </summary>
        private DateTime m_ReadingDate;

        /// <summary>
        /// InvalidDip value.
        /// </summary>
        private readonly double m_InvalidDip = 9999;

        /// <summary>
        /// Manager member for providing resource value in interpretive summary.
        /// </summary>
        private static readonly System.Resources.ResourceManager ResManager = new WhitelabelResourceManager(typeof(ElsaFen.LANDENEX.Model.Properties.Resources));

        #endregion Member variables

        #region Public Methods

        /// <summary>
        /// Gets or sets a value indicating whether IsWhiteCoat
        /// Used to indicate if it is a white coat patient
        /// </summary>
        public bool IsWhiteCoat { get; set; }

        /// <summary>
        /// Gets or sets a value indicating PediatricThreshold
        /// </summary>
        public BPThreshold PediatricThreshold { get; set; }

        /// <summary>
        /// Gets or sets the JNC summary model.
        /// </summary>
        public InterpretiveSummaryBase Jnc { get; set; }

        /// <summary>
        /// Gets or sets the ESH summary model.
        /// </summary>
        public InterpretiveSummaryBase Esh { get; set; }

        /// <summary>
        /// Gets or sets a value indicating Sorgel Model
        /// </summary>
        public InterpretiveSummaryBase Sorgel { get; set; }

        /// <summary>
        /// Gets or sets a value indicating Wuhl Model
        /// </summary>
        public InterpretiveSummaryBase Wuhl { get; set; }

        /// <summary>
        /// Gets or sets the patient height in centimeters.
        /// </summary>
        public int HeightInCentimeters { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Gender
        /// Used to find whether the patient is male or female
        /// </summary>
        public GenderEnum Gender { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether id dipper.
        /// </summary>
        public bool IsDipper { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether SummaryStatments
        /// Used to get the custom summary statments dictionary
        /// </summary>
        public Dictionary<string, string> SummaryStatments { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether CurrentSummaryOptions
        /// Used to hold the current selected summary option
        /// </summary>
        public InterpretiveSummaryOptions CurrentSummaryOptions { get; set; }

        /// <summary>
        /// Used to initialize the summary model object
        /// with the necessary values for standard reference model.
        /// </summary>
        /// <param name="whiteCoat">Parameter to specify whether white coat is enabled or not</param>
        /// <param name="awakeTime">Parameter to specify the awake time</param>
        /// <param name="asleepTime">Parameter to specify the asleep time</param>
        /// <param name="brachialBpDataReadings">Brachial reading list.</param>
        /// <param name="landenexPatientProgram">Patient program to be sent.</param>
        public void InitializeSummaryModel(bool whiteCoat, DateTime awakeTime, DateTime asleepTime, List<BPRecord> brachialBpDataReadings, LANDENEXPatientProgram landenexPatientProgram)
        {
            try
            {
                // Both ranges start from TimeRange defaults, and only the bounds whose times are
                // set below are filled. A missing awake or asleep time therefore leaves one end of
                // each range at its default.
                var awakeTimeRange = new TimeRange();
                var asleepTimeRange = new TimeRange();
                var statisticsModel = new StatisticsCalculationsModel();
                // The report date comes from whichever reading is first in the list, not from the
                // earliest timestamp. Null or empty input gives DateTime.MinValue, which the
                // summary objects later receive as ReadingDate.
                m_ReadingDate = (brachialBpDataReadings != null && brachialBpDataReadings.Any()) ? brachialBpDataReadings[0].ReadingDateTime : DateTime.MinValue;
                m_LandenexPatientProgram = landenexPatientProgram;
                m_AwakeTime = awakeTime;
                m_AsleepTime = asleepTime;
                IsWhiteCoat = whiteCoat;

                // DateTime.MinValue is the "not set" marker for both times. The awake time opens
                // the awake window and closes the asleep window, so the two ranges meet at the
                // same instants. Example: awake 07:00 and asleep 22:00 give an awake range of
                // 07:00–22:00 and an asleep range of 22:00–07:00, crossing midnight.
                if (m_AwakeTime != DateTime.MinValue)
                {
                    awakeTimeRange.DtStart = m_AwakeTime;
                    asleepTimeRange.DtEnd = m_AwakeTime;
                }

                // This mirrors the step above: the asleep time closes the awake window and opens
                // the asleep window.
                if (m_AsleepTime != DateTime.MinValue)
                {
                    awakeTimeRange.DtEnd = m_AsleepTime;
                    asleepTimeRange.DtStart = m_AsleepTime;
                }

                // The overall list is filtered with no time range, so it keeps every reading
                // accepted as valid whatever its time of day. The awake and asleep lists are
                // filtered from the same input against their own ranges. All three lists are later
                // assigned by reference into the summary object, so that object and this model
                // share the same list instances.
                m_OverallBpReadings = statisticsModel.GetValidBpReadings(brachialBpDataReadings, null, StatisticType.OverAll);
                m_AwakeTimeBpReadings = statisticsModel.GetValidBpReadings(brachialBpDataReadings, awakeTimeRange, StatisticType.Awake);
                m_AsleepTimeBpReadings = statisticsModel.GetValidBpReadings(brachialBpDataReadings, asleepTimeRange, StatisticType.Asleep);
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXModelException(exception);
            }
        }

        /// <summary>
        /// This method provides the values for interpretive summary.
        /// Depends on the type of standard and Needed to provide separate initialization.
        /// </summary>
        public void InitializeStandards()
        {
            try
            {
                // Only the standard that matches CurrentSummaryOptions is created and filled,
                // replacing any earlier object for that standard. The other three properties are
                // left as they were, and an option with no case here creates nothing.
                // InitializeSummaryModel must run first, because the initializers copy the times
                // and reading lists it stored.
                switch (CurrentSummaryOptions)
                {
                    case InterpretiveSummaryOptions.JNC:
                        // JNC and ESH share the adult initializer, which does not pass height,
                        // gender or the pediatric threshold.
                        Jnc = new JncSummaryModel();
                        AdultSummaryInitializer(Jnc, CurrentSummaryOptions);
                        break;
                    case InterpretiveSummaryOptions.ESH:
                        Esh = new EshSummaryModel();
                        AdultSummaryInitializer(Esh, CurrentSummaryOptions);
                        break;
                    case InterpretiveSummaryOptions.Soergel:
                        // Soergel and Wuhl use the pediatric initializer, which copies
                        // HeightInCentimeters, Gender and PediatricThreshold at this moment. Set
                        // them before this call, because reassigning those properties later does
                        // not update the summary object.
                        Sorgel = new SoregelSummaryModel();
                        PediatricSummaryInitializer(Sorgel, CurrentSummaryOptions);
                        break;
                    case InterpretiveSummaryOptions.Wuhl:
                        Wuhl = new WuhlSummaryModel();
                        PediatricSummaryInitializer(Wuhl, CurrentSummaryOptions);
                        break;
                }
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXModelException(exception);
            }
        }

        /// <summary>
        /// Method to initialize the InterpretiveSummaryViewModel.
        /// </summary>
        /// <param name="summaryBase">Summary base model</param>
        /// <param name="summaryOption">Summary option</param>
        private void PediatricSummaryInitializer(InterpretiveSummaryBase summaryBase, InterpretiveSummaryOptions summaryOption)
        {
            // A fresh Standards collection and statement dictionary are created on every
            // initialization, so keys from an earlier run on a reused object never carry over.
            summaryBase.Standards = new Collection<SummaryGuideLineStandard>();
            summaryBase.SummaryStatmentDictionary = new Dictionary<string, string>();
            summaryBase.AwakeTime = m_AwakeTime;
            summaryBase.AsleepTime = m_AsleepTime;
            summaryBase.ReadingDate = m_ReadingDate;
            summaryBase.LandenexPatientProgram = m_LandenexPatientProgram;
            summaryBase.AsleepTimeBpReadings = m_AsleepTimeBpReadings;
            summaryBase.OverallBpReadings = m_OverallBpReadings;
            summaryBase.AwakeTimeBpReadings = m_AwakeTimeBpReadings;
            summaryBase.IsWhiteCoat = IsWhiteCoat;
            // Only the pediatric path hands height, gender and the pediatric threshold to the
            // summary object.
            summaryBase.HeightInCentimeters = HeightInCentimeters;
            summaryBase.Gender = Gender;
            summaryBase.PediatricBp = PediatricThreshold;
            summaryBase.HeightInCentimeters = HeightInCentimeters;

            // Each pediatric option seeds the dictionary with its own "no summary available" key
            // before any statistics are set. Only keys carry meaning here: every value this class
            // adds to a statement dictionary is string.Empty.
            switch (summaryOption)
            {
                case InterpretiveSummaryOptions.Wuhl:
                    summaryBase.SummaryStatmentDictionary.Add(SummaryStatment.NoPediatricSummaryAvailable.ToString(), string.Empty);
                    break;
                case InterpretiveSummaryOptions.Soergel:
                    summaryBase.SummaryStatmentDictionary.Add(SummaryStatment.NoSoergelSummaryAvailable.ToString(), string.Empty);
                    break;
                default:
                    break;
            }
            // Here statistics are set before the standard BP values, which is the reverse of the
            // adult initializer. GetSummaryGuideLineStandard runs last on both paths.
            summaryBase.SetStatisticsValue();
            summaryBase.SetStandardBpValues();
            summaryBase.GetSummaryGuideLineStandard();
        }

        /// <summary>
        /// Method to initialize the InterpretiveSummaryViewModel.
        /// </summary>
        /// <param name="summaryBase">Summary base model</param>
        /// <param name="summaryOption">Summary option</param>
        private void AdultSummaryInitializer(InterpretiveSummaryBase summaryBase, InterpretiveSummaryOptions summaryOption)
        {
            // This is the same shared setup as the pediatric initializer, minus height, gender and
            // the pediatric threshold.
            summaryBase.Standards = new Collection<SummaryGuideLineStandard>();
            summaryBase.SummaryStatmentDictionary = new Dictionary<string, string>();
            summaryBase.AwakeTime = m_AwakeTime;
            summaryBase.AsleepTime = m_AsleepTime;
            summaryBase.ReadingDate = m_ReadingDate;
            summaryBase.LandenexPatientProgram = m_LandenexPatientProgram;
            summaryBase.AsleepTimeBpReadings = m_AsleepTimeBpReadings;
            summaryBase.OverallBpReadings = m_OverallBpReadings;
            summaryBase.AwakeTimeBpReadings = m_AwakeTimeBpReadings;
            summaryBase.IsWhiteCoat = IsWhiteCoat;

            // JNC and ESH each seed their own "no summary available" key, with an empty value.
            switch (summaryOption)
            {
                case InterpretiveSummaryOptions.JNC:
                    summaryBase.SummaryStatmentDictionary.Add(SummaryStatment.NoJncSummaryAvailable.ToString(), string.Empty);
                    break;
                case InterpretiveSummaryOptions.ESH:
                    summaryBase.SummaryStatmentDictionary.Add(SummaryStatment.NoEshSummaryAvailable.ToString(), string.Empty);
                    break;
                default:
                    break;
            }

            // Standard BP values are set first, then statistics, then the guideline standard. The
            // first two steps run in the opposite order to the pediatric path.
            summaryBase.SetStandardBpValues();
            summaryBase.SetStatisticsValue();
            summaryBase.GetSummaryGuideLineStandard();
        }

        /// <summary>
        /// Used to get the summary statments.
        /// </summary>
        public void GetSummaryStatments()
        {
            try
            {
                // Each call starts with an empty dictionary. The pediatric path and a valid adult
                // test then replace it with the summary object's own dictionary. An invalid adult
                // test adds NoValidTest to this fresh dictionary instead, and an option with no
                // case below leaves it empty.
                SummaryStatments = new Dictionary<string, string>();
                StatisticsCalculationsModel model = new StatisticsCalculationsModel();

                // The dip is calculated once from the overall readings and the stored awake and
                // asleep times, whatever the standard, and every standard gets the same
                // StatisticSummaryData. If InitializeStandards never set the property for the
                // current option, the call below throws, and the exception surfaces as
                // LANDENEXModelException.
                StatisticSummaryData brachialdata = model.CalculateAsleepDip(m_OverallBpReadings, m_AwakeTime, m_AsleepTime);
                switch (CurrentSummaryOptions)
                {
                    case InterpretiveSummaryOptions.JNC:
                        GetAdultSummaryStatments(Jnc, brachialdata);
                        break;
                    case InterpretiveSummaryOptions.ESH:
                        GetAdultSummaryStatments(Esh, brachialdata);
                        break;
                    case InterpretiveSummaryOptions.Soergel:
                        GetPediatricSummaryStatments(Sorgel, brachialdata);
                        break;
                    case InterpretiveSummaryOptions.Wuhl:
                        GetPediatricSummaryStatments(Wuhl, brachialdata);
                        break;
                }
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXModelException(exception);
            }
        }

        /// <summary>
        /// Used to get the summary statments
        /// </summary>
        /// <param name="summaryBase">InterpretiveSummaryBase instance.</param>
        /// <param name="statisticSummaryData">StatisticSummaryData instace</param>
        private void GetPediatricSummaryStatments(InterpretiveSummaryBase summaryBase, StatisticSummaryData statisticSummaryData)
        {
            // This shares the summary object's dictionary rather than copying it, so the keys
            // added below also appear in summaryBase.SummaryStatmentDictionary. Dictionary.Add
            // throws on a key that is already present. A second GetSummaryStatments call on the
            // same summary object therefore fails on the repeated key and surfaces as
            // LANDENEXModelException.
            SummaryStatments = summaryBase.SummaryStatmentDictionary;
            // The pediatric path has no validity check and no white-coat check; the dips are
            // copied onto the summary object every time.
            summaryBase.SystolicDip = statisticSummaryData.AsleepSystolicDip;
            summaryBase.DiastolicDip = statisticSummaryData.AsleepDiastolicDip;
            // The indeterminate case needs both dips to be equal and the diastolic dip's text to
            // be "9999", the value held in m_InvalidDip. Example: 9999 and 9999 match and stop
            // here with IsDipper false. 12.3 and 12.3 are equal, but their text is "12.3", so they
            // go on to IsDipperNormal. Because the test compares text, a value such as 9999.5 does
            // not match.
            if (summaryBase.SystolicDip.Equals(summaryBase.DiastolicDip))
            {
                if (summaryBase.DiastolicDip.ToString().Trim().Equals("9999"))
                {
                    IsDipper = false;
                    summaryBase.SystolicDip = m_InvalidDip;
                    summaryBase.DiastolicDip = m_InvalidDip;
                    // Returning here means ValidTest is not added, so this method never records
                    // NoDipIndeterminate and ValidTest together.
                    SummaryStatments.Add(SummaryStatment.NoDipIndeterminate.ToString(), string.Empty);
                    return;
                }
            }

            // Any other pair of dips, including unequal ones, is classified by the summary
            // object's IsDipperNormal, and the test is recorded as valid.
            IsDipper = summaryBase.IsDipperNormal();
            SummaryStatments.Add(SummaryStatment.ValidTest.ToString(), string.Empty);
        }

        /// <summary>
        /// Used to get the summary statments
        /// </summary>
        /// <param name="summaryBase">InterpretiveSummaryBase instance</param>
        /// <param name="statisticSummaryData">StatisticSummaryData instance</param>
        private void GetAdultSummaryStatments(InterpretiveSummaryBase summaryBase, StatisticSummaryData statisticSummaryData)
        {
            // Adult statements are produced only when the summary object reports a valid test;
            // otherwise NoValidTest is the only key this method adds.
            if (summaryBase.IsTestValid())
            {
                // GetStatments fills summaryBase.SummaryStatmentDictionary, and SummaryStatments
                // then points to that same dictionary. The white-coat and dip keys below are
                // therefore added to the statements it produced.
                summaryBase.GetStatments();
                SummaryStatments = new Dictionary<string, string>();
                SummaryStatments = summaryBase.SummaryStatmentDictionary;

                // The white-coat check belongs to the summary object, which received IsWhiteCoat
                // during initialization.
                if (summaryBase.IsWhiteCoatSyndrome())
                {
                    SummaryStatments.Add(SummaryStatment.WhiteCoatPresent.ToString(), string.Empty);
                }

                summaryBase.SystolicDip = statisticSummaryData.AsleepSystolicDip;
                summaryBase.DiastolicDip = statisticSummaryData.AsleepDiastolicDip;

                // This applies the same indeterminate-dip rule as the pediatric path: equal dips
                // whose diastolic text is "9999".
                if (summaryBase.SystolicDip.Equals(summaryBase.DiastolicDip))
                {
                    if (summaryBase.DiastolicDip.ToString().Trim().Equals("9999"))
                    {
                        IsDipper = false;
                        summaryBase.SystolicDip = m_InvalidDip;
                        summaryBase.DiastolicDip = m_InvalidDip;
                        SummaryStatments.Add(SummaryStatment.NoDipIndeterminate.ToString(), string.Empty);
                        return;
                    }
                }
                 
                // Any usable dip reaches this line, and the return skips the NoValidTest step
                // below.
                IsDipper = summaryBase.IsDipperNormal();
                SummaryStatments.Add(SummaryStatment.ValidTest.ToString(), string.Empty);
                return;
            }

            // NoValidTest goes into the dictionary that GetSummaryStatments created, not into the
            // summary object's own dictionary.
            SummaryStatments.Add(SummaryStatment.NoValidTest.ToString(), string.Empty);
        }

        /// <summary>
        /// Method to get the summary options.
        /// </summary>
        /// <returns>Dictionary<string, string></returns>
        public IDictionary<string, string> GetSummaryOptions()
        {
            try
            {
                // A new dictionary is built on each call. Apart from "Disable", the keys are
                // spelled like the InterpretiveSummaryOptions members used in this class's
                // switches. The values are fixed display text and do not come from the resource
                // manager.
                IDictionary<string, string> summaryOptions = new Dictionary<string, string>
            {
                { "Disable", "Disable summary" },
                { "JNC", "JNC 7/AHA" },
                { "ESH", "ESH" },
                { "Wuhl", "Pediatric - AHA" },
                { "Soergel", "Pediatric – Soergel" }
            };
                return summaryOptions;
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXModelException(exception);
            }
        }

        /// <summary>
        /// Method to get the normality level for the classval.
        /// </summary>
        /// <param name="theBpClass">BpClasses theBpClass</param>
        /// <returns> String value represents the normality level.</returns>
        public string GetNormalityLevel(BpClasses theBpClass)
        {
            // The map is rebuilt from resources on every call, outside the try, so a failed
            // resource lookup is not wrapped in LANDENEXModelException. Its keys are
            // BpNormalityLevel names, which matches the ToString of the level the standard
            // returns.
            Dictionary<string, string> normalityLevels = new Dictionary<string, string>
            {
                { BpNormalityLevel.Normal.ToString(), ResManager.GetString("Normal") },
                { BpNormalityLevel.Hypertensive.ToString(), ResManager.GetString("Hypertension") },
                { BpNormalityLevel.Prehypertensive.ToString(), ResManager.GetString("Prehypertensive") },
                { BpNormalityLevel.Optimal.ToString(), ResManager.GetString("Optimal") }
            };
            try
            {
                // Only JNC and ESH produce a normality level. Soergel, Wuhl and None return an
                // empty string, which GetStatment then places into its level placeholder. Example:
                // if Jnc.GetNormalityLevel returns BpNormalityLevel.Optimal, the lookup key is
                // "Optimal" and the result is that resource's text. A level outside the four keys
                // throws KeyNotFoundException, which is reported as LANDENEXModelException.
                switch (CurrentSummaryOptions)
                {
                    case InterpretiveSummaryOptions.JNC:
                        return normalityLevels[Jnc.GetNormalityLevel(theBpClass).ToString()];
                    case InterpretiveSummaryOptions.ESH:
                        return normalityLevels[Esh.GetNormalityLevel(theBpClass).ToString()];
                    default:
                        return string.Empty;
                }
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXModelException(exception);
            }
        }

        /// <summary>
        /// Find the values for ESH standards.
        /// </summary>
        /// <param name="statisticType">StatisticType statisticType</param>
        /// <param name="systolic">out string systolic reference</param>
        /// <param name="diastolic">out string diastolic reference</param>
        private void GetEshValues(StatisticType statisticType, out string systolic, out string diastolic)
        {
            // A statistic type with no case below leaves both strings empty. Convert.ToString
            // formats the numbers with the current culture, which decides the decimal separator.
            systolic = string.Empty;
            diastolic = string.Empty;
            switch (statisticType)
            {
                case StatisticType.OverAll:
                    systolic = Convert.ToString(Esh.ActualMean24HrSystolicBpValue);
                    diastolic = Convert.ToString(Esh.ActualMean24HrDiastolicBpValue);
                    break;
                case StatisticType.Awake:
                    diastolic = Convert.ToString(Esh.ActualMeanAwakeDiastolicBpValue);
                    systolic = Convert.ToString(Esh.ActualMeanAwakeSystolicBpValue);
                    break;
                case StatisticType.Asleep:
                    systolic = Convert.ToString(Esh.ActualMeanAsleepSystolicBpValue);
                    diastolic = Convert.ToString(Esh.ActualMeanAsleepDiastolicBpValue);
                    break;
                // FirstHour reports the first-hour maximum values, not means.
                case StatisticType.FirstHour:
                    systolic = Convert.ToString(Esh.OverAllFirstHrMaxSystolic);
                    diastolic = Convert.ToString(Esh.OverAllFirstHrMaxDiaStolic);
                    break;
                // AsleepDip reads the dips written by GetSummaryStatments. Before that call has
                // run, they hold whatever the summary object started with.
                case StatisticType.AsleepDip:
                    systolic = Convert.ToString(Esh.SystolicDip);
                    diastolic = Convert.ToString(Esh.DiastolicDip);
                    break;
            }
        }

        /// <summary>
        /// Used to check whether the pediatric classification is same or not.
        /// </summary>
        /// <param name="statisticType">StatisticType instance.</param>
        /// <returns>bool</returns>
        public bool IsPediatricSysDiaClassificationSame(StatisticType statisticType)
        {
            // Adult options and None return true without touching any summary object.
            switch (CurrentSummaryOptions)
            {
                case InterpretiveSummaryOptions.Wuhl:
                    return Wuhl.IsPediatricSysDiaClassificationSame(statisticType);
                case InterpretiveSummaryOptions.Soergel:
                    return Sorgel.IsPediatricSysDiaClassificationSame(statisticType);
                default:
                    return true;
            }
        }

        /// <summary>
        /// Find the values for Soergel standards.
        /// </summary>
        /// <param name="statisticType">StatisticType statisticType</param>
        /// <param name="systolic">out string systolic reference</param>
        /// <param name="diastolic">out string diastolic reference</param>
        private void GetSoreglValues(StatisticType statisticType, out string systolic, out string diastolic)
        {
            systolic = string.Empty;
            diastolic = string.Empty;
            // This uses the same statistic mapping as the ESH reader, but reads from the Soergel
            // object.
            switch (statisticType)
            {
                case StatisticType.OverAll:
                    systolic = Convert.ToString(Sorgel.ActualMean24HrSystolicBpValue);
                    diastolic = Convert.ToString(Sorgel.ActualMean24HrDiastolicBpValue);
                    break;
                case StatisticType.Awake:
                    diastolic = Convert.ToString(Sorgel.ActualMeanAwakeDiastolicBpValue);
                    systolic = Convert.ToString(Sorgel.ActualMeanAwakeSystolicBpValue);
                    break;
                case StatisticType.Asleep:
                    systolic = Convert.ToString(Sorgel.ActualMeanAsleepSystolicBpValue);
                    diastolic = Convert.ToString(Sorgel.ActualMeanAsleepDiastolicBpValue);
                    break;
                case StatisticType.FirstHour:
                    systolic = Convert.ToString(Sorgel.OverAllFirstHrMaxSystolic);
                    diastolic = Convert.ToString(Sorgel.OverAllFirstHrMaxDiaStolic);
                    break;
                case StatisticType.AsleepDip:
                    systolic = Convert.ToString(Sorgel.SystolicDip);
                    diastolic = Convert.ToString(Sorgel.DiastolicDip);
                    break;
            }
        }

        /// <summary>
        /// Used to get the summary statment for pediatrics.
        /// </summary>
        /// <param name="localizedValue">Localized value</param>
        /// <param name="statistic">Staitistic type</param>
        /// <param name="bpReference">Pedicatriec Bp reference</param>
        /// <param name="IsClassificationSame">Is both systolic and diastolic classification is same.</param>
        /// <returns>String</returns>
        public string GetPediatricBpStatment(string localizedValue, StatisticType statistic, PediatricBpReference bpReference, bool IsClassificationSame)
        {
            // The period labels are read from resources on each call and passed to the summary
            // object together with localizedValue and IsClassificationSame.
            string twentyFourHour = ResManager.GetString("TwentyFourHour");
            string awake = ResManager.GetString("Awake");
            string asleep = ResManager.GetString("Asleep");
            switch (statistic)
            {
                // The standard is chosen by bpReference, not by CurrentSummaryOptions, and any
                // value other than Wuhl goes to the Soergel object. A Wuhl or Sorgel property that
                // was never set throws here without being wrapped. Only the three period
                // statistics produce text; FirstHour, AsleepDip and any other type fall through to
                // an empty string.
                case StatisticType.OverAll:
                    return bpReference.Equals(PediatricBpReference.Wuhl) ? 
                        Wuhl.GetOverAllSummaryStatments(localizedValue, twentyFourHour, IsClassificationSame) : Sorgel.GetOverAllSummaryStatments(localizedValue, twentyFourHour, IsClassificationSame);
                case StatisticType.Awake:
                    return bpReference.Equals(PediatricBpReference.Wuhl) ? 
                        Wuhl.GetAwakeSummaryStatments(localizedValue, awake, IsClassificationSame) : Sorgel.GetAwakeSummaryStatments(localizedValue, awake, IsClassificationSame);
                case StatisticType.Asleep:
                    return bpReference.Equals(PediatricBpReference.Wuhl) ? 
                        Wuhl.GetAsleepSummaryStatments(localizedValue, asleep, IsClassificationSame) : Sorgel.GetAsleepSummaryStatments(localizedValue, asleep, IsClassificationSame);
            }

            return string.Empty;
        }

        /// <summary>
        /// Find the values for Wuhl standards.
        /// </summary>
        /// <param name="statisticType">StatisticType statisticType</param>
        /// <param name="systolic">out string systolic reference</param>
        /// <param name="diastolic">out string diastolic reference</param>
        private void GetWuhlValues(StatisticType statisticType, out string systolic, out string diastolic)
        {
            systolic = string.Empty;
            diastolic = string.Empty;
            // This uses the same statistic mapping as the ESH reader, but reads from the Wuhl
            // object.
            switch (statisticType)
            {
                case StatisticType.OverAll:
                    systolic = Convert.ToString(Wuhl.ActualMean24HrSystolicBpValue);
                    diastolic = Convert.ToString(Wuhl.ActualMean24HrDiastolicBpValue);
                    break;
                case StatisticType.Awake:
                    diastolic = Convert.ToString(Wuhl.ActualMeanAwakeDiastolicBpValue);
                    systolic = Convert.ToString(Wuhl.ActualMeanAwakeSystolicBpValue);
                    break;
                case StatisticType.Asleep:
                    systolic = Convert.ToString(Wuhl.ActualMeanAsleepSystolicBpValue);
                    diastolic = Convert.ToString(Wuhl.ActualMeanAsleepDiastolicBpValue);
                    break;
                case StatisticType.FirstHour:
                    systolic = Convert.ToString(Wuhl.OverAllFirstHrMaxSystolic);
                    diastolic = Convert.ToString(Wuhl.OverAllFirstHrMaxDiaStolic);
                    break;
                case StatisticType.AsleepDip:
                    systolic = Convert.ToString(Wuhl.SystolicDip);
                    diastolic = Convert.ToString(Wuhl.DiastolicDip);
                    break;
            }
        }

        /// <summary>
        /// Find the values for JNC standards.
        /// </summary>
        /// <param name="statisticType">StatisticType</param>
        /// <param name="systolic">out string systolic reference</param>
        /// <param name="diastolic">out string diastolic reference</param>
        private void GetJncValues(StatisticType statisticType, out string systolic, out string diastolic)
        {
            try
            {
                systolic = string.Empty;
                diastolic = string.Empty;
                // This uses the same statistic mapping as the ESH reader, but reads from the Jnc
                // object.
                switch (statisticType)
                {
                    case StatisticType.OverAll:
                        systolic = Convert.ToString(Jnc.ActualMean24HrSystolicBpValue);
                        diastolic = Convert.ToString(Jnc.ActualMean24HrDiastolicBpValue);
                        break;
                    case StatisticType.Awake:
                        diastolic = Convert.ToString(Jnc.ActualMeanAwakeDiastolicBpValue);
                        systolic = Convert.ToString(Jnc.ActualMeanAwakeSystolicBpValue);
                        break;
                    case StatisticType.Asleep:
                        systolic = Convert.ToString(Jnc.ActualMeanAsleepSystolicBpValue);
                        diastolic = Convert.ToString(Jnc.ActualMeanAsleepDiastolicBpValue);
                        break;
                    case StatisticType.FirstHour:
                        systolic = Convert.ToString(Jnc.OverAllFirstHrMaxSystolic);
                        diastolic = Convert.ToString(Jnc.OverAllFirstHrMaxDiaStolic);
                        break;
                    case StatisticType.AsleepDip:
                        systolic = Convert.ToString(Jnc.SystolicDip);
                        diastolic = Convert.ToString(Jnc.DiastolicDip);
                        break;
                }
            }
            catch(Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Used to get the actual reading value based on the summary type.
        /// </summary>
        /// <param name="statisticType">StatisticType</param>
        /// <param name="systolic">out string systolic reference</param>
        /// <param name="diastolic">out string diastolic reference</param>
        public void GetActualSummaryReading(StatisticType statisticType, out string systolic, out string diastolic)
        {
            try
            {
                // Both values start empty, so None or an option without a case yields two empty
                // strings. GetStatment then turns a combined reading into just "/". Exceptions
                // from the readers, such as a summary object that was never created, pass through
                // unchanged.
                systolic = string.Empty;
                diastolic = string.Empty;
                // The reader is picked by CurrentSummaryOptions, so the values always come from
                // the standard that InitializeStandards last prepared for that option.
                switch (CurrentSummaryOptions)
                {
                    case InterpretiveSummaryOptions.JNC:
                        GetJncValues(statisticType, out systolic, out diastolic);
                        break;
                    case InterpretiveSummaryOptions.ESH:
                        GetEshValues(statisticType, out systolic, out diastolic);
                        break;
                    case InterpretiveSummaryOptions.Wuhl:
                        GetWuhlValues(statisticType, out systolic, out diastolic);
                        break;
                    case InterpretiveSummaryOptions.Soergel:
                        GetSoreglValues(statisticType, out systolic, out diastolic);
                        break;
                    case InterpretiveSummaryOptions.None:
                    default:
                        break;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Used to get the summary statment for the values that is sent. 
        /// </summary>
        /// <param name="summaryStatment">SummaryStatment summaryStatment</param>
        /// <param name="localizedString">Localized string that needs to be formatted.</param>
        public string GetStatment(SummaryStatment summaryStatment, string localizedString)
        {
            string systolicValueStr;
            string diastolicValueStr;
            string normalityLevel;
            // Each case fills localizedString with string.Format. Level variants put the normality
            // text in {0} and the value in {1}, while NoLevel variants put the value in {0}.
            // Combined readings are written as systolic/diastolic. Example: with JNC, a 24-hour
            // mean of 128.4/82.1 and the format "{0}: {1}", AvgOverall24Hrs yields the level text,
            // a colon and "128.4/82.1". A format string that needs more arguments than are
            // supplied throws FormatException, which is not wrapped.
            switch (summaryStatment)
            {
                case SummaryStatment.AvgOverall24Hrs:
                    GetActualSummaryReading(StatisticType.OverAll, out systolicValueStr, out diastolicValueStr);
                    normalityLevel = GetNormalityLevel(BpClasses.BpClass24Hr);
                    return string.Format(localizedString, normalityLevel, systolicValueStr + "/" + diastolicValueStr);

                case SummaryStatment.AvgOverall24HrsNoLevel:
                    GetNormalityLevel(BpClasses.BpClass24Hr);
                    GetActualSummaryReading(StatisticType.OverAll, out systolicValueStr, out diastolicValueStr);
                    return string.Format(localizedString, systolicValueStr + "/" + diastolicValueStr);

                case SummaryStatment.Systolic24Hrs:
                    GetActualSummaryReading(StatisticType.OverAll, out systolicValueStr, out diastolicValueStr);
                    return string.Format(localizedString, GetNormalityLevel(BpClasses.BpClass24Hr), systolicValueStr);

                case SummaryStatment.Systolic24HrsNoLevel:
                    GetActualSummaryReading(StatisticType.OverAll, out systolicValueStr, out diastolicValueStr);
                    return string.Format(localizedString, systolicValueStr);

                case SummaryStatment.Diastolic24Hrs:
                    GetActualSummaryReading(StatisticType.OverAll, out systolicValueStr, out diastolicValueStr);
                    // Diastolic sentences begin with a single space; the average and systolic
                    // sentences do not.
                    return " " + string.Format(localizedString, GetNormalityLevel(BpClasses.BpClassDaytime), diastolicValueStr);

                case SummaryStatment.Diastolic24HrsNoLevel:
                    GetActualSummaryReading(StatisticType.OverAll, out systolicValueStr, out diastolicValueStr);
                    return " " + string.Format(localizedString, diastolicValueStr);
                // The daytime cases read the Awake statistic.
                case SummaryStatment.AvgOverallDayTime:
                    normalityLevel = GetNormalityLevel(BpClasses.BpClassHypertension);
                    GetActualSummaryReading(StatisticType.Awake, out systolicValueStr, out diastolicValueStr);
                    return string.Format(localizedString, normalityLevel, systolicValueStr + "/" + diastolicValueStr);

                case SummaryStatment.AvgOverallDayTimeNoLevel:
                    GetActualSummaryReading(StatisticType.Awake, out systolicValueStr, out diastolicValueStr);
                    return string.Format(localizedString, systolicValueStr + "/" + diastolicValueStr);

                case SummaryStatment.SystolicDayTime:
                    normalityLevel = GetNormalityLevel(BpClasses.BpClassHypertension);
                    GetActualSummaryReading(StatisticType.Awake, out systolicValueStr, out diastolicValueStr);
                    return string.Format(localizedString, normalityLevel, systolicValueStr);

                case SummaryStatment.SystolicDayTimeNoLevel:
                    GetActualSummaryReading(StatisticType.Awake, out systolicValueStr, out diastolicValueStr);
                    return string.Format(localizedString, systolicValueStr);

                case SummaryStatment.DiastolicDayTime:
                    normalityLevel = GetNormalityLevel(BpClasses.BpClassOptimal);
                    GetActualSummaryReading(StatisticType.Awake, out systolicValueStr, out diastolicValueStr);
                    return " " + string.Format(localizedString, normalityLevel, diastolicValueStr);
                case SummaryStatment.DiastolicDayTimeNoLevel:
                    GetActualSummaryReading(StatisticType.Awake, out systolicValueStr, out diastolicValueStr);
                    return " " + string.Format(localizedString, diastolicValueStr);

                // The nighttime cases read the Asleep statistic.
                case SummaryStatment.AvgOverallNighttime:
                    normalityLevel = GetNormalityLevel(BpClasses.BpClassSuboptimal);
                    GetActualSummaryReading(StatisticType.Asleep, out systolicValueStr, out diastolicValueStr);
                    return string.Format(localizedString, normalityLevel, systolicValueStr + "/" + diastolicValueStr);

                case SummaryStatment.AvgOverallNighttimeNoLevel:
                    GetActualSummaryReading(StatisticType.Asleep, out systolicValueStr, out diastolicValueStr);
                    return string.Format(localizedString, systolicValueStr + "/" + diastolicValueStr);

                case SummaryStatment.SystolicNighttime:
                    normalityLevel = GetNormalityLevel(BpClasses.BpClassSuboptimal);
                    GetActualSummaryReading(StatisticType.Asleep, out systolicValueStr, out diastolicValueStr);
                    return string.Format(localizedString, normalityLevel, systolicValueStr);

                case SummaryStatment.SystolicNighttimeNoLevel:
                    GetActualSummaryReading(StatisticType.Asleep, out systolicValueStr, out diastolicValueStr);
                    return string.Format(localizedString, systolicValueStr);

                case SummaryStatment.DiastolicNighttime:
                    GetActualSummaryReading(StatisticType.Asleep, out systolicValueStr, out diastolicValueStr);
                    normalityLevel = GetNormalityLevel(BpClasses.BpClassNighttime);
                    return " " + string.Format(localizedString, normalityLevel, diastolicValueStr);
                case SummaryStatment.DiastolicNighttimeNoLevel:
                    GetActualSummaryReading(StatisticType.Asleep, out systolicValueStr, out diastolicValueStr);
                    return " " + string.Format(localizedString, diastolicValueStr);

                // Any other statement, including WhiteCoatPresent, NoDipIndeterminate, ValidTest
                // and NoValidTest, returns an empty string.
                default:
                    return string.Empty;
            }
        }

        #endregion Public Methods
    }
}
