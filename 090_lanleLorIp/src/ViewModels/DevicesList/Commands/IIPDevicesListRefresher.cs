using System.Threading.Tasks;

namespace lanleLor.Ip.ViewModels.DevicesList.Commands
{
    /// <summary>Searches the network again and refills the device list.</summary>
    public interface IIPDevicesListRefresher
    {
        Task Search();
    }
}
