/*
 * Grades six blood-pressure means (24-hour, awake and asleep, each systolic and diastolic) against
 * fixed thresholds and turns the grades into summary statement keys. SetStandardBpValues fills the
 * threshold properties that GetSummaryGuideLineStandard formats into Standards rows and that
 * GetNormalityLevel compares the Actual* means against, so it has to run before either of them.
 * GetStatments grades first, then for each period calls BuildEshCase, which derives one overall
 * case from the systolic and diastolic grades plus one case for each, and adds to
 * SummaryStatmentDictionary either the single overall key or the two separate keys. Most methods
 * let LANDENEXDbContextException pass unchanged and wrap any other exception in
 * LANDENEXModelException.
 */
using System;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;

namespace ElsaFen.LANDENEX.Model
{
    /// <summary>
    /// EshSummaryReport Model
    /// </summary>
    public class EshSummaryModel : InterpretiveSummaryBase
    {
        #region Public Methods

        /// <summary>
        /// Get Summary GuideLine Standard
        /// </summary>
        /// <returns></returns>
        public override void GetSummaryGuideLineStandard()
        {
            // Rows are appended on every call. Each row's Systolic text holds the normal
            // systolic/diastolic pair and its Distolic text holds the optimal pair, e.g. after
            // SetStandardBpValues the 24-hour row shows "<  130/80" and "<  125/75"; the
            // thresholds are read at call time, so values not yet set show whatever the properties
            // hold.
            Standards.Add(new SummaryGuideLineStandard
            {
                StatisticTypeKey = "ABPHourlyAverage_24Hour",
                StatisticType = "24 Hour",
                Systolic = string.Format("<  {0}/{1}", StdMean24HrSystolicNoramlBpValue, StdMean24HrDiastolicNormalBpValue),
                Distolic = string.Format("<  {0}/{1}", StdMean24HrSystolicOptimalBpValue, StdMean24HrDiastolicOptimalBpValue)
            });
            // Awake row, read the same way: "< 135/85" for normal and "< 130/80" for optimal.
            Standards.Add(new SummaryGuideLineStandard
            {
                StatisticTypeKey = "ABPHourlyAverage_Awake",
                StatisticType = "Awake",
                Systolic = string.Format("< {0}/{1}", StdMeanAwakeSystolicNoramlBpValue, StdMeanAwakeDiastolicNormalBpValue),
                Distolic = string.Format("< {0}/{1}", StdMeanAwakeSystolicOptimalBpValue, StdMeanAwakeDiastolicOptimalBpValue)
            });
            // Asleep row: "< 120/70" for normal and "< 115/65" for optimal.
            Standards.Add(new SummaryGuideLineStandard
            {
                StatisticTypeKey = "ABPHourlyAverage_Asleep",
                StatisticType = "Asleep",
                Systolic = string.Format("< {0}/{1}", StdMeanAsleepSystolicNormalBpValue, StdMeanAsleepDiastolicNormalBpValue),
                Distolic = string.Format("< {0}/{1}", StdMeanAsleepSystolicOptimalBpValue, StdMeanAsleepDiastolicOptimalBpValue)
            });
        }

