/*
 * Carries one central waveform measurement in the monitor's value types: the reading time split
 * into byte fields, brachial and central values in 16-bit fields, status bytes and a checksum,
 * with the two sampled waveforms. Clone gives a copy whose waveform lists can change without
 * touching this record.
 */
using System;
using System.Collections.ObjectModel;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// A central waveform record in the monitor's own value types, with the two waveforms as numbers.
    /// </summary>
    [Serializable]
    public class CentralWaveformBPData
    {
        public ushort Index { get; set; }

        /// <summary>
        /// Like the other time parts this is one byte, so it holds only 0 to 255 and a four-digit
        /// year does not fit.
        /// </summary>
        public byte Year { get; set; }

        public byte Month { get; set; }

        public byte Day { get; set; }

        public byte Hour { get; set; }

        public byte Min { get; set; }

        public byte Sec { get; set; }

        public byte Retry { get; set; }

        public byte Spare { get; set; }

        public ushort Systolic { get; set; }

        public ushort Diastolic { get; set; }

        public ushort HeartRate { get; set; }

        public ushort CentralSystolic { get; set; }

        public ushort CentralDaistolic { get; set; }

        public ushort CentralPulsePressure { get; set; }

        /// <summary>
        /// The three augmentation values are the only signed pressure fields here, so they can hold
        /// negative values, unlike the unsigned pressures above them.
        /// </summary>
        public short CentralAugmentationPressure { get; set; }

        public short CentralAugmentationIndex { get; set; }

        public short CentralAugmentationIndex75 { get; set; }

        public ushort CentralMeanAttrialPressure { get; set; }

        public ushort CentralHeartRate { get; set; }

        public byte CentralQualityControl { get; set; }

        public byte CentralErrorCode { get; set; }

        public ushort CentralDebugCode { get; set; }

        public byte Spare2 { get; set; }

        public byte Spare3 { get; set; }

        public ushort Checksum { get; set; }

        public bool IsTagged { get; set; }

        public Collection<float> MeasuredBrachialCuffWaveform { get; set; }

        public Collection<float> CentralAveragePressurePulse { get; set; }

        /// <summary>
        /// Copy whose waveform collections are new lists, so clearing them leaves this record intact.
        /// </summary>
        public CentralWaveformBPData Clone()
        {
            // MemberwiseClone copies every value field directly but leaves both collections shared
            // with this record, which is why they are rebuilt below.
            var copy = (CentralWaveformBPData)this.MemberwiseClone();
            // A null waveform stays null in the copy; a present one gets a new list with the same
            // samples in the same order.
            if (this.MeasuredBrachialCuffWaveform != null)
            {
                copy.MeasuredBrachialCuffWaveform = new Collection<float>(new System.Collections.Generic.List<float>(this.MeasuredBrachialCuffWaveform));
            }

            if (this.CentralAveragePressurePulse != null)
            {
                copy.CentralAveragePressurePulse = new Collection<float>(new System.Collections.Generic.List<float>(this.CentralAveragePressurePulse));
            }

            return copy;
        }
    }
}
