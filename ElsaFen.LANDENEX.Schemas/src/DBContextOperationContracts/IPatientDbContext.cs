/*
 * Contract of the patient context. The models (Model) reach the database through it without
 * depending on the Entity Framework contexts of this assembly.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.Model.DBContextOperationContracts
{
    public interface IPatientDbContext
    {
        bool DeleteStudy(IEnumerable<long> studyIds);
        bool SavePatient(LANDENEXPatientProgram patientWithStudy);
        long CreateOrSavePatient(LANDENEXPatient landenexPatient);
        IEnumerable<string> GetGroupNames();
        int DeletePatient(Collection<long> patientCollection);
        Collection<string> GetReasonsForTest();
        LANDENEXPatient GetPatientByLandenexPatientID(long landenexPatientId);
        bool IsPatientInUse(long patientId);
        bool UpdatePatientInUseFlag(bool value, long patientId);
        bool UnlockAllStudies();
        IEnumerable<PatientIds> GetPatientIds();
    }
}
