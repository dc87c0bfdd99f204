/*
 * Produces JNC-guideline interpretive summary data from blood pressure means already stored on the
 * object. SetStandardBpValues fills the six reference limits, and GetSummaryGuideLineStandard adds
 * three display rows built from those limits to Standards. GetStatments classifies the 24-hour,
 * awake and asleep means against the same limits and records statement keys in
 * SummaryStatmentDictionary. The actual means are set by SetStatisticsValue in the base class. The
 * limits must be set before the other two calls, because both read them. Each method rethrows
 * LANDENEXDbContextException unchanged and wraps any other exception in LANDENEXModelException.
 */
namespace ElsaFen.LANDENEX.Model
{
    #region [Using Derectives]

    using System;
    using ElsaFen.LANDENEX.Helper;
    using ElsaFen.LANDENEX.Helper.Messages;
    using ElsaFen.LANDENEX.DataComponents;

    #endregion

    /// <summary>
    /// This class has all the opration used for Jnc Interpretive Summary.
    /// </summary>
    public class JncSummaryModel : InterpretiveSummaryBase
    {
        /// <summary>
        /// This method sets the sumary guidelines
        /// </summary>
        public sealed override void GetSummaryGuideLineStandard()
        {
            // Standards must already hold a collection. Each row stores the systolic and diastolic
            // limits together as one string, for example "<  130/80" once SetStandardBpValues has
            // run.
            Standards.Add(
                new SummaryGuideLineStandard
                {
                    StatisticTypeKey = "ABPHourlyAverage_24Hour"
                    ,
                    StatisticType = "24 Hour"
                    ,
                    Systolic = string.Format("<  {0}/{1}"
                        , StdMean24HrSystolicNoramlBpValue, StdMean24HrDiastolicNormalBpValue)
                });

            // The awake row shows "<=" because GetNormalityLevel counts an awake mean equal to the
            // limit as Normal, for example "<= 135/85".
            Standards.Add(
                new SummaryGuideLineStandard
                {
                    StatisticTypeKey = "ABPHourlyAverage_Awake"
                    ,
                    StatisticType = "Awake"
                    ,
                    Systolic = string.Format("<= {0}/{1}"
                        , StdMeanAwakeSystolicNoramlBpValue, StdMeanAwakeDiastolicNormalBpValue)
                });


            // The asleep row follows the same inclusive rule, giving "<= 120/75" with the limits
            // set below.
            Standards.Add(
                new SummaryGuideLineStandard
                {
                    StatisticTypeKey = "ABPHourlyAverage_Asleep"
                    ,
                    StatisticType = "Asleep"
                    ,
                    Systolic = string.Format("<= {0}/{1}"
                        , StdMeanAsleepSystolicNormalBpValue, StdMeanAsleepDiastolicNormalBpValue)
                });

        }

        /// <summary>
        /// This method sets the default values for the Bp
        /// </summary>
        public sealed override void SetStandardBpValues()
        {
            // Pairs are 130/80 for 24 hours, 135/85 awake and 120/75 asleep. These are the values
            // that both the guideline strings and the normality comparisons read.
            StdMean24HrSystolicNoramlBpValue = 130;
            StdMean24HrDiastolicNormalBpValue = 80;
            StdMeanAwakeSystolicNoramlBpValue = 135;
            StdMeanAwakeDiastolicNormalBpValue = 85;
            StdMeanAsleepSystolicNormalBpValue = 120;
            StdMeanAsleepDiastolicNormalBpValue = 75;
        }

