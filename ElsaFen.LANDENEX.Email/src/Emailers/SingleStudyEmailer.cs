/*
 * Attaches the study on display as one encrypted file. AttachFilesToMail fetches the study, puts
 * its Clone() into a fresh PatientData and attaches the exporter's encrypted stream under the
 * entry's file name.
 */
using System;
using System.Net.Mail;
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Encrypter;
using ElsaFen.LANDENEX.Export.Exporters;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;

namespace ElsaFen.LANDENEX.Email.Emailers
{
    /// <summary>
    /// Sends the study on display as one encrypted .landenex4 attachment.
    /// </summary>
    internal class SingleStudyEmailer : Emailer
    {
        private readonly Attachment _attachment;
        private readonly IStreamEncrypter _exporter;
        private readonly Func<LANDENEXPatientProgram> _getDisplayedStudy;

        /// <summary>
        /// The lambda reads ABPStudyDataHelper when the mail is built, not at construction, so the
        /// study shown at send time is the one attached.
        /// </summary>
        public SingleStudyEmailer(EmailContainer configuration, Attachment attachment, ExporterFactory exporterFactory)
            : this(configuration, attachment, exporterFactory, () => ABPStudyDataHelper.Instance.LANDENEXPatientProgram)
        {
        }

        internal SingleStudyEmailer(EmailContainer configuration, Attachment attachment, ExporterFactory exporterFactory, Func<LANDENEXPatientProgram> getDisplayedStudy)
            : base(configuration)
        {
            _attachment = attachment;
            _exporter = exporterFactory.MakeExporter();
            _getDisplayedStudy = getDisplayedStudy;
        }

        protected override void AttachFilesToMail(MailMessage message)
        {
            var patientData = new PatientData();
            // The Clone() result, not the instance held by the helper, is what goes into
            // PatientData and is encrypted.
            patientData.Studies.Add(_getDisplayedStudy().Clone());
            message.Attachments.Add(new System.Net.Mail.Attachment(_exporter.EncryptToStream(patientData), _attachment.FileName));
        }
    }
}