        /// <summary>
        /// Set Standard Bp Values
        /// </summary>
        public override void SetStandardBpValues()
        {
            //Default Mean 24 hour
            StdMean24HrSystolicNoramlBpValue = 130;
            // The normal values are the Elevated cut-offs: in GetNormalityLevel a mean equal to or
            // above one of them, such as a 24-hour diastolic of 80, is graded Elevated.
            StdMean24HrDiastolicNormalBpValue = 80;
            //Mean 24 Hour Awake
            StdMeanAwakeSystolicNoramlBpValue = 135;
            StdMeanAwakeDiastolicNormalBpValue = 85;
            //Mean 24 Hour Sleep
            StdMeanAsleepSystolicNormalBpValue = 120;
            StdMeanAsleepDiastolicNormalBpValue = 70;
            //Default Mean 24 hour
            StdMean24HrSystolicOptimalBpValue = 125;
            // Each optimal value sits 5 below its normal partner (125/130, 75/80, 130/135, 80/85,
            // 115/120, 65/70); a mean strictly below it is Optimal, so Normal covers the half-open
            // band from the optimal value up to the normal value.
            StdMean24HrDiastolicOptimalBpValue = 75;
            //Mean 24 Hour Awake
            StdMeanAwakeSystolicOptimalBpValue = 130;
            StdMeanAwakeDiastolicOptimalBpValue = 80;
            //Mean 24 Hour Sleep
            StdMeanAsleepSystolicOptimalBpValue = 115;
            StdMeanAsleepDiastolicOptimalBpValue = 65;
        }

        /// <summary>
        /// Get Nomality Level
        /// </summary>
        protected override void GetNormalityLevel()
        {
            // Each mean gets a three-way grade from its two thresholds: below the optimal value is
            // Optimal, at or above the normal value is Elevated, and anything between is Normal.
            // For the 24-hour systolic thresholds 125 and 130, a mean of 124 is Optimal, 127 is
            // Normal (127 < 125 and 127 >= 130 both fail) and 130 is Elevated. The six results are
            // stored in properties that BuildEshCase and GetNormalityLevel(BpClasses) read later.
            try
            {
                Mean24HrSystolicNormalityLevel = ActualMean24HrSystolicBpValue < StdMean24HrSystolicOptimalBpValue ? BpNormalityLevel.Optimal : (ActualMean24HrSystolicBpValue >= StdMean24HrSystolicNoramlBpValue ? BpNormalityLevel.Elevated : BpNormalityLevel.Normal);
                Mean24HrDiastolicNormalityLevel = ActualMean24HrDiastolicBpValue < StdMean24HrDiastolicOptimalBpValue ? BpNormalityLevel.Optimal : (ActualMean24HrDiastolicBpValue >= StdMean24HrDiastolicNormalBpValue ? BpNormalityLevel.Elevated : BpNormalityLevel.Normal);
                MeanAwakeSystolicNormalityLevel = ActualMeanAwakeSystolicBpValue < StdMeanAwakeSystolicOptimalBpValue ? BpNormalityLevel.Optimal : (ActualMeanAwakeSystolicBpValue >= StdMeanAwakeSystolicNoramlBpValue ? BpNormalityLevel.Elevated : BpNormalityLevel.Normal);
                MeanAwakeDiastolicNormalityLevel = ActualMeanAwakeDiastolicBpValue < StdMeanAwakeDiastolicOptimalBpValue ? BpNormalityLevel.Optimal : (ActualMeanAwakeDiastolicBpValue >= StdMeanAwakeDiastolicNormalBpValue ? BpNormalityLevel.Elevated : BpNormalityLevel.Normal);
                MeanAsleepSystolicNormalityLevel = ActualMeanAsleepSystolicBpValue < StdMeanAsleepSystolicOptimalBpValue ? BpNormalityLevel.Optimal : (ActualMeanAsleepSystolicBpValue >= StdMeanAsleepSystolicNormalBpValue ? BpNormalityLevel.Elevated : BpNormalityLevel.Normal);
                MeanAsleepDiastolicNormalityLevel = ActualMeanAsleepDiastolicBpValue < StdMeanAsleepDiastolicOptimalBpValue ? BpNormalityLevel.Optimal : (ActualMeanAsleepDiastolicBpValue >= StdMeanAsleepDiastolicNormalBpValue ? BpNormalityLevel.Elevated : BpNormalityLevel.Normal);
            }
            catch (LANDENEXDbContextException)
            {
                // Data-layer exceptions are rethrown as they are; every other exception is wrapped
                // in LANDENEXModelException, the same pattern used by the methods below.
                throw;
            }
            catch (Exception excep)
            {

                throw new LANDENEXModelException(excep);
            }
        }

