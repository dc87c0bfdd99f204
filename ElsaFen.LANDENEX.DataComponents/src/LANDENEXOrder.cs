using System;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// A worklist order for a study of a patient (mirrors the Orders row).
    /// </summary>
    [Serializable]
    public class LANDENEXOrder
    {
        public int Id { get; set; }

        public long LANDENEXPatientId { get; set; }

        [EncryptedString]
        public string ExternalPatientId { get; set; }

        [EncryptedString]
        public string StudyReference { get; set; }

        public string OrderDate { get; set; }

        public string OrderExpiry { get; set; }

        public long? InterpretingPhysicianId { get; set; }

        public long? ReferringPhysicianId { get; set; }

        [EncryptedString]
        public string ReasonForTest { get; set; }

        [EncryptedString]
        public string SiteNumber { get; set; }

        [EncryptedString]
        public string StudyNumber { get; set; }

        [EncryptedString]
        public string Note1 { get; set; }

        [EncryptedString]
        public string Note2 { get; set; }
    }
}
