/*
 * Formats group values by their datapoint type (switching, dimming, counters, 2-byte and 4-byte
 * floats, time, date, strings, scenes, colours); a value without a known type shows its bytes.
 * PropertyInformation names the standard interface object properties.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Lorvinor.Recorder.Core.Dissector;

namespace Lorvinor.Recorder.Core.MetaData
{
    public interface IGroupValueFormatter
    {
        string Format(Asdu asdu, DatapointTypeId? datapointType);
    }

    public sealed class GroupValueFormatter : IGroupValueFormatter
    {
        public static readonly GroupValueFormatter Default = new();

        private static readonly Dictionary<string, string> Units = new()
        {
            ["5.1"] = "%", ["5.3"] = "°", ["9.1"] = "°C", ["9.4"] = "lx", ["9.5"] = "m/s", ["9.6"] = "Pa", ["9.7"] = "%",
            ["9.8"] = "ppm", ["14.56"] = "W", ["13.10"] = "Wh", ["13.13"] = "kWh", ["7.13"] = "lx",
        };

        public static Task<GroupValueFormatter> GetAsync() => Task.FromResult(Default);

        public string Format(Asdu asdu, DatapointTypeId? datapointType)
        {
            if (asdu == null)
                return "";
            if (datapointType == null)
                return asdu.ToString();
            try
            {
                string value = FormatValue(asdu.Data, datapointType.Value);
                if (value == null)
                    return asdu.ToString();
                return Units.TryGetValue(datapointType.Value.Main + "." + datapointType.Value.Sub, out var unit) ? value + " " + unit : value;
            }
            catch (IndexOutOfRangeException)
            {
                // data shorter than the type needs
                return asdu.ToString();
            }
        }

        private static string FormatValue(byte[] d, DatapointTypeId dpt)
        {
            var ci = CultureInfo.InvariantCulture;
            switch (dpt.Main)
            {
                case 1:
                    bool on = (d[0] & 1) != 0;
                    return dpt.Sub == 1 ? (on ? "On" : "Off") : (on ? "1" : "0");
                case 2:
                    return $"c={(d[0] >> 1) & 1} v={d[0] & 1}";
                case 3:
                    int step = d[0] & 0x07;
                    return step == 0 ? "Break" : ((d[0] & 0x08) != 0 ? "Up " : "Down ") + step;
                case 5:
                    return dpt.Sub switch
                    {
                        1 => Math.Round(d[0] * 100.0 / 255).ToString(ci),
                        3 => Math.Round(d[0] * 360.0 / 255).ToString(ci),
                        _ => d[0].ToString(ci),
                    };
                case 6:
                    return ((sbyte)d[0]).ToString(ci);
                case 7:
                    return ((d[0] << 8) | d[1]).ToString(ci);
                case 8:
                    return ((short)((d[0] << 8) | d[1])).ToString(ci);
                case 9:
                    int mantissa = ((d[0] & 0x07) << 8) | d[1];
                    if ((d[0] & 0x80) != 0)
                        mantissa -= 2048;
                    int exponent = (d[0] >> 3) & 0x0F;
                    return (0.01 * mantissa * (1 << exponent)).ToString("0.##", ci);
                case 10:
                    string[] days = { "", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun" };
                    string day = days[d[0] >> 5];
                    return (day.Length > 0 ? day + " " : "") + $"{d[0] & 0x1F:00}:{d[1] & 0x3F:00}:{d[2] & 0x3F:00}";
                case 11:
                    int year = d[2] & 0x7F;
                    return $"{(year < 90 ? 2000 + year : 1900 + year):0000}-{d[1] & 0x0F:00}-{d[0] & 0x1F:00}";
                case 12:
                    return ((uint)((d[0] << 24) | (d[1] << 16) | (d[2] << 8) | d[3])).ToString(ci);
                case 13:
                    return ((d[0] << 24) | (d[1] << 16) | (d[2] << 8) | d[3]).ToString(ci);
                case 14:
                    return BitConverter.ToSingle(new[] { d[3], d[2], d[1], d[0] }, 0).ToString("0.###", ci);
                case 16:
                    return Encoding.GetEncoding(28591).GetString(d).TrimEnd('\0');
                case 17:
                    return "Scene " + ((d[0] & 0x3F) + 1);
                case 18:
                    return ((d[0] & 0x80) != 0 ? "Learn scene " : "Activate scene ") + ((d[0] & 0x3F) + 1);
                case 232:
                    return "#" + string.Concat(d.Take(3).Select(b => b.ToString("X2")));
                default:
                    return null;
            }
        }
    }

    public interface IPropertyInformation
    {
        string GetPropertyName(int propertyId);
    }

    public sealed class PropertyInformation : IPropertyInformation
    {
        private static readonly Dictionary<int, string> Names = new()
        {
            [1] = "ObjectType", [2] = "ObjectName", [3] = "Semaphor", [4] = "GroupObjectReference", [5] = "LoadStateControl",
            [6] = "RunStateControl", [7] = "TableReference", [8] = "ServiceControl", [9] = "FirmwareRevision", [10] = "ServicesSupported",
            [11] = "SerialNumber", [12] = "ManufacturerId", [13] = "ProgramVersion", [14] = "DeviceControl", [15] = "OrderInfo",
            [16] = "PeiType", [17] = "PortConfiguration", [18] = "PollGroupSettings", [19] = "ManufacturerData", [21] = "Description",
            [23] = "Table", [25] = "Version", [27] = "McbTable", [51] = "ProgrammingMode", [52] = "MaxApduLength", [56] = "MaxApduLengthSupported",
            [57] = "SubnetAddress", [58] = "DeviceAddress", [78] = "HardwareType",
        };

        public static Task<PropertyInformation> GetAsync() => Task.FromResult(new PropertyInformation());

        public string GetPropertyName(int propertyId) => Names.TryGetValue(propertyId, out var name) ? name : "PID" + propertyId.ToString(CultureInfo.InvariantCulture);
    }
}