        /// <summary>
        /// Get Bp Normality Level
        /// </summary>
        /// <param name="theBpClass"> the bp class</param>
        /// <returns>BP Normality Level</returns>
        public override BpNormalityLevel GetNormalityLevel(BpClasses theBpClass)
        {
            try
            {
                // This overload recomputes nothing; it returns the grade stored by the last
                // GetNormalityLevel() run, so that method must have run for the values to be
                // current. A class outside the six listed falls to Normal.
                switch (theBpClass)
                {
                    case BpClasses.Systolic24Hour:
                        return Mean24HrSystolicNormalityLevel;
                    case BpClasses.Diastolic24Hour:
                        return Mean24HrDiastolicNormalityLevel;
                    case BpClasses.SystolicAwake:
                        return MeanAwakeSystolicNormalityLevel;
                    case BpClasses.DiastolicAwake:
                        return MeanAwakeDiastolicNormalityLevel;
                    case BpClasses.SystolicAsleep:
                        return MeanAsleepSystolicNormalityLevel;
                    case BpClasses.DiastolicAsleep:
                        return MeanAsleepDiastolicNormalityLevel;
                    default:
                        return BpNormalityLevel.Normal;
                }
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception excep)
            {
                throw new LANDENEXModelException(excep);
            }
        }

        /// <summary>
        /// Get Statments
        /// </summary>
        public override void GetStatments()
        {
            // Grades are refreshed first because BuildEshCase only reads the stored levels.
            GetNormalityLevel();

            EshCases overAllCase;
            EshCases systolicCase;
            EshCases dystolicCase;
            // 24-hour pass. When both grades are the same level, Optimal, Normal or Elevated, the
            // overall case is CaseA or CaseB and only that key is added; otherwise the systolic
            // and diastolic keys are added separately. For example systolic Elevated with
            // diastolic Normal gives overall NoSummaryStatment, so the keys
            // HighSystolicStatment24Hrs and NormalDystolicStatment24Hrs go in. Every key is added
            // with an empty string as its value.
            BuildEshCase(StatisticType.Total, out overAllCase, out systolicCase, out dystolicCase);

            // These are the only two results other than NoSummaryStatment that OverllStatment
            // gives for StatisticType.Total, so the inner switch always finds a match.
            if (overAllCase.Equals(EshCases.CaseA_NormalBothSystolicAndDiastolic) || overAllCase.Equals(EshCases.CaseB_SystolicAndDiastolicHypertension))
            {
                switch (overAllCase)
                {
                    case EshCases.CaseA_NormalBothSystolicAndDiastolic:
                        SummaryStatmentDictionary.Add(SummaryStatment.CaseA_NormalBothSystolicAndDiastolic.ToString(), string.Empty);
                        break;
                    case EshCases.CaseB_SystolicAndDiastolicHypertension:
                        SummaryStatmentDictionary.Add(SummaryStatment.CaseB_SystolicAndDiastolicHypertension.ToString(), string.Empty);
                        break;
                }
            }
            else
            {
                // Split branch: each component's case is turned into its statement key, such as
                // HighSystolicStatment24Hrs or NormalDystolicStatment24Hrs for a mixed 24-hour
                // pair.
                SummaryStatmentDictionary.Add(GetCaseWiseStatments(systolicCase), string.Empty);
                SummaryStatmentDictionary.Add(GetCaseWiseStatments(dystolicCase), string.Empty);
            }

            // Awake pass. For this period OverllStatment maps a same-level normal pair to
            // SpecialCaseB_MildIsolatedSystolicHypertension and an Elevated pair to
            // SpecialCaseD_Masked_SystolicHypertension, which is why those two values are tested
            // here instead of CaseA and CaseB.
            BuildEshCase(StatisticType.Awake, out overAllCase, out systolicCase, out dystolicCase);

            if (overAllCase.Equals(EshCases.SpecialCaseB_MildIsolatedSystolicHypertension) || overAllCase.Equals(EshCases.SpecialCaseD_Masked_SystolicHypertension))
            {
                switch (overAllCase)
                {
                    case EshCases.SpecialCaseB_MildIsolatedSystolicHypertension:
                        SummaryStatmentDictionary.Add(SummaryStatment.SpecialCaseB_MildIsolatedSystolicHypertension.ToString(), string.Empty);
                        break;
                    case EshCases.SpecialCaseD_Masked_SystolicHypertension:
                        SummaryStatmentDictionary.Add(SummaryStatment.SpecialCaseD_Masked_SystolicHypertension.ToString(), string.Empty);
                        break;
                }
            }
            else
            {
                SummaryStatmentDictionary.Add(GetCaseWiseStatments(systolicCase), string.Empty);
                SummaryStatmentDictionary.Add(GetCaseWiseStatments(dystolicCase), string.Empty);
            }

            // Asleep pass, where a same-level normal pair maps to SpecialCaseA and an Elevated
            // pair to SpecialCaseC. Since each pass adds one key when the pair agrees and two when
            // it does not, a full run adds between three and six entries.
            BuildEshCase(StatisticType.Asleep, out overAllCase, out systolicCase, out dystolicCase);

            if (overAllCase.Equals(EshCases.SpecialCaseA_NormalBothSystolicAndDiastolic) || overAllCase.Equals(EshCases.SpecialCaseC_Masked_SystolicAndDiastolicHypertension))
            {
                switch (overAllCase)
                {
                    case EshCases.SpecialCaseA_NormalBothSystolicAndDiastolic:
                        SummaryStatmentDictionary.Add(SummaryStatment.SpecialCaseA_NormalBothSystolicAndDiastolic.ToString(), string.Empty);
                        break;
                    case EshCases.SpecialCaseC_Masked_SystolicAndDiastolicHypertension:
                        SummaryStatmentDictionary.Add(SummaryStatment.SpecialCaseC_Masked_SystolicAndDiastolicHypertension.ToString(), string.Empty);
                        break;
                }
            }
            else
            {
                SummaryStatmentDictionary.Add(GetCaseWiseStatments(systolicCase), string.Empty);
                SummaryStatmentDictionary.Add(GetCaseWiseStatments(dystolicCase), string.Empty);
            }

        }
        #endregion

