/*
 * Runs all registered discoverers in parallel and forwards every device they report to its own
 * listeners. It also starts runtime data initialization for each device unless a polling loop is
 * active. A single search subscribes to each discoverer, waits for all of them, then unsubscribes
 * and returns the combined device lists. StartPoolingSearch repeats full searches in the
 * background until StopPoolingSearch clears the flag. The MAC-address search only listens, within
 * a timeout, for devices raised by other searches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Logger;
using lanleLor.Ip.Devices;
using lanleLor.Ip.Interfaces;
using lanleLor.Utils;

namespace lanleLor.Ip.IPDiscoverers
{
    public class DiscoveryService : IDiscoveryService
    {
        private readonly IEnumerable<IIpDiscoverer> _discoverers;
        private readonly INetworkInterfacesInformationProvider _networkInterfacesInformationProvider;

        private bool _poolingSearchIsRunning;
        private readonly object _poolingSearchLock = new object();
        public bool DiscoveryIsRunning { get; private set; }

        public event EventHandler<IIPDevice> OnDeviceDiscovered;
        public event EventHandler DiscoveryStarted;
        public event EventHandler DiscoveryFinished;

        /// <summary>
        /// Guarded by a lock because the polling loop reads it on a thread-pool thread while
        /// callers set it.
        /// </summary>
        public bool PoolingSearchIsRunning
        {
            get { lock (_poolingSearchLock) return _poolingSearchIsRunning; }
            private set { lock (_poolingSearchLock) _poolingSearchIsRunning = value; }
        }

        public DiscoveryService(IEnumerable<IIpDiscoverer> discoverers, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
        {
            _discoverers = discoverers;
            _networkInterfacesInformationProvider = networkInterfacesInformationProvider;
        }

        public Task<IEnumerable<IIPDevice>> Search(DeviceType deviceType)
        {
            return GenericSearch(discoverer => discoverer.Search(deviceType));
        }

        public Task<IEnumerable<IIPDevice>> Search()
        {
            return GenericSearch(discoverer => { discoverer.Search(); });
        }

        private async Task<IEnumerable<IIPDevice>> GenericSearch(Action<IIpDiscoverer> discovererSearchAction)
        {
            DiscoveryStarted?.Invoke(this, EventArgs.Empty);
            DiscoveryIsRunning = true;

            // Subscribing before any search starts means devices reported early in a search still
            // reach the handler.
            foreach (var discoverer in _discoverers)
            {
                discoverer.OnDeviceDiscovered += DiscovererOnDeviceDiscovered;
            }

            try
            {
                // Each discoverer runs on its own thread-pool task. If any of them throws, the
                // exception surfaces here after the finally block has unsubscribed and raised
                // DiscoveryFinished.
                await Task.WhenAll(_discoverers.Select(discoverer => Task.Run(() => discovererSearchAction(discoverer))));
            }
            finally
            {
                foreach (var discoverer in _discoverers)
                {
                    discoverer.OnDeviceDiscovered -= DiscovererOnDeviceDiscovered;
                }

                DiscoveryIsRunning = false;
                DiscoveryFinished?.Invoke(this, EventArgs.Empty);
            }

            // The result is lazy, so each enumeration reads the discoverers' current
            // DiscoveredDevices lists.
            return _discoverers.SelectMany(discoverer => discoverer.DiscoveredDevices);
        }

        private void DiscovererOnDeviceDiscovered(object sender, IIPDevice device)
        {
            Logger.GetLogger().LogDebug(null, $"Discovered device {device?.DeviceType} ({device?.IPAddress}), notifying it to listeners...");
            OnDeviceDiscovered?.Invoke(this, device);

            // During polling, devices are only forwarded; their runtime data is not initialized
            // here.
            if (!PoolingSearchIsRunning)
            {
                Task.Run(() =>
                {
                    ((IpDevice)device).InitializeDeviceRuntimeData();
                });
            }
        }

        public void StartPoolingSearch()
        {
            if (PoolingSearchIsRunning) return;

            PoolingSearchIsRunning = true;

            Task.Run(async () =>
            {
                // The flag is rechecked on each pass, so StopPoolingSearch takes effect only after
                // the current search or one-second wait ends.
                while (PoolingSearchIsRunning)
                {
                    if (DiscoveryIsRunning)
                    {
                        await Task.Delay(1000);
                        continue;
                    }

                    await Search();
                }
            });
        }

        public void StopPoolingSearch()
        {
            PoolingSearchIsRunning = false;
        }

        /// <summary>
        /// Starts no discovery itself. It resolves only if some other search raises a device with
        /// this MAC before the timeout in milliseconds; otherwise it returns null.
        /// </summary>
        public Task<IIPDevice> Search(MACAddress macAddress, int timeout)
        {
            return Task.Run<IIPDevice>(async () =>
            {
                _networkInterfacesInformationProvider.InvalidateCache();
                var waitForDeviceSemaphore = new SemaphoreSlim(0);
                IIPDevice foundDevice = null;

                EventHandler<IIPDevice> deviceDiscoveredHandler = (sender, device) =>
                {
                    if (device.MAC.Equals(macAddress))
                    {
                        foundDevice = device;
                        waitForDeviceSemaphore.Release();
                    }
                };
                OnDeviceDiscovered += deviceDiscoveredHandler;

                // The handler is removed after the wait, whether a device was found or the wait
                // timed out.
                await waitForDeviceSemaphore.WaitAsync(timeout);
                OnDeviceDiscovered -= deviceDiscoveredHandler;

                return foundDevice;
            });
        }
    }
}
