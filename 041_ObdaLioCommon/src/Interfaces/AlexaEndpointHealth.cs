/*
 * Reports a connectivity reference as the Alexa.EndpointHealth capability. Changes are pushed to
 * the Endpoint as the "connectivity" property, and the same property is returned when state is
 * queried. Directives are not supported and always fail. An empty reference hides the capability.
 */
using System;
using System.Collections.Generic;
using ObdaLio.Common.Common;
using BOSCommon.Object.Attributes;

namespace ObdaLio.Common.Interfaces
{
    [Serializable]
    public class AlexaEndpointHealth : AlexaCapabilityInterface
    {
        /// <summary>
        /// Creates an empty connectivity property so the Empty checks and event wiring never meet
        /// null.
        /// </summary>
        public AlexaEndpointHealth() : base()
        {
            EndpointHealthReference = new Properties.AlexaConnectivityProperty();
        }

        public AlexaEndpointHealth(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext contex) : base(info, contex)
        {
        }

        public override string InterfaceName { get { return "Alexa.EndpointHealth"; } }
        [SettingInfo(DisplayName = "Endpoint Health Reference", Description = "It represent information about the overall health of a smart device. This interface enables in-depth reporting of the state of devices, which are reported to the user through experiences like the Alexa app. For example, the app could show a green, yellow or red status for a device depending on the state. See Alexa.EndpointHealth for more info.", ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib")] public Properties.AlexaConnectivityProperty EndpointHealthReference { get; set; }

        /// <summary>
        /// OnStart and OnStop add and remove the same handler and must alternate.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            EndpointHealthReference.PropertyChanged += EndpointHealthReference_PropertyChanged;
        }

        protected override void OnStop()
        {
            base.OnStop();
            EndpointHealthReference.PropertyChanged -= EndpointHealthReference_PropertyChanged;
        }

        /// <summary>
        /// Returns null when no reference is configured; otherwise it advertises one retrievable
        /// "connectivity" property.
        /// </summary>
        public override AlexaCapability GetCapability()
        {
            if (!IsSet())
                return null;

            return new AlexaCapability(InterfaceName)
            {
                Properties =
                {
                    Supported = { new() { Name = "connectivity" } },
                    ProactivelyReported = ProactivelyReported,
                    Retrievable = true
                },
            };
        }

        /// <summary>
        /// Unlike the sensor and doorbell controllers, this one answers every directive with
        /// INTERNAL_ERROR rather than INVALID_DIRECTIVE.
        /// </summary>
        public override AlexaResponse HandleDirective(AlexaDirective directive)
        {
            return Helpers.AlexaErrorResponseHelper.CreateErrorResponse(directive, Enums.AlexaErrorResponseEnum.INTERNAL_ERROR, "This controller does not support directives");
        }

        /// <summary>
        /// Returns a single "connectivity" property when the reference is set, and an empty list
        /// otherwise.
        /// </summary>
        public override List<AlexaProperty> GetProperties()
        {
            var properties = new List<AlexaProperty>();

            if (!EndpointHealthReference.Empty)
                properties.Add(EndpointHealthReference.GetProperty(InterfaceName, "connectivity"));

            return properties;
        }

        protected override bool IsSet()
        {
            if (EndpointHealthReference.Empty)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Ignores the event arguments and forwards a freshly built "connectivity" property to the
        /// endpoint.
        /// </summary>
        private void EndpointHealthReference_PropertyChanged(string deviceName, string propertyName, object value)
        {
            Endpoint.OnValueChanged(EndpointHealthReference.GetProperty(InterfaceName, "connectivity"), this);
        }
    }
}
