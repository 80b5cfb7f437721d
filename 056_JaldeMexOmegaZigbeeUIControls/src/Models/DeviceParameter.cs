/*
 * One parameter read from a device: its attribute name and its value as display text.
 */
namespace JaldeMex.Omega.Zigbee.UI.Models
{
    public class DeviceParameter
    {
        public DeviceParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public string Value { get; }
    }
}
