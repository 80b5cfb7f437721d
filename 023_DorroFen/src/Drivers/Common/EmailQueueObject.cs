/*
 * Queue entry that sends one email through the host server's SendEmail and returns the server's
 * result. Success or failure is logged when the Messaging node asks for it. Unlike the push
 * entries, the failure line carries no status text. After an exception it reports to the host and
 * returns null.
 */
using BOSCommon.Cloud;
using BOSCommon.Log.Common;
using BOSCommon.Node;
using System;
using BOSCommon.Node.Common;

namespace DorroFen.Drivers.Common
{
    public class EmailQueueObject : MessageQueueObject
    {
        public string Subject { get; set; }

        public EmailQueueObject(string address, string subject, string message)
        {
            Address = address;
            Subject = subject;
            Message = message;
        }

        public override SendMessageResult Send(NodeHost host, Messaging messaging)
        {
            try
            {
                var result=host.Server.SendEmail(Address, Subject, Message);
                if(messaging.LogSentMessages)
                {
                    if (result.Success)
                        host.Message(MessageType.Information, "[EmailMessage]: " + Address + " - " + Subject + " - " + Message);
                    else
                        host.Message(MessageType.Alert, "Error sending Email: " + Address + " - " + Subject + " - " + Message);
                }
                return result;
            }
            catch (Exception ex)
            {
                host.Exception("Send email error.", ex);
            }
            return null;
        }
    }
}
