/*
 * Queue entry that sends one iOS push notification through the host server's SendNotificationiOS
 * and returns its result. User and device serve only the log lines, and Address is the push
 * destination. Logging depends on the Messaging passed to Send. An exception is reported to the
 * host and makes Send return null.
 */
using BOSCommon.Cloud;
using BOSCommon.Log.Common;
using BOSCommon.Node.Common;
using System;

namespace DorroFen.Drivers.Common
{
    public class IOSQueueObject : MessageQueueObject
    {
        private readonly string mUser;
        private readonly string mDevice;

        public IOSQueueObject(string user, string device, string address, string message)
        {
            Address = address;
            Message = message;
            mUser = user;
            mDevice = device;
        }
        public override SendMessageResult Send(NodeHost host, Messaging messaging)
        {
            try
            {
                var result = host.Server.SendNotificationiOS(Address, Message);
                if (messaging.LogSentMessages)
                {
                    if (result.Success)
                        host.Message(MessageType.Information, "Push notification: " + mUser + " - " + mDevice + " - " + Message);
                    else
                        host.Message(MessageType.Alert, "Error sending iOS push: " + mUser + " - " + mDevice + " - " + Message + " - " + result.Status);
                }

                return result;
            }
            catch (Exception ex)
            {
                host.Exception("iOS push error.", ex);
            }

            return null;
        }
    }
}
