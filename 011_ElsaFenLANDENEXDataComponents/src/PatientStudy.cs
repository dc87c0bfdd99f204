using System;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// One study of a patient in a study list: its id, its number in the list and its first and
    /// last reading dates.
    /// </summary>
    [Serializable]
    public class PatientStudy
    {
        public long PatientProgramId { get; set; }

        public int StudyNumber { get; set; }

        public string StartDate { get; set; }

        public string EndDate { get; set; }

        public bool IsStudySelected { get; set; }
    }
}
