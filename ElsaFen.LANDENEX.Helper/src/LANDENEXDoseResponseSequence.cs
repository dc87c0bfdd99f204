/*
 * Holds one programmed dose-response sequence as settable properties. Duration and each interval
 * are kept both as text and as a number, and nothing here ties the two forms together.
 */
using System;

namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// One programmed dose-response sequence of a monitor configuration.
    /// </summary>
    [Serializable]
    public class LANDENEXDoseResponseSequence
    {
        public int DoseResponseDuration { get; set; }

        public string Duration { get; set; }

        public string BrachialBPInterval { get; set; }

        public string CentralBPInterval { get; set; }

        public int BrachialBPIntervalIndex { get; set; }

        public int CentralBPIntervalIndex { get; set; }
    }
}
