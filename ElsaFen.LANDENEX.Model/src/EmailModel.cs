/*
 * Reads a patient program's blood-pressure data and reads or saves stored program configuration
 * templates by handing each call to an ABPMStudyModel or to a program-monitor database context,
 * both created once in the constructor. Each method passes its argument straight through and
 * returns the delegate's result unchanged, and nothing is cached here.
 */
using System.Collections.Generic;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Model.DBContextFactory;
using ElsaFen.LANDENEX.Model.DBContextOperationContracts;

namespace ElsaFen.LANDENEX.Model
{
    /// <summary>
    /// Model of EmailHelper class
    /// </summary>
    public class EmailModel
    {
        #region Constructor

        public EmailModel()
        {
            studyModel = new ABPMStudyModel();
            // The context comes from DbContextFactory rather than being built here, so the factory
            // decides which implementation is used.
            m_programMonitorDBContext = DbContextFactory.GetProgramMonitorDBContext();
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// Get decrypted patient program data
        /// </summary>
        /// <param name="patientProgramId"></param>
        /// <returns></returns>
        public LANDENEXPatientProgram GetPatientProgramDecryptedData(long patientProgramId)
        {
            return studyModel.GetPatientBPbyPatientProgram(patientProgramId);
        }

        /// <summary>
        /// Get program configuration templates names
        /// </summary>
        /// <returns></returns>
        public IEnumerable<string> GetProgramConfigurationTemplatesNames()
        {
            return m_programMonitorDBContext.GetProgramTemplateNames();
        }

        /// <summary>
        /// Get program configuration template
        /// </summary>
        /// <returns></returns>
        public ProgramConfigurationTemplate GetProgramConfigurationTemplate(
            string templateName)
        {
            return m_programMonitorDBContext.GetProgramTemplate(templateName);
        }

        /// <summary>
        /// Save program configuration template
        /// </summary>
        /// <returns></returns>
        public bool SaveProgramConfigurationTemplate(
            ProgramConfigurationTemplate programConfigurationTemplate)
        {
            // The template is saved under the id of the user currently logged in through
            // AuthEngine, so a user has to be signed in before this is called; the bool from the
            // context is returned as is.
            return m_programMonitorDBContext.SaveProgramTemplate(programConfigurationTemplate,
                                                           AuthEngine.Instance.LANDENEXLoggedInUser.UserId);
        }

        #endregion

        #region Member Variables

        private readonly ABPMStudyModel studyModel;
        private readonly IProgramMonitorDBContext m_programMonitorDBContext;

        #endregion
    }
}
