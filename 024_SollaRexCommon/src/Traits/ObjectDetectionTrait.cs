/*
 * Turns a linked boolean into object-detection notifications rather than queryable state. Every
 * change of the linked value calls GenerateNotification, which builds a notification only while
 * the value is true and passes it to the device's event path. GetAttributes marks the device as
 * able to send notifications. The trait reports no state and declares no commands.
 */
using BOSCommon.Object.Attributes;
using BOSCommon.References.Common;
using SollaRex.Common.Attributes;
using SollaRex.Common.Data;
using SollaRex.Common.Enums;
using SollaRex.Common.References;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SollaRex.Common.Traits
{
    [Serializable]
    public class ObjectDetectionTrait : TraitBase
    {
        public ObjectDetectionTrait()
            : base()
        {
            ObjectDetectionReferemce = new GoogleValueBoolean();
        }

        public ObjectDetectionTrait(SerializationInfo info, StreamingContext contex)
            : base(info, contex)
        {
        }

        [SettingInfo(DisplayName = "Object Detection", Description = "True when object is detected.", ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib")]
        public GoogleValueBoolean ObjectDetectionReferemce { get; set; }

        protected override void OnStart()
        {
            base.OnStart();

            // Subscribes the notification builder, not the base PropertyChanged handler, so
            // changes of this value produce notifications only.
            ObjectDetectionReferemce.PropertyChanged += GenerateNotification;
        }

        protected override void OnStop()
        {
            base.OnStop();

            ObjectDetectionReferemce.PropertyChanged -= GenerateNotification;
        }

        public override void GetAttributes(GoogleDevice device)
        {
            if (!IsSet())
            {
                return;
            }

            device.Traits.Add("action.devices.traits.ObjectDetection");

            // Notification support is enabled only when the boolean is linked.
            device.NotificationSupportedByAgent = true;
        }

        public override void GetStates(JObject jStates)
        {
        }

        public override bool IsSet()
        {
            return !ObjectDetectionReferemce.Empty;
        }

        protected override ExecuteStateEnum FulfillCommand(RequestExecution command, JObject jStates)
        {
            return ExecuteStateEnum.SUCCESS;
        }

        protected override List<string> SupportedCommands => new List<string>();

        private void GetNotification(JObject jStates)
        {
            // A false value adds nothing, which leaves the notification object empty.
            if ((bool)ObjectDetectionReferemce.GetValue() == false)
            {
                return;
            }

            // The notification payload is a default ObjectDetection with no properties set here.
            ObjectDetection detection = new ObjectDetection();

            AddState(jStates, "ObjectDetection", JToken.FromObject(detection));
        }

        private void GenerateNotification(string deviceName, string propertyName, object value)
        {
            // The event carries only a notification: State is set to null so no state is sent with
            // it.
            DeviceInfo deviceInfo = new DeviceInfo(Device.Host.ID);
            deviceInfo.Notification = new JObject();
            deviceInfo.State = null;

            GetNotification(deviceInfo.Notification);

            // An empty notification, meaning the value is false, stops here, so only changes to
            // true reach Device.OnEvent.
            if (deviceInfo.Notification.Count <= 0)
            {
                return;
            }

            Device.OnEvent(deviceInfo);
        }
    }
}
