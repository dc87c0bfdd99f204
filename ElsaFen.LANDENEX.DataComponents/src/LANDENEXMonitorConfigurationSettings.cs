using ElsaFen.LANDENEX.Helper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// This class is to hold data to transfer
    /// </summary>
    [Serializable]
    public class LANDENEXMonitorConfigurationSettings
    {
        #region Member Variables

        /// <summary>
        /// Holds a reference to the Patient informagtion
        /// </summary>
         public LANDENEXPatient LANDENEXPatient { get; set; }

        /// <summary>
        /// The Program Template Name (Device Configuration Template)
        /// </summary>
        [EncryptedString]
        public string ProgramTemplateName { get; set; }

        [EncryptedString]
        public string SiteNumber { get; set; }

        [EncryptedString]
        public string StudyNumber { get; set; }

        /// <summary>
        /// Awake Time
        /// </summary>
        public string AwakeTimeHour { get; set; }

        /// <summary>
        /// Awake Brachial Time Interval
        /// </summary>
        public string AwakeTimeBrachialBPInterval { get; set; }

        /// <summary>
        /// Awake Central Time Interval
        /// </summary>
        public string AwakeTimeCentralBPInterval { get; set; }

        /// <summary>
        ///  Sleep Time
        /// </summary>
        public string SleepTimeHour { get; set; }

        /// <summary>
        /// Sleep Brachial Time Interval
        /// </summary>
        public string SleepTimeBrachialBPInterval { get; set; }

        /// <summary>
        /// Sleep central Time Interval
        /// </summary>
        public string SleepTimeCentralBPInterval { get; set; }

        /// <summary>
        /// Interval Type
        /// </summary>
        [EncryptedString]
        public string IntervalType { get; set; }

        /// <summary>
        /// Minimum Time between two(previous reading and new one) reading
        /// </summary>
        [EncryptedString]
        public string MinTimeBetweenReading { get; set; }

        /// <summary>
        /// Max Pressure
        /// </summary>
        [EncryptedString]
        public string MaxPressure { get; set; }

        /// <summary>
        /// Retry Attempts
        /// </summary>
        [EncryptedString]
        public string RetryAttempts { get; set; }

        /// <summary>
        /// Manual Reading
        /// </summary>
        [EncryptedString]
        public string ManualReading { get; set; }

        /// <summary>
        /// Audible Alerts
        /// </summary>
        [EncryptedString]
        public string AudibleAlerts { get; set; }

        /// <summary>
        /// Event Marking
        /// </summary>
        [EncryptedString]
        public string EventMarking { get; set; }

        /// <summary>
        /// Day and Night Button
        /// </summary>
        [EncryptedString]
        public string DayNightButton { get; set; }

        /// <summary>
        /// Display Result
        /// </summary>
        [EncryptedString]
        public string DisplayResults { get; set; }

        /// <summary>
        /// Advance Type
        /// </summary>
        [EncryptedString]
        public string AdvanceType { get; set; }

        /// <summary>
        /// Time Zone Difference
        /// </summary>
        [EncryptedString]
        public string TimeZoneDiff { get; set; }

        /// <summary>
        /// AdditionA Note 1
        /// </summary>
        [EncryptedString]
        public string Note1 { get; set; }

        /// <summary>
        /// AdditionA Note 2
        /// </summary>
        [EncryptedString]
        public string Note2 { get; set; }

        /// <summary>
        /// Beeper Mode
        /// </summary>
        public string BeeperMode { get; set; }

        /// <summary>
        /// Initial Pressure
        /// </summary>
        public string InitialPressure { get; set; }

        /// <summary>
        /// Byte Value for 4Bytes Settings
        /// </summary>
        public string ConfigByte { get; set; }

        [EncryptedString]
        public string StartStudyInFiveMinutes { get; set; }

        [EncryptedString]
        public string SphygmoCor { get; set; }

        /// <summary>
        /// To hold the version of LANDENEX which was used to save the configruation settings in DB
        /// </summary>
        public string Version { get; set; }
        #endregion

        /// <summary>
        /// To State whether scheduled qc passed or failed
        /// </summary>
        public bool? ScheduledReadingCapturedResult { get; set; }

        /// <summary>
        /// To State whether minimum hourly readings qc passed or failed
        /// </summary>
        public bool? ReadingsRequiredPerHourResult { get; set; }

        /// <summary>
        /// To State whether minimum hour containing readings qc passed ot failed
        /// </summary>
        public bool? HoursContainingValidReadingsResult { get; set; }

        [EncryptedString]
        public string IsQualityControlAdded { get; set; }

        [EncryptedString]
        public string QCReviewPeriodStart { get; set; }

        [EncryptedString]
        public string QCReviewPeriodEnd { get; set; }

        [EncryptedString]
        public string ReadingCapturePercent { get; set; }

        [EncryptedString]
        public string ReadingCapturePerHour { get; set; }

        [EncryptedString]
        public string HoursReading { get; set; }

        /// <summary>
        /// will decide whether quality control check sums are matched or not. True for 
        /// matched and false for unmatched 
        /// </summary>
        public bool QualityControlChecksumMatched { get; set; }

        /// <summary>
        /// This will decide whether quality control will be selected or not
        /// when emulating live monitor with patient.
        /// </summary>
        public bool IsQualityControlSelected { get; set; }

        public List<QualityControlResult> QualityControlResults { get; set; }

        /// <summary>
        /// This is mandatory from firmware verion 11:30
        /// </summary>
        public bool IsCentralBloodPressureSelected
        {
            get
            {
                return this.ManualReading == "2";                
            }
        }

        /// <summary>
        /// This is mandatory from firmware verion 11:30
        /// </summary>
        public bool IsBrachialBloodPressureSelected
        {
            get
            {
                return this.ManualReading == "1";
            }
        }

        /// <summary>
        /// This is mandatory from firmware verion 11:30
        /// </summary>
        public bool IsManualReadingSelected
        {
            get
            {
                return this.IsCentralBloodPressureSelected || this.IsBrachialBloodPressureSelected;
            }
        }

        /// <summary>
        /// This is mandatory from firmware verion 11:30
        /// </summary>
        public string Arm { get; set; }

        /// <summary>
        /// This is mandatory from firmware verion 11:30
        /// </summary>
        public string Dominant { get; set; }

        /// <summary>
        /// This is mandatory from firmware verion 11:30
        /// </summary>
        public Collection<LANDENEXDoseResponseSequence> DoseResponseSequences { get; set; }

        /// <summary>
        /// To Hold the device model details
        /// </summary>
        [EncryptedString]
        public string DeviceModel { get; set; }

        /// <summary>
        /// To Hold the device seial number details
        /// </summary>
        [EncryptedString]
        public string DeviceSerialNumber { get; set; }

        /// <summary>
        /// To Hold the ui version details
        /// </summary>
        [EncryptedString]
        public string FirmwareVersionUI { get; set; }

        /// <summary>
        /// To Hold bp firmware version details
        /// </summary>
        [EncryptedString]
        public string FirmwareVersionBP { get; set; }

        /// <summary>
        /// To Hold cbp firmware version details
        /// </summary>
        [EncryptedString]
        public string FirmwareVersionCBP { get; set; }

        /// <summary>
        /// To Hold safety firmware version details
        /// </summary>
        [EncryptedString]
        public string FirmwareVersionSafety { get; set; }

        /// <summary>
        /// To Hold the cbp lockout period in seconds for Central BP's
        /// </summary>
        [EncryptedString]
        public string CbpLockoutPeriod { get; set; }

        /// <summary>
        /// To Hold the include cbp status
        /// </summary>
        [EncryptedString]
        public string IsIncludeCbpStatus { get; set; }

        /// <summary>
        /// To Hold the cbp enabled status
        /// </summary>
        [EncryptedString]
        public string IsCbpEnabledStatus { get; set; }

        /// <summary>
        /// To Hold the bluetooth status
        /// </summary>
        [EncryptedString]
        public string BluetoothEnabledStatus { get; set; }

        /// <summary>
        /// To Hold the cbp period lockout status
        /// </summary>
        [EncryptedString]
        public string IsCbpPeriodLockout { get; set; }

        public LANDENEXMonitorConfigurationSettings()
        {
            CbpLockoutPeriod = "120";
            this.IsIncludeCbpStatus = "UnKnown";
            this.IsCbpEnabledStatus = "UnKnown";
            this.BluetoothEnabledStatus = "UnKnown";
            this.IsCbpPeriodLockout = Boolean.TrueString;
        }
        
    }
}
