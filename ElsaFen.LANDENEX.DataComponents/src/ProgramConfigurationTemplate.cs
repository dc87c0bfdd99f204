/*
 * Holds one saved monitor programme as settable properties: awake and sleep schedules with their
 * reading intervals, monitor options, quality-control settings, and lists of additional time
 * periods and dose-response sequences. Only the strings carrying the EncryptedString mark are the
 * encrypted ones; the bool, int, nullable and list properties, and the two QC time strings, carry
 * no mark.
 */
using System;
using System.Collections.Generic;
using ElsaFen.LANDENEX.Helper;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// A saved monitor programme (mirrors the ProgramTemplate row; the marked strings are stored
    /// encrypted).
    /// </summary>
    [Serializable]
    public class ProgramConfigurationTemplate
    {
        /// <summary>
        /// Both lists start empty rather than null, so a new template can take periods or sequences
        /// without a null check; a setter can still replace either list with null.
        /// </summary>
        public ProgramConfigurationTemplate()
        {
            this.LANDENEXAdditionalTimePeriods = new List<LANDENEXAdditionalTimePeriod>();
            this.DoseResponseSequences = new List<LANDENEXDoseResponseSequence>();
        }

        public long TemplateID { get; set; }

        /// <summary>
        /// Hours, intervals, interval type, minimum time and arm are kept as text, so parsing them
        /// into numbers falls to whoever reads the template.
        /// </summary>
        [EncryptedString] public string TemplateName { get; set; }

        [EncryptedString] public string AwakeTimeHour { get; set; }

        [EncryptedString] public string AwakeTimeBrachialBPInterval { get; set; }

        [EncryptedString] public string AwakeTimeCentralBPInterval { get; set; }

        [EncryptedString] public string SleepTimeHour { get; set; }

        [EncryptedString] public string SleepTimeBrachialBPInterval { get; set; }

        [EncryptedString] public string SleepTimeCentralBPInterval { get; set; }

        [EncryptedString] public string IntervalType { get; set; }

        [EncryptedString] public string MinTimeBetweenReading { get; set; }

        [EncryptedString] public string ArmMeasured { get; set; }

        public bool Dominant { get; set; }

        public bool StartStudyInFiveMinutes { get; set; }

        public bool SphygmoCor { get; set; }

        public int MaxPressure { get; set; }

        public bool RetryAttempts { get; set; }

        public bool ManualReadings { get; set; }

        /// <summary>
        /// Nullable, unlike the other options, so a template can leave brachial-only unset instead
        /// of defaulting to false.
        /// </summary>
        public bool? BrachialBPonly { get; set; }

        public bool AudibleAlerts { get; set; }

        public bool EventMarking { get; set; }

        public bool DayNightButton { get; set; }

        public bool DisplayResults { get; set; }

        public bool IsQualityControlAdded { get; set; }

        public string QCReviewPeriodStartTime { get; set; }

        public string QCReviewPeriodEndTime { get; set; }

        /// <summary>
        /// These counts are nullable, so null (not set) stays distinct from a setting of 0.
        /// </summary>
        public int? ScheduledReadingCaptured { get; set; }

        public int? ReadingCapturedPerHour { get; set; }

        public int? HourContaingingReading { get; set; }

        public List<LANDENEXAdditionalTimePeriod> LANDENEXAdditionalTimePeriods { get; set; }

        public List<LANDENEXDoseResponseSequence> DoseResponseSequences { get; set; }
    }
}
