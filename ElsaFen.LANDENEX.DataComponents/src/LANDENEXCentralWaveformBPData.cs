using System;
using System.Collections.ObjectModel;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// One central waveform record of a study as stored (mirrors the PatientProgramCentralWaveformBPData row).
    /// </summary>
    [Serializable]
    public class LANDENEXCentralWaveformBPData
    {
        public LANDENEXCentralWaveformBPData()
        {
            this.MeasuredBrachialCuffWaveform = new Collection<string>();
            this.CentralAveragePressurePulse = new Collection<string>();
        }

        public int Index { get; set; }

        [EncryptedString] public string Year { get; set; }

        [EncryptedString] public string Month { get; set; }

        [EncryptedString] public string Day { get; set; }

        [EncryptedString] public string Hour { get; set; }

        [EncryptedString] public string Min { get; set; }

        [EncryptedString] public string Sec { get; set; }

        [EncryptedString] public string Retry { get; set; }

        [EncryptedString] public string Spare { get; set; }

        [EncryptedString] public string Systolic { get; set; }

        [EncryptedString] public string Diastolic { get; set; }

        [EncryptedString] public string CentralSystolic { get; set; }

        [EncryptedString] public string CentralDaistolic { get; set; }

        [EncryptedString] public string CentralPulsePressure { get; set; }

        [EncryptedString] public string CentralAugmentationPressure { get; set; }

        [EncryptedString] public string CentralAugmentationIndex { get; set; }

        [EncryptedString] public string CentralAugmentationIndex75 { get; set; }

        [EncryptedString] public string CentralMeanAttrialPressure { get; set; }

        [EncryptedString] public string CentralHeartRate { get; set; }

        [EncryptedString] public string CentralQualityControl { get; set; }

        [EncryptedString] public string CentralErrorCode { get; set; }

        [EncryptedString] public string CentralDebugCode { get; set; }

        [EncryptedString] public string Spare2 { get; set; }

        [EncryptedString] public string Spare3 { get; set; }

        [EncryptedString] public string Checksum { get; set; }

        public Collection<string> MeasuredBrachialCuffWaveform { get; set; }

        public Collection<string> CentralAveragePressurePulse { get; set; }

        [EncryptedString] public string MeasuredBrachialData { get; set; }

        [EncryptedString] public string CentralAveragePressurePulseData { get; set; }
    }
}
