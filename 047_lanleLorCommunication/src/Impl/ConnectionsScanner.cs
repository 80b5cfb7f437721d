/*
 * Finds IP and USB interfaces with three-second discovery calls and returns them as tasks of
 * ConnectionInterface. Each Begin/End pair is wrapped with Task.Factory.FromAsync, and the mapping
 * runs in a ContinueWith. An exception thrown while starting a search is logged and replaced by a
 * started task that yields an empty sequence. For IP, a faulted discovery is also logged and
 * mapped to an empty sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using lanleLor.Base;
using lanleLor.Base.Logger;
using lanleLor.Communication.Interfaces;
using Cyteza.Bus.Common.Configuration;
using Cyteza.Bus.Common.CytezaIp;
using Cyteza.Falcon.ManufacturerSdk;

namespace lanleLor.Communication.Impl
{
    public class ConnectionsScanner : IConnectionsScanner
    {
        public Task<IEnumerable<ConnectionInterface>> GetAvailableIpDevicesAsync()
        {
            try
            {
                // Searches on all adapter types with extended search turned on.
                var discoveryClient = new DiscoveryClient(AdapterTypes.All)
                {
                    UseExtendedSearch = true
                };

                Task<DiscoveryResult[]> discoveryTask = Task.Factory.FromAsync(
                    discoveryClient.BeginDiscover(TimeSpan.FromSeconds(3)),
                    result => discoveryClient.EndDiscover(result));

                return discoveryTask.ContinueWith<IEnumerable<ConnectionInterface>>(task =>
                {
                    // GetBaseException reports the innermost error instead of the
                    // AggregateException wrapper.
                    if (task.IsFaulted)
                    {
                        Logger.GetLogger().LogError("Failed to execute available IP devices search. Details " + task.Exception?.GetBaseException().Message);
                        return Enumerable.Empty<ConnectionInterface>();
                    }
                    // Keeps only results with tunneling connections and maps each to an IP
                    // interface. Duplicates are dropped by the comparer's rules, and ToArray
                    // builds the list inside the continuation, so callers receive finished data.
                    return task.Result
                    .Where(discoveryResult => CheckIfHasTunnelingSlots(discoveryResult))
                    .Select(discoveryResult => new ConnectionInterface
                    {
                        Address = discoveryResult.IpAddress.ToString(),
                        Port = discoveryResult.IpPort,
                        Name = discoveryResult.FriendlyName,
                        Type = ConnectionType.Ip,
                        SecureModeEnabled = CheckIfDeviceHasSecureModeEnabled(discoveryResult)
                    })
                    .Distinct(new ConnectionInterfaceComparer())
                    .ToArray();
                });
            }
            catch (Exception e)
            {
                Logger.GetLogger().LogError("Failed to execute available IP devices search. Details " + e?.Message);
                // new Task plus Start runs the empty-result delegate on the task scheduler, so the
                // caller still gets a task that completes.
                var getAvailableIpDevicesTask = new Task<IEnumerable<ConnectionInterface>>(() => Enumerable.Empty<ConnectionInterface>());
                getAvailableIpDevicesTask.Start();
                return getAvailableIpDevicesTask;
            }
        }

        public Task<IEnumerable<ConnectionInterface>> GetAvailableUsbDevicesAsync()
        {
            try
            {
                Task<UsbConnectorParameters[]> discoveryTask = Task.Factory.FromAsync(
                    UsbDeviceEnumerator.BeginGetAvailableInterfaces(TimeSpan.FromSeconds(3)),
                    result => UsbDeviceEnumerator.EndGetAvailableInterfaces(result));

                // This continuation has no fault branch: reading task.Result of a faulted
                // discovery throws AggregateException and faults the returned task. Select is
                // lazy, so the mapping runs when the caller enumerates.
                return discoveryTask.ContinueWith(task => task.Result.Select(
                    parameters => new ConnectionInterface
                    {
                        Index = parameters.DeviceIndex.Value,
                        Name = parameters.Name,
                        Type = ConnectionType.Usb
                    }));
            }
            catch (Exception e)
            {
                Logger.GetLogger().LogError("Failed to execute available USB devices search. Details " + e?.Message);
                var getAvailableUsbDevicesTask = new Task<IEnumerable<ConnectionInterface>>(() => Enumerable.Empty<ConnectionInterface>());
                getAvailableUsbDevicesTask.Start();
                return getAvailableUsbDevicesTask;
            }
        }

        private bool CheckIfDeviceHasSecureModeEnabled(DiscoveryResult discoveryResult)
        {
            try
            {
                if (discoveryResult.TunnelingSlots == null)
                {
                    return false;
                }
                // True when at least one slot lacks the Authorized flag. Example: one slot with
                // Authorized and one without gives true; all slots Authorized gives false; no slot
                // list gives false.
                return discoveryResult.TunnelingSlots.Any(ts => (ts.Status & TunnelingSlotStatus.Authorized) == 0);
            }
            catch (Exception ex)
            {
                // Any error in the check is logged and treated as secure mode off.
                Logger.GetLogger().LogError(ex, $"Failed to determine whether {discoveryResult.IpAddress} has secure mode enabled. Assuming it has not.");
                return false;
            }
        }

        private bool CheckIfHasTunnelingSlots(DiscoveryResult discoveryResult)
        {
            IEnumerable<CytezaIpTunnelingConnectorParameters> tunnelingConnections = discoveryResult.GetTunnelingConnections();
            // A null tunneling list counts as none.
            return tunnelingConnections != null && tunnelingConnections.Count() > 0;
        }
    }
}
