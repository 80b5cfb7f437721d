/*
 * Serializable enum of temperature units whose Description attributes repeat each member's name in
 * capitals.
 */
namespace ObdaLio.Common.Enums
{
    using System;
    using System.ComponentModel;

    [Serializable]
    public enum AlexaTemperatureUnits
    {
        [Description("CELSIUS")]
        CELSIUS,

        [Description("FAHRENHEIT")]
        FAHRENHEIT,

        [Description("KELVIN")]
        KELVIN,
    }
}
