/*
 * Converts a LANDENEXMonitorConfigurationSettings object into a PatientProgramMonitorConfiguration
 * with one extension method. Most fields pass through StringEmptyIfNull. Version,
 * QualityControlChecksumMatched, HoursReading, ReadingCapturePercent, ReadingCapturePerHour and
 * the three Result fields are assigned unchanged. Several target properties have different names
 * from their sources, so searching by the source name will not find where a value lands.
 */
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Extensions;

namespace ElsaFen.LANDENEX.Schemas.Extensions
{
    // This class handles the translation of LANDENEXMonitorConfigurationSettings to PatientProgramMonitorConfiguration
    public static class LANDENEXMonitorConfigurationSettingsExtensions
    {
        /// <summary>
        /// The settings object must not be null, because the first property read would throw
        /// NullReferenceException. Nothing is cached, so each call yields a new configuration
        /// object built from the current values of the source.
        /// </summary>
        public static PatientProgramMonitorConfiguration CreatePatientProgramMonitorConfiguration(this LANDENEXMonitorConfigurationSettings landenexMonitorConfigurationSettings)
        {
            // Renamed mappings to keep in mind when adding fields: HoursReading goes to
            // HoursContainingValidReadings, ReadingCapturePercent goes to
            // ScheduledReadingCapturedPercent, and ReadingCapturePerHour goes to
            // ReadingsRequiredPerHour. The target also receives
            // HoursContainingValidReadingsResult, ScheduledReadingCapturedResult and
            // ReadingsRequiredPerHourResult straight from the source, so each figure and its
            // result arrive together. QCReviewPeriodStart and QCReviewPeriodEnd are treated as
            // text like the firmware and status fields. Any target property left out of this
            // initializer keeps its default.
            return new PatientProgramMonitorConfiguration
            {
                Version = landenexMonitorConfigurationSettings.Version,
                EventMarking = landenexMonitorConfigurationSettings.EventMarking.StringEmptyIfNull(),
                HoursContainingValidReadings = landenexMonitorConfigurationSettings.HoursReading,
                IntervalType = landenexMonitorConfigurationSettings.IntervalType.StringEmptyIfNull(),
                IsQualityControlAdded = landenexMonitorConfigurationSettings.IsQualityControlAdded.StringEmptyIfNull(),
                QualityControlChecksumMatched = landenexMonitorConfigurationSettings.QualityControlChecksumMatched,
                MaxPressure = landenexMonitorConfigurationSettings.MaxPressure.StringEmptyIfNull(),
                MinTimeBetweenReading = landenexMonitorConfigurationSettings.MinTimeBetweenReading.StringEmptyIfNull(),
                QCReviewPeriodEnd = landenexMonitorConfigurationSettings.QCReviewPeriodEnd.StringEmptyIfNull(),
                QCReviewPeriodStart = landenexMonitorConfigurationSettings.QCReviewPeriodStart.StringEmptyIfNull(),
                ScheduledReadingCapturedPercent = landenexMonitorConfigurationSettings.ReadingCapturePercent,
                ReadingsRequiredPerHour = landenexMonitorConfigurationSettings.ReadingCapturePerHour,
                RetryAttempts = landenexMonitorConfigurationSettings.RetryAttempts.StringEmptyIfNull(),
                SiteNumber = landenexMonitorConfigurationSettings.SiteNumber.StringEmptyIfNull(),
                StartStudyInFiveMinutes = landenexMonitorConfigurationSettings.StartStudyInFiveMinutes.StringEmptyIfNull(),
                SphygmoCor = landenexMonitorConfigurationSettings.SphygmoCor.StringEmptyIfNull(),
                AdvanceType = landenexMonitorConfigurationSettings.AdvanceType.StringEmptyIfNull(),
                AudibleAlerts = landenexMonitorConfigurationSettings.AudibleAlerts.StringEmptyIfNull(),
                DayNightButton = landenexMonitorConfigurationSettings.DayNightButton.StringEmptyIfNull(),
                DisplayResults = landenexMonitorConfigurationSettings.DisplayResults.StringEmptyIfNull(),
                ManualReading = landenexMonitorConfigurationSettings.ManualReading.StringEmptyIfNull(),
                TimeZoneDiff = landenexMonitorConfigurationSettings.TimeZoneDiff.StringEmptyIfNull(),
                StudyNumber = landenexMonitorConfigurationSettings.StudyNumber.StringEmptyIfNull(),
                ScheduledReadingCapturedResult = landenexMonitorConfigurationSettings.ScheduledReadingCapturedResult,
                HoursContainingValidReadingsResult = landenexMonitorConfigurationSettings.HoursContainingValidReadingsResult,
                ReadingsRequiredPerHourResult = landenexMonitorConfigurationSettings.ReadingsRequiredPerHourResult,
                DeviceModel = landenexMonitorConfigurationSettings.DeviceModel.StringEmptyIfNull(),
                DeviceSerialNumber = landenexMonitorConfigurationSettings.DeviceSerialNumber.StringEmptyIfNull(),
                FirmwareVersionUI = landenexMonitorConfigurationSettings.FirmwareVersionUI.StringEmptyIfNull(),
                FirmwareVersionBP = landenexMonitorConfigurationSettings.FirmwareVersionBP.StringEmptyIfNull(),
                FirmwareVersionCBP = landenexMonitorConfigurationSettings.FirmwareVersionCBP.StringEmptyIfNull(),
                FirmwareVersionSafety = landenexMonitorConfigurationSettings.FirmwareVersionSafety.StringEmptyIfNull(),
                CbpLockoutPeriod = landenexMonitorConfigurationSettings.CbpLockoutPeriod.StringEmptyIfNull(),
                IsCbpEnabledStatus = landenexMonitorConfigurationSettings.IsCbpEnabledStatus.StringEmptyIfNull(),
                IsIncludeCbpStatus = landenexMonitorConfigurationSettings.IsIncludeCbpStatus.StringEmptyIfNull(),
                BluetoothEnabledStatus = landenexMonitorConfigurationSettings.BluetoothEnabledStatus.StringEmptyIfNull(),
                IsCbpPeriodLockout = landenexMonitorConfigurationSettings.IsCbpPeriodLockout.StringEmptyIfNull()
            };
        }
    }
}
