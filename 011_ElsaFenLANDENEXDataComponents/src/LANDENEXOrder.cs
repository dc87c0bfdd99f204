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

        public string ExternalPatientId { get; set; }

        public string StudyReference { get; set; }

        public string OrderDate { get; set; }

        public string OrderExpiry { get; set; }

        public long? InterpretingPhysicianId { get; set; }

        public long? ReferringPhysicianId { get; set; }

        public string ReasonForTest { get; set; }

        public string SiteNumber { get; set; }

        public string StudyNumber { get; set; }

        public string Note1 { get; set; }

        public string Note2 { get; set; }
    }
}
