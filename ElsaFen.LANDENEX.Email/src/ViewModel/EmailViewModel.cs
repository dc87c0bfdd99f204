using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Mail;
using System.Windows;
using System.Windows.Threading;
using ElsaFen.LANDENEX.AppConfig;
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
using ElsaFen.LANDENEX.Configuration;
using ElsaFen.LANDENEX.Configuration.View;
using ElsaFen.LANDENEX.Configuration.ViewModel;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Email.Emailers;
using ElsaFen.LANDENEX.Email.Interface;
using ElsaFen.LANDENEX.Email.Properties;
using ElsaFen.LANDENEX.Export.Exporters;
using ElsaFen.LANDENEX.Export.Exporters.Exceptions;
using ElsaFen.LANDENEX.Export.Helpers;
using ElsaFen.LANDENEX.Export.ViewModel;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.ProgramTemplate.View;
using ElsaFen.LANDENEX.ProgramTemplate.ViewModel;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;
using ElsaFen.LANDENEX.WindowLauncher;

namespace ElsaFen.LANDENEX.Email.ViewModel
{
    /// <summary>
    /// View model for the email UI.
    /// </summary>
    public class EmailViewModel : ViewModelBase
    {
        /// <summary>
        /// This field stores the value for encryption and password prompt.
        /// </summary>
        private ExporterFactory _exporterFactory;

        /// <summary>
        /// Field represent the EmailOption.
        /// </summary>
        private readonly EmailOption mEmailOption;

        /// <summary>
        /// This class having constant TEMPLATEEXTENSION field.
        /// </summary>
        private const string TEMPLATEEXTENSION = ".ptf";

        /// <summary>
        /// Email attachment collection.
        /// </summary>
        private ObservableCollection<Attachment> mAttachments;

        /// <summary>
        /// Email contract interface
        /// </summary>
        public IEmail EmailContract { get; set; }

        /// <summary>
        /// Field represent the EmailContainer
        /// </summary>
        private ViewModelHelper.Configuration.EmailContainer mEmailContainer;

        /// <summary>
        /// Field represents the configuration required field empty or not.
        /// True - Empty
        /// False - Not empty
        /// </summary>
        private bool mIsConfigurationRequiredFieldEmpty;

        /// <summary>
        /// Email recipients
        /// </summary>
        private string mRecipients;

        /// <summary>
        /// Email subject
        /// </summary>
        private string mSubjet;

        /// <summary>
        /// Email message.
        /// </summary>
        private string mMessage;
     
        /// <summary>
        /// To manage the email attachment
        /// </summary>
        private RelayCommand mAttachCommand;

        /// <summary>
        /// Represents send relay command.
        /// </summary>
        private RelayCommand mSend;

        /// <summary>
        /// Represents Email configuration relay command.
        /// </summary>
        private RelayCommand mConfigurationCommand;

        /// <summary>
        /// Represents close command relay command.
        /// </summary>
        private RelayCommand mCloseCommand;

        /// <summary>
        /// Email CommandEvent Method
        /// </summary>
        public RelayCommand AttachCommand
        {
            get
            {
                return mAttachCommand ?? (mAttachCommand = new RelayCommand(p => ExecuteAttachment(), CanExecuteAttachment));
            }
        }

        /// <summary>
        /// Method which checks enable or diable condition for Email
        /// </summary>
        /// <returns>Return boolean value</returns>
        private bool CanExecuteAttachment()
        {
            return mEmailOption != EmailOption.DisplayedFile;
        }

        /// <summary>
        /// Email CommandEvent Method
        /// </summary>
        public RelayCommand Send
        {
            get
            {
                return mSend ?? (mSend = new RelayCommand(p => ExecuteSend(), CanExecuteSend));
            }
        }

        /// <summary>
        /// Email configuration command event method.
        /// </summary>
        public RelayCommand ConfigurationCommand
        {
            get
            {
                return mConfigurationCommand ?? (mConfigurationCommand = new RelayCommand((p) => ExecuteConfiguration()));
            }
        }

        /// <summary>
        /// Email close command event method.
        /// </summary>
        public RelayCommand CloseCommand
        {
            get
            {
                return mCloseCommand ?? (mCloseCommand = new RelayCommand(p => ExecuteClose()));
            }
        }    
        
