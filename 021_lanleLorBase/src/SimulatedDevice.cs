using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using lanleLor.Utils;

namespace lanleLor.Base
{
    /// <summary>
    /// A device used in simulation mode: its address and the property values it answers with.
    /// Values written are kept per property and channel, so reads return them.
    /// </summary>
    [XmlRoot("SimulatedDevice")]
    public class SimulatedDevice
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public SimulatedDevice()
        {
        }

        /// <summary>
        /// The simulated device an extension offers: it is listed under the extension's product line
        /// (and, after the first, its number) in the group of the extension's product range.
        /// </summary>
        public SimulatedDevice(Interfaces.IBranding branding, byte number, ushort deviceType, Interfaces.IExtension extension)
        {
            var productLine = extension.GetProductLine(branding.CurrentBranding);
            Address = number == 0 ? productLine : productLine + " " + number;
            Group = extension.GetProductRange(branding.CurrentBranding);
            DeviceType = deviceType;
        }

        [XmlIgnore]
        public ushort DeviceType { get; set; }

        /// <summary>
        /// The device's own answer to a function property call (object index, property id, request),
        /// for devices whose answers depend on the request; without it calls are answered by name.
        /// </summary>
        [XmlIgnore]
        public System.Func<byte, byte, byte[], byte[]> FunctionPropertyHandler { get; set; }

        [XmlAttribute]
        public string Address { get; set; }

        [XmlAttribute]
        public string Group { get; set; }

        [XmlArray("Properties")]
        [XmlArrayItem("Property")]
        public List<PropertyValue> Properties { get; set; } = new List<PropertyValue>();

        [XmlIgnore]
        public bool ProgrammingMode { get; private set; }

        public void RegisterSimulatedProperty(string name, byte[] value)
        {
            Properties.RemoveAll(p => p.Name == name);
            Properties.Add(new PropertyValue { Name = name, Value = ArrayUtils.ConvertByteArrayToString(value) });
            _values.Remove(name);
        }

        public object Read(string name)
        {
            object value;
            if (_values.TryGetValue(name, out value))
                return value;
            var initial = Properties.FirstOrDefault(p => p.Name == name);
            return initial == null ? null : ArrayUtils.ConvertToByteArray(initial.Value, ',');
        }

        public object Read(DeviceInfoProperty property, byte channel)
        {
            object value;
            return _values.TryGetValue(Key(property.Name, channel), out value) ? value : Read(property.Name);
        }

        public void Write(DeviceInfoProperty property, byte channel, object value)
        {
            _values[Key(property.Name, channel)] = value;
        }

        /// <summary>
        /// The values of all channels of the property one after the other.
        /// </summary>
        public object ReadFromAllChannels(DeviceInfoProperty property)
        {
            var channels = property.MaxNumberOfChannelsSpecified ? property.MaxNumberOfChannels : 1;
            var data = new List<byte>();
            for (byte channel = 0; channel < channels; channel++)
            {
                var value = Read(property, channel);
                if (value is byte[] bytes)
                    data.AddRange(bytes);
                else if (value != null)
                    data.Add(System.Convert.ToByte(value));
            }
            return data.ToArray();
        }

        public void ToggleProgrammingMode()
        {
            ProgrammingMode = !ProgrammingMode;
        }

        /// <summary>
        /// Forgets every written value: the device answers with its initial values again.
        /// </summary>
        public void Reset()
        {
            _values.Clear();
            ProgrammingMode = false;
        }

        private static string Key(string name, byte channel) => name + "#" + channel;
    }
}
