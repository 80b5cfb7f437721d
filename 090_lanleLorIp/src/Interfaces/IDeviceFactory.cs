using System.Threading.Tasks;

namespace lanleLor.Ip.Interfaces
{
    /// <summary>Creates the device for an answer to the standard search request, or null when it is no supported device.</summary>
    public interface IDeviceFactory
    {
        Task<IIPDevice> CreateDevice(Dravevio.DiscoveryLibrary.DeviceInfo deviceInfo);
    }
}
