/*
 * Drives the dialog that names a template before it is saved. The constructor loads the names of
 * existing templates once through a ProgramMonitorModel and wires the Save and Cancel commands.
 * Cancel clears TemplateName and closes; Save closes only after ValidateTemplateName accepts the
 * name, so after closing TemplateName is empty on cancel and holds the chosen name on save. Model
 * exceptions pass through unchanged, while any other exception is wrapped in
 * LANDENEXViewModelException.
 */
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.DeviceCommunication;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ProgramMonitor.Properties;
using ElsaFen.LANDENEX.ViewHelper;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.WhiteLabel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElsaFen.LANDENEX.ProgramMonitor.ViewModel
{
    /// <summary>
    /// Represent the logic behind the Edit/Add Template window.
    /// </summary>
    public class SaveTemplateViewModel : ViewModelBase
    {
        #region Instance Variables

        private string m_TemplateName;
        private bool m_TemplateNameTextBoxFocus;

        #endregion Instance Variables

        #region POCO Properties

        /// <summary>
        /// Command to close the dialog without saving
        /// </summary>
        public RelayCommand CancelCommand { get; set; }

        /// <summary>
        /// Command to save the template and close the dialog
        /// </summary>
        public RelayCommand SaveCommand { get; set; }

        /// <summary>
        /// Gets and sets the name associated to the template
        /// </summary>
        public string TemplateName
        {
            get { return m_TemplateName; }
            set
            {
                SetProperty(ref m_TemplateName, value, () => TemplateName);
            }
        }

        public bool TemplateNameTextBoxFocus
        {
            get { return m_TemplateNameTextBoxFocus; }
            set
            {
                SetProperty(ref m_TemplateNameTextBoxFocus, value, () => TemplateNameTextBoxFocus);
            }
        }

        /// <summary>
        /// Gets and sets the list of existing templates in the system
        /// </summary>
        public List<string> ExistingTemplateNames { get; set; }

        #endregion POCO Properties

        /// <summary>
        /// Constructs the class by initializing properties to default values
        /// </summary>
        public SaveTemplateViewModel()
        {
            try
            {
                // Set through the property before anything else, so the name starts as an empty
                // string rather than null.
                TemplateName = string.Empty;
                SaveCommand = new RelayCommand((p) => { ExecuteSaveCommand(); });
                CancelCommand = new RelayCommand((p) => { ExecuteCancelCommand(); });

                // The model gets a new wrapper from the factory; the template list is read only
                // here, so templates added while the dialog is open are not in
                // ExistingTemplateNames.
                ProgramMonitorModel programMonitorModel = new ProgramMonitorModel(new UNutmegdllWrapperFactory().CreateUNutmegdllWrapper());
                ExistingTemplateNames = programMonitorModel.GetProgramTemplates().ToList();
                // Set last, after the template list has loaded.
                TemplateNameTextBoxFocus = true;
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
        }


        #region Private Methods

        private void ExecuteCancelCommand()
        {
            // Cleared before the close event is raised, so any handler reading TemplateName sees
            // an empty string.
            TemplateName = string.Empty;
            this.RaiseClose(this, new EventArgs());
        }

        private void ExecuteSaveCommand()
        {
            // When validation fails the dialog stays open with the name unchanged, so the user can
            // edit it and save again.
            if (ValidateTemplateName())
            {
                this.RaiseClose(this, new EventArgs());
            }
        }

        /// <summary>
        /// Validates the template name to ensure it is unique
        /// </summary>
        /// <returns>true = if valid, false otherwise</returns>
        protected bool ValidateTemplateName()
        {
            try
            {
                bool returnValue = true;

                // List Contains uses default string equality, which is case-sensitive: "Night"
                // does not match an existing "night".
                if (ExistingTemplateNames.Contains(TemplateName))
                {
                    // On a match the user is asked whether to overwrite; only a No answer sets
                    // returnValue false, while Yes keeps it true and allows the overwrite.
                    if (WpfMessageBox.Show(string.Format(LocalizationManager.Instance().Translate("Template_Already_exists_Want_To_Overwrite", "Template_Already_exists_Want_To_Overwrite", typeof(Properties.Resources)).ToString(), TemplateName), null, null, WpfMessageBoxButton.YesNo, WpfMessageBoxImage.None, null) == WpfMessageBoxResult.No)
                    {
                        returnValue = false;
                    }
                }
                // The blank check runs after any prompt; a whitespace-only name such as "  " trims
                // to empty and fails. A null TemplateName makes Trim throw, and the handler below
                // wraps that in LANDENEXViewModelException.
                return returnValue && !(string.IsNullOrEmpty(TemplateName.Trim()));
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
        }
        #endregion Private Methods
    }
}
