/*
 * Sends study and template emails end to end to a local SMTP listener and checks what arrives.
 * Each send runs in a separate application domain whose configuration file points the mail
 * settings at the listener's port. The listener thread writes every received line into a shared
 * transcript, which is read only after that thread has finished. AttachmentBytes then pulls a
 * named base64 attachment out of the transcript so the tests can decrypt or deserialize it.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Email;
using ElsaFen.LANDENEX.Email.Emailers;
using ElsaFen.LANDENEX.Export.Exporters;
using ElsaFen.LANDENEX.Export.FileWriters;
using ElsaFen.LANDENEX.Tests.Export;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.Email
{
    public class EmailTests
    {
        // Runs an emailer in its own application domain, whose configuration gives SmtpClient the local listener's port.
        public class MailRun : MarshalByRefObject
        {
            /// <summary>
            /// Builds one of three emailers from kind. single mails one study, multiple mails the
            /// studies of one attachment whose program ids are 11 and 12, and any other value mails
            /// a template. recipients is a semicolon-separated list.
            /// </summary>
            public void Send(string kind, string password, string recipients)
            {
                var configuration = new EmailContainer { SmtpHost = "127.0.0.1", UserName = "user", Password = "secret", UserMailAddress = "me@example.org" };
                // Custom encryption with the given password, which the tests use again to decrypt
                // the attachment.
                var factory = new ExporterFactory(new ExportEncryptionContainer { IsStandardEncryption = false, Password = password });
                var patient = new Attachment { FileName = "Doe-P-7.landenex4" };
                patient.PatientProgramIds.Add(11);
                patient.PatientProgramIds.Add(12);
                Emailer emailer;
                switch (kind)
                {
                    case "single":
                        emailer = new SingleStudyEmailer(configuration, patient, factory, () => Study(5));
                        break;
                    case "multiple":
                        emailer = new MultipleStudiesEmailer(configuration, new ObservableCollection<Attachment> { patient }, factory, Study);
                        break;
                    default:
                        var template = new Attachment { FileName = "Night.ptf", PatientID = "Night" };
                        emailer = new TemplateEmailer(configuration, new ObservableCollection<Attachment> { template },
                            name => new ProgramConfigurationTemplate { TemplateName = name }, ProgramTemplateFileWriter.Create());
                        break;
                }

                emailer.Recipients = recipients.Split(';');
                emailer.Subject = "Study";
                emailer.Message = "<b>Hello</b>";
                emailer.Send(false);
            }

            /// <summary>
            /// Sets StudyReference to the requested id, so the decrypted attachment shows which ids
            /// were asked for.
            /// </summary>
            private static LANDENEXPatientProgram Study(long id)
            {
                var study = ExportTests.Study();
                study.StudyReference = id.ToString();
                return study;
            }
        }

        private static string SendThroughLocalListener(string kind, string password, string recipients = "a@example.org;b@example.org")
        {
            // Port 0 lets the system pick a free port, which is then read back from the bound
            // endpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var transcript = new StringBuilder();
            var server = new Thread(() => Serve(listener, transcript)) { IsBackground = true };
            server.Start();
            string config = Path.GetTempFileName();
            AppDomain domain = null;
            try
            {
                // The new domain reads this mailSettings section, which gives SmtpClient the
                // listener's port.
                File.WriteAllText(config, "<?xml version=\"1.0\"?><configuration><system.net><mailSettings><smtp><network host=\"127.0.0.1\" port=\""
                    + port + "\" /></smtp></mailSettings></system.net></configuration>");
                domain = AppDomain.CreateDomain("mail", null, new AppDomainSetup
                {
                    ApplicationBase = Path.GetDirectoryName(typeof(EmailTests).Assembly.Location),
                    ConfigurationFile = config
                });
                // The object lives in the new domain and Send is called across the boundary. Any
                // exception it throws surfaces here and skips the Join.
                var run = (MailRun)domain.CreateInstanceAndUnwrap(typeof(MailRun).Assembly.FullName, typeof(MailRun).FullName);
                run.Send(kind, password, recipients);
                // Waiting for the server thread ensures it has finished writing the transcript
                // before the transcript is read. The thread stops after QUIT, a closed connection
                // or a socket timeout.
                Assert.True(server.Join(TimeSpan.FromSeconds(10)));
            }
            finally
            {
                // Runs even when Send throws, so the listener, the domain and the temp file are
                // released in every case.
                listener.Stop();
                if (domain != null) AppDomain.Unload(domain);
                File.Delete(config);
            }

            return transcript.ToString();
        }

        // A minimal SMTP server for one message, bounded by socket timeouts.
        private static void Serve(TcpListener listener, StringBuilder transcript)
        {
            try
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    // Ten-second timeouts end the read loop if the client stalls, and the thread
                    // then finishes through the catch.
                    client.ReceiveTimeout = client.SendTimeout = 10000;
                    var reader = new StreamReader(client.GetStream(), Encoding.ASCII);
                    var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
                    writer.WriteLine("220 test");
                    bool data = false;
                    string line;
                    // Replies 550 to a recipient starting with refused, 221 to QUIT before leaving
                    // the loop, and 250 to any other command.
                    while ((line = reader.ReadLine()) != null)
                    {
                        transcript.AppendLine(line);
                        // Every line between DATA and a lone dot is message content and gets no
                        // reply. The dot ends the message and gets 250.
                        if (data)
                        {
                            if (line == ".") { data = false; writer.WriteLine("250 queued"); }
                        }
                        else if (line.StartsWith("DATA")) { data = true; writer.WriteLine("354 go on"); }
                        else if (line.StartsWith("QUIT")) { writer.WriteLine("221 bye"); break; }
                        else if (line.StartsWith("RCPT TO:<refused")) writer.WriteLine("550 no such user");
                        else writer.WriteLine("250 ok");
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors go into the transcript, so a failed exchange shows up in the assertion
                // message.
                transcript.AppendLine("server: " + exception.Message);
            }
        }

        private static byte[] AttachmentBytes(string transcript, string fileName)
        {
            // Matches the filename header, skips the attachment's remaining header lines up to the
            // blank line, then captures the consecutive base64 lines. Whitespace is stripped
            // before decoding.
            Match part = Regex.Match(transcript, "filename=\"?" + Regex.Escape(fileName) + "\"?\\r?\\n(?:[^\\r\\n]+\\r?\\n)*\\r?\\n(?<body>(?:[A-Za-z0-9+/=]+\\r?\\n)+)");
            Assert.True(part.Success, transcript);
            return Convert.FromBase64String(Regex.Replace(part.Groups["body"].Value, "\\s", string.Empty));
        }

        [Fact]
        public void StudiesAreMailedAsOnePasswordProtectedAttachmentPerPatient()
        {
            string transcript = SendThroughLocalListener("multiple", "pw");

            Assert.Contains("MAIL FROM:<me@example.org>", transcript);
            Assert.Contains("RCPT TO:<a@example.org>", transcript);
            Assert.Contains("RCPT TO:<b@example.org>", transcript);
            Assert.Contains("Subject: Study", transcript);
            Assert.Contains("text/html", transcript);
            // One attachment holds both of the patient's studies. Decrypting it with the same
            // password must give references 11 and 12.
            PatientData data = new CustomEncryptionExporter("pw").DecryptFromStream(new MemoryStream(AttachmentBytes(transcript, "Doe-P-7.landenex4")));
            Assert.Equal(new[] { "11", "12" }, data.Studies.Select(s => s.StudyReference));
        }

        [Theory]
        [InlineData("single", "Doe-P-7.landenex4")]
        [InlineData("template", "Night.ptf")]
        public void DisplayedStudyAndTemplatesAreMailedAsTheirFiles(string kind, string fileName)
        {
            string transcript = SendThroughLocalListener(kind, "pw");

            byte[] bytes = AttachmentBytes(transcript, fileName);
            if (kind == "single")
            {
                Assert.Equal("5", new CustomEncryptionExporter("pw").DecryptFromStream(new MemoryStream(bytes)).Studies.Single().StudyReference);
            }
            else
            {
                // A template attachment is a serialized ProgramTemplateData, and its checksum must
                // be set.
                Assert.NotNull(ElsaFen.LANDENEX.Domain.Serialization.SerializationUtility.DeserializeFromStream<ProgramTemplateData>(new MemoryStream(bytes)).Checksum);
            }
        }

        [Fact]
        public void RefusedRecipientFailsTheSendAsTheRecipientErrorTheViewModelReports()
        {
            // The listener refuses the second recipient with 550, so Send throws
            // SmtpFailedRecipientsException. The exception crosses back from the other domain and
            // ends the helper early.
            var error = Assert.Throws<System.Net.Mail.SmtpFailedRecipientsException>(() => SendThroughLocalListener("template", "pw", "a@example.org;refused@example.org"));

            // There must be exactly one inner failure, and it must name the refused recipient.
            Assert.Contains("refused@example.org", error.InnerExceptions.Single().FailedRecipient);
        }
    }
}
