using ObdaLio.Common.Common;
using ObdaLio.Common.Enums;
using ObdaLio.Common.Properties;
using ObdaLio.Helpers;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace ObdaLio.Common.Interfaces
{
    [Serializable]
    /// <summary>
    /// Send event detection responses from device to Alexa.
    /// </summary>
    public class AlexaEventDetectionSensor : AlexaCapabilityInterface
    {
        /// <summary>
        /// Object constructor.
        /// </summary>
        public AlexaEventDetectionSensor()
        {
            this.EventDetectionReference = new AlexaEventDetectionProperty();
        }

        /// <summary>
        /// Serialization constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="contex"></param>
        public AlexaEventDetectionSensor(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        /// <summary>
        /// Name of interface used when declaring capabilities.
        /// </summary>
        public override string InterfaceName => "Alexa.EventDetectionSensor";

        /// <summary>
        /// Returns a boolean telling if this alexa interface uses the "Disable Proactively Reported" setting in the endpoint config.
        /// </summary>
        public override bool DisableProactivelyReportedSetting => true;

        /// <summary>
        /// Value of sensor. When set to true, Alexa.EventDetectionSensor.humanPresenceDetectionState with the value of DETECTED is sent to Alexa.
        /// </summary>
        [SettingInfo(DisplayName = "Event Detection Reference", Description = "When reference is set to True, event detection is sent to Alexa.", ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib")]
        public AlexaEventDetectionProperty EventDetectionReference { get; set; }

        /// <summary>
        /// Start an logic processed by the object. This achieved by calling Start method of each Alexa interface.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            //Create event handlers for each value
            this.EventDetectionReference.PropertyChanged += EventDetectionReference_PropertyChanged;
        }

        /// <summary>
        /// Stops an logic processed by the object. This achieved by calling Stop method of each Alexa interface.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();

            //Remove event handlers for each value
            this.EventDetectionReference.PropertyChanged -= EventDetectionReference_PropertyChanged;
        }

        /// <summary>
        /// Gets the Alexa device capabilities. A device may have more than one capability.
        /// </summary>
        /// <returns></returns>
        public override AlexaCapability GetCapability()
        {
            //Make sure interface has all required references configured to return a capability.
            if (!IsSet())
            {
                return null;
            }
            //Start of capability
            var cap = new AlexaCapability(InterfaceName)
            {
                Properties =
                {
                    Supported =
                    {
                        new AlexaSupportedProperty()
                        {
                            Name = "humanPresenceDetectionState",
                        }
                    },
                    ProactivelyReported = true
                }
            };

            return cap;
        }

        /// <summary>
        /// Handles the device request, sends it to the server object to get the response.
        /// </summary>
        /// <returns></returns>
        public override AlexaResponse HandleDirective(AlexaDirective directive)
        {
            return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.INVALID_DIRECTIVE, "This endpoint does not have any directives.");
        }

        /// <summary>
        /// Gets property values for interface. A capability may have more than one property.
        /// </summary>
        /// <returns></returns>
        public override List<AlexaProperty> GetProperties()
        {
            return new List<AlexaProperty>();
        }

        /// <summary>
        /// Checks all required fields needed build a capability. For example there must be a power reference for power controller interface.
        /// </summary>
        /// <returns></returns>
        protected override bool IsSet()
        {
            if (EventDetectionReference.Empty)
            {
                return false;
            }
            return true;
        }

        private void EventDetectionReference_PropertyChanged(string deviceName, string propertyName, object value)
        {
            var prop = EventDetectionReference.GetProperty(InterfaceName, "humanPresenceDetectionState");
            prop.Value = new AlexaValue()
            {
                Value = (string)prop.Value
            };
            //humanPresenceDetectionState here
            Endpoint.OnValueChanged(prop, this);
        }
    }
}
