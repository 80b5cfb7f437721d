/*
 * Binds an integer or double reference to a percentage capability. SetPercentage writes an
 * absolute value, and AdjustPercentage reads the current value, adds a delta, clamps the result to
 * 0–100 and writes it back. Directive responses and change reports both read the reference through
 * GetProperties or GetProperty under the name "percentage". Change reports are forwarded to
 * Endpoint only between OnStart and OnStop.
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
    /// https://developer.amazon.com/en-US/docs/alexa/device-apis/alexa-percentagecontroller.html
    /// </summary>
    [Serializable]
    public class AlexaPercentageController : AlexaCapabilityInterface
    {
        /// <summary>
        /// A new controller has an empty reference, so IsSet stays false until a source is
        /// configured.
        /// </summary>
        public AlexaPercentageController() : base()
        {
            PercentageReference = new AlexaIntegerProperty();
        }
        /// <summary>
        /// ctor used for deserialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="contex"></param>
        public AlexaPercentageController(SerializationInfo info, StreamingContext contex) : base(info, contex) { }

        public override string InterfaceName
        {
            get { return "Alexa.PercentageController"; }
        }

        [SettingInfo(DisplayName = "Percentage Reference", Description = "Control properties of endpoints that can be expressed as a percentage. Alexa, set *device* to *number*%. Use this interface only if there is not a more specific controller interface that applies to your device." +
            " In general, you should implement the most specific interface possible. See Alexa.PercentageController for more info.", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")]
        public AlexaIntegerProperty PercentageReference { get; set; }

        #region Overrides

        /// <summary>
        /// The subscription here is undone in OnStop, and the two must stay paired to avoid
        /// duplicate reports.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            PercentageReference.PropertyChanged += PercentageReference_PropertyChanged;
        }

        protected override void OnStop()
        {
            base.OnStop();
            PercentageReference.PropertyChanged -= PercentageReference_PropertyChanged;
        }

        public override AlexaCapability GetCapability()
        {
            if (!IsSet())
                return null;

            // ProactivelyReported follows the base setting, unlike the motion sensor, which fixes
            // it to true.
            return new AlexaCapability(InterfaceName) { Properties = { Supported = { new AlexaSupportedProperty { Name = "percentage" } }, ProactivelyReported = ProactivelyReported, Retrievable = true } };
        }

        public override AlexaResponse HandleDirective(AlexaDirective directive)
        {
            // An unconfigured controller answers every directive with NO_SUCH_ENDPOINT before the
            // name is examined.
            if (!IsSet())
                return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.NO_SUCH_ENDPOINT);

            switch (directive.Header.Name)
            {
                case "SetPercentage":
                    {
                        // A missing value returns an error before the reference is touched. The
                        // nullable payload is cast to int only after this check.
                        if (directive.Payload.Percentage == null)
                            return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.INVALID_DIRECTIVE, "Directive is not valid.");

                        // The clamp used below applies only to adjusted results; this path writes
                        // the directive's value as given.
                        PercentageReference.SetReferenceValue((int)directive.Payload.Percentage);
                    }
                    break;
                case "AdjustPercentage":
                    {
                        if (directive.Payload.PercentageDelta == null)
                            return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.INVALID_DIRECTIVE, "Directive is not valid.");

                        // For example, 90 plus a delta of 25 gives 115, which is clamped to 100,
                        // and 10 plus -30 gives -20, which is clamped to 0.
                        int percentage = (int)PercentageReference.GetValue();
                        percentage += Convert.ToInt32(directive.Payload.PercentageDelta);
                        if (percentage > 100)
                            percentage = 100;
                        if (percentage < 0)
                            percentage = 0;
                        PercentageReference.SetReferenceValue(percentage);
                    }
                    break;
                // Any other directive name is refused without changing the reference.
                default:
                    return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.INVALID_DIRECTIVE, "Directive is not valid.");
            }

            // The response reports the percentage read back after the write.
            AlexaResponse RetVal = AlexaResponseHelper.CreateAlexaResponse(directive);
            RetVal.Context.Properties = GetProperties();

            return RetVal;
        }

        public override List<AlexaProperty> GetProperties()
        {
            List<AlexaProperty> RetVal = new List<AlexaProperty>();
            // The Empty guard lets GetProperties be called on an unconfigured controller without
            // failing.
            if (!PercentageReference.Empty)
                RetVal.Add(PercentageReference.GetProperty(InterfaceName, "percentage"));
            return RetVal;
        }

        protected override bool IsSet()
        {
            if (PercentageReference.Empty)
                return false;
            return true;
        }

        /// <summary>
        /// Each change sends the freshly read percentage to Endpoint.
        /// </summary>
        private void PercentageReference_PropertyChanged(string deviceName, string propertyName, object value)
        {
            Endpoint.OnValueChanged(PercentageReference.GetProperty(InterfaceName, "percentage"), this);
        }
        #endregion
    }
}
