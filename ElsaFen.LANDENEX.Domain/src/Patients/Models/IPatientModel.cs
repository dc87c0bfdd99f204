/*
 * Declares how patients are created, saved, checked and looked up, plus how an imported patient
 * merges with a stored one. MergeOptions has only two distinct values; the last two names are
 * aliases of the first two.
 */
using System.Collections.Generic;
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.Domain.Patients.Models
{
    public enum MergeOptions
    {
        KeepPatientFromDatabase,
        UseImportedPatient,
        /// <summary>
        /// Equal in value to KeepPatientFromDatabase, so the two names can't be told apart.
        /// </summary>
        KeepOriginalPatientData = KeepPatientFromDatabase,
        UseImportedPatientData = UseImportedPatient
    }

    public interface IPatientModel
    {
        long CreateOrSavePatient(LANDENEXPatient landenexPatient);
        LANDENEXPatient GetPatientByExternalId(string externalPatientId);
        bool SavePatient(LANDENEXPatientProgram theLandenexPatientProgram);
        bool IsPatientInUse(long patientId);
        bool IsExternalPatientIdUnique(long landenexPatientId, string patientId);
        System.Collections.ObjectModel.Collection<string> GetReasonsForTest();
        LANDENEXPatient GetPatientByLandenexPatientID(long landenexPatientId);
        IEnumerable<string> GetGroupNames();
    }
}
