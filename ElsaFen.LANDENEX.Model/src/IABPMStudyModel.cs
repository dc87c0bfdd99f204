/*
 * Declares the study operations: reading a study by patient program id, standard brachial and
 * pediatric thresholds, two prompt flags with getters and setters, time slice changes and
 * threshold reading and updating.
 */
using System;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;

namespace ElsaFen.LANDENEX.Model
{
    /// <summary>
    /// Study, threshold and time slice operations of ABPMStudyModel.
    /// </summary>
    public interface IABPMStudyModel
    {
        LANDENEXPatientProgram GetPatientBPbyPatientProgram(long patientProgramId);

        BPThreshold GetStandardBrachialThresholds(BrachialBPStandard brachialBPStandard);

        bool GetPromptBeforeTimeSliceCreation();

        bool GetPromptBeforeCustomEncryptionImport();

        void SetPromptBeforeTimeSliceCreation(bool showMessage);

        void SetPromptBeforeCustomEncryptionImport(bool showMessage);

        PediatricBpStandard GetPediatricBpStandard(double height, GenderEnum gender, Percentile percentile, PediatricBpReference bpReference);

        /// <summary>
        /// Time slices, like the awake and asleep times below, are keyed by the patient program id,
        /// while the threshold methods take a patient id.
        /// </summary>
        void AddTimeSlice(TimeSlice newTimeSlice, long patientProgramId);

        void UpdateTimeSlice(TimeSlice timeSlice, long patientProgramId);

        void DeleteTimeSlice(TimeSlice timeSlice, long patientProgramId);

        BPThreshold GetBPThresholds(long patientId);

        BPThreshold GetCentralBPThresholds(long patientId);

        BPThreshold GetGlobalBpThresholds();

        /// <summary>
        /// Both threshold sets are passed together in one call for one patient.
        /// </summary>
        void UpdateThresholds(BPThreshold bpThreshold, BPThreshold centralThreshold, long patientId);

        void UpdateAwakeAsleepTime(DateTime awakeDateTime, DateTime asleepDateTime, long patientProgramId);
    }
}
