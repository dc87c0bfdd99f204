using System;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    ///     An LANDENEX Time Slice.
    /// </summary>
    [Serializable]
    public class LANDENEXTimeSlice
    {
        //constructor
        public LANDENEXTimeSlice()
        {
        }

        //Key for Time Slice
        /// <summary>
        ///     Gets or sets LANDENEX Time Slice Key.
        /// </summary>
        public long PatientProgramTimeSliceID { get; set; }

        /// <summary>
        ///     Gets or sets the patient visit id.
        /// </summary>
        /// <value>
        ///     The patient visit id.
        /// </value>
        public Guid RecordID { get; set; }

        //Name for Time Slice
        /// <summary>
        ///     Gets or sets LANDENEX Time Slice Name.
        /// </summary>
        [EncryptedString] public string TimeSliceName { get; set; }

        /// <summary>
        ///     Gets or sets the start time.
        /// </summary>
        /// <value>
        ///     The start time.
        /// </value>
        [EncryptedDate] public string StartTime { get; set; }

        /// <summary>
        ///     Gets or sets the end time.
        /// </summary>
        /// <value>
        ///     The end time.
        /// </value>
        [EncryptedDate] public string EndTime { get; set; }
    }
}
