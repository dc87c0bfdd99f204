/*
 * Builds one flat settings record for study analysis from a device parameter block, monitor
 * configuration values and brachial BP readings. Most fields are copied from the parameter block
 * and the configuration and turned into strings. Two helpers then fill in the quality-control
 * results and the dose-response sequences on the record that has already been built. The
 * SphygmoCor flag comes from a scan of the full schedule table.
 */
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.DeviceCommunication;
using ElsaFen.LANDENEX.Domain.StudyAnalysis.Models;
using ElsaFen.LANDENEX.Helper.Enum;
using System.Collections.Generic;
using System.Linq;

namespace ElsaFen.LANDENEX.Model
{
    /// <summary>
    /// It maps monitor configuration to study analysis settings
    /// </summary>
    public static class MonitorConfigurationMapper
    {
        /// <summary>
        /// The caller must provide a version array with at least one element, because Version drops
        /// the first element; an empty array makes the string constructor throw.
        /// </summary>
        public static LANDENEXMonitorConfigurationSettings GetMonitorConfigurationSettings(
            ref TM250Params tM250Params, 
            MonitorConfigurationParameters monitorConfiguration,
            List<BPRecord> brachialBPData)
        {
            // Numeric and boolean values are stored as text through ToString, so consumers get
            // strings such as "True" or "3" rather than typed values.
            var landenexMonitorConfigurationSettings = new LANDENEXMonitorConfigurationSettings
            {
                Version = new string(tM250Params.downloadParams.version, 1, tM250Params.downloadParams.version.Length-1),
                IntervalType = tM250Params.uploadParams.dithering_mode.ToString(),
                ManualReading = tM250Params.uploadParams.buttonA_mode.ToString(),
                DayNightButton = tM250Params.uploadParams.buttonB_mode.ToString(),
                EventMarking = tM250Params.uploadParams.buttonC_mode.ToString(),
                RetryAttempts = tM250Params.uploadParams.bp_retry_mode.ToString(),
                DisplayResults = tM250Params.uploadParams.display_enable.ToString(),
                MinTimeBetweenReading = tM250Params.uploadParams.Minimum_Time_Between_Readings.ToString(),
                AudibleAlerts = tM250Params.uploadParams.beeper_mode.ToString(),
                MaxPressure = tM250Params.uploadParams.max_pressure.ToString(),
                InitialPressure = tM250Params.uploadParams.init_Pressure.ToString(),
                ConfigByte = tM250Params.uploadParams.config_byte.ToString(),
                SiteNumber = monitorConfiguration.SiteNumber.ToString(),
                StudyNumber = monitorConfiguration.StudyNumber,
                IsQualityControlAdded = monitorConfiguration.IsQualityControlSelected.ToString(),
                AdvanceType = tM250Params.uploadParams.dithering_mode.ToString(),
                StartStudyInFiveMinutes = tM250Params.scheduler_on.ToString(),
                DeviceModel = monitorConfiguration.DeviceModel,
                DeviceSerialNumber = monitorConfiguration.DeviceSerialNumber,
                FirmwareVersionUI = monitorConfiguration.FirmwareVersionUI,
                FirmwareVersionBP = monitorConfiguration.FirmwareVersionBP,
                FirmwareVersionCBP = monitorConfiguration.FirmwareVersionCBP,
                FirmwareVersionSafety = monitorConfiguration.FirmwareVersionSafety,
                CbpLockoutPeriod = monitorConfiguration.CbpLockoutPeriod.ToString(),
                IsCbpEnabledStatus = monitorConfiguration.IsCbpEnabledStatus.ToString(),
                IsIncludeCbpStatus = monitorConfiguration.IsIncludeCbpStatus.ToString(),
                BluetoothEnabledStatus = monitorConfiguration.BluetoothEnabledStatus.ToString(),
                SphygmoCor = GetSphygmoCorFlag(ref tM250Params)
            };

            // The quality-control data depends only on the configuration and the BP readings, and
            // the dose-response data depends only on the schedule. Neither helper reads what the
            // other writes, so their order does not matter.
            FillQualityControlData(monitorConfiguration, brachialBPData, landenexMonitorConfigurationSettings);
            FillDoseResponseData(ref tM250Params, landenexMonitorConfigurationSettings);

            return landenexMonitorConfigurationSettings;
        }

