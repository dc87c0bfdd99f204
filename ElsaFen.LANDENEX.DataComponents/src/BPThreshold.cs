/*
 * Holds one set of BP limits as plain settable properties: systolic and diastolic pairs for the
 * awake, asleep and overall periods, awake and asleep pairs of Cpp, Cap, Caix and Caix75, and the
 * height, units, gender and brachial standard the set belongs to.
 */
using System;
using ElsaFen.LANDENEX.Helper;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// Brachial or central BP thresholds of a patient or of the installation. A value of -1 means
    /// the threshold is not set.
    /// </summary>
    [Serializable]
    public class BPThreshold
    {
        public BPThreshold()
        {
            // All fourteen int thresholds start at the unset marker, while IsAwake stays null and
            // the fields after it keep their type defaults.
            this.AwakeSystolic = -1;
            this.AwakeDiastolic = -1;
            this.AsleepSystolic = -1;
            this.AsleepDiastolic = -1;
            this.OverallSystolic = -1;
            this.OverallDiastolic = -1;
            this.AwakeCpp = -1;
            this.AsleepCpp = -1;
            this.AwakeCap = -1;
            this.AsleepCap = -1;
            this.AwakeCaix = -1;
            this.AsleepCaix = -1;
            this.AwakeCaix75 = -1;
            this.AsleepCaix75 = -1;
        }

        public int AwakeSystolic { get; set; }

        public int AwakeDiastolic { get; set; }

        public int AsleepSystolic { get; set; }

        public int AsleepDiastolic { get; set; }

        public int OverallSystolic { get; set; }

        public int OverallDiastolic { get; set; }

        public int AwakeCpp { get; set; }

        public int AsleepCpp { get; set; }

        public int AwakeCap { get; set; }

        public int AsleepCap { get; set; }

        public int AwakeCaix { get; set; }

        public int AsleepCaix { get; set; }

        public int AwakeCaix75 { get; set; }

        public int AsleepCaix75 { get; set; }

        /// <summary>
        /// For central thresholds: whether the awake/asleep split is used.
        /// </summary>
        public bool? IsAwake { get; set; }

        public bool IsGlobal { get; set; }

        /// <summary>
        /// The constructor does not set this, so it starts at 0 rather than -1, and a check for the
        /// unset marker does not cover it.
        /// </summary>
        public int HeightInCentimeters { get; set; }

        public string Units { get; set; }

        public string Gender { get; set; }

        public BrachialBPStandard BrachialBPStandard { get; set; }
    }
}
