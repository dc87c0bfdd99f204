/*
 * Turns one LANDENEXCentralBPData reading into a PatientProgramCentralBPData through a single
 * extension method. RecordId and cIndex are copied unchanged, and every other field passes through
 * StringEmptyIfNull.
 */
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Extensions;

namespace ElsaFen.LANDENEX.Schemas.Extensions
{
    // This class handles the translation of LANDENEXCentralBpData to PatientProgramCentralBPData
    public static class LANDENEXCentralBPDataExtensions
    {
        /// <summary>
        /// Requires a non-null value, since reading its first property on a null receiver throws
        /// NullReferenceException. Each call builds a fresh object and keeps nothing between calls.
        /// </summary>
        public static PatientProgramCentralBPData CreatePatientProgramCentralBPData(this LANDENEXCentralBPData value)
        {
            // Unlike the brachial mapping, no EventCode is set here. AugmentationIndex75 feeds
            // AugmentationIndex_75 and RetryAttempt feeds RetryAttemp. ReadingTime reuses
            // ReadingDate, so both fields carry the same text.
            return new PatientProgramCentralBPData
            {
                RecordID = value.RecordId,
                CIndex = value.cIndex,
                AugmentationPressure = value.AugmentationPressure.StringEmptyIfNull(),
                DebugCode = value.DebugCode.StringEmptyIfNull(),
                DiaryComment = value.DiaryComment.StringEmptyIfNull(),
                Diastolic = value.Diastolic.StringEmptyIfNull(),
                ErrorCode = value.ErrorCode.StringEmptyIfNull(),
                EventFlag = value.EventFlag.StringEmptyIfNull(),
                HeartRate = value.HeartRate.StringEmptyIfNull(),
                MeanArterialPressure = value.MeanArterialPressure.StringEmptyIfNull(),
                PulsePressure = value.PulsePressure.StringEmptyIfNull(),
                ReadingDate = value.ReadingDate.StringEmptyIfNull(),
                ReadingType = value.ReadingType.StringEmptyIfNull(),
                RetryAttemp = value.RetryAttempt.StringEmptyIfNull(),
                Systolic = value.Systolic.StringEmptyIfNull(),
                AugmentationIndex = value.AugmentationIndex.StringEmptyIfNull(),
                AugmentationIndex_75 = value.AugmentationIndex75.StringEmptyIfNull(),
                ReadingTime = value.ReadingDate.StringEmptyIfNull(),
                IsTagged = value.IsTagged.StringEmptyIfNull(),
                QualityControl = value.QualityControl.StringEmptyIfNull(),
            };
        }
    }
}
