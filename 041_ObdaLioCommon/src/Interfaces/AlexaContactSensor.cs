/*
 * Reports a boolean reference as the read-only Alexa.ContactSensor capability. The endpoint is
 * told about each change as the "detectionState" property. Every directive is rejected, so values
 * only flow outward: through events when the reference changes, and through GetProperties when
 * state is queried.
 */
using System;
using System.Collections.Generic;
using ObdaLio.Common.Common;
using BOSCommon.Object.Attributes;

namespace ObdaLio.Common.Interfaces
{
    [Serializable]
    public class AlexaContactSensor : AlexaCapabilityInterface
    {
        /// <summary>
        /// Creates an empty detection property so the Empty checks and event wiring never meet
        /// null.
        /// </summary>
        public AlexaContactSensor() : base()
        {
            DetectionReference = new Properties.AlexaDetectionStateProperty();
        }

        public AlexaContactSensor(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext contex) : base(info, contex)
        {
        }

        public override string InterfaceName { get { return "Alexa.ContactSensor"; } }
        [SettingInfo(DisplayName = "Detection Reference", Description = "Indicates the contact sensor state. Example utterance: \"Alexa, is the bedroom window open?\"", ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib")] public Properties.AlexaDetectionStateProperty DetectionReference { get; set; }

        /// <summary>
        /// OnStart and OnStop add and remove the same handler and must alternate.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            DetectionReference.PropertyChanged += PropertyChanged;
        }

        protected override void OnStop()
        {
            base.OnStop();
            DetectionReference.PropertyChanged -= PropertyChanged;
        }

        /// <summary>
        /// Returns null when no reference is configured; otherwise it advertises one retrievable
        /// "detectionState" property.
        /// </summary>
        public override AlexaCapability GetCapability()
        {
            if (!IsSet())
                return null;

            return new AlexaCapability(InterfaceName)
            {
                Properties =
                {
                    Supported = { new() { Name = "detectionState" } },
                    ProactivelyReported = ProactivelyReported,
                    Retrievable = true
                },
            };
        }

        /// <summary>
        /// Every directive, whatever its name, gets an INVALID_DIRECTIVE error; nothing is written.
        /// </summary>
        public override AlexaResponse HandleDirective(AlexaDirective directive)
        {
            return Helpers.AlexaErrorResponseHelper.CreateErrorResponse(directive, Enums.AlexaErrorResponseEnum.INVALID_DIRECTIVE, "This endpoint does not have any directives.");
        }

        /// <summary>
        /// The detection state is added only when the reference is set. An Alexa.EndpointHealth
        /// connectivity entry fixed to OK is appended in every case, so the list has one or two
        /// items.
        /// </summary>
        public override List<AlexaProperty> GetProperties()
        {
            var properties = new List<AlexaProperty>();

            if (!DetectionReference.Empty)
                properties.Add(DetectionReference.GetProperty(InterfaceName, "detectionState"));

            // The detection property object is reused only to build a property under the
            // EndpointHealth namespace; its value is then replaced by the OK string.
            var connectivity = DetectionReference.GetProperty("Alexa.EndpointHealth", "connectivity");
            connectivity.Value = new AlexaValue() { Value = Enums.AlexaConnectivityEnum.OK.ToString() };
            properties.Add(connectivity);

            return properties;
        }

        /// <summary>
        /// Ignores the event arguments and forwards the current "detectionState" property to the
        /// endpoint.
        /// </summary>
        private void PropertyChanged(string deviceName, string propertyName, object value)
        {
            Endpoint.OnValueChanged(DetectionReference.GetProperty(InterfaceName, "detectionState"), this);
        }

        protected override bool IsSet()
        {
            if (DetectionReference.Empty)
                return false;
            else
                return true;
        }
    }
}