        #region Private method
        /// <summary>
        /// Determine a case based on combined overllStatistics of Systolic and Diastolic Bp.
        /// </summary>
        /// <param name="systolic">Systolic BP Normality Level</param>
        /// <param name="diastolic">Dystolic Bp Normality Level</param>
        /// <param name="statistics">The Statistics Type</param>
        /// <returns></returns>
        private EshCases OverllStatment(BpNormalityLevel systolic, BpNormalityLevel diastolic, StatisticType statistics)
        {
            try
            {
                // The pair is first reduced to NormalStatement, HighStatement or None by
                // GetEshOverllCase, then the period picks the concrete case; None, or a period
                // other than Asleep, Awake and Total, yields NoSummaryStatment, which GetStatments
                // answers with per-component keys.
                var result = GetEshOverllCase(systolic, diastolic);
                switch (result)
                {
                    case EshClass.NormalStatement:
                        // For a normal pair the result depends only on the period: Asleep gives
                        // SpecialCaseA, Awake gives SpecialCaseB_MildIsolatedSystolicHypertension
                        // and Total gives CaseA.
                        return statistics == StatisticType.Asleep ? EshCases.SpecialCaseA_NormalBothSystolicAndDiastolic :
                               statistics == StatisticType.Awake ? EshCases.SpecialCaseB_MildIsolatedSystolicHypertension :
                               statistics == StatisticType.Total ? EshCases.CaseA_NormalBothSystolicAndDiastolic : EshCases.NoSummaryStatment;

                    // For an Elevated pair: Asleep gives SpecialCaseC, Awake gives SpecialCaseD
                    // and Total gives CaseB.
                    case EshClass.HighStatement:
                        return statistics == StatisticType.Asleep ? EshCases.SpecialCaseC_Masked_SystolicAndDiastolicHypertension :
                               statistics == StatisticType.Awake ? EshCases.SpecialCaseD_Masked_SystolicHypertension :
                               statistics == StatisticType.Total ? EshCases.CaseB_SystolicAndDiastolicHypertension : EshCases.NoSummaryStatment;

                    default:
                        return EshCases.NoSummaryStatment;
                }
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception excep)
            {
                throw new LANDENEXModelException(excep);
            }
        }

