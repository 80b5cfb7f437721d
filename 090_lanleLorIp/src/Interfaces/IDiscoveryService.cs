using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using lanleLor.Utils;

namespace lanleLor.Ip.Interfaces
{
    /// <summary>Runs every IP discoverer, once or repeatedly, and reports each device found.</summary>
    public interface IDiscoveryService
    {
        event EventHandler<IIPDevice> OnDeviceDiscovered;
        event EventHandler DiscoveryStarted;
        event EventHandler DiscoveryFinished;

        bool DiscoveryIsRunning { get; }
        bool PoolingSearchIsRunning { get; }

        Task<IEnumerable<IIPDevice>> Search();
        Task<IEnumerable<IIPDevice>> Search(DeviceType deviceType);
        Task<IIPDevice> Search(MACAddress macAddress, int timeout);
        void StartPoolingSearch();
        void StopPoolingSearch();
    }
}
