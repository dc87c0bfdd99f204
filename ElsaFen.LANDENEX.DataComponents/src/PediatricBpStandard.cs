/*
 * Holds, for each period (overall, awake, asleep) and each pressure (systolic, diastolic), a
 * reference value, the measured mean, a status and a classification. That makes six of each, all
 * plain settable properties with no logic of their own.
 */
using System;
using ElsaFen.LANDENEX.Helper;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// Paediatric reference values (Std*) for a child's height, gender and percentile, the child's
    /// measured means (Actual*) and how they compare.
    /// </summary>
    [Serializable]
    public class PediatricBpStandard
    {
        /// <summary>
        /// The six Std values and the six Actual values are independent properties, so whoever
        /// fills the object must set each pair for the same period and pressure.
        /// </summary>
        public double StdOverallSystolic { get; set; }

        public double StdOverallDiatoslic { get; set; }

        public double StdAwakeSystolic { get; set; }

        public double StdAwakeDiastolic { get; set; }

        public double StdAsleepSystolic { get; set; }

        public double StdAsleepDiastolic { get; set; }

        /// <summary>
        /// An Actual value left unset stays 0, which cannot be told apart from a measured zero.
        /// </summary>
        public double ActualOverallSystolic { get; set; }

        public double ActualOverallDiatoslic { get; set; }

        public double ActualAwakeSystolic { get; set; }

        public double ActualAwakeDiastolic { get; set; }

        public double ActualAsleepSystolic { get; set; }

        public double ActualAsleepDiastolic { get; set; }

        /// <summary>
        /// No status or classification is recomputed when a Std or Actual value changes, so a
        /// caller that changes a number must set these again.
        /// </summary>
        public PediatricBpStauts OverallSystolicBpStatus { get; set; }

        public PediatricBpStauts OverallDiatoslicBpStatus { get; set; }

        public PediatricBpStauts AwakeSystolicBpStatus { get; set; }

        public PediatricBpStauts AwakeDiastolicBpStatus { get; set; }

        public PediatricBpStauts AsleepSystolicBpStatus { get; set; }

        public PediatricBpStauts AsleepDiastolicBpStatus { get; set; }

        public PediatricBpClassification OverllSysClassfication { get; set; }

        public PediatricBpClassification OverllDiaClassfication { get; set; }

        public PediatricBpClassification AwakeSysClassfication { get; set; }

        public PediatricBpClassification AwakeDiaClassfication { get; set; }

        public PediatricBpClassification AsleepSysClassfication { get; set; }

        public PediatricBpClassification AsleepDiaClassfication { get; set; }
    }
}
