/*
 * Sends one email straight to an SMTP server, taking server, port, credentials, TLS flag and
 * sender from the Messaging captured at construction. Only the logging switch comes from the
 * Messaging passed to Send. The body counts as HTML when it contains something shaped like a tag.
 * Success returns a result with an empty status. A timeout or any other exception is reported
 * through the captured node's DeviceException, and Send then returns null.
 */
using BOSCommon.Cloud;
using BOSCommon.Log.Common;
using BOSCommon.Node;
using System;
using System.Net;
using System.Net.Mail;
using System.Text.RegularExpressions;
using BOSCommon.Node.Common;

namespace DorroFen.Drivers.Common
{
    public class SMTPQueueObject : MessageQueueObject
    {
        /// <summary>
        /// Settings source for the connection; kept separate from the Send parameter.
        /// </summary>
        public Messaging Messaging { get; }
        public string Subject { get; set; }


        public SMTPQueueObject(Messaging messaging, string address, string subject, string message)
        {
            Address = address;
            Messaging = messaging;
            Subject = subject;
            Message = message;
        }        

        public override SendMessageResult Send(NodeHost host, Messaging messaging)
        {
            var message = Message;
            try
            {
                // The client's own 15000 ms timeout is separate from the 10 s wait below.
                using (SmtpClient client = new SmtpClient(Messaging.SMTPServer, Messaging.SMTPPort) {Timeout = 15000})
                {
                    // No username means an anonymous connection; the password is then ignored.
                    if (!string.IsNullOrEmpty(Messaging.SMTPUsername))
                        client.Credentials = new NetworkCredential(Messaging.SMTPUsername, Messaging.SMTPPassword);

                    client.EnableSsl = Messaging.UseTLS;

                    MailAddress from = new MailAddress(Messaging.MailFrom, Messaging.DisplayName);

                    MailMessage m = new MailMessage
                    {
                        IsBodyHtml = Regex.Match(message, @".*\<[^>]+>.*").Success,
                        From = from
                    };

                    m.To.Add(Address);
                    m.Subject = Subject;
                    m.Body = message;

                    // Blocks the queue's worker task for up to 10 s; on expiry the send is
                    // cancelled and the thrown TimeoutException lands in the catch below.
                    if (!client.SendMailAsync(m).Wait(10000))
                    {
                        client.SendAsyncCancel();
                        throw new TimeoutException("SMTP send timed out.");
                    }

                    if (messaging.LogSentMessages)
                        host.Message(MessageType.Information, "[EmailMessage]: " + Address + " - " + Subject + " - " + Message);

                    return new SendMessageResult(true, "");
                }
            }
            catch (Exception ex)
            {
                Messaging.DeviceException("Error sending SMTP email.", ex);
            }

            return null;
        }
    }
}