        /// <summary>
        /// Determine a case based on Systolic Bp.
        /// </summary>
        /// <param name="systolic">Systolic BP Normality Level</param>
        /// <param name="statistics">The Statistics Type</param>
        /// <returns></returns>
        private EshCases SystolicStatments(BpNormalityLevel systolic, StatisticType statistics)
        {
            try
            {
                // A single grade is reduced the same way, with Optimal and Normal both counting as
                // normal, so an asleep systolic graded Optimal yields
                // NormalSystolicStatmentAsleep.
                var result = GetEshSystolicDiastolicCase(systolic);
                switch (result)
                {
                    case EshClass.NormalStatement:
                        return statistics == StatisticType.Asleep ? EshCases.NormalSystolicStatmentAsleep :
                                             statistics == StatisticType.Awake ? EshCases.NormalSystolicStatmentAwake :
                                             statistics == StatisticType.Total ? EshCases.NormalSystolicStatment24Hrs : EshCases.NoSummaryStatment;

                    // An Elevated systolic picks the High case for the period, e.g.
                    // HighSystolicStatmentAwake for Awake.
                    case EshClass.HighStatement:
                        return statistics == StatisticType.Asleep ? EshCases.HighSystolicStatmentAsleep :
                                              statistics == StatisticType.Awake ? EshCases.HighSystolicStatmentAwake :
                                              statistics == StatisticType.Total ? EshCases.HighSystolicStatment24Hrs : EshCases.NoSummaryStatment;

                    default:
                        return EshCases.NoSummaryStatment;
                }
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception excep)
            {
                throw new LANDENEXModelException(excep);
            }
        }

        /// <summary>
        /// Determine a case based on Dystolic Bp.
        /// </summary>
        /// <param name="diastolic">Dystolic Bp Normality Level</param>
        /// <param name="statistics">The Statistics Type</param>
        /// <returns></returns>
        private EshCases DiastolicStatments(BpNormalityLevel diastolic, StatisticType statistics)
        {
            try
            {
                // Mirrors SystolicStatments with the Dystolic cases; GetEshSystolicDiastolicCase
                // grades any single level, even though its parameter is named systolic.
                var result = GetEshSystolicDiastolicCase(diastolic);
                switch (result)
                {
                    case EshClass.NormalStatement:
                        return statistics == StatisticType.Asleep ? EshCases.NormalDystolicStatmentAsleep :
                                                 statistics == StatisticType.Awake ? EshCases.NormalDystolicStatmentAwake :
                                                 statistics == StatisticType.Total ? EshCases.NormalDystolicStatment24Hrs : EshCases.NoSummaryStatment;

                    case EshClass.HighStatement:
                        return statistics == StatisticType.Asleep ? EshCases.HighDystolicStatmentAsleep :
                                                  statistics == StatisticType.Awake ? EshCases.HighDystolicStatmentAwake :
                                                  statistics == StatisticType.Total ? EshCases.HighDystolicStatment24Hrs : EshCases.NoSummaryStatment;

                    default:
                        return EshCases.NoSummaryStatment;
                }
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception excep)
            {
                throw new LANDENEXModelException(excep);
            }
        }

