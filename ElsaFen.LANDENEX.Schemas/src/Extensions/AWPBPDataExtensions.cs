/*
 * Builds a PatientProgramBrachialBPdata from an AWPBPData reading in a single extension call. Text
 * fields pass through StringEmptyIfNull, while RecordId is carried over unchanged, and no state is
 * kept between calls.
 */
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Extensions;

namespace ElsaFen.LANDENEX.Schemas.Extensions
{
    // This class handles the translation of AWPBPData to PatientProgramBrachialBPdata
    public static class AWPBPDataExtensions
    {
        /// <summary>
        /// value must not be null, because nothing checks the receiver and the first property read
        /// would throw a NullReferenceException.
        /// </summary>
        public static PatientProgramBrachialBPdata CreatePatientProgramBrachialBPdata(this AWPBPData value)
        {
            // ReadingTime is filled from ReadingDate, the same source used for ReadingDate, so
            // both target fields hold one value. RetryAttempt lands in the target's RetryAttemp
            // property.
            return new PatientProgramBrachialBPdata
            {
                AugmentationPressure = value.AugmentationPressure.StringEmptyIfNull(),
                DebugCode = value.DebugCode.StringEmptyIfNull(),
                DiaryComment = value.DiaryComment.StringEmptyIfNull(),
                Diastolic = value.Diastolic.StringEmptyIfNull(),
                ErrorCode = value.ErrorCode.StringEmptyIfNull(),
                EventCode = value.EventCode.StringEmptyIfNull(),
                EventFlag = value.EventFlag.StringEmptyIfNull(),
                HeartRate = value.HeartRate.StringEmptyIfNull(),
                MeanArterialPressure = value.MeanArterialPressure.StringEmptyIfNull(),
                PulsePressure = value.PulsePressure.StringEmptyIfNull(),
                ReadingDate = value.ReadingDate.StringEmptyIfNull(),
                ReadingType = value.ReadingType.StringEmptyIfNull(),
                RetryAttemp = value.RetryAttempt.StringEmptyIfNull(),
                Systolic = value.Systolic.StringEmptyIfNull(),
                RecordID = value.RecordId,
                ReadingTime = value.ReadingDate.StringEmptyIfNull(),
                IsTagged = value.IsTagged.StringEmptyIfNull(),
                QualityControl = value.QualityControl.StringEmptyIfNull()
            };
        }
    }
}
