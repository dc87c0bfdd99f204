using System;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// One central BP reading of a study as stored (mirrors the PatientProgramCentralBPData row).
    /// </summary>
    [Serializable]
    public class LANDENEXCentralBPData
    {
        public long PatientProgramBPDataID { get; set; }

        public int RecordId { get; set; }

        public int cIndex { get; set; }

        [EncryptedString] public string AugmentationPressure { get; set; }

        [EncryptedString] public string AugmentationIndex { get; set; }

        [EncryptedString] public string AugmentationIndex75 { get; set; }

        [EncryptedString] public string DebugCode { get; set; }

        [EncryptedString] public string DiaryComment { get; set; }

        [EncryptedString] public string Diastolic { get; set; }

        [EncryptedString] public string ErrorCode { get; set; }

        [EncryptedString] public string EventCode { get; set; }

        [EncryptedString] public string EventFlag { get; set; }

        [EncryptedString] public string HeartRate { get; set; }

        [EncryptedString] public string MeanArterialPressure { get; set; }

        [EncryptedString] public string PulsePressure { get; set; }

        [EncryptedString] public string QualityControl { get; set; }

        [EncryptedDate] public string ReadingDate { get; set; }

        [EncryptedString] public string ReadingType { get; set; }

        [EncryptedString] public string RetryAttempt { get; set; }

        [EncryptedString] public string Systolic { get; set; }

        [EncryptedString] public string IsTagged { get; set; }

        public string IsAwake { get; set; }

        public bool Checksum { get; set; }
    }
}
