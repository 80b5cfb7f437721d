/*
 * Binds a boolean reference to a power capability. TurnOn writes true and TurnOff writes false,
 * and both return the state read back afterwards. Any other directive name, or an unconfigured
 * reference, gets an error response. Between OnStart and OnStop, each change of the reference is
 * reported to Endpoint under the name "powerState".
 */
using ObdaLio.Common.Common;
using ObdaLio.Common.Enums;
using ObdaLio.Common.Properties;
using ObdaLio.Helpers;
using BOSCommon.Object.Attributes;
using BOSCommon.References.Common;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObdaLio.Common.Interfaces
{
    /// <summary>
    /// https://developer.amazon.com/en-US/docs/alexa/device-apis/alexa-powercontroller.html
    /// </summary>
    [Serializable]
    public class AlexaPowerController : AlexaCapabilityInterface
    {
        /// <summary>
        /// A new controller has an empty reference, so it is not advertised until a boolean source
        /// is set.
        /// </summary>
        public AlexaPowerController() : base()
        {
            PowerReference = new AlexaPowerStateProperty();
        }

        /// <summary>
        /// ctor used for deserialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="contex"></param>
        public AlexaPowerController(SerializationInfo info, StreamingContext contex) : base(info, contex) { }

        public override string InterfaceName
        {
            get { return "Alexa.PowerController"; }
        }

        [SettingInfo(DisplayName = "Power Reference", Description = "Control the power state of a device. Alexa, turn on/off *device*. See Alexa.PowerController for more info.", ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib")]
        public AlexaPowerStateProperty PowerReference { get; set; }

        #region Overrides

        /// <summary>
        /// The subscription here is removed in OnStop, and the two calls must stay paired so that
        /// each change is reported once.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            PowerReference.PropertyChanged += PowerReference_PropertyChanged;
        }

        protected override void OnStop()
        {
            base.OnStop();
            PowerReference.PropertyChanged -= PowerReference_PropertyChanged;
        }

        /// <summary>
        /// Returns null when unconfigured. ProactivelyReported follows the base setting.
        /// </summary>
        public override AlexaCapability GetCapability()
        {
            if (!IsSet())
                return null;

            return new AlexaCapability(InterfaceName) { Properties = { Supported = { new AlexaSupportedProperty { Name = "powerState" } }, ProactivelyReported = ProactivelyReported, Retrievable = true } };
        }

        public override AlexaResponse HandleDirective(AlexaDirective directive)
        {
            // The IsSet check comes before the name switch, so an unconfigured controller gives
            // NO_SUCH_ENDPOINT even for an unknown directive.
            if (!IsSet())
                return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.NO_SUCH_ENDPOINT);

            switch (directive.Header.Name)
            {
                // The directive name alone sets the value; the payload is not read.
                case "TurnOn":
                    PowerReference.SetReferenceValue(true);
                    break;
                case "TurnOff":
                    PowerReference.SetReferenceValue(false);
                    break;
                // An unknown name returns an error without writing to the reference.
                default:
                    return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.INVALID_DIRECTIVE, "Directive is not valid.");
            }

            // The reported powerState is read after the write, so it shows the result of the
            // directive.
            AlexaResponse RetVal = AlexaResponseHelper.CreateAlexaResponse(directive);
            RetVal.Context.Properties = GetProperties();

            return RetVal;
        }

        public override List<AlexaProperty> GetProperties()
        {
            List<AlexaProperty> RetVal = new List<AlexaProperty>();
            // The guard lets GetProperties run when the reference is empty and return an empty
            // list.
            if(!PowerReference.Empty)
                RetVal.Add(PowerReference.GetProperty(InterfaceName, "powerState"));
            return RetVal;
        }

        protected override bool IsSet()
        {
            if (PowerReference.Empty)
                return false;
            return true;
        }

        /// <summary>
        /// The handler ignores its arguments and reads the state from the reference again.
        /// </summary>
        private void PowerReference_PropertyChanged(string deviceName, string propertyName, object value)
        {
            Endpoint.OnValueChanged(PowerReference.GetProperty(InterfaceName, "powerState"), this);
        }

        #endregion
    }
}