        /// <summary>
        /// This method sets the actual mean value of the Bp reading
        /// </summary>
        /// <exception cref="LANDENEXDbContextException">LANDENEXDbContextException</exception>
        /// <exception cref="LANDENEXModelException">LANDENEXModelException</exception>
        protected override void GetNormalityLevel()
        {
            // Every level set here is either Normal or High; no other level is produced.
            try
            {
                // The 24-hour checks are strict, so a 24-hour systolic mean of exactly 130 is
                // High.
                this.Mean24HrSystolicNormalityLevel =
                    (this.ActualMean24HrSystolicBpValue < this.StdMean24HrSystolicNoramlBpValue)
                        ? BpNormalityLevel.Normal
                        : BpNormalityLevel.High;

                // With the limit of 80, a 24-hour diastolic mean of 80 is High and 79 is Normal.
                this.Mean24HrDiastolicNormalityLevel = (this.ActualMean24HrDiastolicBpValue < this.StdMean24HrDiastolicNormalBpValue)
                        ? BpNormalityLevel.Normal
                        : BpNormalityLevel.High; ;

                // The awake and asleep checks are inclusive, so an awake systolic mean of exactly
                // 135 is Normal and 136 is High.
                this.MeanAwakeSystolicNormalityLevel = (this.ActualMeanAwakeSystolicBpValue <= this.StdMeanAwakeSystolicNoramlBpValue)
                        ? BpNormalityLevel.Normal
                        : BpNormalityLevel.High;

                this.MeanAwakeDiastolicNormalityLevel = (this.ActualMeanAwakeDiastolicBpValue <= this.StdMeanAwakeDiastolicNormalBpValue)
                        ? BpNormalityLevel.Normal
                        : BpNormalityLevel.High;

                // Asleep means at or under 120 systolic and 75 diastolic are Normal; a systolic
                // mean of 121 is High.
                this.MeanAsleepSystolicNormalityLevel = (this.ActualMeanAsleepSystolicBpValue <= this.StdMeanAsleepSystolicNormalBpValue)
                        ? BpNormalityLevel.Normal
                        : BpNormalityLevel.High;

                this.MeanAsleepDiastolicNormalityLevel = (this.ActualMeanAsleepDiastolicBpValue <= this.StdMeanAsleepDiastolicNormalBpValue)
                        ? BpNormalityLevel.Normal
                        : BpNormalityLevel.High;
            }
            catch (LANDENEXDbContextException)
            {
                // Context errors are rethrown as they are, while any other exception is wrapped
                // below.
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        /// This method gets the normality.
        /// </summary>
        /// <param name="theBpClass">gets Bp Class</param>
        /// <returns>returns Normality level</returns>
        /// <exception cref="LANDENEXDbContextException">LANDENEXDbContextException</exception>
        /// <exception cref="LANDENEXModelException">LANDENEXModelException</exception>
        public override BpNormalityLevel GetNormalityLevel(BpClasses theBpClass)
        {
            try
            {
                // Recomputes and stores only the level for the requested class, using the same
                // comparisons as the parameterless overload, so one level can be refreshed without
                // touching the others.
                switch (theBpClass)
                {
                    case BpClasses.Systolic:
                        this.Mean24HrSystolicNormalityLevel =
                            (this.ActualMean24HrSystolicBpValue < this.StdMean24HrSystolicNoramlBpValue)
                                ? BpNormalityLevel.Normal
                                : BpNormalityLevel.High;
                        // The value returned is the one just stored, so the property and the
                        // return value agree.
                        return this.Mean24HrSystolicNormalityLevel;

                    case BpClasses.Diastolic:
                        this.Mean24HrDiastolicNormalityLevel =
                            (this.ActualMean24HrDiastolicBpValue < this.StdMean24HrDiastolicNormalBpValue)
                                ? BpNormalityLevel.Normal
                                : BpNormalityLevel.High;
                        return this.Mean24HrDiastolicNormalityLevel;

                    // The awake and asleep cases keep the inclusive "<=" rule, unlike the strict
                    // 24-hour cases above.
                    case BpClasses.Awake_Systolic:
                        this.MeanAwakeSystolicNormalityLevel = (this.ActualMeanAwakeSystolicBpValue
                            <= this.StdMeanAwakeSystolicNoramlBpValue) ? BpNormalityLevel.Normal : BpNormalityLevel.High;
                        return this.MeanAwakeSystolicNormalityLevel;

                    case BpClasses.Awake_Diastolic:
                        this.MeanAwakeDiastolicNormalityLevel = (this.ActualMeanAwakeDiastolicBpValue
                            <= this.StdMeanAwakeDiastolicNormalBpValue) ? BpNormalityLevel.Normal : BpNormalityLevel.High;

                        return this.MeanAwakeDiastolicNormalityLevel;

                    case BpClasses.Asleep_Systolic:
                        this.MeanAsleepSystolicNormalityLevel = (this.ActualMeanAsleepSystolicBpValue
                             <= this.StdMeanAsleepSystolicNormalBpValue) ? BpNormalityLevel.Normal : BpNormalityLevel.High;
                        return this.MeanAsleepSystolicNormalityLevel;

                    case BpClasses.Asleep_Diastolic:
                        this.MeanAsleepDiastolicNormalityLevel = (this.ActualMeanAsleepDiastolicBpValue <= this.StdMeanAsleepDiastolicNormalBpValue) ? BpNormalityLevel.Normal : BpNormalityLevel.High;
                        return this.MeanAsleepDiastolicNormalityLevel;
                    // A class not listed returns Normal and leaves every stored level unchanged.
                    default:
                        return BpNormalityLevel.Normal;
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
        /// This method gets the Jnc cases
        /// </summary>
        /// <param name="systolic">gets the Systolic value</param>
        /// <param name="diastolic">gets the Diastolic value</param>
        /// <returns>returns the JncCases</returns>
        /// <exception cref="LANDENEXDbContextException">LANDENEXDbContextException</exception>
        /// <exception cref="LANDENEXModelException">LANDENEXModelException</exception>
        protected InterpretiveSummaryCase GetJncCases(BpNormalityLevel systolic, BpNormalityLevel diastolic)
        {
            try
            {
                // Maps the two levels to one case. Both Normal gives Normal, both High gives High,
                // and High systolic with Normal diastolic gives SystolicOnly.
                var normal = (systolic.Equals(diastolic) && diastolic == BpNormalityLevel.Normal);
                var high = (systolic.Equals(diastolic) && diastolic == BpNormalityLevel.High);
                var system_only = (systolic.Equals(BpNormalityLevel.High) && diastolic.Equals(BpNormalityLevel.Normal));
                var diastolicOnly = (systolic.Equals(BpNormalityLevel.Normal) && diastolic.Equals(BpNormalityLevel.High));
                // Any pair not caught by the first three checks falls through to DiastolicOnly;
                // for example, Normal systolic with High diastolic reaches the last branch.
                return normal
                       ? InterpretiveSummaryCase.Normal
                       : high
                             ? InterpretiveSummaryCase.High
                             : system_only
                                   ? InterpretiveSummaryCase.SystolicOnly
                                   : InterpretiveSummaryCase.DiastolicOnly;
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
        /// This method sets all the Statments
        /// </summary>
        /// <exception cref="LANDENEXDbContextException">LANDENEXDbContextException</exception>
        /// <exception cref="LANDENEXModelException">LANDENEXModelException</exception>
        public override void GetStatments()
        {
            try
            {
                // Levels are recomputed first, so the cases below reflect the current actual means
                // and limits rather than levels left from an earlier call.
                this.GetNormalityLevel();

                // The overall case is built from the 24-hour levels.
                this.OverallMeanCase = this.GetJncCases(this.Mean24HrSystolicNormalityLevel, this.Mean24HrDiastolicNormalityLevel);
                // Each period adds one key when it is Normal or High and two when only one side is
                // High, so a full call adds between three and six keys.
                this.GetJncGuideLineOverAllMeanStatment(this.OverallMeanCase);

                this.AwakeMeanCase = this.GetJncCases(this.MeanAwakeSystolicNormalityLevel, this.MeanAwakeDiastolicNormalityLevel);
                this.GetJncGuideLineAwakeMeanStatment(this.AwakeMeanCase);

                this.AsleepMeanCase = this.GetJncCases(this.MeanAsleepSystolicNormalityLevel, this.MeanAsleepDiastolicNormalityLevel);
                this.GetJncGuideLineAsleepMeanStatment(this.AsleepMeanCase);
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
        ///This method gets the JNC Asleep Mean Statment
        /// </summary>
        /// <param name="mInterpretiveSummaryCase">gets the Interpretive SUmmary Case </param>
        /// <exception cref="LANDENEXDbContextException">LANDENEXDbContextException</exception>
        /// <exception cref="LANDENEXModelException">LANDENEXModelException</exception>
        private void GetJncGuideLineAsleepMeanStatment(InterpretiveSummaryCase mInterpretiveSummaryCase)
        {
            try
            {
                // Keys are the SummaryStatment member names and their values are left empty. A
                // single-sided result adds a second JNC key after the asleep key.
                switch (mInterpretiveSummaryCase)
                {
                    case InterpretiveSummaryCase.Normal:
                        this.SummaryStatmentDictionary.Add(SummaryStatment.NormAsleepMean.ToString(), string.Empty);
                        break;
                    case InterpretiveSummaryCase.High:
                        this.SummaryStatmentDictionary.Add(SummaryStatment.HighAsleepMean.ToString(), string.Empty);
                        break;
                    // High systolic alone adds JncGreaterSymptoms after SysHighAsleepMean.
                    case InterpretiveSummaryCase.SystolicOnly:
                        this.SummaryStatmentDictionary.Add(SummaryStatment.SysHighAsleepMean.ToString(), string.Empty);
                        this.SummaryStatmentDictionary.Add(SummaryStatment.JncGreaterSymptoms.ToString(), string.Empty);
                        break;
                    // High diastolic alone adds JncPriorToTreatment after DiasHighAsleepMean.
                    case InterpretiveSummaryCase.DiastolicOnly:
                        this.SummaryStatmentDictionary.Add(SummaryStatment.DiasHighAsleepMean.ToString(), string.Empty);
                        this.SummaryStatmentDictionary.Add(SummaryStatment.JncPriorToTreatment.ToString(), string.Empty);
                        break;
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
        /// This method gets the JNC Over all Mean Statment
        /// </summary>
        /// <param name="mInterpretiveSummaryCase">gets the Interpretive SUmmary Case </param>
        /// <exception cref="LANDENEXDbContextException">LANDENEXDbContextException</exception>
        /// <exception cref="LANDENEXModelException">LANDENEXModelException</exception>
        private void GetJncGuideLineOverAllMeanStatment(InterpretiveSummaryCase mInterpretiveSummaryCase)
        {
            try
            {
                // Same pattern for the 24-hour case: one key for Normal or High, and two for a
                // single-sided result.
                switch (mInterpretiveSummaryCase)
                {
                    case InterpretiveSummaryCase.Normal:
                        this.SummaryStatmentDictionary.Add(SummaryStatment.NormOverAllMean.ToString(), string.Empty);
                        break;
                    case InterpretiveSummaryCase.High:
                        this.SummaryStatmentDictionary.Add(SummaryStatment.HighOverAllMean.ToString(), string.Empty);
                        break;
                    // The systolic-only case pairs SysHighOverAllMean with JncGreaterRisk.
                    case InterpretiveSummaryCase.SystolicOnly:
                        this.SummaryStatmentDictionary.Add(SummaryStatment.SysHighOverAllMean.ToString(), string.Empty);
                        this.SummaryStatmentDictionary.Add(SummaryStatment.JncGreaterRisk.ToString(), string.Empty);
                        break;
                    // The diastolic-only case pairs DiasHighOverAllMean with JncPriorRisk.
                    case InterpretiveSummaryCase.DiastolicOnly:
                        this.SummaryStatmentDictionary.Add(SummaryStatment.DiasHighOverAllMean.ToString(), string.Empty);
                        this.SummaryStatmentDictionary.Add(SummaryStatment.JncPriorRisk.ToString(), string.Empty);
                        break;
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
        /// This method gets the JNC Awake Mean Statment
        /// </summary>
        /// <param name="mInterpretiveSummaryCase">gets the Interpretive SUmmary Case </param>
        /// <exception cref="LANDENEXDbContextException">LANDENEXDbContextException</exception>
        /// <exception cref="LANDENEXModelException">LANDENEXModelException</exception>
        private void GetJncGuideLineAwakeMeanStatment(InterpretiveSummaryCase mInterpretiveSummaryCase)
        {
            try
            {
                // Same pattern for the awake case: one key for Normal or High, and two for a
                // single-sided result.
                switch (mInterpretiveSummaryCase)
                {
                    case InterpretiveSummaryCase.Normal:
                        this.SummaryStatmentDictionary.Add(SummaryStatment.NormAwakeMean.ToString(), string.Empty);
                        break;
                    case InterpretiveSummaryCase.High:
                        this.SummaryStatmentDictionary.Add(SummaryStatment.HighAwakeMean.ToString(), string.Empty);
                        break;
                    // The systolic-only case pairs SysHighAwakeMean with JncMaybe.
                    case InterpretiveSummaryCase.SystolicOnly:
                        this.SummaryStatmentDictionary.Add(SummaryStatment.SysHighAwakeMean.ToString(), string.Empty);
                        this.SummaryStatmentDictionary.Add(SummaryStatment.JncMaybe.ToString(), string.Empty);
                        break;
                    // The diastolic-only case pairs DiasHighAwakeMean with JncNeedHelp.
                    case InterpretiveSummaryCase.DiastolicOnly:
                        this.SummaryStatmentDictionary.Add(SummaryStatment.DiasHighAwakeMean.ToString(), string.Empty);
                        this.SummaryStatmentDictionary.Add(SummaryStatment.JncNeedHelp.ToString(), string.Empty);
                        break;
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
    }
}
