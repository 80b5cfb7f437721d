using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using ObdaLio.Common.Common;
using ObdaLio.Common.Constants;
using ObdaLio.Common.Enums;
using ObdaLio.Common.Properties;
using ObdaLio.Helpers;

namespace ObdaLio.Common.Interfaces
{
    /// <summary>
    /// Reports a temperature (in degrees Celsius). Alexa, what is the temperature of *device*?
    /// </summary>
    [Serializable]
    public class AlexaTemperatureSensor : AlexaCapabilityInterface
    {
        public AlexaTemperatureSensor() : base()
        {
            TemperatureSensorReference = new AlexaTemperatureProperty();
        }

        public AlexaTemperatureSensor(SerializationInfo info, StreamingContext contex) : base(info, contex) { }

        public override string InterfaceName => "Alexa.TemperatureSensor";

        [SettingInfo(DisplayName = "Temperature Reference", Description = "Temperature in degrees Celsius. See Alexa.TemperatureSensor for more info.", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")]
        public AlexaTemperatureProperty TemperatureSensorReference { get; set; }

        protected override void OnStart()
        {
            base.OnStart();
            TemperatureSensorReference.PropertyChanged += TemperatureSensorReference_PropertyChanged;
        }

        protected override void OnStop()
        {
            base.OnStop();
            TemperatureSensorReference.PropertyChanged -= TemperatureSensorReference_PropertyChanged;
        }

        public override AlexaCapability GetCapability()
        {
            if (!IsSet())
                return null;

            return new AlexaCapability(InterfaceName)
            {
                Properties =
                {
                    Supported = { new AlexaSupportedProperty { Name = AlexaTemperatureSensorConstats.Temperature } },
                    ProactivelyReported = ProactivelyReported,
                    Retrievable = true
                }
            };
        }

        public override AlexaResponse HandleDirective(AlexaDirective directive) =>
            AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.INVALID_DIRECTIVE, "This endpoint does not have any directives.");

        public override List<AlexaProperty> GetProperties() =>
            new List<AlexaProperty> { GetTemperature(InterfaceName, TemperatureSensorReference, AlexaTemperatureSensorConstats.Temperature) };

        protected override bool IsSet() => !TemperatureSensorReference.Empty;

        /// <summary>A temperature property of a reference, in degrees Celsius.</summary>
        internal static AlexaProperty GetTemperature(string interfaceName, AlexaTemperatureProperty reference, string name)
        {
            var property = reference.GetProperty(interfaceName, name);
            ((AlexaTemperatureValue)property.Value).Scale = AlexaTemperatureUnits.CELSIUS.ToString();
            return property;
        }

        private void TemperatureSensorReference_PropertyChanged(string deviceName, string propertyName, object value)
        {
            Endpoint.OnValueChanged(GetProperties()[0], this);
        }
    }
}
