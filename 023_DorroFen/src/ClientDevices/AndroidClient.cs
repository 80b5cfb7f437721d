/*
 * Exposes an Android client device as a node. Run Program and Open Url both hand a RunProgram2
 * action to the device through SetClientAction. They differ only in the AndroidEnable mode and in
 * which field carries the value. Send Notification forwards a push message to the host's
 * "SendAndroidPush" function, and only when EnablePush is set.
 */
using BOSCommon.Client.Actions;
using BOSCommon.Log.Common;
using BOSCommon.Node.Attributes;
using System;
using System.Net.Http;
using System.Runtime.Serialization;


namespace DorroFen.ClientDevices
{
    [Serializable, NodeInfo(
        DisplayName = "Android Client",
        Icon = "AndroidClient.svg",
        Info = "Android client device.",
        Description = "Android Client node represents device running CMCilent for Android.",
        Parents= "DorroFen.User, DorroFen")]
    public class AndroidClient : ClientDevicePush
    {
        public AndroidClient() { }

        /// <summary>
        /// Deserialization constructor; all stored state is restored by the ClientDevicePush base.
        /// </summary>
        public AndroidClient(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }


        [NodeFunction(DisplayName = "Run Program", Description = "Runs android application on device running NORSAVANClient.")]
        public void RunProgram(string packageName)
        {
            // Enable mode with the package name makes the device launch that application.
            var action = new RunProgram2
            {
                AndroidEnable = AndroidProgStartEnable.Enable,
                AndroidProgramName = packageName
            };

            SetClientAction(action);
        }

        [NodeFunction(DisplayName = "Open Url", Description = "Opens URL in android browser on device running NORSAVANClient.")]
        public void OpenUrl(string url)
        {
            // ReturnUrl mode with AndroidUrl set makes the device open the address instead of
            // starting a package.
            var action = new RunProgram2
            {
                AndroidEnable = AndroidProgStartEnable.ReturnUrl,
                AndroidUrl = url
            };

            SetClientAction(action);
        }


        [NodeFunction(DisplayName = "Send Notification", Description = "Sends Android push notification.")]
        public void SendNotification(string message)
        {
            if (EnablePush)
            {
                // User name, device name and push token come from the base class, so the message
                // reaches the token registered for this device.
                Host.MessagesHost.CallFunction("SendAndroidPush", UserName, DeviceName, PushToken, message);
            }
        }
    }
}
