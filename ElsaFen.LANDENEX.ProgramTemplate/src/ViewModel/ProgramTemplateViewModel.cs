using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewModelHelper;


namespace ElsaFen.LANDENEX.ProgramTemplate.ViewModel
{
    /// <summary>
    /// Provides the logic for selecting program templates.
    /// </summary>
    public class ProgramTemplateViewModel : ViewModelBase
    {
        #region Member Variables

        private RelayCommand m_OkCommand;
        private RelayCommand m_CancelCommand;
        private Collection<ProgramTemplate> m_ProgramTemplates;

        #endregion
        #region Public Properties

        /// <summary>
        /// Gets/sets the flag that indicates whether ok button was pressed or not.
        /// </summary>
        public bool IsOk { get; set; }

        /// <summary>
        /// Gets the available program templates with their selection state.
        /// </summary>
        public IEnumerable<ProgramTemplate> ProgramTemplates
        {
            get
            {
                return m_ProgramTemplates;
            }
        }

        /// <summary>
        /// Gets the ok command
        /// </summary>
        public RelayCommand OkCommand
        {
            get
            {
                if (m_OkCommand == null)
                    m_OkCommand = new RelayCommand(param => this.ExecuteOkCommand(), param => this.CanExecuteOkCommand());
                return m_OkCommand;
            }
        }

        /// <summary>
        /// Gets the cancel command
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                if (m_CancelCommand == null)
                    m_CancelCommand = new RelayCommand(param => this.ExecuteClose());
                return m_CancelCommand;
            }
        }

        #endregion
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="programTemplates">Program Templates</param>
        public ProgramTemplateViewModel(Collection<ProgramTemplate> programTemplates)
        {
            PopulateProgramTemplates(programTemplates);
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Loads all program templates.
        /// Checks which template has been checked.
        /// </summary>
        /// <param name="selectedProgramTemplates">Current user selected program templates.</param>
        private void PopulateProgramTemplates(Collection<ProgramTemplate> selectedProgramTemplates)
        {
            m_ProgramTemplates = new Collection<ProgramTemplate>();

            IEnumerable<string> names = new EmailModel().GetProgramConfigurationTemplatesNames();

            foreach (string programName in names)
            {
                bool matches = selectedProgramTemplates.FirstOrDefault(item => item.ProgramName.Equals(programName)) != null;

                ProgramTemplate template = new ProgramTemplate
                {
                    ProgramName = programName,
                    IsSelected = matches
                };

                m_ProgramTemplates.Add(template);
            }
        }

        /// <summary>
        /// Executes the OK command.
        /// </summary>
        private void ExecuteOkCommand()
        {
            // Indicate that the "OK" button was pressed
            IsOk = true;

            ExecuteClose();
        }

        /// <summary>
        /// Determines whether the "OK" command can execute
        /// </summary>
        /// <returns>True if one or more program templates has been checked.</returns>
        private bool CanExecuteOkCommand()
        {
            if (ProgramTemplates != null)
            {
                // Whether one or more templates has been checked
                // FirstOrDefault returns null if list is empty
                ProgramTemplate canAdd = ProgramTemplates.FirstOrDefault(c => c.IsSelected);
                return (canAdd != null ? true : false);
            }
            return false;
        }

        /// <summary>
        /// Executes the close command.
        /// </summary>
        private void ExecuteClose()
        {
            try
            {
                RaiseClose(null, new EventArgs());
            }
            catch (LANDENEXModelException)
            {
                throw; // keep original exception's stack trace
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
        }

        #endregion
    }
}
