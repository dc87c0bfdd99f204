/*
 * Contract of the study context: a whole study with its readings, thresholds, awake/asleep times
 * and two prompt flags. The models (Model) reach the database through it without depending on the
 * Entity Framework contexts of this assembly.
 */
using System;
using System.Collections.Generic;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;

namespace ElsaFen.LANDENEX.Model.DBContextOperationContracts
{
    public interface IABPMStudyDBContext : IDisposable
    {
        LANDENEXPatientProgram GetBPDataByPatientProgramId(long patientProgramId);
        BPThreshold GetBrachialStandardThresholds(BrachialBPStandard brachialBpStandard);
        IList<PatientStudy> GetPatientStudiesByPatientId(long patientId);
        PediatricBpStandard GetPediatricBpStandard(double height, GenderEnum gender, Percentile percentile, PediatricBpReference bpReference);
        BPThreshold GetBrachialBPThreshold(long patientId);
        BPThreshold GetCentralBPThreshold(long patientId);
        BPThreshold GetGlobalBrachialThreshold();
        void UpdateAwakeAsleepTime(string awakeTime, string asleepTime, long patientProgramId, string loggedInUserId);
        void UpdatePatientThresholds(BPThreshold bpThreshold, BPThreshold centralThreshold, long patientId, string loggedInUserId);
        bool GetPromptBeforeTimeSliceCreation();
        void SetPromptBeforeTimeSliceCreation(bool showMessage);
        bool GetPromptBeforeCustomEncryptionImport();
        void SetPromptBeforeCustomEncryptionImport(bool showMessage);
    }
}
