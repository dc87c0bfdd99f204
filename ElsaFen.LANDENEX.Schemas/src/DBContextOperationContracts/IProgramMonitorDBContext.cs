/*
 * Contract of the monitor-programming context: prescriptions and program templates. The models
 * (Model) reach the database through it without depending on the Entity Framework contexts of this
 * assembly.
 */
using System.Collections.Generic;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;

namespace ElsaFen.LANDENEX.Model.DBContextOperationContracts
{
    public interface IProgramMonitorDBContext
    {
        bool AddNewProgramConfiguration(LANDENEXMonitorConfigurationSettings patientProgramPrescribe, IEnumerable<LANDENEXAdditionalTimePeriod> additionalTimePeriods, IEnumerable<LANDENEXDoseResponseSequence> doseResponseSequences);
        IEnumerable<string> GetProgramTemplateNames();
        ProgramConfigurationTemplate GetProgramTemplate(string templateName);
        bool SaveProgramTemplate(ProgramConfigurationTemplate template, string loggedInUserId);
        bool DeleteProgramTemplate(string templateName);
        string GetLastOpenedTemplateName();
        void SetLastOpenedTemplate(long templateId);
    }
}
