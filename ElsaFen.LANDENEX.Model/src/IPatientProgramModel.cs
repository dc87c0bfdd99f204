/*
 * Declares saving a patient program with its user id and monitor, reading its monitor
 * configuration by program id, and decrypting a patient.
 */
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.Model
{
    /// <summary>
    /// Study storage operations of PatientProgramModel.
    /// </summary>
    public interface IPatientProgramModel
    {
        /// <summary>
        /// notifyProgress may be omitted and is then false.
        /// </summary>
        long SavePatientProgram(LANDENEXPatientProgram landenexPatientProgram, string userID, PatientProgramMonitor patientProgramMonitor, bool notifyProgress = false);

        LANDENEXMonitorConfigurationSettings GetPatientMonitorConfiguration(long programId);

        LANDENEXPatient DecryptPatient(LANDENEXPatient patient);
    }
}
