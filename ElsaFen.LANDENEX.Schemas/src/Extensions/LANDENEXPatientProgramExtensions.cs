/*
 * Produces a new LANDENEXPatientProgram from an existing one of the same type. Every text field,
 * from names and address parts through QC settings and notes, passes through StringEmptyIfNull.
 * Dates, ids, thresholds, physicians, Age and the reading, event and sequence collections are
 * assigned unchanged. Nothing those members refer to is duplicated here, so wherever they are
 * reference types, the copy and the source reach the same objects.
 */
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Extensions;

namespace ElsaFen.LANDENEX.Schemas.Extensions
{
    // This class handles the copying of an LANDENEXPatientProgram into a new LANDENEXPatientProgram
    public static class LANDENEXPatientProgramExtensions
    {
        /// <summary>
        /// value must not be null, because its first property read would throw
        /// NullReferenceException. The result is only as complete as the initializer below: any
        /// property of LANDENEXPatientProgram that is not listed gets the type's default rather
        /// than the source's value.
        /// </summary>
        public static LANDENEXPatientProgram CreateLANDENEXPatientProgram(this LANDENEXPatientProgram value)
        {
            // String properties sit in the first block and go through StringEmptyIfNull; all other
            // members sit in the second block and are copied unchanged, so a newly added member
            // must be placed in the matching block. PatientProgramID and LandenexPatientID are
            // carried over, so the copy keeps the identifiers of the source instead of receiving
            // new ones. DoseResponseSequences and DosageResponseSequences are separate members,
            // and both are copied, as are Address and Address1 through Address3.
            return new LANDENEXPatientProgram
            {
                PatientFirstName = value.PatientFirstName.StringEmptyIfNull(),
                PatientLastName = value.PatientLastName.StringEmptyIfNull(),
                PatientMiddleName = value.PatientMiddleName.StringEmptyIfNull(),
                BirthDate = value.BirthDate.StringEmptyIfNull(),
                ExternalPatientID = value.ExternalPatientID.StringEmptyIfNull(),
                GroupName = value.GroupName.StringEmptyIfNull(),
                History = value.History.StringEmptyIfNull(),
                ThresholdType = value.ThresholdType.StringEmptyIfNull(),
                ThresholdAwakeTime = value.ThresholdAwakeTime.StringEmptyIfNull(),
                ThresholdSleepTime = value.ThresholdSleepTime.StringEmptyIfNull(),
                StudyName = value.StudyName.StringEmptyIfNull(),
                StudyNumber = value.StudyNumber.StringEmptyIfNull(),
                SiteNumber = value.SiteNumber.StringEmptyIfNull(),
                Note1 = value.Note1.StringEmptyIfNull(),
                Note2 = value.Note2.StringEmptyIfNull(),
                QCReviewPeriodStart = value.QCReviewPeriodStart.StringEmptyIfNull(),
                QCReviewPeriodEnd = value.QCReviewPeriodEnd.StringEmptyIfNull(),
                QCReadingCapturePercent = value.QCReadingCapturePercent.StringEmptyIfNull(),
                QCReadingCapturePerHour = value.QCReadingCapturePerHour.StringEmptyIfNull(),
                QCHourContainingReadings = value.QCHourContainingReadings.StringEmptyIfNull(),
                AwakeTime = value.AwakeTime.StringEmptyIfNull(),
                SleepTime = value.SleepTime.StringEmptyIfNull(),
                InsuranceID = value.InsuranceID.StringEmptyIfNull(),
                Gender = value.Gender.StringEmptyIfNull(),
                Address = value.Address.StringEmptyIfNull(),
                Phone1 = value.Phone1.StringEmptyIfNull(),
                Phone2 = value.Phone2.StringEmptyIfNull(),
                Race = value.Race.StringEmptyIfNull(),
                Height = value.Height.StringEmptyIfNull(),
                Weight = value.Weight.StringEmptyIfNull(),
                AssuranceId = value.AssuranceId.StringEmptyIfNull(),
                Bed = value.Bed.StringEmptyIfNull(),
                Physician = value.Physician.StringEmptyIfNull(),
                TestReason = value.TestReason.StringEmptyIfNull(),
                PhysicianIntepretations = value.PhysicianIntepretations.StringEmptyIfNull(),
                CurrentMedication = value.CurrentMedication.StringEmptyIfNull(),
                InsuranceStatus = value.InsuranceStatus.StringEmptyIfNull(),
                Address1 = value.Address1.StringEmptyIfNull(),
                Address2 = value.Address2.StringEmptyIfNull(),
                Address3 = value.Address3.StringEmptyIfNull(),
                City = value.City.StringEmptyIfNull(),
                State = value.State.StringEmptyIfNull(),
                PostalCode = value.PostalCode.StringEmptyIfNull(),
                Country = value.Country.StringEmptyIfNull(),
                SpoonedState = value.SpoonedState.StringEmptyIfNull(),
                TestDate = value.TestDate,
                StudyStartDateDate = value.StudyStartDateDate,
                BrachialBPData = value.BrachialBPData,
                CentralBPData = value.CentralBPData,
                CentralWaveformData = value.CentralWaveformData,
                BPDataEventCodes = value.BPDataEventCodes,
                TimeSlices = value.TimeSlices,
                AdditionalTimePeriods = value.AdditionalTimePeriods,
                AwakeSystolicLowThreshold = value.AwakeSystolicLowThreshold,
                AwakeDiastolicLowThreshold = value.AwakeDiastolicLowThreshold,
                AsleepSystolicLowThreshold = value.AsleepSystolicLowThreshold,
                AsleepDiastolicLowThreshold = value.AsleepDiastolicLowThreshold,
                PatientProgramRawDataID = value.PatientProgramRawDataID,
                ReferringPhysician = value.ReferringPhysician,
                InterpretingPhysician = value.InterpretingPhysician,
                BrachialThreshold = value.BrachialThreshold,
                CentralThreshold = value.CentralThreshold,
                MonitorConfigurationSettings = value.MonitorConfigurationSettings,
                DoseResponseSequences = value.DoseResponseSequences,
                Age = value.Age,
                LandenexPreStudyBpReadings = value.LandenexPreStudyBpReadings,
                PatientProgramID = value.PatientProgramID,
                InterpretiveSummary = value.InterpretiveSummary,
                LandenexPatientID = value.LandenexPatientID,
                DosageResponseSequences = value.DosageResponseSequences,
                StudyReference = value.StudyReference
            };
        }
    }
}
