/*
 * Gathers the JSON key and value strings used for device state and command parameters as const
 * fields, so code that uses them spells each one the same way. Nothing here holds state or logic;
 * the class is only a list of literals, and as consts they are compiled into every assembly that
 * references them, so changing a value means rebuilding those callers. Most values are camelCase
 * keys, but a few are PascalCase or contain spaces, so each must be used exactly as written.
 */
namespace SollaRex.Common.Constants
{
    /// <summary>
    /// Possible values for a state attribute usually in response to a query call or passed in an execute call
    /// https://developers.google.com/actions/smarthome/traits
    /// </summary>
    public class StateConstants
    {
        /// <summary>
        /// Temperature, Brightness and Color are general keys; the thermostat and humidity entries
        /// further down are separate, more specific keys with their own values.
        /// </summary>
        public const string Temperature = "temperature";
        public const string Brightness = "brightness";
        public const string Color = "color";
        public const string SpectrumRGB = "spectrumRGB";
        public const string IsDocked = "isDocked";
        /// <summary>
        /// CurrentFanSpeedSetting and CurrentFanSpeedPercent differ from FanSpeed and
        /// FanSpeedPercent below by the current prefix; the prefixed and plain forms are distinct
        /// keys, so swapping them changes the JSON produced.
        /// </summary>
        public const string CurrentFanSpeedSetting = "currentFanSpeedSetting";
        public const string CurrentFanSpeedPercent = "currentFanSpeedPercent";
        public const string FanSpeed = "fanSpeed";
        public const string FanSpeedPercent = "fanSpeedPercent";
        public const string TemperatureSetpointCelsius = "temperatureSetpointCelsius";
        public const string TemperatureAmbientCelsius = "temperatureAmbientCelsius";
        public const string On = "on";
        public const string CurrentCycle = "currentCycle";
        public const string CurrentRunCycle = "currentRunCycle";
        public const string NextCycle = "nextCycle";
        /// <summary>
        /// Lang has the same lang value that NameValue and the level and speed value classes use as
        /// the JSON key for their language.
        /// </summary>
        public const string Lang = "lang";
        public const string CurrentTotalRemainingTime = "currentTotalRemainingTime";
        public const string CurrentCycleRemainingTime = "currentCycleRemainingTime";
        public const string Deactivate = "deactivate";
        public const string IsRunning = "isRunning";
        public const string IsPaused = "isPaused";
        public const string Start = "start";
        public const string Pause = "pause";
        public const string ThermostatMode = "thermostatMode";
        public const string ThermostatTemperatureSetpoint = "thermostatTemperatureSetpoint";
        public const string ThermostatTemperatureAmbient = "thermostatTemperatureAmbient";
        public const string ThermostatTemperatureSetpointHigh = "thermostatTemperatureSetpointHigh";
        public const string ThermostatTemperatureSetpointLow = "thermostatTemperatureSetpointLow";
        public const string ThermostatHumidityAmbient = "thermostatHumidityAmbient";
        public const string ErrorCode = "errorCode";
        public const string IsArmed = "isArmed";
        public const string CurrentArmLevel = "currentArmLevel";
        public const string ArmLevel = "armLevel";
        public const string ExitAllowance = "exitAllowance";
        public const string Arm = "arm";
        public const string Cancel = "cancel";
        public const string HumiditySetpointPercent = "humiditySetpointPercent";
        public const string HumidityAmbientPercent = "humidityAmbientPercent";
        public const string Humidity = "humidity";
        public const string HumidityRelativePercent = "humidityRelativePercent";
        public const string HumidityRelativeWeight = "humidityRelativeWeight";
        public const string ActiveLightEffect = "activeLightEffect";
        public const string IsFilled = "isFilled";
        public const string Fill = "fill";
        public const string CurrentFillLevel = "currentFillLevel";
        public const string CurrentFillPercent = "currentFillPercent";
        public const string FillLevel = "fillLevel";
        public const string FillPercent = "fillPercent";
        public const string IsLocked = "isLocked";
        public const string IsJammed = "isJammed";
        public const string Lock = "lock";
        public const string OpenState = "openState";
        public const string OpenPercent = "openPercent";
        public const string OpenRelativePercent = "openRelativePercent";
        public const string RotationPercent = "rotationPercent";
        public const string RotationDegrees = "rotationDegrees";
        /// <summary>
        /// CurrentModeSettings with UpdateModeSettings, and the matching toggle pair below, follow
        /// one pattern: a current key and an update key per feature, each a separate string.
        /// </summary>
        public const string CurrentModeSettings = "currentModeSettings";
        public const string UpdateModeSettings = "updateModeSettings";
        public const string TimerRemainingSec = "timerRemainingSec";
        public const string TimerPaused = "timerPaused";
        public const string TimerTimeSec = "timerTimeSec";
        public const string CurrentToggleSettings = "currentToggleSettings";
        public const string UpdateToggleSettings = "updateToggleSettings";
        /// <summary>
        /// ChannelCode and ChannelNumber are plain strings, as are the Key and Number properties of
        /// Channel.
        /// </summary>
        public const string ChannelCode = "channelCode";
        public const string ChannelNumber = "channelNumber";
        public const string RelativeChannelChange = "relativeChannelChange";
        public const string CurrentCookingMode = "currentCookingMode";
        public const string CookingMode = "cookingMode";
        public const string DescriptiveCapacityRemaining = "descriptiveCapacityRemaining";
        public const string CapacityRemaining = "capacityRemaining";
        public const string CapacityUntilFull = "capacityUntilFull";
        /// <summary>
        /// IsCharging, IsPluggedIn and Charge are three distinct keys grouped together.
        /// </summary>
        public const string IsCharging = "isCharging";
        public const string IsPluggedIn = "isPluggedIn";
        public const string Charge = "charge";
        public const string CurrentInput = "currentInput";
        public const string NewInput = "newInput";
        public const string Silence = "silence";
        /// <summary>
        /// ObjectDetection starts with a capital letter unlike the surrounding keys, so any lookup
        /// must use that exact casing.
        /// </summary>
        public const string ObjectDetection = "ObjectDetection";
        public const string CurrentVolume = "currentVolume";
        public const string IsMuted = "isMuted";
        public const string Mute = "mute";
        public const string VolumeLevel = "volumeLevel";
        public const string RelativeSteps = "relativeSteps";
        /// <summary>
        /// These six entries are lower-case phrases, several with spaces, paired as detected and
        /// not detected; each pair differs only in its text, so spelling and spacing must match
        /// exactly.
        /// </summary>
        public const string SmokeDetected = "smoke detected";
        public const string NoSmokeDetected = "no smoke detected";
        public const string Leak = "leak";
        public const string NoLeak = "no leak";
        public const string RainDetected = "rain detected";
        public const string NoRainDetected = "no rain detected";
        /// <summary>
        /// SensorState is PascalCase while CurrentSensorStateData is camelCase; they are two
        /// separate strings, not forms of one another.
        /// </summary>
        public const string SensorState = "SensorState";
        public const string CurrentSensorStateData = "currentSensorStateData";
    }
}
