using System;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// The patient chosen for a study being retrieved, with the awake/asleep switches read from
    /// the monitor and the physicians and reason entered for the study.
    /// </summary>
    public class LandenexPatientInformation
    {
        public long LandenexPatientId { get; set; }

        public string ExternalPatientId { get; set; }

        public string TestReason { get; set; }

        public LANDENEXPhysician ReferringPhysician { get; set; }

        public LANDENEXPhysician InterpretingPhysician { get; set; }

        /// <summary>
        /// Whether the patient pressed the day switch during the study.
        /// </summary>
        public bool IsDaySwitch { get; set; }

        /// <summary>
        /// Whether the patient pressed the night switch during the study.
        /// </summary>
        public bool IsNightSwitch { get; set; }

        public TimeSpan AwakeTime { get; set; }

        public TimeSpan AsleepTime { get; set; }

        public TimeSpan ProgrammedAwakeTime { get; set; }

        public TimeSpan ProgrammedAsleepTime { get; set; }
    }
}
