/*
 * Shows an EmailContainer for editing and offers a command that swaps it for the default email
 * settings. The constructor and the default command both turn each literal backslash-n pair in
 * Message into a real line break, so the edited text holds line breaks rather than the
 * two-character escape.
 */
using System.Xml.Serialization;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.Configuration.ViewModel
{
    public class EmailViewModel : ViewModelBase
    {
        private RelayCommand m_emailDefaultCommand;
        /// <summary>
        /// XmlIgnore keeps the command out of what XmlSerializer writes or reads.
        /// </summary>
        [XmlIgnore]
        public RelayCommand EmailDefaultCommand
        {
            get { return m_emailDefaultCommand; }
            set { m_emailDefaultCommand = value; }
        }

        private EmailContainer m_emailContainer;
        public EmailContainer EmailContainer
        {
            get
            {
                return m_emailContainer;
            }
            set
            {
                this.SetProperty(ref m_emailContainer, value, "EmailContainer");
            }
        }

        public EmailViewModel(EmailContainer emailContainer)
        {
            EmailContainer = emailContainer;

            if (EmailContainer != null && !string.IsNullOrWhiteSpace(EmailContainer.Message))
            {
                // Replaces the two characters backslash and n with one newline, e.g.
                // "Line1\nLine2" of 12 characters becomes 11 characters over two lines.
                EmailContainer.Message = EmailContainer.Message.Replace(@"\n", "\n");
            }

            m_emailDefaultCommand = new RelayCommand((p) => { ExecutemEmailDefaultCommand(); });
        }

        private void ExecutemEmailDefaultCommand()
        {
            ConfigurationModel configurationModel = new ConfigurationModel();
            ConfigurationContainerBuilder builder = new ConfigurationContainerBuilder();
            // GetDefaultConfig fills builder as a side effect; when ConfigurationXml is null the
            // current container is kept.
            var model = configurationModel.GetDefaultConfig(ConfigSection.Email, builder);
            if (model.ConfigurationXml != null)
            {
                this.EmailContainer = builder.EmailContainer;

                if (EmailContainer != null && !string.IsNullOrWhiteSpace(EmailContainer.Message))
                {
                    EmailContainer.Message = EmailContainer.Message.Replace(@"\n", "\n");
                }
            }
        }
    }
}
