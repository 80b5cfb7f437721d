using System.ComponentModel;

namespace SollaRex.Common.Enums
{
    /// <summary>Unit a thermostat or a temperature control shows; the name is sent.</summary>
    public enum TemperatureUnitEnum
    {
        C,
        F,
    }

    /// <summary>Confirmation a trait asks for before a command; the description is the challenge type sent.</summary>
    public enum TwoFactorAuthEnum
    {
        [Description("none")] NoPinNeeded,
        [Description("ackNeeded")] AckNeeded,
        [Description("pinNeeded")] PinNeeded,
    }

    /// <summary>Distance unit of an energy storage's range; the description is sent.</summary>
    public enum DistanceEnum
    {
        None,
        [Description("KILOMETERS")] Kilometers,
        [Description("MILES")] Miles,
    }

    /// <summary>Unit of an energy capacity; the description is sent.</summary>
    public enum EnergyCapacityUnits
    {
        [Description("PERCENTAGE")] Percentage,
        [Description("SECONDS")] Seconds,
        [Description("MILES")] Miles,
        [Description("KILOMETERS")] Kilometers,
        [Description("KILOWATT_HOURS")] KilowattHours,
    }

    /// <summary>Whether a rotation is given in percent or in degrees.</summary>
    public enum RotationUnits
    {
        Percent,
        Degrees,
    }

    /// <summary>Whether an open/close device can only be commanded, only be queried, or both.</summary>
    public enum CommandOrQueryOnly
    {
        Both,
        CommandOnly,
        QueryOnly,
    }
}
