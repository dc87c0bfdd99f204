/*
 * Dialog for entering a new name for an imported template. Save adds the "_imp" suffix and looks
 * the result up. If that name exists, the user confirms overwriting or is sent back to edit the
 * name. The status and TemplateName left behind when the dialog closes are what ImportViewModel
 * reads: an Ok status means TemplateName is the chosen base name.
 */
using System;
using System.Security;
using System.Windows.Controls;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Import.Properties;

namespace ElsaFen.LANDENEX.Import.ViewModel
{
    /// <summary>
    /// The view model for Save as template dialog view
    /// </summary>
    public class SaveAsTemplateDialogViewModel : ViewModelBase
    {                
        #region ---------- [Private Variables] --------------

        private string _templateName;
        private bool _templateNameTextBoxFocus;
        
        #endregion
        
        #region  ---------- [Constructor] ---------

        /// <summary>
        /// Initializes a new instance of the <see cref="SaveAsTemplateDialogViewModel"/> class.
        /// </summary>
        public SaveAsTemplateDialogViewModel()
        {
            // A LANDENEXModelException is rethrown as it is; any other exception is wrapped in a
            // LANDENEXViewModelException.
            try
            {
                this.TemplateName = string.Empty;
                // Neither command has a CanExecute, so Save works even with an empty name, which
                // then yields "_imp".
                this.SaveCommand = new RelayCommand(p => this.ExecuteSaveCommand());
                this.CancelCommand = new RelayCommand(p => this.ExecuteCancelCommand());
                // Starts as true so that a view bound to it can focus the name box when the dialog
                // opens.
                this.TemplateNameTextBoxFocus = true;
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

        #endregion
        
        #region ---------- [Public Properties] --------------        

        /// <summary>
        /// Gets or sets Cancel command
        /// </summary>
        public RelayCommand CancelCommand { get; set; }

        /// <summary>
        /// Gets or sets Save command
        /// </summary>
        public RelayCommand SaveCommand { get; set; }
        
        /// <summary>
        /// Gets or sets the Save as template dialog status
        /// </summary>
        public PopUpStatus SaveAsTemplateDialogStatus { get; set; }

        /// <summary>
        /// Gets or sets the TemplateName
        /// </summary>
        public string TemplateName
        {
            get { return this._templateName; }
            // SetProperty stores the value and raises the change notification for the bound text
            // box.
            set { this.SetProperty(ref this._templateName, value, () => this.TemplateName); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether TemplateNameTextBoxFocus is focused
        /// </summary>
        public bool TemplateNameTextBoxFocus
        {
            get { return this._templateNameTextBoxFocus; }
            set { this.SetProperty(ref this._templateNameTextBoxFocus, value, () => this.TemplateNameTextBoxFocus); }
        }

        #endregion
        
        #region -------- [Private Functions] --------

        /// <summary>
        /// Method to execute the Cancel command
        /// </summary>
        private void ExecuteCancelCommand()
        {
            // The status and empty name together tell the caller the rename was cancelled.
            this.SaveAsTemplateDialogStatus = PopUpStatus.Cancel;
            this.TemplateName = string.Empty;
            this.RaiseClose(this, new EventArgs());
        }

        /// <summary>
        /// Method to execute the Save command
        /// </summary>
        private void ExecuteSaveCommand()
        {
            
            // Closes with Ok only when the suffixed name is free, or when the user agrees to
            // overwrite it. Otherwise the dialog stays open with the name cleared.
            var email = new EmailModel();
 
            // For example, "Night" becomes "Night_imp", the same form ImportViewModel adds to the
            // returned name.
            var templateName = $"{this.TemplateName}_{"imp"}";

            var existingTemplate = email.GetProgramConfigurationTemplate(templateName);          

            if (existingTemplate != null && existingTemplate.TemplateID > 0)
            {
                // The message shows the name as typed, without the suffix.
                string templateExistsMessage = string.Format(LocalizationManager.Instance().Translate("Import_Template_Exists", "A template with name {0} already exists. Would you like to overwrite?", typeof (Resources)).ToString(), "'" + this.TemplateName + "'");                

                if (this.ConfirmAndGetNewTemplateName(templateExistsMessage))
                {
                    this.SaveAsTemplateDialogStatus = PopUpStatus.Ok;
                    this.RaiseClose(this, new EventArgs());
                }
            }
            else
            {
                this.SaveAsTemplateDialogStatus = PopUpStatus.Ok;
                this.RaiseClose(this, new EventArgs());
            }            
        }

        /// <summary>
        /// Asks whether to overwrite. Yes returns true. No clears TemplateName and returns false,
        /// so Save leaves the dialog open for a new name.
        /// </summary>
        public bool ConfirmAndGetNewTemplateName(string message)
        {
            var result = false;

            if (WpfMessageBox.Show(message, "Confirm", null, WpfMessageBoxButton.YesNo, WpfMessageBoxImage.None, null) == WpfMessageBoxResult.No)
            {                
                this.TemplateName = string.Empty;
            }
            else
            {
                result = true;
            }

            return result;
        }

        #endregion
    }
}
