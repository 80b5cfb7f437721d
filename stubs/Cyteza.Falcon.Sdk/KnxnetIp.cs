/*
 * STAND-IN for the bus SDK (Cyteza.Falcon.KnxnetIp): transport protocol and service families of an
 * IP interface.
 */
namespace Cyteza.Falcon.KnxnetIp
{
    public enum IpProtocol
    {
        Udp,
        Tcp,
    }

    public enum ServiceFamily
    {
        Core = 2,
        DeviceManagement = 3,
        Tunneling = 4,
        Routing = 5,
    }
}

namespace Cyteza.Falcon.KnxnetIp.Discovery
{
    /// <summary>
    /// The multicast group and port an IP interface search is sent to.
    /// </summary>
    public static class DiscoveryEndpoints
    {
        public const string SearchMulticastAddress = "224.0.23.12";

        public const int SearchPort = 3671;
    }
}

namespace Cyteza.Falcon.Sdk.DatapointType
{
    /// <summary>
    /// Datapoint type 1 (one bit: off/on).
    /// </summary>
    public static class Dpt1
    {
        public static GroupValue ToGroupValue(bool value)
        {
            return new GroupValue(new[] { value ? (byte)1 : (byte)0 }, 1);
        }

        public static bool FromGroupValue(GroupValue value)
        {
            return value.Value.Length > 0 && (value.Value[0] & 1) == 1;
        }
    }
}

namespace Cyteza.Falcon.Sdk.DeviceManagement
{
    /// <summary>
    /// Interface objects of a device.
    /// </summary>
    public enum ObjectType
    {
        Device = 0,
    }

    /// <summary>
    /// Properties of the device object.
    /// </summary>
    public enum PropertyIdentifier
    {
        SerialNumber = 11,
        ProgrammingMode = 54,
    }
}

namespace Cyteza.Falcon.ApplicationLayer
{
    /// <summary>
    /// Application layer services of a group telegram.
    /// </summary>
    public enum ApplicationServiceType
    {
        GroupValueRead = 0x000,
        GroupValueResponse = 0x040,
        GroupValueWrite = 0x080,
    }
}
