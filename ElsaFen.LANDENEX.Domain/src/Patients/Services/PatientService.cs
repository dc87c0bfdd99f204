/*
 * Reports whether a patient is held elsewhere: the model's in-use answer counts only when that
 * patient is not the one whose study is already open here, so equal IDs always give false.
 */
using ElsaFen.LANDENEX.Domain.Patients.Models;

namespace ElsaFen.LANDENEX.Domain.Patients.Services
{
    public class PatientService
    {
        private readonly IPatientModel _patientModel;
        public PatientService(IPatientModel patientModel)
        {
            _patientModel = patientModel;
        }

        public bool IsPatientInUse(long patientToBeOpenedId, long currentPatientWithStudyOpenedId)
        {
            return _patientModel.IsPatientInUse(patientToBeOpenedId) && patientToBeOpenedId != currentPatientWithStudyOpenedId;
        }
    }
}
