/*
 * Contract for comparing two patient records: a yes/no Match, and a PatientReconciliationOutput
 * describing their mismatches.
 */
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.PatientInformation.Services
{
    public interface IPatientReconciliationService
    {
        bool Match(LANDENEXPatient target, LANDENEXPatient source);
        PatientReconciliationOutput DisplayMisMatches(LANDENEXPatient target, LANDENEXPatient source, string sourceText);
    }
}