        /// <summary>
        /// Get Eshelon Systolic and Dystolic Case
        /// </summary>
        /// <param name="systolic">Systolic BP Normality Level</param>
        /// <returns></returns>
        private EshClass GetEshSystolicDiastolicCase(BpNormalityLevel systolic)
        {
            try
            {
                // Optimal and Normal collapse to NormalStatement and Elevated to HighStatement;
                // any other BpNormalityLevel value gives None, which the callers turn into
                // NoSummaryStatment.
                var normal = systolic.Equals(BpNormalityLevel.Normal) || systolic.Equals(BpNormalityLevel.Optimal);
                var high = systolic.Equals(BpNormalityLevel.Elevated);

                return normal ? EshClass.NormalStatement : high ? EshClass.HighStatement : EshClass.None;
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception excep)
            {
                throw new LANDENEXModelException(excep);
            }
        }

        /// <summary>
        /// Get Eshelon Overll Case
        /// </summary>
        /// <param name="systolic">Systolic BP Normality Level</param>
        /// <param name="diastolic">Dystolic Bp Normality Level</param>
        /// <returns></returns>
        private EshClass GetEshOverllCase(BpNormalityLevel systolic, BpNormalityLevel diastolic)
        {
            try
            {
                // A pair only counts as agreeing when both carry the very same level:
                // Optimal/Optimal or Normal/Normal is NormalStatement and Elevated/Elevated is
                // HighStatement, while a mixed pair such as Optimal/Normal gives None even though
                // each side alone would count as normal.
                var bothNormal = systolic.Equals(diastolic) && (systolic.Equals(BpNormalityLevel.Normal) || systolic.Equals(BpNormalityLevel.Optimal));
                var bothHigh = systolic.Equals(diastolic) && systolic.Equals(BpNormalityLevel.Elevated);

                return bothNormal ? EshClass.NormalStatement : bothHigh ? EshClass.HighStatement : EshClass.None;
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception excep)
            {
                throw new LANDENEXModelException(excep);
            }

        }

        /// <summary>
        /// Get Case Wise Statments
        /// </summary>
        /// <param name="summaryCases">Summary Cases Type</param>
        /// <returns>summary case description</returns>
        protected string GetCaseWiseStatments(EshCases summaryCases)
        {
            try
            {
                // Each EshCases value maps to the SummaryStatment member of the same name, and the
                // key handed back is that member's name from ToString; NoSummaryStatment and any
                // unlisted case give string.Empty.
                switch (summaryCases)
                {
                    case EshCases.CaseA_NormalBothSystolicAndDiastolic:
                        return SummaryStatment.CaseA_NormalBothSystolicAndDiastolic.ToString();

                    case EshCases.SpecialCaseA_NormalBothSystolicAndDiastolic:
                        return SummaryStatment.SpecialCaseA_NormalBothSystolicAndDiastolic.ToString();

                    case EshCases.CaseB_SystolicAndDiastolicHypertension:
                        return SummaryStatment.CaseB_SystolicAndDiastolicHypertension.ToString();

                    case EshCases.SpecialCaseB_MildIsolatedSystolicHypertension:
                        return SummaryStatment.SpecialCaseB_MildIsolatedSystolicHypertension.ToString();

                    case EshCases.SpecialCaseC_Masked_SystolicAndDiastolicHypertension:
                        return SummaryStatment.SpecialCaseC_Masked_SystolicAndDiastolicHypertension.ToString();

                    case EshCases.SpecialCaseD_Masked_SystolicHypertension:
                        return SummaryStatment.SpecialCaseD_Masked_SystolicHypertension.ToString();

                    case EshCases.HighDystolicStatment24Hrs:
                        return SummaryStatment.HighDystolicStatment24Hrs.ToString();

                    case EshCases.HighDystolicStatmentAsleep:
                        return SummaryStatment.HighDystolicStatmentAsleep.ToString();

                    case EshCases.HighDystolicStatmentAwake:
                        return SummaryStatment.HighDystolicStatmentAwake.ToString();

                    case EshCases.HighSystolicStatment24Hrs:
                        return SummaryStatment.HighSystolicStatment24Hrs.ToString();

                    case EshCases.HighSystolicStatmentAsleep:
                        return SummaryStatment.HighSystolicStatmentAsleep.ToString();

                    case EshCases.HighSystolicStatmentAwake:
                        return SummaryStatment.HighSystolicStatmentAwake.ToString();

                    case EshCases.NormalDystolicStatment24Hrs:
                        return SummaryStatment.NormalDystolicStatment24Hrs.ToString();

                    case EshCases.NormalDystolicStatmentAsleep:
                        return SummaryStatment.NormalDystolicStatmentAsleep.ToString();

                    case EshCases.NormalDystolicStatmentAwake:
                        return SummaryStatment.NormalDystolicStatmentAwake.ToString();

                    case EshCases.NormalSystolicStatment24Hrs:
                        return SummaryStatment.NormalSystolicStatment24Hrs.ToString();

                    case EshCases.NormalSystolicStatmentAsleep:
                        return SummaryStatment.NormalSystolicStatmentAsleep.ToString();

                    case EshCases.NormalSystolicStatmentAwake:
                        return SummaryStatment.NormalSystolicStatmentAwake.ToString();

                    default:
                        return string.Empty;
                }
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception excep)
            {
                throw new LANDENEXModelException(excep);
            }
        }

