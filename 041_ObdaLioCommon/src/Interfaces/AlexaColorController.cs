/*
 * Exposes a configured colour reference as the Alexa.ColorController capability. A SetColor
 * directive arrives as hue, saturation and brightness, is converted to RGB through RGBColor, and
 * is written to the reference as a colour. Changes to the reference are pushed to the Endpoint as
 * the "color" property. An empty reference hides the capability and makes directives fail with
 * NO_SUCH_ENDPOINT.
 */
using System;
using System.Collections.Generic;
using ObdaLio.Common.Common;
using ObdaLio.Helpers;
using BOSCommon.Object.Attributes;

namespace ObdaLio.Common.Interfaces
{
    [Serializable]
    public class AlexaColorController : AlexaCapabilityInterface
    {
        /// <summary>
        /// Creates an empty property object so later calls never meet a null reference.
        /// </summary>
        public AlexaColorController() : base()
        {
            ColorReference = new Properties.AlexaColorProperty();
        }

        public AlexaColorController(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext contex) : base(info, contex)
        {
        }

        public override string InterfaceName { get { return "Alexa.ColorController"; } }
        [SettingInfo(DisplayName = "Color Reference", Description = "Change the color of an endpoint such as a color-changing light bulb. Alexa, set the *device* to *color*. See Alexa.ColorController for more info.", ObjectReferenceTypeFilter = "BOSCommon.Drawing.Color, BOSCommon")] public Properties.AlexaColorProperty ColorReference { get; set; }

        /// <summary>
        /// OnStart and OnStop add and remove the same handler and must alternate.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            ColorReference.PropertyChanged += ColorReference_PropertyChanged;
        }

        protected override void OnStop()
        {
            base.OnStop();
            ColorReference.PropertyChanged -= ColorReference_PropertyChanged;
        }

        /// <summary>
        /// Returns null when no reference is configured; otherwise it advertises one retrievable
        /// "color" property.
        /// </summary>
        public override AlexaCapability GetCapability()
        {
            if (!IsSet())
                return null;

            return new AlexaCapability(InterfaceName)
            {
                Properties =
                {
                    Supported = { new() { Name = "color" } },
                    ProactivelyReported = ProactivelyReported,
                    Retrievable = true
                },
            };
        }

        public override AlexaResponse HandleDirective(AlexaDirective directive)
        {
            if (!IsSet())
                return Helpers.AlexaErrorResponseHelper.CreateErrorResponse(directive, Enums.AlexaErrorResponseEnum.NO_SUCH_ENDPOINT, "Endpoint does not exist.");

            switch (directive.Header.Name)
            {
                // Hue, saturation and brightness from the payload go into RGBColor, and its R, G
                // and B components build the colour that is written to the reference.
                case "SetColor":
                    var rgb = new RGBColor(directive.Payload.Color.Hue, directive.Payload.Color.Saturation, directive.Payload.Color.Brightness);
                    var color = BOSCommon.Drawing.Color.FromArgb(rgb.R, rgb.G, rgb.B);

                    ColorReference.SetReferenceValue(color);
                    break;
                // SetColor is the only directive handled; every other name returns
                // INVALID_DIRECTIVE.
                default:
                    return Helpers.AlexaErrorResponseHelper.CreateErrorResponse(directive, Enums.AlexaErrorResponseEnum.INVALID_DIRECTIVE, "Directive is not valid.");
            }

            // The response context is filled from GetProperties after the write.
            var response = Helpers.AlexaResponseHelper.CreateAlexaResponse(directive, "Response", "Alexa");
            response.Context.Properties = GetProperties();

            return response;
        }

        /// <summary>
        /// Returns a single "color" property when the reference is set, and an empty list
        /// otherwise.
        /// </summary>
        public override List<AlexaProperty> GetProperties()
        {
            var properties = new List<AlexaProperty>();

            if (!ColorReference.Empty)
                properties.Add(ColorReference.GetProperty(InterfaceName, "color"));
            return properties;
        }

        protected override bool IsSet()
        {
            if (ColorReference.Empty)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Ignores the event arguments and forwards a freshly built "color" property to the
        /// endpoint.
        /// </summary>
        private void ColorReference_PropertyChanged(string deviceName, string propertyName, object value)
        {
            Endpoint.OnValueChanged(ColorReference.GetProperty(InterfaceName, "color"), this);
        }
    }
}