        /// <summary>
        /// Builds a new DoseResponseSequences collection on each call, replacing any existing one.
        /// </summary>
        private static void FillDoseResponseData(ref TM250Params tM250Params, LANDENEXMonitorConfigurationSettings landenexMonitorConfigurationSettings)
        {
            landenexMonitorConfigurationSettings.DoseResponseSequences = new System.Collections.ObjectModel.Collection<ElsaFen.LANDENEX.Helper.LANDENEXDoseResponseSequence>();
            // Only schedule slots 26 through 29 are read, so the schedule must hold at least 30
            // entries or indexing throws. At most four sequences can be produced.
            for (int i = 26; i < 30; i++)
            {
                // A slot is kept only when flags and good are both exactly 1. Any other value
                // skips it without adding a placeholder, so positions in the list do not match
                // slot numbers.
                if ((tM250Params.schedule[i].flags == 1) && tM250Params.schedule[i].good == 1)
                {
                    // The central BP index is the product of the two interval fields. For example,
                    // interval 2 with cbpInterval 3 gives 6, and a cbpInterval of 0 gives 0.
                    landenexMonitorConfigurationSettings.DoseResponseSequences.Add(new ElsaFen.LANDENEX.Helper.LANDENEXDoseResponseSequence
                    {
                        DoseResponseDuration = (tM250Params.schedule[i].flags == 1 && tM250Params.schedule[i].good == 1) ? tM250Params.schedule[i].hour : 0,
                        BrachialBPIntervalIndex = (int)tM250Params.schedule[i].interval,
                        CentralBPIntervalIndex = (tM250Params.schedule[i].interval * tM250Params.schedule[i].cbpInterval),
                    });
                }
            }
        }

        /// <summary>
        /// Writes nothing at all when quality control is not selected, so every QC field keeps its
        /// initial value.
        /// </summary>
        private static void FillQualityControlData(MonitorConfigurationParameters monitorConfiguration, List<BPRecord> brachialBPData, LANDENEXMonitorConfigurationSettings landenexMonitorConfigurationSettings)
        {
            if (monitorConfiguration.IsQualityControlSelected)
            {
                landenexMonitorConfigurationSettings.QualityControlChecksumMatched = monitorConfiguration.QualityControlChecksumMatched;
                landenexMonitorConfigurationSettings.QCReviewPeriodEnd = monitorConfiguration.QCReviewPeriodEnd;
                landenexMonitorConfigurationSettings.QCReviewPeriodStart = monitorConfiguration.QCReviewPeriodStart;
                landenexMonitorConfigurationSettings.ReadingCapturePercent = monitorConfiguration.ScheduledReadingsCaptured.ToString();
                landenexMonitorConfigurationSettings.ReadingCapturePerHour = monitorConfiguration.ReadingsCapturedPerHour.ToString();
                landenexMonitorConfigurationSettings.HoursReading = monitorConfiguration.HoursContainingReadings.ToString();

                // The statistics model is disposed when this block ends, even if
                // GetQualityControlResults throws.
                using (var statisticsCalculationsModel = new StatisticsCalculationsModel())
                {
                    var qualityControlResults = statisticsCalculationsModel.GetQualityControlResults(monitorConfiguration, brachialBPData);
                    // A null or empty result list leaves the three result flags unassigned. This
                    // is different from false, which means the result list was present but the
                    // criterion was missing or not met.
                    if (qualityControlResults != null && qualityControlResults.Count > 0)
                    {
                        var qcResult = qualityControlResults.FirstOrDefault(x => x.QualityControlParameter == ElsaFen.LANDENEX.Helper.QualityControlParameter.MinimumOverallPercentageOfValidReadings);
                        // A missing parameter and an unsatisfied criterion both give false. Only a
                        // matching entry whose IsCriteriaSatisfied is true gives true.
                        landenexMonitorConfigurationSettings.ScheduledReadingCapturedResult = new bool?(qcResult != null && qcResult.IsCriteriaSatisfied);
                        qcResult = qualityControlResults.FirstOrDefault(x => x.QualityControlParameter == ElsaFen.LANDENEX.Helper.QualityControlParameter.MinimumNumberOfValidReadingsRequiredPerHour);
                        landenexMonitorConfigurationSettings.ReadingsRequiredPerHourResult = new bool?(qcResult != null && qcResult.IsCriteriaSatisfied);
                        qcResult = qualityControlResults.FirstOrDefault(x => x.QualityControlParameter == ElsaFen.LANDENEX.Helper.QualityControlParameter.MinimumNumberOfHoursContainingValidReadings);
                        landenexMonitorConfigurationSettings.HoursContainingValidReadingsResult = new bool?(qcResult != null && qcResult.IsCriteriaSatisfied);
                    }
                }
            }
        }

        /// <summary>
        /// Returns "1" when any schedule entry has a positive cbpInterval. Unlike the dose-response
        /// helper, it checks every slot rather than only slots 26 through 29. An empty schedule
        /// gives "0".
        /// </summary>
        private static string GetSphygmoCorFlag(ref TM250Params tM250Params)
        {
            return tM250Params.schedule.Any((TM250ScheduleTableEntry s) => s.cbpInterval > 0) ? "1" : "0";
        }
    }
}
