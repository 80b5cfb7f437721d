/*
 * Exposes a configured integer reference as the Alexa.ColorTemperatureController capability, in
 * kelvin. SetColorTemperature writes the requested value directly. Increase and Decrease step the
 * current value between five fixed presets: 2200, 2700, 4000, 5500 and 7000. Changes to the
 * reference are reported to the Endpoint as "colorTemperatureInKelvin". An empty reference hides
 * the capability and makes directives fail with NO_SUCH_ENDPOINT.
 */
using System;
using System.Collections.Generic;
using ObdaLio.Common.Common;
using BOSCommon.Object.Attributes;

namespace ObdaLio.Common.Interfaces
{
    [Serializable]
    public class AlexaColorTemperatureController : AlexaCapabilityInterface
    {
        /// <summary>
        /// Starts with an empty property object so the Empty checks and event wiring work before
        /// configuration.
        /// </summary>
        public AlexaColorTemperatureController() : base()
        {
            ColorTemperatureReference = new Properties.AlexaIntegerProperty();
        }

        public AlexaColorTemperatureController(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext contex) : base(info, contex)
        {
        }

        public override string InterfaceName { get { return "Alexa.ColorTemperatureController"; } }
        [SettingInfo(DisplayName = "Color Temperature Reference", Description = "Control the color temperature of a endpoint that supports tunable white light. Alexa, set the *device* warmer/softer/cooler/whiter/*shade of white*. See Alexa.ColorTemperatureController for more info.", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")] public Properties.AlexaIntegerProperty ColorTemperatureReference { get; set; }

        /// <summary>
        /// OnStart and OnStop add and remove the same handler and must alternate.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            ColorTemperatureReference.PropertyChanged += ColorTemperatureReference_PropertyChanged;
        }

        protected override void OnStop()
        {
            base.OnStop();
            ColorTemperatureReference.PropertyChanged -= ColorTemperatureReference_PropertyChanged;
        }

        /// <summary>
        /// Returns null when no reference is configured; otherwise it advertises one retrievable
        /// "colorTemperatureInKelvin" property.
        /// </summary>
        public override AlexaCapability GetCapability()
        {
            if (!IsSet())
                return null;

            return new AlexaCapability(InterfaceName)
            {
                Properties =
                {
                    Supported = { new() { Name = "colorTemperatureInKelvin" } },
                    ProactivelyReported = ProactivelyReported,
                    Retrievable = true
                },
            };
        }

        public override AlexaResponse HandleDirective(AlexaDirective directive)
        {
            if (!IsSet())
                return Helpers.AlexaErrorResponseHelper.CreateErrorResponse(directive, Enums.AlexaErrorResponseEnum.NO_SUCH_ENDPOINT, "Endpoint does not exist.");

            // The current value is read and cast to int before the switch, so this read happens
            // for every directive, including SetColorTemperature and unknown names.
            var lastValue = (int)ColorTemperatureReference.GetValue();

            switch (directive.Header.Name)
            {
                // Moves to the highest preset strictly below the current value. For example, 6000
                // becomes 5500, 5500 becomes 4000 and 9000 becomes 7000. Any value at or below
                // 2700 becomes 2200, so 2000 rises to 2200.
                case "DecreaseColorTemperature":
                    if (lastValue > 7000)
                        lastValue = 7000;
                    else if (lastValue > 5500)
                        lastValue = 5500;
                    else if (lastValue > 4000)
                        lastValue = 4000;
                    else if (lastValue > 2700)
                        lastValue = 2700;
                    else
                        lastValue = 2200;

                    ColorTemperatureReference.SetReferenceValue(lastValue);
                    break;
                // Moves to the lowest preset strictly above the current value. For example, 2000
                // becomes 2200, 2700 becomes 4000 and 6000 becomes 7000. Values at or above 7000
                // match no branch and are written back unchanged.
                case "IncreaseColorTemperature":
                    if (lastValue < 2200)
                        lastValue = 2200;
                    else if (lastValue < 2700)
                        lastValue = 2700;
                    else if (lastValue < 4000)
                        lastValue = 4000;
                    else if (lastValue < 5500)
                        lastValue = 5500;
                    else if (lastValue < 7000)
                        lastValue = 7000;

                    ColorTemperatureReference.SetReferenceValue(lastValue);
                    break;
                // A missing kelvin value is rejected. A present value is written as given, with no
                // snapping to the presets and no range check.
                case "SetColorTemperature":
                    if (directive.Payload.ColorTemperatureInKelvin == null)
                        return Helpers.AlexaErrorResponseHelper.CreateErrorResponse(directive, Enums.AlexaErrorResponseEnum.INVALID_DIRECTIVE, "Directive is not valid.");
                    
                    ColorTemperatureReference.SetReferenceValue(directive.Payload.ColorTemperatureInKelvin.Value);
                    break;
                // Any other directive name returns INVALID_DIRECTIVE and writes nothing.
                default:
                    return Helpers.AlexaErrorResponseHelper.CreateErrorResponse(directive, Enums.AlexaErrorResponseEnum.INVALID_DIRECTIVE, "Directive is not valid.");
            }

            var response = Helpers.AlexaResponseHelper.CreateAlexaResponse(directive, "Response", "Alexa");
            response.Context.Properties = GetProperties();

            return response;
        }

        /// <summary>
        /// Returns a single property when the reference is set, and an empty list otherwise.
        /// </summary>
        public override List<AlexaProperty> GetProperties()
        {
            var properties = new List<AlexaProperty>();

            if (!ColorTemperatureReference.Empty)
                properties.Add(ColorTemperatureReference.GetProperty(InterfaceName, "colorTemperatureInKelvin"));

            return properties;
        }

        protected override bool IsSet()
        {
            if (ColorTemperatureReference.Empty)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Forwards a freshly built "colorTemperatureInKelvin" property to the endpoint on each
        /// change.
        /// </summary>
        private void ColorTemperatureReference_PropertyChanged(string deviceName, string propertyName, object value)
        {
            Endpoint.OnValueChanged(ColorTemperatureReference.GetProperty(InterfaceName, "colorTemperatureInKelvin"), this);
        }
    }
}