        /// <summary>
        /// Email collection
        /// </summary>
        public ObservableCollection<Attachment> Attachments
        {
            get
            {
                return mAttachments;
            }

            set
            {
                mAttachments = value;
                SetProperty(ref mAttachments, value, "Attachments");
            }
        }

        /// <summary>
        /// Recipients name
        /// </summary>
        public string Recipients
        {
            get
            {
                return this.mRecipients;
            }

            set
            {
                this.mRecipients = value;
                SetProperty(ref this.mRecipients, value, "Recipients");
            }
        }

        /// <summary>
        /// Email subject
        /// </summary>
        public string Subjet
        {
            get
            {
                return mSubjet;
            }

            set
            {
                mSubjet = value;
                SetProperty(ref mSubjet, value, "Subjet");
            }
        }

        /// <summary>
        /// Message / text message
        /// </summary>
        public string Message
        {
            get
            {
                return this.mMessage;
            }

            set
            {
                this.mMessage = value;
                SetProperty(ref this.mMessage, value, "Message");
            }
        }

        /// <summary>
        /// To enable Send Button.
        /// </summary>
        public bool IsButtonEnabled
        {
            get
            {
                return isButtonEnabled;
            }

            set
            {
                isButtonEnabled = value;
                SetProperty(ref isButtonEnabled, value, "IsButtonEnabled");
            }
        }

        /// <summary>
        /// Field to display IsButton Enabled property.
        /// </summary>
        private bool isButtonEnabled = true;


        #region public Methods

        /// <summary>
        /// Overridden property which directs to the email Helper file id in HTML.
        /// </summary> 
        public override string HelpId
        {
            get
            {
                return "00044";
            }
        }
        #endregion

        #region internalMethods
        /// <summary>
        /// Initializes a new instance of the EmailViewModel class.
        /// </summary>
        /// <param name="emailOption"> Represents EmailOption enum.</param>
        /// <param name="emailContainer">Represents ViewModelHelper.Configuration.EmailContainer, if not then initialize it from landenex configuration instance.</param>
        public EmailViewModel(EmailOption emailOption, ViewModelHelper.Configuration.EmailContainer emailContainer = null)
        {
            Attachments = new ObservableCollection<Attachment>();
            mEmailOption = emailOption;
            mEmailContainer = emailContainer ?? LandenexConfiguration.Instance.LandenexEmail;
            InitExportFactory();
        }

        /// <summary>
        /// This method used to initialize export factory fields.
        /// </summary>
        private void InitExportFactory()
        {
            _exporterFactory = new ExporterFactory(LandenexConfiguration.Instance.LandenexExport.ExportEncryptionContainer);
            _exporterFactory.Prompt += () => WpfInputBox.PromptPassword(Resources.EncryptionPasswordPrompt_Content, Resources.EncryptionPasswordPrompt_Title);
        }

