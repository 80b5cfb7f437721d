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
    /// Setpoints (degrees Celsius) and mode of a thermostat: a target setpoint, or a lower and an upper one, and
    /// the mode (HEAT, COOL, AUTO, ECO, OFF). Alexa, set the thermostat to 20. Alexa, set the thermostat to heat.
    /// </summary>
    [Serializable]
    public class AlexaThermostatController : AlexaCapabilityInterface
    {
        public AlexaThermostatController() : base()
        {
            TargetSetpointReference = new AlexaTemperatureProperty();
            LowerSetpointReference = new AlexaTemperatureProperty();
            UpperSetpointReference = new AlexaTemperatureProperty();
            ThermostatModeReference = new AlexaStringProperty();
        }

        public AlexaThermostatController(SerializationInfo info, StreamingContext contex) : base(info, contex) { }

        public override string InterfaceName => "Alexa.ThermostatController";

        [SettingInfo(DisplayName = "Target Setpoint Reference", Description = "Target temperature in degrees Celsius.", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")]
        public AlexaTemperatureProperty TargetSetpointReference { get; set; }

        [SettingInfo(DisplayName = "Lower Setpoint Reference", Description = "Lowest temperature of a range, in degrees Celsius (with the upper setpoint).", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")]
        public AlexaTemperatureProperty LowerSetpointReference { get; set; }

        [SettingInfo(DisplayName = "Upper Setpoint Reference", Description = "Highest temperature of a range, in degrees Celsius (with the lower setpoint).", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")]
        public AlexaTemperatureProperty UpperSetpointReference { get; set; }

        [SettingInfo(DisplayName = "Thermostat Mode Reference", Description = "Mode of the thermostat: HEAT, COOL, AUTO, ECO or OFF.", ObjectReferenceTypeFilter = "System.String, System.Private.CoreLib")]
        public AlexaStringProperty ThermostatModeReference { get; set; }

        private bool HasRange => !LowerSetpointReference.Empty && !UpperSetpointReference.Empty;

        protected override void OnStart()
        {
            base.OnStart();
            foreach (var reference in References()) reference.PropertyChanged += Reference_PropertyChanged;
        }

        protected override void OnStop()
        {
            base.OnStop();
            foreach (var reference in References()) reference.PropertyChanged -= Reference_PropertyChanged;
        }

        public override AlexaCapability GetCapability()
        {
            if (!IsSet())
                return null;

            var capability = new AlexaCapability(InterfaceName) { Properties = { ProactivelyReported = ProactivelyReported, Retrievable = true } };
            capability.Properties.Supported.AddRange(GetProperties().Select(property => new AlexaSupportedProperty { Name = property.Name }));
            return capability;
        }

        public override AlexaResponse HandleDirective(AlexaDirective directive)
        {
            if (!IsSet())
                return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.NO_SUCH_ENDPOINT, "Endpoint does not exist.");

            var payload = directive.Payload;
            switch (directive.Header.Name)
            {
                case AlexaThermostatControllerConstants.SetTargetTemperature:
                    if (payload.TargetSetpoint == null && (payload.LowerSetpoint == null || payload.UpperSetpoint == null))
                        return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.INVALID_DIRECTIVE, "Directive is not valid.");
                    if (payload.TargetSetpoint != null && !TargetSetpointReference.Empty)
                        TargetSetpointReference.SetReferenceValue(payload.TargetSetpoint.Value);
                    if (payload.LowerSetpoint != null && payload.UpperSetpoint != null && HasRange)
                    {
                        LowerSetpointReference.SetReferenceValue(payload.LowerSetpoint.Value);
                        UpperSetpointReference.SetReferenceValue(payload.UpperSetpoint.Value);
                    }
                    break;
                case AlexaThermostatControllerConstants.AdjustTargetTemperature when payload.TargetSetpointDelta != null && !TargetSetpointReference.Empty:
                    TargetSetpointReference.SetReferenceValue(Convert.ToDouble(TargetSetpointReference.Value) + payload.TargetSetpointDelta.Value);
                    break;
                case AlexaThermostatControllerConstants.SetThermostatMode when payload.ThermostatMode?.Value != null && !ThermostatModeReference.Empty:
                    ThermostatModeReference.SetReferenceValue(payload.ThermostatMode.Value);
                    break;
                default:
                    return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.INVALID_DIRECTIVE, "Directive is not valid.");
            }

            var response = AlexaResponseHelper.CreateAlexaResponse(directive);
            response.Context.Properties = GetProperties();
            return response;
        }

        public override List<AlexaProperty> GetProperties()
        {
            var properties = new List<AlexaProperty>();
            if (!TargetSetpointReference.Empty)
                properties.Add(AlexaTemperatureSensor.GetTemperature(InterfaceName, TargetSetpointReference, AlexaThermostatControllerConstants.TargetSetpoint));
            if (HasRange)
            {
                properties.Add(AlexaTemperatureSensor.GetTemperature(InterfaceName, LowerSetpointReference, AlexaThermostatControllerConstants.LowerSetpoint));
                properties.Add(AlexaTemperatureSensor.GetTemperature(InterfaceName, UpperSetpointReference, AlexaThermostatControllerConstants.UpperSetpoint));
            }
            if (!ThermostatModeReference.Empty)
                properties.Add(ThermostatModeReference.GetProperty(InterfaceName, AlexaThermostatControllerConstants.ThermostatMode));
            return properties;
        }

        protected override bool IsSet() => !TargetSetpointReference.Empty || HasRange || !ThermostatModeReference.Empty;

        private IEnumerable<AlexaPropertyBase> References() =>
            new AlexaPropertyBase[] { TargetSetpointReference, LowerSetpointReference, UpperSetpointReference, ThermostatModeReference };

        private void Reference_PropertyChanged(string deviceName, string propertyName, object value)
        {
            foreach (var property in GetProperties())
                Endpoint.OnValueChanged(property, this);
        }
    }
}
