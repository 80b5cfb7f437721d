/*
 * Presents a boolean reference as a read-only motion detection state. The capability advertises a
 * single detectionState property that is always proactively reported and retrievable. Between
 * OnStart and OnStop, each change of the reference is forwarded to Endpoint. Every directive is
 * refused, so the sensor can only be queried or report changes.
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
    /// https://developer.amazon.com/en-US/docs/alexa/device-apis/alexa-motionsensor.html
    /// </summary>
    [Serializable]
    public class AlexaMotionSensor : AlexaCapabilityInterface
    {
        /// <summary>
        /// A new sensor starts with an empty reference, so it advertises nothing until a boolean
        /// source is configured.
        /// </summary>
        public AlexaMotionSensor() : base()
        {            
            MotionDetectedReference = new AlexaEventDetectionProperty();
        }

        /// <summary>
        /// ctor used for deserialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="contex"></param>
        public AlexaMotionSensor(SerializationInfo info, StreamingContext contex) : base(info, contex) { }

        public override string InterfaceName
        {
            get { return "Alexa.MotionSensor"; }
        }

        /// <summary>
        /// The setting is hidden, and GetCapability hard-codes ProactivelyReported to true instead
        /// of reading the base value.
        /// </summary>
        public override bool DisableProactivelyReportedSetting
        {
            get { return true; }
        }

        [SettingInfo(DisplayName = "Motion Detected Reference", ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib")]
        public AlexaEventDetectionProperty MotionDetectedReference { get; set; }

        #region Overrides

        /// <summary>
        /// The OnStart subscription and the OnStop removal must stay paired so that each change is
        /// reported once.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            MotionDetectedReference.PropertyChanged += MotionDetectedReference_PropertyChanged;
        }

        protected override void OnStop()
        {
            base.OnStop();
            MotionDetectedReference.PropertyChanged -= MotionDetectedReference_PropertyChanged;
        }

        /// <summary>
        /// Returns null while the reference is empty, so an unconfigured sensor is left out of
        /// discovery.
        /// </summary>
        public override AlexaCapability GetCapability()
        {
            if (!IsSet())
                return null;

            return new AlexaCapability(InterfaceName) { Properties = { Supported = { new() { Name = "detectionState" } }, ProactivelyReported = true, Retrievable = true } };
        }

        /// <summary>
        /// Every directive returns INVALID_DIRECTIVE whatever its name, and IsSet is not checked
        /// first.
        /// </summary>
        public override AlexaResponse HandleDirective(AlexaDirective directive)
        {
            //this does not support directives
            return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.INVALID_DIRECTIVE, "This endpoint does not have any directives.");
        }

        /// <summary>
        /// An empty reference gives an empty list rather than an error.
        /// </summary>
        public override List<AlexaProperty> GetProperties()
        {
            List<AlexaProperty> RetVal = new List<AlexaProperty>();
            if (!MotionDetectedReference.Empty)
                RetVal.Add(MotionDetectedReference.GetProperty(InterfaceName, "detectionState"));
            return RetVal;
        }

        protected override bool IsSet()
        {
            if (MotionDetectedReference.Empty)
                return false;
            return true;
        }

        /// <summary>
        /// The property is rebuilt from the reference each time instead of using the handler's
        /// value argument.
        /// </summary>
        private void MotionDetectedReference_PropertyChanged(string deviceName, string propertyName, object value)
        {
            AlexaProperty PropertyValue = MotionDetectedReference.GetProperty(InterfaceName, "detectionState");
            Endpoint.OnValueChanged(PropertyValue, this);
        }

        #endregion

    }
}
