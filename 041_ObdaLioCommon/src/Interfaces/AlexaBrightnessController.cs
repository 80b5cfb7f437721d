/*
 * Exposes a brightness percentage held in a configured reference as the Alexa.BrightnessController
 * capability. Once the endpoint is started, changes to the reference are pushed to the owning
 * Endpoint as a "brightness" property. Incoming AdjustBrightness and SetBrightness directives
 * write back into the same reference, and every successful directive answers with the current
 * property list. When the reference is empty, the capability is withheld and directives fail with
 * NO_SUCH_ENDPOINT.
 */
using System;
using System.Collections.Generic;
using ObdaLio.Common.Common;
using BOSCommon.Object.Attributes;

namespace ObdaLio.Common.Interfaces
{
    [Serializable]
    public class AlexaBrightnessController : AlexaCapabilityInterface
    {
        /// <summary>
        /// The parameterless constructor creates an empty property object, so OnStart,
        /// GetProperties and IsSet can use BrightnessReference without a null check before it has
        /// been configured.
        /// </summary>
        public AlexaBrightnessController() : base()
        {
            BrightnessReference = new Properties.AlexaIntegerProperty();
        }

        /// <summary>
        /// The serialization constructor assigns nothing itself; BrightnessReference is whatever
        /// the base constructor restores.
        /// </summary>
        public AlexaBrightnessController(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext contex) : base(info, contex)
        {
        }

        public override string InterfaceName { get { return "Alexa.BrightnessController"; } }
        [SettingInfo(DisplayName = "Brightness Reference", Description = "Control the brightness of an endpoint such as a light bulb. Alexa, set the *device* to *number* percent. Alexa, dim *device* by *number* percent. See Alexa.BrightnessController for more info.", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")] public Properties.AlexaIntegerProperty BrightnessReference { get; set; }

        /// <summary>
        /// The subscription is added after base.OnStart. Each OnStart adds one handler, so starts
        /// and stops must alternate to keep exactly one subscription.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            BrightnessReference.PropertyChanged += BrightnessReference_PropertyChanged;
        }

        protected override void OnStop()
        {
            base.OnStop();
            BrightnessReference.PropertyChanged -= BrightnessReference_PropertyChanged;
        }

        /// <summary>
        /// Returns null instead of a capability when no reference is configured. Otherwise it
        /// advertises one retrievable "brightness" property, with proactive reporting taken from
        /// the base setting.
        /// </summary>
        public override AlexaCapability GetCapability()
        {
            if (!IsSet())
                return null;

            return new AlexaCapability(InterfaceName)
            {
                Properties =
                {
                    Supported = { new() { Name = "brightness" } },
                    ProactivelyReported = ProactivelyReported,
                    Retrievable = true
                },
            };
        }

        /// <summary>
        /// The IsSet check runs before the switch, so an unconfigured controller never reads
        /// BrightnessReference.Value.
        /// </summary>
        public override AlexaResponse HandleDirective(AlexaDirective directive)
        {
            if(!IsSet())
                return Helpers.AlexaErrorResponseHelper.CreateErrorResponse(directive, Enums.AlexaErrorResponseEnum.NO_SUCH_ENDPOINT, "Endpoint does not exist.");

            switch (directive.Header.Name)
            {
                // Adds the signed delta to the current value and clamps the result to 0..100. For
                // example, 80 with delta +30 gives 110, which becomes 100. 50 with delta -90 gives
                // -40, which becomes 0.
                case "AdjustBrightness":
                    if (directive.Payload.BrightnessDelta == null)
                        return Helpers.AlexaErrorResponseHelper.CreateErrorResponse(directive, Enums.AlexaErrorResponseEnum.INVALID_DIRECTIVE, "Directive is not valid.");

                    var delta = directive.Payload.BrightnessDelta.Value;

                    double brightness = Convert.ToDouble(BrightnessReference.Value);
                    brightness += Convert.ToDouble(delta);
                    if (brightness < 0)
                        brightness = 0;
                    if (brightness > 100)
                        brightness = 100;

                    BrightnessReference.SetReferenceValue(brightness);
                    break;
                // The requested value is written as given, with none of the 0..100 clamping that
                // the adjust path applies.
                case "SetBrightness":
                    if(directive.Payload.Brightness == null)
                        return Helpers.AlexaErrorResponseHelper.CreateErrorResponse(directive, Enums.AlexaErrorResponseEnum.INVALID_DIRECTIVE, "Directive is not valid.");

                    var requestedBrightness = directive.Payload.Brightness.Value;
            
                    BrightnessReference.SetReferenceValue(requestedBrightness);
                    break;
                // Any other directive name is rejected as INVALID_DIRECTIVE without touching the
                // reference.
                default:
                    return Helpers.AlexaErrorResponseHelper.CreateErrorResponse(directive, Enums.AlexaErrorResponseEnum.INVALID_DIRECTIVE, "Directive is not valid.");
            }

            // The response context is filled from GetProperties, so it reports whatever the
            // reference holds after the write above.
            var response = Helpers.AlexaResponseHelper.CreateAlexaResponse(directive, "Response", "Alexa");
            response.Context.Properties = GetProperties();

            return response;
        }

        /// <summary>
        /// Returns an empty list when the reference is empty, otherwise a single "brightness"
        /// property.
        /// </summary>
        public override List<AlexaProperty> GetProperties()
        {
            var properties = new List<AlexaProperty>();

            if (!BrightnessReference.Empty)
                properties.Add(BrightnessReference.GetProperty(InterfaceName, "brightness"));
            return properties;
        }

        protected override bool IsSet()
        {
            if (BrightnessReference.Empty)
                return false;
            else
                return true;
        }

        /// <summary>
        /// The event arguments are ignored; the property is rebuilt from the reference and
        /// forwarded to the endpoint.
        /// </summary>
        private void BrightnessReference_PropertyChanged(string deviceName, string propertyName, object value)
        {
            Endpoint.OnValueChanged(BrightnessReference.GetProperty(InterfaceName, "brightness"), this);
        }
    }
}
