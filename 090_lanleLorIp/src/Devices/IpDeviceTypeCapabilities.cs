/*
 * Reads a capability from an attribute on a DeviceType enum member. The device overload and the
 * extension overload both hand off to the enum lookup. That lookup passes the member's single
 * attribute of type T, or null when it has none, to the caller's selector.
 */
using System.Linq;

namespace lanleLor.Ip.Devices
{
    public static class IpDeviceTypeCapabilities
    {
        public static TV GetDeviceTypeCapability<T, TV>(IpDevice ipDevice,
            System.Func<T, TV> deviceCapabilitySelector) where T : System.Attribute
        {
            return GetDeviceTypeCapability(ipDevice.DeviceType, deviceCapabilitySelector);
        }

        public static TV GetDeviceTypeCapability<T, TV>(DeviceType deviceType,
            System.Func<T, TV> deviceCapabilitySelector) where T : System.Attribute
        {
            // Indexing [0] needs a named enum value, because an undefined value has no member to
            // reflect on.
            T attribute =
                deviceType
                    .GetType()
                    .GetMember(deviceType.ToString())[0]
                    .GetCustomAttributes(typeof(T), false)
                    .Cast<T>()
                    .SingleOrDefault();
            return deviceCapabilitySelector(attribute);
        }

        public static bool SupportsOperation(this DeviceType deviceType,
            System.Func<DeviceTypeCapabilitiesAttribute, bool> selector)
        {
            return GetDeviceTypeCapability(deviceType, selector);
        }
    }
}
