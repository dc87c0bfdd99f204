/*
 * Base for view models that adds progress bar state, a popup window status, close, help and cursor
 * events, a help command and audit logging on top of the property-change base. The help command
 * reads the help URL from a white-label resource manager. It then either shows the
 * unavailable-connection dialog with that URL or, when online and HelpId is non-empty, opens it
 * through AppHelpManager. Audit logging builds an XML document with user, patient and study header
 * elements plus a body, and passes it with the logged-in user's id to AuditTrailEngine. One
 * LogAudit overload takes a ready body; the other builds a body from changed fields and logs
 * nothing when none changed.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Resources;
using System.Windows;
using ElsaFen.LANDENEX.AuditTrail;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewModelHelper.Properties;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using ElsaFen.LANDENEX.ViewModelHelper.View;
using ElsaFen.LANDENEX.WhiteLabel;

namespace ElsaFen.LANDENEX.ViewModelHelper
{
    /// <summary>
    /// Implements INotifyPropertyChanged and shared MVVM features.
    /// </summary>
    public class ViewModelBase : NotifyPropertyChangedBase, IClosablePopupWindow
    {
        /// <summary>
        /// Static, so one resource manager built over the generated Resources type serves every
        /// view model.
        /// </summary>
        private static readonly ResourceManager _resources = new WhitelabelResourceManager(typeof(Resources));

        #region Constructors
        /// <summary>
        /// HelpCommand can execute only while IsHelpEnable is true, which starts true here.
        /// ApplicationVersion is read once per instance.
        /// </summary>
        protected ViewModelBase()
        {
            ProgressbarVisibility = Visibility.Collapsed;
            IsHelpEnable = true;
            ApplicationVersion = GetApplicationVersion();
            HelpCommand = new RelayCommand(p => ExecuteShowHelp(),
                                               p => CanHelpExecute());
        }
        #endregion

        #region Fields
        [XmlIgnore]
        private Visibility _progressbarVisibility;
        [XmlIgnore]
        private string _progressMessage;
        /// <summary>
        /// A maximum of 100 lets CurrentProgress be used as a percentage until a caller sets
        /// another maximum.
        /// </summary>
        [XmlIgnore]
        private double _maximunProgress = 100;
        [XmlIgnore]
        private double _currentProgress;
        /// <summary>
        /// Always empty, and the base HelpId returns it, so only a derived class overriding HelpId
        /// lets the online help branch open anything.
        /// </summary>
        [XmlIgnore]
        private readonly string m_HelpId = string.Empty;
        
        private PopUpStatus _windowStatus;
        #endregion

        #region Delegates and Events
        [XmlIgnore]
        public RelayCommand HelpCommand { get; set; }
        public event EventHandler Close;
        public event EventHandler<HelpEventArgs> ShowHelp;
        public event EventHandler<CursorEventArgs> SetCursor;
        #endregion

        #region Event Invocator
        protected void RaiseClose(object sender, EventArgs args)
        {
            if (Close != null)
                Close(sender, args);
        }

        protected void RaiseShowHelp(object sender, HelpEventArgs e)
        {
            if (ShowHelp != null)
            {
                ShowHelp(sender, e);
            }
        }

        protected void RaiseSetCursor(object sender, CursorEventArgs eventArgument)
        {
            if (SetCursor != null)
                SetCursor(sender, eventArgument);
        }
        #endregion

        #region Behavioral Commands
        /// <summary>
        /// Help Command.
        /// </summary>
        private void ExecuteShowHelp()
        {
            // The URL is read first so both branches use the same value. HelpId is only tested for
            // emptiness and does not change which URL opens.
            var helpUrl = _resources.GetString(@"HelpUrl");
            // Check for an active internet connection.
            if (!InternetConnectionHelper.IsConnectedToInternet())
            {
                var view = new UnavailableInternetConnectionView(helpUrl);
                // ShowDialog blocks until the user closes the dialog.
                view.ShowDialog();
            }
            else
            {
                // When online with an empty HelpId, the command does nothing.
                if (!string.IsNullOrEmpty(HelpId))
                {
                    AppHelpManager.Instance.ShowHelp(helpUrl);
                }
            }
        }


        protected void SetBusyCursor(bool isBusy)
        {
            // Invoke runs synchronously on the UI thread, so this can be called from a worker
            // thread. SetCursor handlers still run on the UI thread while the caller waits.
            Application.Current.Dispatcher.Invoke(
                        new Action(() =>
                        {

                            CursorEventArgs eventArgument = new CursorEventArgs
                            {
                                IsBusy = isBusy
                            };
                            RaiseSetCursor(null, eventArgument);
                        }));
        }

        #region CanExcuteControll
        private bool CanHelpExecute()
        {
            return IsHelpEnable;
        }

        #endregion

        #endregion

        #region Public Properties

        [XmlIgnore]
        public virtual string HelpId
        {
            get { return m_HelpId; }
        }
        [XmlIgnore]
        public string ApplicationVersion { get; set; }
        [XmlIgnore]
        public bool IsHelpEnable { get; set; }
        public Visibility ProgressbarVisibility
        {
            get { return _progressbarVisibility; }
            set { SetProperty(ref _progressbarVisibility, value, () => ProgressbarVisibility); }
        }
        [XmlIgnore]
        public string ProgressMessage
        {
            get { return _progressMessage; }
            set { SetProperty(ref _progressMessage, value, () => ProgressMessage); }
        }
        [XmlIgnore]
        public double CurrentProgress
        {
            get { return _currentProgress; }
            set { SetProperty(ref _currentProgress, value, () => CurrentProgress); }
        }
        [XmlIgnore]
        public double MaximunProgress
        {
            get { return _maximunProgress; }
            set { SetProperty(ref _maximunProgress, value, () => MaximunProgress); }
        }

        /// <summary>
        /// Reports the current state of the window.
        /// If a view model can (or must) stay alive
        /// after the window has closed, it should not
        /// have any other way of knowing the window closed.
        /// </summary>
        public PopUpStatus WindowStatus
        {
            get { return _windowStatus; }
            set { SetProperty(ref _windowStatus, value, () => WindowStatus); }
        }
        #endregion

        #region Private Methods
        private string GetApplicationVersion()
        {
            // GetEntryAssembly can return null, for example when the code is loaded by an
            // unmanaged host, so the executing assembly is the fallback.
            var executingAssembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            var fileVersionInfo = executingAssembly.GetName().Version;
            // This is the assembly version, not a file version, formatted as four dot-separated
            // parts such as 1.2.3.4.
            return fileVersionInfo != null ? fileVersionInfo.ToString() : "";
        }

        /// <summary>
        /// Always logs, even with a null body, in which case only the header is stored. The mode is
        /// always Change whatever actionType says, and a logged-in user must be set on AuthEngine.
        /// </summary>
        protected void LogAudit(ActionType actionType, AuditableEvent auditableEvent, XElement auditBody, string patientId = "", string patientName = "", string studyName = "", string studyNumber = "")
        {
            var strAuditXml = CreatAuditXml(auditableEvent, auditBody, patientId, patientName, studyName, studyNumber);
            // The event is stored twice: its numeric value as AuditableEventId and its name as
            // ChangeDescription.
            var auditTrial = new AuditTrail.AuditTrail
            {
                ActionTypeEnum = actionType.ToString(),
                AuditModeEnum = AuditMode.Change.ToString(),
                AuditableEventId = (long)auditableEvent,
                ChangeDescription = auditableEvent.ToString(),
                UserId = AuthEngine.Instance.LANDENEXLoggedInUser.UserId,
                XmlAuditEventDetails = strAuditXml

            };
            AuditTrailEngine.Instance.LogAuditTrail(auditTrial, AuthEngine.Instance.LANDENEXLoggedInUser.UserId);
        }

        private string CreatAuditXml(AuditableEvent auditableEvent, XElement auditBody, string patientId = "", string patientName = "", string studyName = "", string studyNumber = "")
        {
            var document = GetAuditTrialHeader(auditableEvent, patientId, patientName, studyName, studyNumber);
            // The body goes after the User, Patient and Study header elements inside the root.
            if (auditBody != null && document.Root != null)
            {
                document.Root.Add(auditBody);
            }
            return document.ToString();
        }

        private XDocument GetAuditTrialHeader(AuditableEvent auditableEvent, string patientId = "", string patientName = "", string studyName = "", string studyNumber = "")
        {

            // The root is named after the event. Empty default arguments still produce Id, Name
            // and Number attributes with empty values, and ActionDate is the current UTC time in
            // XML round-trip form.
            return new XDocument(
                new XElement(auditableEvent.ToString(),
                    new XElement("User",
                                 new XAttribute("Id", AuthEngine.Instance.LANDENEXLoggedInUser.UserId),
                                 new XAttribute("Name", AuthEngine.Instance.LANDENEXLoggedInUser.UserName),
                                 new XAttribute("ActionDate", DateTime.UtcNow)),
                    new XElement("Patient",
                                 new XAttribute("Id", patientId),
                                 new XAttribute("Name", patientName)),
                    new XElement("Study",
                                 new XAttribute("Number", studyNumber),
                                 new XAttribute("Name", studyName))));
        }

        /// <summary>
        /// Builds an AuditBody with one Field element per changed field. Returns an empty string
        /// when fields is null or nothing changed, which the caller treats as nothing to log.
        /// </summary>
        private string CreatAuditXml(AuditableEvent auditableEvent, IEnumerable<AuditField> fields, string patientId = "", string patientName = "", string studyName = "", string studyNumber = "")
        {
            var strResult = string.Empty;
            if (fields != null)
            {
                var auditBody = new XElement("AuditBody");

                foreach (var field in fields)
                {
                    // Ordinal comparison treats two nulls as equal but null and empty as
                    // different. So null to "" is recorded, written as OldValue="" and NewValue=""
                    // because nulls become empty strings; "5" to "5" is skipped and "5" to "6" is
                    // recorded.
                    if (string.CompareOrdinal(field.OldValue, field.NewValue) != 0)
                    {
                        // field.Field must be non-null, because XAttribute rejects a null value.
                        auditBody.Add(new XElement("Field",
                                                   new XAttribute("Name", field.Field),
                                                   new XAttribute("OldValue", field.OldValue ?? string.Empty),
                                                   new XAttribute("NewValue", field.NewValue ?? string.Empty)
                                      ));
                    }

                }
                // The header is built only when at least one field changed, so edits that change
                // nothing produce no document.
                if (auditBody.HasElements)
                {
                    var docuement = GetAuditTrialHeader(auditableEvent, patientId, patientName, studyName, studyNumber);
                    if (docuement.Root != null)
                    {
                        docuement.Root.Add(auditBody);
                    }
                    strResult = docuement.ToString();
                }
            }
            return strResult;
        }

        protected void LogAudit(ActionType actionType, AuditableEvent auditableEvent, IEnumerable<AuditField> fields, string patientId = "", string patientName = "", string studyName = "", string studyNumber = "")
        {
            var strAuditXml = CreatAuditXml(auditableEvent, fields, patientId, patientName, studyName, studyNumber);
            // An empty result means no field changed, so no audit entry is written.
            if (!string.IsNullOrEmpty(strAuditXml))
            {
                var auditTrial = new AuditTrail.AuditTrail
                {
                    ActionTypeEnum = actionType.ToString(),
                    AuditModeEnum = AuditMode.Change.ToString(),
                    AuditableEventId = (long)auditableEvent,
                    ChangeDescription = auditableEvent.ToString(),
                    UserId = AuthEngine.Instance.LANDENEXLoggedInUser.UserId,
                    XmlAuditEventDetails = strAuditXml

                };
                AuditTrailEngine.Instance.LogAuditTrail(auditTrial, AuthEngine.Instance.LANDENEXLoggedInUser.UserId);
            }
        }
        #endregion
    }
}