        /// <summary>
        /// This method to load email data. 
        /// To load email recipients, subject and message
        /// </summary>
        public void LoadData()
        {
            if (mEmailContainer != null)
            {
                Recipients = mEmailContainer.Recipients;
                Subjet = mEmailContainer.Subject;
                var userMailAddress = string.IsNullOrWhiteSpace(mEmailContainer.UserMailAddress) ? "[email address]" : mEmailContainer.UserMailAddress;
                Message = mEmailContainer.Message.Replace("[email address]", userMailAddress);
            }

            switch (mEmailOption)
            {
                case EmailOption.DisplayedFile:
                    LoadDataFromFile();
                    break;
                case EmailOption.FromDatabase:

                case EmailOption.ProgrammingTemplate:
                    ExecuteAttachment();
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// To load email data from file.
        /// </summary>
        private void LoadDataFromFile()
        {
            var patients = new Patients
            {
                PatientFirstName = ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientFirstName,
                PatientLastName = ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientLastName,
                PatientMiddleName = ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientMiddleName,
                Id = ABPStudyDataHelper.Instance.LANDENEXPatientProgram.LandenexPatientID,
                StudyName = ABPStudyDataHelper.Instance.LANDENEXPatientProgram.StudyName
            };
            var patientStudy = new PatientStudy { PatientProgramId = ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientProgramID };
            patients.Studies.Add(patientStudy);
            LoadAttachments(patients);

        }

        /// <summary>
        /// This method used to get all the attached patient details.
        /// </summary>
        /// <returns>Collection of patient id</returns>
        private Collection<string> GetAttachedPatientStudies()
        {
            var attachedPatients = new Collection<string>();

            foreach (var attchment in Attachments)
            {
                attachedPatients.Add(attchment.PatientID);
            }

            return attachedPatients;
        }

        /// <summary>
        /// This method used to execute close functionality.
        /// </summary>
        private void ExecuteClose()
        {
            try
            {
                RaiseClose(sender: null, args: new EventArgs());
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXViewModelException(exception);
            }
        }

        /// <summary>
        /// This method shows configuration window.
        /// </summary>
        /// <returns>True if there any configuration else returns false.</returns>
        public bool DisplayConfiguration()
        {
            try
            {
                var childWindow = new ChildWindowLauncherFacade();
                var configurationViewModel = new CustomConfigurationViewModel();
                var model = new ConfigurationModel();
                configurationViewModel.LoadConfiguration(ConfigSection.EMAIL, model.GetPreviousConfiguration(), this.mEmailContainer);
                var windowTitle = new LocalizationData("Configuration_Name_0", "Configuration Name {0}", typeof(Properties.Resources));
                string title = string.Format(windowTitle.Value.ToString(), LandenexConfiguration.Instance.ConfigurationName);
                configurationViewModel.ConfigurationTabCommand.Execute(ConfigSection.EMAIL);
                childWindow.LaunchChildWindow(title, configurationViewModel, new CustomConfigurationView());
                childWindow.UnSubscribeEvents(configurationViewModel);
                return !configurationViewModel.IsCancelConfiguration;
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXException(exception);
            }
        }


        /// <summary>
        /// This method executes when configuration command gets clicked.
        /// </summary>
        private void ExecuteConfiguration()
        {
            if (this.EmailContract != null)
            {
                this.mEmailContainer.Recipients = this.mRecipients;
                this.mEmailContainer.Message = this.mMessage;
                this.mEmailContainer.Subject = this.mSubjet;

                if (this.DisplayConfiguration())
                {
                    this.mEmailContainer = LandenexConfiguration.Instance.LandenexEmail;
                    this.Recipients = this.mEmailContainer.Recipients;
                    this.Subjet = this.mEmailContainer.Subject;
                    this.Message = this.mEmailContainer.Message;
                }

                InitExportFactory();
            }
        }

        /// <summary>
        /// This method used to identify the display attachment option.
        /// </summary>
        private void ExecuteAttachment()
        {
            if (mEmailOption == EmailOption.FromDatabase || mEmailOption == EmailOption.DisplayedFile)
            {
                AreAnyAttachmentsForPatient();
            }
            else if (mEmailOption == EmailOption.ProgrammingTemplate)
            {
                AreAnyAttachmentsForProgramTemplate();
            }
        }

        /// <summary>
        /// To determine are there any attachments for patient
        /// </summary>
        /// <returns>Return true if any attachment</returns>
        private bool AreAnyAttachmentsForPatient()
        {
            Collection<Patients> displayedPatients = DisplayOpenFile();

            bool areAnyAttachments = (displayedPatients != null) && (displayedPatients.Count > 0);

            if (areAnyAttachments)
            {
                Attachments.Clear();

                foreach (Patients patient in displayedPatients)
                {
                    LoadAttachments(patient);
                }
            }

            return areAnyAttachments;
        }

        /// <summary>
        /// To determine are there any attachments for program template
        /// </summary>
        /// <returns>Return true if any attachment</returns>
        private bool AreAnyAttachmentsForProgramTemplate()
        {
            var displayedPatients = DisplayProgramTemplates();

            var areAnyAttachments = (displayedPatients != null) && (displayedPatients.Count > 0);

            if (areAnyAttachments)
            {
                Attachments.Clear();

                foreach (ProgramTemplate.ProgramTemplate progranTemplate in displayedPatients)
                {
                    LoadTemplateAttachments(progranTemplate);
                }
            }
            return areAnyAttachments;
        }

        /// <summary>
        /// This method used to load attachments.
        /// </summary>
        /// <param name="patient">Patients instance.</param>
        private void LoadAttachments(Patients patient)
        {
            var attachment = new Attachment();
            var patientId = string.Empty;

            if (!string.IsNullOrWhiteSpace(patient.ActualPatientId))
            {
                patientId = patient.ActualPatientId;
            }
            else if (ABPStudyDataHelper.Instance.LANDENEXPatientProgram != null && !string.IsNullOrWhiteSpace(ABPStudyDataHelper.Instance.LANDENEXPatientProgram.ExternalPatientID))
            {
                patientId = ABPStudyDataHelper.Instance.LANDENEXPatientProgram.ExternalPatientID;
            }

            var fileName = ExportHelper.FormatFileName(patient.Name, patientId);

            attachment.FileName = fileName;

            attachment.Header = fileName;

            attachment.PatientID = patient.Id.ToString();

            foreach (PatientStudy item in patient.Studies)
            {
                attachment.PatientProgramIds.Add(item.PatientProgramId);
            }
            Attachments.Add(attachment);
        }

        /// <summary>
        /// This method used to load attachments.
        /// </summary>
        /// <param name="programTemplate">ProgramTemplate instance.</param>
        private void LoadTemplateAttachments(ProgramTemplate.ProgramTemplate programTemplate)
        {
            var attachment = new Attachment();

            var fileName = programTemplate.ProgramName + TEMPLATEEXTENSION;

            attachment.FileName = fileName;

            attachment.Header = fileName;

            attachment.PatientID = programTemplate.ProgramName;

            Attachments.Add(attachment);
        }

        /// <summary>
        /// To execute the send.
        /// </summary>
        private void ExecuteSend()     
        {
            try
            {
                string message;
                if (ValidateData(out message))
                {
                    Emailer emailer = MakeEmailer();

                    emailer.Message = this.Message;
                    emailer.Recipients = this.Recipients.Split(';');
                    emailer.Subject = this.Subjet;
                    SendMail(emailer);
                }
                else
                {
                    this.DisplayMessage(message);

                    if (mIsConfigurationRequiredFieldEmpty)
                    {
                        this.ExecuteConfiguration();
                    }
                }
            }
            catch (NullPasswordException)
            {
                WpfMessageBox.Show(Resources.ExportPasswordRequiredError_Content, Resources.ExportPasswordRequiredError_Title, messageBoxImage: WpfMessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Makes an emailer.
        /// </summary>
        /// <returns>Emailer instance</returns>
        private Emailer MakeEmailer()
        {
            Emailer emailer = null;

            switch (mEmailOption)
            {
                case EmailOption.DisplayedFile:
                    emailer = new SingleStudyEmailer(mEmailContainer, Attachments[0], _exporterFactory);
                    break;
                case EmailOption.FromDatabase:
                    emailer = new MultipleStudiesEmailer(mEmailContainer, Attachments, _exporterFactory);
                    break;
                case EmailOption.ProgrammingTemplate:
                    emailer = new TemplateEmailer(mEmailContainer, Attachments);
                    break;
                default:
                    break;
            }

            return emailer;
        }

        /// <summary>
        /// This method used to enable the send button.
        /// </summary>
        /// <returns>True if send is enabled.</returns>
        private bool CanExecuteSend()
        {
            if (mEmailOption == EmailOption.DisplayedFile)
            {
                return true;
            }

            return (Attachments != null && Attachments.Count > 0);
        }

        /// <summary>
        /// Represents generic display message.
        /// </summary>
        /// <param name="message">Message param</param>
        private void DisplayMessage(string message)
        {
            if (this.EmailContract != null)
            {
                this.EmailContract.DisplayMessage(message);
            }
        }

        /// <summary>
        /// Represents send mail.
        /// </summary>
        /// <param name="emailer">Email instance</param>
        private void SendMail(Emailer emailer)
        {
            var cursorEvent = new CursorEventArgs { IsBusy = true };
            this.RaiseSetCursor(null, cursorEvent);
            bool isErrorOccured = false;
            string errorMessage = string.Empty;

            try
            {
                this.IsButtonEnabled = false;
                this.ProgressbarVisibility = Visibility.Visible;
                emailer.AttachingFilesToEmail += this.OnAttachingFilesToEmail;
                emailer.SendingEmail += this.OnSendingEmail;
                emailer.Send(mEmailContainer.IsAuthorize);
                cursorEvent.IsBusy = false;
                this.DisplayMessage(Resources.SendSuccessfully);
            }
            catch (SmtpFailedRecipientsException)
            {
                isErrorOccured = true;
                errorMessage = Resources.RecipientNameInvalid;
            }
            catch (SmtpException)
            {
                isErrorOccured = true;
                errorMessage = Resources.MailServerInitializationFail;
            }
            catch (Exception)
            {
                isErrorOccured = true;
                errorMessage = Resources.EmailExceptionMessage;
            }
            finally
            {
                if (isErrorOccured)
                {
                    this.DisplayMessage(errorMessage);

                    var localizationData = new LocalizationData();

                    string localizedErrorMessage = localizationData.GetLocalizedValue("EmailNotSend", "Email not sent\nCheck configuration settings", typeof(Resources));

                    localizedErrorMessage = localizedErrorMessage.Replace("\\n", "\n");

                    this.DisplayMessage(localizedErrorMessage);
                }

                this.IsButtonEnabled = true;
                this.ProgressbarVisibility = Visibility.Collapsed;
                this.ProgressMessage = string.Empty;
                this.CurrentProgress = 0;
                cursorEvent.IsBusy = false;
                this.RaiseSetCursor(null, cursorEvent);
                this.ExecuteClose();
            }
        }

        /// <summary>
        /// Represents attaching files to email.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event argument.</param>
        private void OnAttachingFilesToEmail(object sender, EventArgs e)
        {
            CurrentProgress = 50;
            var localizationData = new LocalizationData("Attachingfiles", "Attaching files", typeof(Resources));
            ProgressMessage = Convert.ToString(localizationData.Value);
        }

        /// <summary>
        /// Represents sending email.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event argument.</param>
        private void OnSendingEmail(object sender, EventArgs e)
        {
            CurrentProgress = 70;
            var localizationData = new LocalizationData("SendingMail", "Sending mail....", typeof(Resources));
            ProgressMessage = Convert.ToString(localizationData.Value);
        }

        /// <summary>
        /// To display export window.
        /// </summary>
        /// <returns>Collection of selected patients</returns>
        private Collection<Patients> DisplayOpenFile()
        {
            var selectedItems = GetAttachedPatientStudies();

            Collection<Patients> displayedItems = null;

            if (EmailContract != null)
            {
                displayedItems = EmailContract.OpenFile(selectedItems);
            }

            return displayedItems;
        }

        /// <summary>
        /// To display programming template window
        /// </summary>
        /// <returns>Returns selected programming template</returns>
        private Collection<ProgramTemplate.ProgramTemplate> DisplayProgramTemplates()
        {
            var selectedItems = GetProgramTemplates();

            Collection<ProgramTemplate.ProgramTemplate> displayedItems = null;

            if (EmailContract != null)
            {
                displayedItems = EmailContract.DisplayTemplates(selectedItems);
            }

            return displayedItems;
        }

        /// <summary>
        /// Gets the he program template for the corresponding attachment.
        /// </summary>
        /// <returns>Program template collection.</returns>
        private Collection<ProgramTemplate.ProgramTemplate> GetProgramTemplates()
        {
            var programTemplates = new Collection<ProgramTemplate.ProgramTemplate>();

            foreach (var attachment in Attachments)
            {
                var template = new ProgramTemplate.ProgramTemplate() { ProgramName = attachment.PatientID, IsSelected = true };
                programTemplates.Add(template);
            }

            return programTemplates;
        }
        /// <summary>
        /// Method that validates recipients details. (e.g. Name, SmtpHost,...)
        /// </summary>
        /// <param name="message">Represents generic message</param>
        /// <returns>If validation fails false else true.</returns>
        private bool ValidateData(out string message)
        {
            mIsConfigurationRequiredFieldEmpty = false;
            message = string.Empty;

            if (string.IsNullOrEmpty(Recipients))
            {
                message = Resources.NoRecipients;
            }
            else if (mEmailContainer != null && string.IsNullOrEmpty(mEmailContainer.SmtpHost))
            {
                message = Resources.NoSmtpHost;
                mIsConfigurationRequiredFieldEmpty = true;
            }
            else if (mEmailContainer != null && string.IsNullOrEmpty(mEmailContainer.UserName))
            {
                message = Resources.UserNameEmpty;
                mIsConfigurationRequiredFieldEmpty = true;
            }
            else if (mEmailContainer != null && string.IsNullOrEmpty(mEmailContainer.UserMailAddress))
            {
                message = Resources.UserMailAddressEmpty;
                mIsConfigurationRequiredFieldEmpty = true;
            }
            return string.IsNullOrEmpty(message);
        }
        #endregion
    }
}
