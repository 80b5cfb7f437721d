/*
 * Binds an integer or double reference to a power level capability. SetPowerLevel writes an
 * absolute level, and AdjustPowerLevel adds a delta to the current level, clamps the result to
 * 0–100 and writes it back. Responses and change reports read the level under the name
 * "powerLevel". Unlike its sibling controllers here, the deserialization constructor explicitly
 * restores the reference from the stored serialization data.
 */
using ObdaLio.Common.Common;
using BOSCommon.Object.Attributes;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ObdaLio.Common.Properties;
using BOSCommon.References.Common;
using ObdaLio.Common.Enums;
using ObdaLio.Helpers;

namespace ObdaLio.Common.Interfaces
{
    /// <summary>
    /// https://developer.amazon.com/en-US/docs/alexa/device-apis/alexa-powerlevelcontroller.html
    /// </summary>
    [Serializable]
    public class AlexaPowerLevelController : AlexaCapabilityInterface
    {
        /// <summary>
        /// A new controller starts with an empty reference, so IsSet is false until one is
        /// configured.
        /// </summary>
        public AlexaPowerLevelController() : base()
        {
            PowerLevelReference = new AlexaIntegerProperty();
        }

        /// <summary>
        /// ctor used for deserialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="contex"></param>
        public AlexaPowerLevelController(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
            // The stored value is looked up by the key "PowerLevelReference", which must match the
            // name used when the object was serialized.
            PowerLevelReference = (AlexaIntegerProperty)info.GetValue("PowerLevelReference", typeof(AlexaIntegerProperty));
        }

        public override string InterfaceName
        {
            get { return "Alexa.PowerLevelController"; }
        }

        [SettingInfo(DisplayName = "Power Level Reference", Description = "Control the power level of an endpoint. Alexa set the power to x% on *device*. See Alexa.PowerLevelController for more info.", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")]
        public AlexaIntegerProperty PowerLevelReference { get; set; }

        #region Overrides

        /// <summary>
        /// The OnStart subscription and the OnStop removal must stay paired to avoid duplicate
        /// reports.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            PowerLevelReference.PropertyChanged += PowerLevelReference_PropertyChanged;
        }

        protected override void OnStop()
        {
            base.OnStop();
            PowerLevelReference.PropertyChanged -= PowerLevelReference_PropertyChanged;
        }

        /// <summary>
        /// Returns null when unconfigured, so the capability is left out of discovery.
        /// </summary>
        public override AlexaCapability GetCapability()
        {
            if (!IsSet())
                return null;

            return new AlexaCapability(InterfaceName) { Properties = { Supported = { new AlexaSupportedProperty { Name = "powerLevel" } }, ProactivelyReported = ProactivelyReported, Retrievable = true } };
        }

        public override AlexaResponse HandleDirective(AlexaDirective directive)
        {
            // Checked before the name switch, so every directive fails with NO_SUCH_ENDPOINT while
            // the reference is empty.
            if (!IsSet())
                return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.NO_SUCH_ENDPOINT);

            switch (directive.Header.Name)
            {
                case "SetPowerLevel":
                    {
                        // A missing level returns an error before anything is written. The
                        // nullable value is cast to int only after this check.
                        if (directive.Payload.PowerLevel == null)
                            return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.INVALID_DIRECTIVE, "Directive is not valid.");

                        PowerLevelReference.SetReferenceValue((int)directive.Payload.PowerLevel);
                    }
                    break;
                case "AdjustPowerLevel":
                    {
                        if (directive.Payload.PowerLevelDelta == null)
                            return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.INVALID_DIRECTIVE, "Directive is not valid.");

                        // For example, a current level of 95 with a delta of 10 gives 105, which
                        // is clamped to 100, and 5 with a delta of -20 gives -15, which is clamped
                        // to 0.
                        int powerLevel = (int)PowerLevelReference.GetValue();
                        powerLevel += Convert.ToInt32(directive.Payload.PowerLevelDelta);
                        if (powerLevel > 100)
                            powerLevel = 100;
                        if (powerLevel < 0)
                            powerLevel = 0;
                        PowerLevelReference.SetReferenceValue(powerLevel);
                    }
                    break;
                // Any other name is refused and the reference is left unchanged.
                default:
                    return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.INVALID_DIRECTIVE, "Directive is not valid.");
            }

            // The response reports the level read back after the write.
            AlexaResponse RetVal = AlexaResponseHelper.CreateAlexaResponse(directive);
            RetVal.Context.Properties = GetProperties();

            return RetVal;
        }

        public override List<AlexaProperty> GetProperties()
        {
            List<AlexaProperty> RetVal = new List<AlexaProperty>();
            // The Empty guard returns an empty list instead of reading an unset reference.
            if (!PowerLevelReference.Empty)
                RetVal.Add(PowerLevelReference.GetProperty(InterfaceName, "powerLevel"));
            return RetVal;
        }

        protected override bool IsSet()
        {
            if (PowerLevelReference.Empty)
                return false;
            return true;
        }

        /// <summary>
        /// Each change sends the freshly read level to Endpoint.
        /// </summary>
        private void PowerLevelReference_PropertyChanged(string deviceName, string propertyName, object value)
        {
            Endpoint.OnValueChanged(PowerLevelReference.GetProperty(InterfaceName, "powerLevel"), this);
        }

        #endregion
    }
}
