/*
 * Queue entry that sends one Android push notification through the host server and returns the
 * server's result. User and device are kept only to build the log lines, and Address is the push
 * destination. When the server call or the logging throws, the exception is reported to the host
 * and Send returns null.
 */
using BOSCommon.Cloud;
using BOSCommon.Log.Common;
using BOSCommon.Node;
using BOSCommon.Node.Common;
using System;

namespace DorroFen.Drivers.Common
{
    public class AndroidQueueObject : MessageQueueObject
    {
        private readonly string mUser;
        private readonly string mDevice;

        public AndroidQueueObject(string user, string device, string address, string message)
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
                var result = host.Server.SendNotificationAndroid(Address, Message);
                // The logging switch comes from the Messaging passed to Send; the failure line
                // also includes result.Status.
                if (messaging.LogSentMessages)
                {
                    if (result.Success)
                        host.Message(MessageType.Information, "Push notification: " + mUser + " - " + mDevice + " - " + Message);
                    else
                        host.Message(MessageType.Alert, "Error sending Android push: " + mUser + " - " + mDevice + " - " + Message + " - " + result.Status);
                }

                return result;
            }
            catch (Exception ex)
            {
                host.Exception("Android push error.", ex);
            }

            // Reached only after an exception, so callers must accept a null result.
            return null;
        }        
    }
}
