/*
 * Turns a boolean reference into Alexa DoorbellPress events. Each time the reference changes to
 * true, one event with cause PHYSICAL_INTERACTION is sent through the Endpoint. Changes to false
 * are ignored. The capability exposes no properties or directives, and proactive reporting is
 * fixed on instead of taken from the setting.
 */
using System;
using System.Collections.Generic;
using ObdaLio.Common.Common;
using BOSCommon.Object.Attributes;

namespace ObdaLio.Common.Interfaces
{
    [Serializable]
    public class AlexaDoorbellEventSource : AlexaCapabilityInterface
    {
        public AlexaDoorbellEventSource() : base()
        {
            DoorbellPressReference = new Properties.AlexaBooleanProperty();
        }

        public AlexaDoorbellEventSource(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext contex) : base(info, contex)
        {
        }

        public override string InterfaceName { get { return "Alexa.DoorbellEventSource"; } }
        /// <summary>
        /// Returning true marks the proactive-reporting setting as not applicable to this
        /// capability.
        /// </summary>
        public override bool DisableProactivelyReportedSetting => true;

        [SettingInfo(DisplayName = "Doorbell Press Reference", Description = "When reference is set to True, DoorbellPress event is sent to Alexa.", ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib")] public Properties.AlexaBooleanProperty DoorbellPressReference { get; set; }

        protected override void OnStart()
        {
            base.OnStart();
            DoorbellPressReference.PropertyChanged += PropertyChanged;
        }

        protected override void OnStop()
        {
            base.OnStop();
            DoorbellPressReference.PropertyChanged -= PropertyChanged;
        }

        /// <summary>
        /// Returns null when no reference is configured. Otherwise the capability carries no
        /// properties, and ProactivelyReported is always true, regardless of the base setting.
        /// </summary>
        public override AlexaCapability GetCapability()
        {
            if (!IsSet())
                return null;

            return new AlexaCapability(InterfaceName)
            {
                Properties = null,
                ProactivelyReported = true
            };
        }

        /// <summary>
        /// Every directive gets an INVALID_DIRECTIVE error.
        /// </summary>
        public override AlexaResponse HandleDirective(AlexaDirective directive)
        {
            return Helpers.AlexaErrorResponseHelper.CreateErrorResponse(directive, Enums.AlexaErrorResponseEnum.INVALID_DIRECTIVE, "This endpoint does not have any directives.");
        }

        /// <summary>
        /// Always returns an empty list, because a doorbell press is reported only as an event.
        /// </summary>
        public override List<AlexaProperty> GetProperties()
        {
            var properties = new List<AlexaProperty>();

            return properties;
        }

        /// <summary>
        /// The value is cast to bool. Only a change to true raises an event, so a press that goes
        /// true and then false produces exactly one DoorbellPress.
        /// </summary>
        private void PropertyChanged(string deviceName, string propertyName, object value)
        {
            if ((bool)value == false)
                return;

            Endpoint.OnAlexaEvent(InterfaceName, "DoorbellPress", "PHYSICAL_INTERACTION");
        }

        protected override bool IsSet()
        {
            if (DoorbellPressReference.Empty)
                return false;
            else
                return true;
        }
    }
}
