/*
 * Searches for reachable devices asynchronously, with separate searches for IP and USB, each
 * returning the connection interfaces it found.
 */
using lanleLor.Base;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace lanleLor.Communication.Interfaces
{
    public interface IConnectionsScanner
    {
        Task<IEnumerable<ConnectionInterface>> GetAvailableIpDevicesAsync();

        Task<IEnumerable<ConnectionInterface>> GetAvailableUsbDevicesAsync();
    }
}
