/*
 * Holds the figures behind an interpretive summary: reference normal and optimal means, actual
 * measured means for the 24-hour, awake and asleep periods (systolic and diastolic), a normality
 * level for each actual mean, three case values, and a set of summary statements. The class has no
 * logic of its own, so every value stays at its default until a caller assigns it.
 */
using ElsaFen.LANDENEX.Helper;
using System.Collections.Generic;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// This class holds data for the interpretive summary
    /// </summary>
    public class LandenexInterpretiveSummary
    {
        #region Properties

        /// <summary>
        /// The twelve Std values form a grid of normal or optimal, by 24-hour, awake or asleep, by
        /// systolic or diastolic; any entry that is never set reads as 0.
        /// </summary>
        public int StdMean24HrSystolicNoramlBpValue
        {
            get;
            set;
        }

        public int StdMean24HrDiastolicNormalBpValue
        {
            get;
            set;
        }

        public int StdMeanAwakeSystolicNoramlBpValue
        {
            get;
            set;
        }

        public int StdMeanAwakeDiastolicNormalBpValue
        {
            get;
            set;
        }

        public int StdMeanAsleepSystolicNormalBpValue
        {
            get;
            set;
        }

        public int StdMeanAsleepDiastolicNormalBpValue
        {
            get;
            set;
        }

        public int StdMean24HrSystolicOptimalBpValue
        {
            get;
            set;
        }

        public int StdMean24HrDiastolicOptimalBpValue
        {
            get;
            set;
        }

        public int StdMeanAwakeSystolicOptimalBpValue
        {
            get;
            set;
        }

        public int StdMeanAwakeDiastolicOptimalBpValue
        {
            get;
            set;
        }

        public int StdMeanAsleepSystolicOptimalBpValue
        {
            get;
            set;
        }

        public int StdMeanAsleepDiastolicOptimalBpValue
        {
            get;
            set;
        }

        /// <summary>
        /// The six Actual means line up with the Std grid by period and pressure, though the awake
        /// pair lists diastolic before systolic.
        /// </summary>
        public int ActualMean24HrSystolicBpValue
        {
            get;
            set;
        }

        public int ActualMean24HrDiastolicBpValue
        {
            get;
            set;
        }

        public int ActualMeanAwakeDiastolicBpValue
        {
            get;
            set;
        }

        public int ActualMeanAwakeSystolicBpValue
        {
            get;
            set;
        }

        public int ActualMeanAsleepSystolicBpValue
        {
            get;
            set;
        }

        public int ActualMeanAsleepDiastolicBpValue
        {
            get;
            set;
        }

        /// <summary>
        /// Each normality level is an enum, so one that is never assigned holds the enum's zero
        /// value.
        /// </summary>
        public BpNormalityLevel Mean24HrSystolicNormalityLevel
        {
            get;
            set;
        }

        public BpNormalityLevel Mean24HrDiastolicNormalityLevel
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike the other members, these three are public fields, so code that enumerates only
        /// properties by reflection does not see them.
        /// </summary>
        public InterpretiveSummaryCase OverallMeanCase;

        public InterpretiveSummaryCase AwakeMeanCase;

        public InterpretiveSummaryCase AsleepMeanCase;

        public BpNormalityLevel MeanAwakeDiastolicNormalityLevel
        {
            get;
            set;
        }

        public BpNormalityLevel MeanAwakeSystolicNormalityLevel
        {
            get;
            set;
        }

        public BpNormalityLevel MeanAsleepSystolicNormalityLevel
        {
            get;
            set;
        }

        public BpNormalityLevel MeanAsleepDiastolicNormalityLevel
        {
            get;
            set;
        }

        /// <summary>
        /// This will hold the Summary type statements
        /// </summary>
        public Dictionary<string, string> SummaryStatmentDictionary
        {
            // No dictionary is created here, so this stays null until one is assigned.
            get;
            set;
        }
        #endregion
    }
}
