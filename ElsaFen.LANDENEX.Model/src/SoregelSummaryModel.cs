/*
 * Classifies pediatric ambulatory blood pressure means against the Soregel reference and builds
 * the guideline rows and summary sentences for them. SetStandardBpValues fetches the 95th
 * percentile limits for the patient's height and gender, copies in the measured 24 hour, awake and
 * asleep means, and marks each systolic and diastolic value as Within or Above. The guideline,
 * classification and statement methods then read that shared PediatricBpStandard, so it has to be
 * built first. The statement methods fill a caller-supplied format string with the period, a
 * localized status word and the mmHg values, using a combined form when systolic and diastolic
 * share a status.
 */
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.WhiteLabel;
using System;
using System.Collections.Generic;
using System.Resources;

namespace ElsaFen.LANDENEX.Model
{
    public class SoregelSummaryModel : InterpretiveSummaryBase
    {
        //Following functions are abstract methods defined in the abstract class named InterpretiveSummaryBase

        private static readonly ResourceManager ResManager = new WhitelabelResourceManager(typeof(ElsaFen.LANDENEX.Model.Properties.Resources));

        #region Methods

        /// <summary>
        /// To Get Standard Guidline Values - Sorengel
        /// </summary>
        public override void GetSummaryGuideLineStandard()
        {
            // Each entry's Systolic text reads its limits from PediatricBpStandard, so
            // SetStandardBpValues must already have filled it; for limits 115/70 the 24 hour text
            // becomes "<  115/70".
            try
            {
                // The key identifies the statistic and StatisticType is its display label; the
                // Systolic property carries both limits as systolic/diastolic text.
                Standards.Add(new SummaryGuideLineStandard
                {
                    StatisticTypeKey = "ABPHourlyAverage_24Hour",
                    StatisticType = "24 Hour",
                    Systolic = string.Format("<  {0}/{1}", PediatricBpStandard.StdOverallSystolic, PediatricBpStandard.StdOverallDiatoslic)
                });
                Standards.Add(new SummaryGuideLineStandard
                {
                    StatisticTypeKey = "ABPHourlyAverage_Awake",
                    StatisticType = "Awake",
                    Systolic = string.Format("< {0}/{1}", PediatricBpStandard.StdAwakeSystolic, PediatricBpStandard.StdAwakeDiastolic)
                });
                Standards.Add(new SummaryGuideLineStandard
                {
                    StatisticTypeKey = "ABPHourlyAverage_Asleep",
                    StatisticType = "Asleep",
                    Systolic = string.Format("< {0}/{1}", PediatricBpStandard.StdAsleepSystolic, PediatricBpStandard.StdAsleepDiastolic)
                });
            }
            catch (LANDENEXDbContextException)
            {
                // Database-context failures are rethrown with a bare throw, which keeps their type
                // and stack trace.
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure is wrapped in LANDENEXModelException, with the original
                // exception passed to it.
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        /// This method is to set standard BP values for pediatric
        /// This method is Sorengel classification
        /// </summary>
        public sealed override void SetStandardBpValues()
        {
            try
            {
                // A fresh instance replaces any earlier one, so results from a previous call are
                // discarded before the reference lookup.
                PediatricBpStandard = new PediatricBpStandard();
                // Looks up the 95th percentile Soregel limits for the patient's height and gender;
                // a height of 0 is replaced by 120 cm, so a missing height still produces a
                // lookup.
                PediatricBpStandard bpstd = new ABPMStudyModel().GetPediatricBpStandard(HeightInCentimeters.Equals(0) ? 120 : HeightInCentimeters, Gender, Percentile.NinetyFifth, PediatricBpReference.Soregel);
                // When no reference comes back, the limits keep whatever a new PediatricBpStandard
                // holds, but the actual values and statuses below are still set.
                if (bpstd != null)
                {
                    // Each reference limit is converted to int before it is stored.
                    PediatricBpStandard.StdOverallSystolic = Convert.ToInt32(bpstd.StdOverallSystolic);
                    PediatricBpStandard.StdOverallDiatoslic = Convert.ToInt32(bpstd.StdOverallDiatoslic);
                    PediatricBpStandard.StdAwakeSystolic = Convert.ToInt32(bpstd.StdAwakeSystolic);
                    PediatricBpStandard.StdAwakeDiastolic = Convert.ToInt32(bpstd.StdAwakeDiastolic);
                    PediatricBpStandard.StdAsleepSystolic = Convert.ToInt32(bpstd.StdAsleepSystolic);
                    PediatricBpStandard.StdAsleepDiastolic = Convert.ToInt32(bpstd.StdAsleepDiastolic);
                }

                // The actual values come from the measured means held in the base class for the 24
                // hour, awake and asleep periods.
                PediatricBpStandard.ActualOverallSystolic = ActualMean24HrSystolicBpValue;
                PediatricBpStandard.ActualOverallDiatoslic = ActualMean24HrDiastolicBpValue;
                PediatricBpStandard.ActualAwakeSystolic = ActualMeanAwakeSystolicBpValue;
                PediatricBpStandard.ActualAwakeDiastolic = ActualMeanAwakeDiastolicBpValue;
                PediatricBpStandard.ActualAsleepSystolic = ActualMeanAsleepSystolicBpValue;
                PediatricBpStandard.ActualAsleepDiastolic = ActualMeanAsleepDiastolicBpValue;

                // The comparison is strict, so a mean equal to its limit counts as Above: with a
                // 24 hour systolic limit of 120, a mean of 119 is Within and a mean of 120 is
                // Above.
                PediatricBpStandard.OverallSystolicBpStatus = PediatricBpStandard.ActualOverallSystolic < PediatricBpStandard.StdOverallSystolic ? PediatricBpStauts.Within : PediatricBpStauts.Above;
                PediatricBpStandard.OverallDiatoslicBpStatus = PediatricBpStandard.ActualOverallDiatoslic < PediatricBpStandard.StdOverallDiatoslic ? PediatricBpStauts.Within : PediatricBpStauts.Above;

                // The awake and asleep statuses follow the same strict rule, each against its own
                // limit.
                PediatricBpStandard.AwakeSystolicBpStatus = PediatricBpStandard.ActualAwakeSystolic < PediatricBpStandard.StdAwakeSystolic ? PediatricBpStauts.Within : PediatricBpStauts.Above;
                PediatricBpStandard.AwakeDiastolicBpStatus = PediatricBpStandard.ActualAwakeDiastolic < PediatricBpStandard.StdAwakeDiastolic ? PediatricBpStauts.Within : PediatricBpStauts.Above;

                PediatricBpStandard.AsleepSystolicBpStatus = PediatricBpStandard.ActualAsleepSystolic < PediatricBpStandard.StdAsleepSystolic ? PediatricBpStauts.Within : PediatricBpStauts.Above;
                PediatricBpStandard.AsleepDiastolicBpStatus = PediatricBpStandard.ActualAsleepDiastolic < PediatricBpStandard.StdAsleepDiastolic ? PediatricBpStauts.Within : PediatricBpStauts.Above;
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
        /// This method is to get the summary statements of the overall bp measurement
        /// This method is Sorengel classification
        /// </summary>
        /// <param name="localizedValue">resx values</param>
        /// <param name="statisticPeriod">statistic period (24hours, awake, asleep)</param>
        /// <param name="IsClassificationSame">If sys & dia in same classification, a single combined statement is built</param>
        /// <returns>returns the sorenggel summary statement</returns>
        public override string GetOverAllSummaryStatments(string localizedValue, string statisticPeriod, bool IsClassificationSame)
        {
            // Maps each status name to its localized word from the resources; Within and Above are
            // the only statuses SetStandardBpValues assigns, so once it has run the lookups below
            // find a key.
            var dicOverallBpStatus = new Dictionary<string, string>() { { PediatricBpStauts.Above.ToString(), ResManager.GetString("Above") }, { PediatricBpStauts.Within.ToString(), ResManager.GetString("Within") } };
            // With differing statuses the format gets six arguments: period, systolic word,
            // systolic value, lowercased period, diastolic word and diastolic value, for example
            // "24 Hour", "Above", 130, "24 hour", "Within", 70.
            if (!IsClassificationSame)
            {
                return string.Format(localizedValue, statisticPeriod, dicOverallBpStatus[PediatricBpStandard.OverallSystolicBpStatus.ToString()], PediatricBpStandard.ActualOverallSystolic, statisticPeriod.ToLowerInvariant(), dicOverallBpStatus[PediatricBpStandard.OverallDiatoslicBpStatus.ToString()], PediatricBpStandard.ActualOverallDiatoslic);
            }
            else
            {
                // When both share a status, only the systolic word is passed because it also
                // describes diastolic, followed by both values, so the format has four
                // placeholders.
                return string.Format(localizedValue, statisticPeriod, dicOverallBpStatus[PediatricBpStandard.OverallSystolicBpStatus.ToString()], PediatricBpStandard.ActualOverallSystolic, PediatricBpStandard.ActualOverallDiatoslic);
            }
        }

        /// <summary>
        /// This method is to get the summary statements of the awake bp measurement
        /// This method is Sorengel classification
        /// </summary>
        /// <param name="localizedValue">resx values</param>
        /// <param name="statisticPeriod">statistic period (24hours, awake, asleep)</param>
        /// <param name="IsClassificationSame">If sys & dia in same classification, a single combined statement is built</param>
        /// <returns>returns the sorenggel summary statement</returns>
        public override string GetAwakeSummaryStatments(string localizedValue, string statisticPeriod, bool IsClassificationSame)
        {
            // The same status-word mapping as the overall statement, rebuilt on every call.
            var dicAwakeBpStatus = new Dictionary<string, string>() { { PediatricBpStauts.Above.ToString(), ResManager.GetString("Above") }, { PediatricBpStauts.Within.ToString(), ResManager.GetString("Within") } };
            // Same argument layout as the overall statement, using the awake statuses and means.
            if (!IsClassificationSame)
            {
                return string.Format(localizedValue, statisticPeriod, dicAwakeBpStatus[PediatricBpStandard.AwakeSystolicBpStatus.ToString()], PediatricBpStandard.ActualAwakeSystolic, statisticPeriod.ToLowerInvariant(), dicAwakeBpStatus[PediatricBpStandard.AwakeDiastolicBpStatus.ToString()], PediatricBpStandard.ActualAwakeDiastolic);
            }
            else
            {
                return string.Format(localizedValue, statisticPeriod, dicAwakeBpStatus[PediatricBpStandard.AwakeSystolicBpStatus.ToString()], PediatricBpStandard.ActualAwakeSystolic, PediatricBpStandard.ActualAwakeDiastolic);
            }
        }

        /// <summary>
        /// This method is to get the summary statements of the asleep bp measurement
        /// This method is Sorengel classification
        /// </summary>
        /// <param name="localizedValue">resx values</param>
        /// <param name="statisticPeriod">statistic period (24hours, awake, asleep)</param>
        /// <param name="IsClassificationSame">If sys & dia in same classification, a single combined statement is built</param>
        /// <returns>returns the sorenggel summary statement</returns>
        public override string GetAsleepSummaryStatments(string localizedValue, string statisticPeriod, bool IsClassificationSame)
        {
            var dicAsleepBpStatus = new Dictionary<string, string>() { { PediatricBpStauts.Above.ToString(), ResManager.GetString("Above") }, { PediatricBpStauts.Within.ToString(), ResManager.GetString("Within") } };
            // Same argument layout as the overall statement, using the asleep statuses and means.
            if (!IsClassificationSame)
            {
                return string.Format(localizedValue, statisticPeriod, dicAsleepBpStatus[PediatricBpStandard.AsleepSystolicBpStatus.ToString()], PediatricBpStandard.ActualAsleepSystolic, statisticPeriod.ToLowerInvariant(), dicAsleepBpStatus[PediatricBpStandard.AsleepDiastolicBpStatus.ToString()], PediatricBpStandard.ActualAsleepDiastolic);
            }
            else
            {
                return string.Format(localizedValue, statisticPeriod, dicAsleepBpStatus[PediatricBpStandard.AsleepSystolicBpStatus.ToString()], PediatricBpStandard.ActualAsleepSystolic, PediatricBpStandard.ActualAsleepDiastolic);
            }
        }

        /// <summary>
        /// This method is to determine if the Sys & Dia BP level are in same status.
        /// This method is Sorengel classification
        /// </summary>
        /// <param name="statisticType">statistic type (Overall24hours, Awake, Asleep)</param>
        /// <returns>True / False</returns>
        public override bool IsPediatricSysDiaClassificationSame(StatisticType statisticType)
        {
            // Starts false, so any statistic type without a case below is reported as having
            // different classifications.
            bool isSystolicDistolicSameCategory = false;

            switch (statisticType)
            {
                case StatisticType.Overall:
                    // True when systolic and diastolic are both Within or both Above for the
                    // period.
                    isSystolicDistolicSameCategory = PediatricBpStandard.OverallSystolicBpStatus.Equals(PediatricBpStandard.OverallDiatoslicBpStatus);
                    break;

                case StatisticType.Awake:
                    isSystolicDistolicSameCategory = PediatricBpStandard.AwakeSystolicBpStatus.Equals(PediatricBpStandard.AwakeDiastolicBpStatus);
                    break;

                case StatisticType.Asleep:
                    isSystolicDistolicSameCategory = PediatricBpStandard.AsleepSystolicBpStatus.Equals(PediatricBpStandard.AsleepDiastolicBpStatus);
                    break;

                default:
                    break;
            }
            return isSystolicDistolicSameCategory;
        }

        /// <summary>
        /// To Set Statments for Sorengel
        /// </summary>
        public override void GetStatments()
        {
            // Registers English templates under the three Soregel statement keys; in each, {0} and
            // {2} are the systolic and diastolic status words and {1} and {3} are their mmHg
            // values.
            try
            {
                // The literals are concatenated into one template string with four placeholders.
                SummaryStatmentDictionary.Add(SummaryStatment.SoregelsOverall.ToString(), "24 hour SYS blood pressure is " + "{0}" + " normal range" + " ({1} mmHg)" + " and 24 hour DIA pressure is " + "{2}" + " normal range" + " ({3} mmHg)");
                SummaryStatmentDictionary.Add(SummaryStatment.SoregelsAwake.ToString(), "Awake SYS blood pressure is " + "{0}" + " normal range" + " ({1} mmHg)" + " and awake DIA pressure is " + "{2}" + " normal range" + " ({3} mmHg)");
                SummaryStatmentDictionary.Add(SummaryStatment.SoregelsAsleep.ToString(), "Asleep SYS blood pressure is " + "{0}" + " normal range" + " ({1} mmHg)" + " and asleep DIA pressure is " + "{2}" + " normal range" + " ({3} mmHg)");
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

        #endregion Methods
    }
}
