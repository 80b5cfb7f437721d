/*
 * Asset settings, each tagged through a Description attribute with an "Alexa.Setting." name built
 * from its member name.
 */
using System.ComponentModel;

namespace ObdaLio.Common.Enums
{
    public enum AlexaAssetSettingEnum
    {
        /// <summary>
        /// None is 0, the default of any unset field. It has no Description, so code reading the
        /// attribute finds none for it.
        /// </summary>
        None,
        [Description("Alexa.Setting.Auto")]
        Auto,
        [Description("Alexa.Setting.Direction")]
        Direction,
        [Description("Alexa.Setting.DryCycle")]
        DryCycle,
        [Description("Alexa.Setting.FanSpeed")]
        FanSpeed,
        [Description("Alexa.Setting.GuestWiFi")]
        GuestWiFi,
        [Description("Alexa.Setting.Heat")]
        Heat,
        [Description("Alexa.Setting.Mode")]
        Mode,
        [Description("Alexa.Setting.Night")]
        Night,
        [Description("Alexa.Setting.Opening")]
        Opening,
        [Description("Alexa.Setting.Oscillate")]
        Oscillate,
        [Description("Alexa.Setting.Preset")]
        Preset,
        [Description("Alexa.Setting.Quiet")]
        Quiet,
        [Description("Alexa.Setting.Temperature")]
        Temperature,
        [Description("Alexa.Setting.WashCycle")]
        WashCycle,
        /// <summary>
        /// Numbers follow declaration order: None is 0 and WaterTemperature is 15. Inserting a
        /// member above shifts every later number.
        /// </summary>
        [Description("Alexa.Setting.WaterTemperature")]
        WaterTemperature
    }
}
