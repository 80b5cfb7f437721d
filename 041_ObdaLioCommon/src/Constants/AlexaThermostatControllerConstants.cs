/*
 * Thermostat controller names. The lowercase entries are property or field names, including the
 * three setpoints and the mode. The capitalized entries are directives.
 */
namespace ObdaLio.Common.Constants
{
    public class AlexaThermostatControllerConstants
    {
        public const string LowerSetpoint = "lowerSetpoint";
        public const string TargetSetpoint = "targetSetpoint";
        public const string UpperSetpoint = "upperSetpoint";
        public const string ThermostatMode = "thermostatMode";
        public const string SetTargetTemperature = "SetTargetTemperature";
        public const string AdjustTargetTemperature = "AdjustTargetTemperature";
        /// <summary>
        /// Its "Delta" suffix makes it a separate key from targetSetpoint.
        /// </summary>
        public const string TargetSetpointDelta = "targetSetpointDelta";
        public const string SetThermostatMode = "SetThermostatMode";
    }
}
