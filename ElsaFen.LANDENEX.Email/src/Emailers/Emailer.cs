/*
 * Builds an HTML email from the sender address in an EmailContainer and sends it over SMTP,
 * leaving file attachments to subclasses. Send creates the message from Recipients, Subject and
 * Message, raises AttachingFilesToEmail, lets the subclass attach files, builds the SMTP client,
 * raises SendingEmail, then sends synchronously. Recipients, Subject and Message are write-only
 * from outside and must be set before Send; a null Recipients fails in CreateMailMessage's loop.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;

namespace ElsaFen.LANDENEX.Email.Emailers
{
    internal abstract class Emailer
    {
        private readonly EmailContainer _configuration;

        public event EventHandler SendingEmail;
        public event EventHandler AttachingFilesToEmail;

        public IEnumerable<string> Recipients { private get; set; }
        public string Subject { private get; set; }
        public string Message { private get; set; }

        protected Emailer(EmailContainer configuration)
        {
            _configuration = configuration;
        }

        /// <summary>
        /// isAuthorized controls both SSL and the port; credentials are supplied either way.
        /// </summary>
        public void Send(bool isAuthorized)
        {
            MailMessage message = CreateMailMessage();

            AttachingFilesToEmail?.Invoke(this, EventArgs.Empty);

            AttachFilesToMail(message);
            SmtpClient smtpClient = GetSmtpClient(isAuthorized);

            SendingEmail?.Invoke(this, EventArgs.Empty);

            smtpClient.Send(message);
        }

        private SmtpClient GetSmtpClient(bool isAuthorized)
        {
            var smtpClient = new SmtpClient(_configuration.SmtpHost)
                             {
                                 Credentials =
                                     new NetworkCredential(_configuration.UserName, _configuration.Password),
                                 EnableSsl = isAuthorized
                             };
            // Only the SSL case changes the port to 587; otherwise SmtpClient keeps its default
            // port (25).
            if (isAuthorized)
            {
                smtpClient.Port = 587;
            }
            return smtpClient;
        }

        private MailMessage CreateMailMessage()
        {
            // Asks for delivery notifications on success, failure and delay.
            var mailMessage = new MailMessage
                              {
                                  DeliveryNotificationOptions = DeliveryNotificationOptions.OnSuccess |
                                                                DeliveryNotificationOptions.OnFailure |
                                                                DeliveryNotificationOptions.Delay,
                                  IsBodyHtml = true,
                                  From = new MailAddress(_configuration.UserMailAddress),
                                  Subject = Subject,
                                  Body = Message
                              };
            foreach (var recipient in Recipients)
            {
                mailMessage.To.Add(recipient);
            }
            return mailMessage;
        }

        /// <summary>
        /// Runs after AttachingFilesToEmail is raised and before the SMTP client exists;
        /// implementations add attachments to the given message.
        /// </summary>
        protected abstract void AttachFilesToMail(MailMessage message);
    }
}
