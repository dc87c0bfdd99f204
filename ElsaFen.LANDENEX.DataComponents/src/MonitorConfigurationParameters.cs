using System;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// Settings read from or written to the monitor's configuration (device info, reading
    /// options and quality-control criteria).
    /// </summary>
    public class MonitorConfigurationParameters
    {
        /// <summary>
        /// Patient written to the monitor with the program (read back by the Model's patient info
        /// reader when the study is retrieved).
        /// </summary>
        public string ExternalPatientId { get; set; }

        public string PatientFirstName { get; set; }

        public string PatientMiddleName { get; set; }

        public string PatientLastName { get; set; }

        public string BirthDate { get; set; }

        public string StudyReference { get; set; }

        public string Note1 { get; set; }

        public string Note2 { get; set; }

        public string SiteNumber { get; set; }

        public string StudyNumber { get; set; }

        public string DeviceModel { get; set; }

        public string DeviceSerialNumber { get; set; }

        public string FirmwareVersionUI { get; set; }

        public string FirmwareVersionBP { get; set; }

        public string FirmwareVersionCBP { get; set; }

        public string FirmwareVersionSafety { get; set; }

        /// <summary>
        /// Minimum minutes between central BP readings as the character the monitor stores.
        /// </summary>
        public char CbpLockoutPeriod { get; set; }

        public CbpEnableAndSetupStatus IsCbpEnabledStatus { get; set; }

        public CbpEnableAndSetupStatus IsIncludeCbpStatus { get; set; }

        public string BluetoothEnabledStatus { get; set; }

        public bool IsQualityControlSelected { get; set; }

        public bool QualityControlChecksumMatched { get; set; }

        public string QCReviewPeriodStart { get; set; }

        public string QCReviewPeriodEnd { get; set; }

        public int ScheduledReadingsCaptured { get; set; }

        public int ReadingsCapturedPerHour { get; set; }

        public int HoursContainingReadings { get; set; }

        public ushort MaxPressure { get; set; }

        public ushort InitialPressure { get; set; }

        public int MinimumTimeBetweenReadings { get; set; }

        public bool DitheringMode { get; set; }

        public bool BpRetry { get; set; }

        public bool CBpRetry { get; set; }

        public byte ManualBpEnable { get; set; }

        public bool DayNightSwitchEnable { get; set; }

        public byte EventMarking { get; set; }

        public bool DisplayResultsEnable { get; set; }

        public bool AudibleAlerts { get; set; }

        public byte ConfigByte { get; set; }

        public bool StartStudyInFiveMinutes { get; set; }

        public bool DeviceRequiresSphymoCor { get; set; }

        public DateTime MonitorTime { get; set; }
    }
}
