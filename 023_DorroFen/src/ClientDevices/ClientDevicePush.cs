using System;
using System.Runtime.Serialization;
using BOSCommon.Node.Attributes;

namespace DorroFen.ClientDevices
{
    /// <summary>A client device that receives push notifications through its token (phones).</summary>
    [Serializable]
    public abstract class ClientDevicePush : ClientDevice
    {
        protected ClientDevicePush()
        {
        }

        protected ClientDevicePush(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        protected override void OnCreate()
        {
            base.OnCreate();
            EnablePush = true;
        }

        [NodeSetting(DisplayName = "Enable Push", Description = "Send push notifications to this device.")]
        public bool EnablePush { get; set; }

        [NodeSetting(DisplayName = "Push Token", Description = "The device's push notification token.", ReadOnly = true, Hidden = true)]
        public string PushToken { get; set; }

        /// <summary>Keeps the token the device reported at login (stored when it changed).</summary>
        public void SetToken(string token)
        {
            if (token == PushToken) return;
            PushToken = token;
            SettingChanged(nameof(PushToken), PushToken);
            Host?.SaveSettings();
        }
    }
}
