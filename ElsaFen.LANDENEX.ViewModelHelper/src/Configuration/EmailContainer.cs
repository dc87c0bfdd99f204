/*
 * Stores the email sending settings: connection choice, SMTP host and credentials, an
 * authorization switch, the user's mail address, recipients, subject and message text. Every value
 * is an XML attribute on one element, and every setter goes through the base class's SetProperty.
 * The string fields start as empty strings, so a missing attribute leaves an empty value rather
 * than null.
 */
using System.Xml.Serialization;
using ElsaFen.LANDENEX.Helper;
using System;

namespace ElsaFen.LANDENEX.ViewModelHelper.Configuration
{
    [Serializable]
    public class EmailContainer : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Has no initializer, so it holds the default value of InternetConnection until it is set
        /// or read from the InternetConnection attribute.
        /// </summary>
        private InternetConnection m_selectedInternetConnection;        
        private string m_smtpHost = string.Empty;
        private string m_userName =  string.Empty;
        private string m_password = string.Empty;
        /// <summary>
        /// Defaults to false and is stored under the attribute name Authorize.
        /// </summary>
        private bool m_isAuthorize;
        private string m_recipients = string.Empty;
        private string m_userMailAddress = string.Empty;
        private string m_subject = string.Empty;
        private string m_message = string.Empty;

        [XmlAttribute("InternetConnection")]
        public InternetConnection SelectedInternetConnection
        {
            get
            {
                return m_selectedInternetConnection;
            }
            set
            {
                SetProperty(ref m_selectedInternetConnection, value, () => SelectedInternetConnection);
            }
        }

        /// <summary>
        /// The attribute name is SMTPHost, in capitals, not the property name.
        /// </summary>
        [XmlAttribute("SMTPHost")]
        public string SmtpHost
        {
            get
            {
                return m_smtpHost;
            }
            set
            {
                SetProperty(ref m_smtpHost, value, () => SmtpHost);
            }
        }

        /// <summary>
        /// UserName and Password are plain strings with no checks in this class, and an empty value
        /// is kept as empty.
        /// </summary>
        [XmlAttribute("UserName")]
        public string UserName
        {
            get
            {
                return m_userName;
            }
            set
            {
                SetProperty(ref m_userName, value, () => UserName);
            }
        }

        [XmlAttribute("Password")]
        public string Password
        {
            get
            {
                return m_password;
            }
            set
            {
                SetProperty(ref m_password, value, () => Password);
            }
        }

        [XmlAttribute("Authorize")]
        public bool IsAuthorize
        {
            get
            {
                return m_isAuthorize;
            }
            set
            {
                SetProperty(ref m_isAuthorize, value, () => IsAuthorize);
            }
        }

        /// <summary>
        /// Kept as one string. This class neither splits nor checks the value, so any separator
        /// format is up to the code that reads it.
        /// </summary>
        [XmlAttribute("Recipients")]
        public string Recipients
        {
            get
            {
                return m_recipients;
            }
            set
            {
                SetProperty(ref m_recipients, value, () => Recipients);
            }
        }
        
        [XmlAttribute("UserMailAddress")]
        public string UserMailAddress
        {
            get
            {
                return m_userMailAddress;
            }
            set
            {
                SetProperty(ref m_userMailAddress, value, () => UserMailAddress);
            }
        }

        /// <summary>
        /// Subject and Message both start empty, so a new instance holds blank text for each until
        /// it is assigned or loaded.
        /// </summary>
        [XmlAttribute("Subject")]
        public string Subject
        {
            get
            {
                return m_subject;
            }
            set
            {
                SetProperty(ref m_subject, value, () => Subject);
            }
        }

        [XmlAttribute("Message")]
        public string Message
        {
            get
            {
                return m_message;
            }
            set
            {
                SetProperty(ref m_message, value, () => Message);
            }
        }            
    }
}
