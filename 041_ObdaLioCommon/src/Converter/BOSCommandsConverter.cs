/*
 * Defines enums for BOS command targets, command kinds and response statuses, with no logic of its
 * own.
 */
namespace ObdaLio.Converter
{
    #region Enums
    public enum BOSReference
    {
        /// <summary>
        /// None has the value zero, so a BOSReference that is never assigned reads as None.
        /// </summary>
        None, All, Scene,
        Power, PowerLevel, Percentage, EndpointHealth,
        TemperatureSensor, TargetSetpoint, LowerSetpoint, UpperSetpoint, ThermostatMode,
        Lock,
        Brightness, Color, ColorTemperature,
        Volume, Mute,
        Play, Pause, Stop, StartOver, Previous, Next, Rewind, FastForward, Input
    }
    public enum BOSCommandType
    {
        Set, SetDelta, Get, Run, Discovery
    }
    public enum BOSResponseStatus
    {
        Ok, DeviceNotFound, NotFound, InvalidRequest, UnknownError
    }
    #endregion
}
