using System;
using System.Runtime.Serialization;
using BOSCommon.Node.Attributes;

namespace DorroFen.ClientDevices
{
    [Serializable, NodeInfo(
        DisplayName = "iOS Client",
        Icon = "iOSClient.svg",
        Info = "iOS client device.",
        Description = "iOS Client node represents device running the client for iOS.",
        Parents = "DorroFen.User, DorroFen")]
    public class iOSClient : ClientDevicePush
    {
        public iOSClient() { }

        public iOSClient(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }

        [NodeFunction(DisplayName = "Send Notification", Description = "Sends iOS push notification.")]
        public void SendNotification(string message)
        {
            if (EnablePush)
            {
                Host.MessagesHost.CallFunction("SendIOSPush", UserName, DeviceName, PushToken, message);
            }
        }
    }
}
