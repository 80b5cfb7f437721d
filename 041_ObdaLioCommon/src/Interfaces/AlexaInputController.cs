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
    /// Change the input of an entertainment device. Alexa, change the input to HDMI.
    /// </summary>
    public class AlexaInputController : AlexaCapabilityInterface
    {
        private List<string> mValidInputs = new List<string>()
                { "AUX 1", "AUX 2", "AUX 3", "AUX 4", "AUX 5", "AUX 6", "AUX 7", "BLURAY", "CABLE", "CD", "COAX 1", "COAX 2", "COMPOSITE 1", "DVD", "GAME", "HD RADIO", "HDMI 1", "HDMI 2", "HDMI 3", "HDMI 4", "HDMI 5", "HDMI 6", "HDMI 7", "HDMI 8", "HDMI 9", "HDMI 10", "HDMI ARC", "INPUT 1", "INPUT 2", "INPUT 3", "INPUT 4", "INPUT 5", "INPUT 6", "INPUT 7", "INPUT 8", "INPUT 9", "INPUT 10", "IPOD", "LINE 1", "LINE 2", "LINE 3", "LINE 4", "LINE 5", "LINE 6", "LINE 7", "MEDIA PLAYER", "OPTICAL 1", "OPTICAL 2", "PHONO", "PLAYSTATION", "PLAYSTATION 3", "PLAYSTATION 4", "SATELLITE", "SMARTCAST", "TUNER", "TV", "USB DAC", "VIDEO 1", "VIDEO 2", "VIDEO 3" };

        /// <summary>
        /// Object constructor.
        /// </summary>
        public AlexaInputController()
        {
            this.InputReference = new AlexaBOSEnumProperty();
        }

        /// <summary>
        /// Serialization constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="contex"></param>
        public AlexaInputController(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        /// <summary>
        /// Name of interface used when declaring capabilities.
        /// </summary>
        public override string InterfaceName => "Alexa.InputController";

        /// <summary>
        /// Returns a boolean telling if this alexa interface uses the "Disable Proactively Reported" setting in the endpoint config.
        /// </summary>
        public override bool DisableProactivelyReportedSetting => true;

        /// <summary>
        /// It is used for changing the input of an entertainment device. Alexa, change the *input* to *input name*. See Alexa.InputController for more info. Valid values are: AUX 1, AUX 2, AUX 3, AUX 4, AUX 5, AUX 6, AUX 7, BLURAY, CABLE, CD, COAX 1, COAX 2, COMPOSITE 1, DVD, GAME, HD RADIO, HDMI 1, HDMI 2, HDMI 3, HDMI 4, HDMI 5, HDMI 6, HDMI 7, HDMI 8, HDMI 9, HDMI 10, HDMI ARC, INPUT 1, INPUT 2, INPUT 3, INPUT 4, INPUT 5, INPUT 6, INPUT 7, INPUT 8, INPUT 9, INPUT 10, IPOD, LINE 1, LINE 2, LINE 3, LINE 4, LINE 5, LINE 6, LINE 7, MEDIA PLAYER, OPTICAL 1, OPTICAL 2, PHONO, PLAYSTATION, PLAYSTATION 3, PLAYSTATION 4, SATELLITE, SMARTCAST, TUNER, TV, USB DAC, VIDEO 1, VIDEO 2, VIDEO 3, XBOX.
        /// </summary>
        [SettingInfo(DisplayName = "Input Reference", Description = "It is used for changing the input of an entertainment device. Alexa, change the *input* to *input name*. See Alexa.InputController for more info. Valid values are: AUX 1, AUX 2, AUX 3, AUX 4, AUX 5, AUX 6, AUX 7, BLURAY, CABLE, CD, COAX 1, COAX 2, COMPOSITE 1, DVD, GAME, HD RADIO, HDMI 1, HDMI 2, HDMI 3, HDMI 4, HDMI 5, HDMI 6, HDMI 7, HDMI 8, HDMI 9, HDMI 10, HDMI ARC, INPUT 1, INPUT 2, INPUT 3, INPUT 4, INPUT 5, INPUT 6, INPUT 7, INPUT 8, INPUT 9, INPUT 10, IPOD, LINE 1, LINE 2, LINE 3, LINE 4, LINE 5, LINE 6, LINE 7, MEDIA PLAYER, OPTICAL 1, OPTICAL 2, PHONO, PLAYSTATION, PLAYSTATION 3, PLAYSTATION 4, SATELLITE, SMARTCAST, TUNER, TV, USB DAC, VIDEO 1, VIDEO 2, VIDEO 3, XBOX.", ObjectReferenceTypeFilter = "BOSCommon.ValueTypes.BOSEnum, BOSCommon")]
        public AlexaBOSEnumProperty InputReference { get; set; }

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
                Inputs = this.InputReference.GetEnumValues(mValidInputs)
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

            if (directive.Header.Name == "SelectInput")
            {
                //Get the value.
                var inputValue = (BOSCommon.ValueTypes.BOSEnum)InputReference.Value;

                foreach (var statusVal in inputValue.StatusValues)
                {
                    if (statusVal.Text.Equals(directive.Payload.Input, StringComparison.InvariantCultureIgnoreCase))
                    {
                        //Found a match so set mode.
                        inputValue.Mode = statusVal.Value;

                        //Build a response
                        var response = AlexaResponseHelper.CreateAlexaResponse(directive, "Response", "Alexa");

                        //Get value of property that needs to be returned to Alexa to show that the directive was processed without error and return.
                        //Context or change.
                        response.Context.Properties = GetProperties();

                        //Return response
                        return response;
                    }
                }
            }
            else
            {
                return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.INVALID_DIRECTIVE, "Directive is not valid.");
            }

            return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.INVALID_VALUE, "Value is not valid.");
        }

        /// <summary>
        /// Gets property values for interface. A capability may have more than one property.
        /// </summary>
        /// <returns></returns>
        public override List<AlexaProperty> GetProperties()
        {
            var props = new List<AlexaProperty>();
            if (!InputReference.Empty)
            {
                props.Add(InputReference.GetProperty(InterfaceName, "input"));
            }
            return props;
        }

        /// <summary>
        /// Checks all required fields needed build a capability. For example there must be a InputReference set for input controller interface.
        /// </summary>
        /// <returns></returns>
        protected override bool IsSet()
        {
            if (InputReference.Empty)
            {
                return false;
            }
            return true;
        }

    }
}
