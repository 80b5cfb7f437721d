using ObdaLio.Common.Common;
using ObdaLio.Common.Enums;
using ObdaLio.Common.Properties;
using ObdaLio.Helpers;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObdaLio.Common.Interfaces
{
    [Serializable]
    /// <summary>
    /// Control lockable endpoints. Alexa, lock my *device*.
    /// </summary>
    public class AlexaLockController : AlexaCapabilityInterface
    {
        /// <summary>
        /// Object constructor.
        /// </summary>
        public AlexaLockController()
        {
            this.LockReference = new AlexaLockStateProperty();
        }

        /// <summary>
        /// Serialization constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="contex"></param>
        public AlexaLockController(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        /// <summary>
        /// Name of interface used when declaring capabilities.
        /// </summary>
        public override string InterfaceName => "Alexa.LockController";

        /// <summary>
        /// Controls the lock state of lockable endpoints. Alexa, lock my *device*.
        /// </summary>
        [SettingInfo(DisplayName = "Lock Reference", Description = "Control lockable endpoints. Alexa, lock my *device*. See Alexa.LockController for more info.", ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib")]
        public AlexaLockStateProperty LockReference { get; set; }

        /// <summary>
        /// Start an logic processed by the object. This achieved by calling Start method of each Alexa interface.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            //Create event handlers for each value
            this.LockReference.PropertyChanged += LockReference_PropertyChanged;
        }

        /// <summary>
        /// Stops an logic processed by the object. This achieved by calling Stop method of each Alexa interface.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();

            //Remove event handlers for each value
            this.LockReference.PropertyChanged -= LockReference_PropertyChanged;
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
            return new AlexaCapability(this.InterfaceName)
            {
                Properties =
                {
                    Supported =
                    { 
                        new AlexaSupportedProperty()
                        {
                            Name = "lockState",
                        }
                    },
                    ProactivelyReported = ProactivelyReported,
                    Retrievable = true
                }
            };
        }

        /// <summary>
        /// Handles the device request, sends it to the server object to get the response.
        /// </summary>
        /// <returns></returns>
        public override AlexaResponse HandleDirective(AlexaDirective directive)
        {
            if (!IsSet())
            {
                return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.NO_SUCH_ENDPOINT, "Endpoint does not exist.");
            }

            switch (directive.Header.Name)
            {
                case "Lock":
                    LockReference.SetReferenceValue(true);
                    break;
                case "Unlock":
                    LockReference.SetReferenceValue(false);
                    break;
                default:
                    return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.INVALID_DIRECTIVE, "Directive is not valid.");
            }

            //Build a response
            var response = AlexaResponseHelper.CreateAlexaResponse(directive, "Response", "Alexa");

            //Get value of property that needs to be returned to Alexa to show that the directive was processed without error and return.
            //Context or change.
            response.Context.Properties = GetProperties();

            //Return response
            return response;
        }

        /// <summary>
        /// Gets property values for interface. A capability may have more than one property.
        /// </summary>
        /// <returns></returns>
        public override List<AlexaProperty> GetProperties()
        {
            var props = new List<AlexaProperty>();
            if (!LockReference.Empty)
            {
                props.Add(LockReference.GetProperty(InterfaceName, "lockState"));
            }
            return props;
        }

        /// <summary>
        /// Checks all required fields needed build a capability. For example there must be a power reference, and help description required for power controller interface.
        /// </summary>
        /// <returns></returns>
        protected override bool IsSet()
        {
            if (LockReference.Empty)
            {
                return false;
            }
            return true;
        }


        private void LockReference_PropertyChanged(string deviceName, string propertyName, object value)
        {
            Endpoint.OnValueChanged(LockReference.GetProperty(InterfaceName, "lockState"), this);

        }

    }
}
