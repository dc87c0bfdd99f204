/*
 * Maps one central waveform record to a PatientProgramCentralWaveformBPData and ties it to a
 * patient program through an id the caller supplies. The record's Index and its two waveform
 * members are assigned directly. All remaining fields pass through StringEmptyIfNull, including
 * the timestamp, which is kept as separate Year through Sec parts.
 */
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Extensions;

namespace ElsaFen.LANDENEX.Schemas.Extensions
{
    // This class handles the translation of LANDENEXCentralWaveformBPData to PatientProgramCentralWaveformBPData
    public static class LANDENEXCentralWaveformBPDataExtensions
    {
        /// <summary>
        /// patientProgramId is not read from the source record, so the caller must pass the id of
        /// the owning program, and it is stamped on the result as PatientProgramID. value must not
        /// be null, or the first property read throws.
        /// </summary>
        public static PatientProgramCentralWaveformBPData CreatePatientProgramCentralWaveformBPData(this LANDENEXCentralWaveformBPData value, long patientProgramId)
        {
            // The waveform members change names on the way: MeasuredBrachialData becomes
            // MeasuredBrachialCuffWaveform, and CentralAveragePressurePulseData becomes
            // CentralAveragePressurePulse. No conversion of them happens here, unlike the text
            // fields around them.
            return new PatientProgramCentralWaveformBPData
            {
                PatientProgramID = patientProgramId,
                Index = value.Index,
                Year = value.Year.StringEmptyIfNull(),
                Month = value.Month.StringEmptyIfNull(),
                Day = value.Day.StringEmptyIfNull(),
                Hour = value.Hour.StringEmptyIfNull(),
                Min = value.Min.StringEmptyIfNull(),
                Sec = value.Sec.StringEmptyIfNull(),
                Retry = value.Retry.StringEmptyIfNull(),
                Spare = value.Spare.StringEmptyIfNull(),
                Systolic = value.Systolic.StringEmptyIfNull(),
                Diastolic = value.Diastolic.StringEmptyIfNull(),
                CentralSystolic = value.CentralSystolic.StringEmptyIfNull(),
                CentralDaistolic = value.CentralDaistolic.StringEmptyIfNull(),
                CentralPulsePressure = value.CentralPulsePressure.StringEmptyIfNull(),
                CentralAugmentationPressure = value.CentralAugmentationPressure.StringEmptyIfNull(),
                CentralAugmentationIndex = value.CentralAugmentationIndex.StringEmptyIfNull(),
                CentralAugmentationIndex_75 = value.CentralAugmentationIndex75.StringEmptyIfNull(),
                CentralMeanAttrialPressure = value.CentralMeanAttrialPressure.StringEmptyIfNull(),
                CentralHeartRate = value.CentralHeartRate.StringEmptyIfNull(),
                CentralQualityControl = value.CentralQualityControl.StringEmptyIfNull(),
                CentralErrorCode = value.CentralErrorCode.StringEmptyIfNull(),
                CentralDebugCode = value.CentralDebugCode.StringEmptyIfNull(),
                Spare2 = value.Spare2.StringEmptyIfNull(),
                Spare3 = value.Spare3.StringEmptyIfNull(),
                Checksum = value.Checksum.StringEmptyIfNull(),
                MeasuredBrachialCuffWaveform = value.MeasuredBrachialData,
                CentralAveragePressurePulse = value.CentralAveragePressurePulseData
            };
        }
    }
}
