using System.ComponentModel;
using System.Globalization;
using lanleLor.Utils;

namespace lanleLor.AnalogDevice.Model
{
    /// <summary>
    /// The named operations of an analog device; the name (with the channel, threshold or instance
    /// numbers filled in) names the operation and the simulated property that answers it.
    /// </summary>
    public enum Operation
    {
        [Description("Read.Channel{0}.Configuration")] ReadChannelConfigurationParameters,
        [Description("Read.Channel{0}.Threshold{1}")] ReadThresholdParameters,
        [Description("Read.Channel{0}.Data")] ReadAnalogInputData,
        [Description("Read.Logic{0}.Configuration")] ReadLogicParameters,
        [Description("ReadDateTime")] ScheduleDateTimeObject,
        [Description("ReadGeoPosition")] ScheduleGeoPositionObject,
        [Description("ReadDeviceData")] ScheduleDeviceDataObject
    }

    public static class OperationExtensions
    {
        public static string Render(this Operation operation, params byte[] numbers)
        {
            var format = operation.ExtractAttributeFromEnumValue<DescriptionAttribute>().Description;
            return string.Format(CultureInfo.InvariantCulture, format, System.Array.ConvertAll(numbers, n => (object)n));
        }
    }
}
