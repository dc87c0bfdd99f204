/*
 * Builds one encrypted mail attachment per attachment entry, each holding the studies whose
 * patient program ids that entry lists. The study loader and exporter are fixed at construction.
 * AttachFilesToMail then loads each study, gathers the studies into a PatientData and attaches the
 * encrypted stream under the entry's file name.
 */
using System;
using System.Collections.ObjectModel;
using System.Net.Mail;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Encrypter;
using ElsaFen.LANDENEX.Export.Exporters;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;

namespace ElsaFen.LANDENEX.Email.Emailers
{
    /// <summary>
    /// Sends studies of the database: one encrypted .landenex4 attachment per patient, holding the patient's studies.
    /// </summary>
    internal class MultipleStudiesEmailer : Emailer
    {
        private readonly ObservableCollection<Attachment> _attachments;
        private readonly IStreamEncrypter _exporter;
        private readonly Func<long, LANDENEXPatientProgram> _getStudy;

        /// <summary>
        /// The public constructor loads studies through EmailModel's decrypted study data; the
        /// internal one accepts any loader.
        /// </summary>
        public MultipleStudiesEmailer(EmailContainer configuration, ObservableCollection<Attachment> attachments, ExporterFactory exporterFactory)
            : this(configuration, attachments, exporterFactory, new EmailModel().GetPatientProgramDecryptedData)
        {
        }

        internal MultipleStudiesEmailer(EmailContainer configuration, ObservableCollection<Attachment> attachments, ExporterFactory exporterFactory, Func<long, LANDENEXPatientProgram> getStudy)
            : base(configuration)
        {
            _attachments = attachments;
            // One exporter is made here and reused for every attachment.
            _exporter = exporterFactory.MakeExporter();
            _getStudy = getStudy;
        }

        protected override void AttachFilesToMail(MailMessage message)
        {
            foreach (Attachment attachment in _attachments)
            {
                var patientData = new PatientData();
                // Studies are added in id order; an entry with no ids still yields an attachment
                // holding an empty PatientData.
                foreach (long patientProgramId in attachment.PatientProgramIds)
                {
                    patientData.Studies.Add(_getStudy(patientProgramId));
                }

                message.Attachments.Add(new System.Net.Mail.Attachment(_exporter.EncryptToStream(patientData), attachment.FileName));
            }
        }
    }
}