        /// <summary>
        /// Build Eshelon Case
        /// </summary>
        private void BuildEshCase(StatisticType statisticType, out EshCases overallCase, out EshCases systolicCase, out EshCases diastolicCase)
        {
            try
            {
                //Initialize to NoSummaryStatment
                overallCase = EshCases.NoSummaryStatment;
                systolicCase = EshCases.NoSummaryStatment;
                diastolicCase = EshCases.NoSummaryStatment;
                // All three outputs are preset to NoSummaryStatment because C# requires every out
                // parameter to be assigned before returning, and a statisticType outside Total,
                // Awake and Asleep matches no case and keeps those values.
                switch (statisticType)
                {
                    case StatisticType.Total:
                        // Each period reads its own pair of stored grades, and the same two levels
                        // feed the overall case and both per-component cases, so the three results
                        // are consistent with one another.
                        overallCase = OverllStatment(Mean24HrSystolicNormalityLevel, Mean24HrDiastolicNormalityLevel, StatisticType.Total);
                        systolicCase = SystolicStatments(Mean24HrSystolicNormalityLevel, StatisticType.Total);
                        diastolicCase = DiastolicStatments(Mean24HrDiastolicNormalityLevel, StatisticType.Total);
                        break;

                    case StatisticType.Awake:
                        overallCase = OverllStatment(MeanAwakeSystolicNormalityLevel, MeanAwakeDiastolicNormalityLevel, StatisticType.Awake);
                        systolicCase = SystolicStatments(MeanAwakeSystolicNormalityLevel, StatisticType.Awake);
                        diastolicCase = DiastolicStatments(MeanAwakeDiastolicNormalityLevel, StatisticType.Awake);
                        break;

                    case StatisticType.Asleep:
                        overallCase = OverllStatment(MeanAsleepSystolicNormalityLevel, MeanAsleepDiastolicNormalityLevel, StatisticType.Asleep);
                        systolicCase = SystolicStatments(MeanAsleepSystolicNormalityLevel, StatisticType.Asleep);
                        diastolicCase = DiastolicStatments(MeanAsleepDiastolicNormalityLevel, StatisticType.Asleep);
                        break;
                }
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception excep)
            {
                throw new LANDENEXModelException(excep);
            }
        }

        #endregion
    }
}
