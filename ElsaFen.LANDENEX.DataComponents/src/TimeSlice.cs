using System;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// A named time slice of a study with its start and end as dates.
    /// </summary>
    [Serializable]
    public class TimeSlice
    {
        public long PatientProgramTimeSliceID { get; set; }

        public Guid TimeSliceId { get; set; }

        public string TimeSliceName { get; set; }

        public DateTime StartDateTime { get; set; }

        public DateTime EndDateTime { get; set; }
    }
}
