namespace lanleLor.AnalogDevice.Communication.Parsers
{
    public enum AnalogNoYes : byte
    {
        No = 0,
        Yes = 1
    }

    /// <summary>A status shown as a lamp: on, off or not known.</summary>
    public enum Status
    {
        Unknown,
        On,
        Off
    }

    public static class StatusExtensions
    {
        public static Status ToStatus(this AnalogNoYes value) => value == AnalogNoYes.Yes ? Status.On : Status.Off;
    }

    public enum AnalogGPSDataQuality : byte
    {
        None = 0,
        Gps = 1,
        DifferentialGps = 2
    }

    public enum AnalogError : byte
    {
        NoError = 0,
        Error = 1
    }

    /// <summary>How the device's clock follows daylight saving time.</summary>
    public enum TimeFormat : byte
    {
        Utc = 0,
        SummerUtc2 = 1
    }

    /// <summary>When the device sends an analog value on the bus.</summary>
    public enum AnalogObjectSendMode : byte
    {
        OnChange = 0,
        Cyclic = 1,
        OnChangeAndCyclic = 2,
        Unknown = 0xFF
    }

    /// <summary>The input channels of the weather sensor, in channel number order.</summary>
    public enum AnalogChannel : byte
    {
        BrightnessRight = 0,
        BrightnessCenter = 1,
        BrightnessLeft = 2,
        Twilight = 3,
        DayNight = 4,
        Temperature = 5,
        Rain = 6,
        WindSpeed = 7,
        PT1000 = 8
    }

    /// <summary>Which value a value memory (logger) stores each cycle.</summary>
    public enum StoreValueType : byte
    {
        CurrentValue = 0,
        MinimumValue = 1,
        MaximumValue = 2,
        AverageValue = 3
    }

    /// <summary>How a logic gate combines its inputs.</summary>
    public enum LogicFunction : byte
    {
        And = 0,
        Or = 1
    }
}

namespace lanleLor.AnalogDevice
{
    /// <summary>The external sensor the device detected.</summary>
    public enum AnalogDetectedSensorType : byte
    {
        None = 0,
        WindSpeedSensor = 1,
        Wesa31 = 2,
        WindSpeedSensorWithSerialNumberBit = 3
    }
}
