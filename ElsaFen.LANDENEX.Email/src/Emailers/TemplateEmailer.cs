/*
 * Attaches each chosen program template as its own file. For every attachment entry the template
 * is loaded by name, written to a stream through ProgramTemplateFileWriter and attached under the
 * entry's file name. This class takes no encrypter; encryption is left to the writer.
 */
using System;
using System.Collections.ObjectModel;
using System.Net.Mail;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Export.FileWriters;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;

namespace ElsaFen.LANDENEX.Email.Emailers
{
    /// <summary>
    /// Sends program templates of the database, each as a .ptf attachment.
    /// </summary>
    internal class TemplateEmailer : Emailer
    {
        private readonly ObservableCollection<Attachment> _attachments;
        private readonly Func<string, ProgramConfigurationTemplate> _getTemplate;
        private readonly ProgramTemplateFileWriter _templateWriter;

        /// <summary>
        /// By default templates come from EmailModel and the writer is
        /// ProgramTemplateFileWriter.Create(); the internal constructor accepts replacements.
        /// </summary>
        public TemplateEmailer(EmailContainer configuration, ObservableCollection<Attachment> attachments)
            : this(configuration, attachments, new EmailModel().GetProgramConfigurationTemplate, ProgramTemplateFileWriter.Create())
        {
        }

        internal TemplateEmailer(EmailContainer configuration, ObservableCollection<Attachment> attachments, Func<string, ProgramConfigurationTemplate> getTemplate, ProgramTemplateFileWriter templateWriter)
            : base(configuration)
        {
            _attachments = attachments;
            _getTemplate = getTemplate;
            _templateWriter = templateWriter;
        }

        protected override void AttachFilesToMail(MailMessage message)
        {
            foreach (Attachment attachment in _attachments)
            {
                // The attachment's PatientID holds the template name.
                ProgramConfigurationTemplate template = _getTemplate(attachment.PatientID);
                // One writer serves all entries; each call returns a stream rewound to position 0,
                // which the mail attachment then reads.
                message.Attachments.Add(new System.Net.Mail.Attachment(_templateWriter.WriteToStream(template), attachment.FileName));
            }
        }
    }
}
