/*
 * Runs a device search over every local IPv4 address and keeps the devices that match a per-call
 * filter. Each public Search overload holds _searchExclusiveLock while it builds one specific
 * discoverer per supported device type through the factory, narrows them to the wanted type, sets
 * _filter and calls the private Search. The private Search clears the shared result list, runs one
 * SearchTask per address at the same time, blocks until all of them finish and raises
 * OnDiscoveryFinished in a finally block. Every device a task reports raises OnDeviceDiscovered,
 * but only devices that pass _filter are stored and have their firmware list loaded through the
 * dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Threading;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Logger;
using lanleLor.Ip.Devices;
using lanleLor.Ip.Firmware;
using lanleLor.Ip.Firmware.Firmwares;
using lanleLor.Ip.Interfaces;
using lanleLor.Utils;
using lanleLor.Utils.Firewall;

namespace lanleLor.Ip.IPDiscoverers
{
    public class AbbipDiscoverer : IIpDiscoverer
    {
        /// <summary>
        /// Starts signalled. Only the MAC-specific Search waits on it, and that method's finally
        /// block sets it again, so those searches run one at a time even when one returns early.
        /// </summary>
        private readonly AutoResetEvent _searchMutex = new AutoResetEvent(true);
        /// <summary>
        /// Held for the whole run of every overload, so one search cannot replace
        /// _specificIpDiscoverers or _filter while another search is still reading them.
        /// </summary>
        private readonly object _searchExclusiveLock = new object();
        /// <summary>
        /// Holds the results of the latest search only. It is cleared when a search starts and
        /// appended to under a lock on the list itself, because handlers from several address tasks
        /// may add at the same time.
        /// </summary>
        private readonly List<IIPDevice> _discoveredDevices;
        private readonly IDiscovererFactory _discovererFactory;
        private readonly IFirmwareProvider _firmwareProvider;
        private readonly IFirewallIssueReporter _firewallIssueReporter;
        private readonly IDispatcherService _dispatcherService;
        private readonly IDeviceTypeRenderer _deviceTypeRenderer;
        private readonly ISupportedDevicesManager _supportedDevicesManager;
        private readonly IBranding _branding;
        private IEnumerable<ISpecificIpDiscoverer> _specificIpDiscoverers;
        private Func<IIPDevice, bool> _filter;

        public AbbipDiscoverer(IDiscovererFactory discovererFactory, IFirmwareProvider firmwareProvider,
            IFirewallIssueReporter firewallIssueReporter, IDispatcherService dispatcherService,
            IDeviceTypeRenderer deviceTypeRenderer, ISupportedDevicesManager supportedDevicesManager,
            IBranding branding)
        {
            _firewallIssueReporter = firewallIssueReporter;
            _discoveredDevices = new List<IIPDevice>();
            _firmwareProvider = firmwareProvider;
            _discovererFactory = discovererFactory;
            _dispatcherService = dispatcherService;
            _deviceTypeRenderer = deviceTypeRenderer;
            _supportedDevicesManager = supportedDevicesManager;
            _branding = branding;
        }

        /// <summary>
        /// Tries to discover all devices of the given type and reports them via events
        /// </summary>
        /// <param name="deviceType"></param>
        public void Search(DeviceType deviceType)
        {
            lock (_searchExclusiveLock)
            {
                _specificIpDiscoverers = GetAllSpecificDiscoverers(_discovererFactory, _supportedDevicesManager)
                    .Where(specDisc => specDisc.DeviceType == deviceType);
                _filter = dev => dev.DeviceType == deviceType;
                Search(_specificIpDiscoverers, GetLocalIpAddresses());
            }
        }

        /// <summary>
        /// Tries to discover one device, identified by deviceType and macAddress
        /// </summary>
        /// <param name="deviceType"></param>
        /// <param name="macAddress"></param>
        public void Search(DeviceType deviceType, MACAddress macAddress)
        {
            // Monitor.Enter sets this flag only once the lock is actually held, so the finally
            // block never exits a lock it does not own.
            bool exclusiveLockTaken = false;
            try
            {
                _searchMutex.WaitOne();
                Monitor.Enter(_searchExclusiveLock, ref exclusiveLockTaken);
                Logger.GetLogger().LogInfo($"Search started for {deviceType} with {macAddress}");

                _specificIpDiscoverers = GetAllSpecificDiscoverers(_discovererFactory, _supportedDevicesManager)
                    .Where(specDisc => specDisc.DeviceType == deviceType);
                _filter = dev => dev.DeviceType == deviceType && dev.MAC.Equals(macAddress);

                // The sequence is already filtered to deviceType, so this takes its first entry.
                // It is null when the factory gives no discoverer for that type, and the method
                // then returns without searching, without the completion log and without raising
                // OnDiscoveryFinished.
                var specificDiscoverers = _specificIpDiscoverers.FirstOrDefault(sd => sd.DeviceType == deviceType);
                if (specificDiscoverers == null)
                {
                    return;
                }

                Search(new[] { specificDiscoverers }, GetLocalIpAddresses());
                Logger.GetLogger().LogInfo($"Search for {deviceType} with {macAddress} completed");
            }
            finally
            {
                if (exclusiveLockTaken)
                {
                    Monitor.Exit(_searchExclusiveLock);
                }
                _searchMutex.Set();
            }
        }

        /// <summary>
        /// Tries to discover all devices and reports them via events
        /// </summary>
        public void Search()
        {
            lock (_searchExclusiveLock)
            {
                // Accepts every device, so every reported device is stored.
                _filter = dev => true;
                _specificIpDiscoverers = GetAllSpecificDiscoverers(_discovererFactory, _supportedDevicesManager);

                Search(_specificIpDiscoverers, GetLocalIpAddresses());
            }
        }

        /// <summary>
        /// Collects the host's non-loopback IPv4 addresses from DNS, sorted by their text form and
        /// copied into an array. If there are none, no tasks run but OnDiscoveryFinished is still
        /// raised.
        /// </summary>
        private IEnumerable<IPAddress> GetLocalIpAddresses()
        {
            return Dns.GetHostAddresses(Dns.GetHostName()).Where(
                    ip => !IPAddress.IsLoopback(ip) && ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                .OrderBy(ip => ip.ToString()).ToArray();
        }

        private void Search(IEnumerable<ISpecificIpDiscoverer> specificIpDiscoverers,
            IEnumerable<IPAddress> ipAddressesToLookOver)
        {
            // Cleared first so that DiscoveredDevices reflects only this run.
            _discoveredDevices.Clear();

            try
            {
                // Materialised once so that every SearchTask shares the same discoverer instances
                // and the lazy Where runs only once.
                specificIpDiscoverers = specificIpDiscoverers.ToArray();

                // Each address yields one async task. WaitAll blocks the calling thread, which
                // still holds the lock, until all tasks end. A task failure surfaces as an
                // AggregateException, and the finally block still raises OnDiscoveryFinished.
                System.Threading.Tasks.Task.WaitAll(ipAddressesToLookOver.Select(async localIp =>
                {
                    Console.WriteLine($"__________________________________________{DateTime.Now} Started DRAVEVIO custom search on {localIp}");
                    var searchTask = new SearchTask(_deviceTypeRenderer, specificIpDiscoverers, _firewallIssueReporter);

                    // Subscribed before the task starts searching so that no early report is
                    // missed.
                    searchTask.IpDeviceDiscovered += HandleDiscoveredDevice;
                    await searchTask.Search(localIp);
                    Console.WriteLine($"__________________________________________{DateTime.Now} Finished DRAVEVIO custom search on {localIp}");
                    searchTask.IpDeviceDiscovered -= HandleDiscoveredDevice;
                }).ToArray());
            }
            finally
            {
                OnDiscoveryFinished?.Invoke(this, EventArgs.Empty);
            }
        }

        private void HandleDiscoveredDevice(object sender, IpDevice ipDevice)
        {
            ipDevice.DispatcherService = _dispatcherService;
            // Raised for every reported device, independent of the filter, so listeners also see
            // devices the current search does not keep.
            OnDeviceDiscovered?.Invoke(this, ipDevice);

            if (_filter(ipDevice))
            {
                lock (_discoveredDevices)
                {
                    _discoveredDevices.Add(ipDevice);
                }

                // The firmware list is fetched inside a dispatcher call at normal priority and
                // assigned to the device when the await completes.
                _dispatcherService.Invoke(async () =>
                    {
                        ipDevice.AvailableFirmwares = await _firmwareProvider.GetLocalList();
                    },
                    DispatcherPriority.Normal);
            }
        }

        /// <summary>
        /// Asks the factory for one discoverer per supported device type, drops the types it maps
        /// to null and points each discoverer back at this instance. An ArgumentException from the
        /// factory for an unmapped type propagates out of Search.
        /// </summary>
        private IEnumerable<ISpecificIpDiscoverer> GetAllSpecificDiscoverers(
            IDiscovererFactory discovererFactory, ISupportedDevicesManager supportedDevicesManager)
        {
            var specificDiscoverers = supportedDevicesManager.GetSupportedDeviceTypes()
                .Select(dt => discovererFactory.Create(dt, _branding)).Where(discoverer => discoverer != null).ToArray();

            foreach (var dic in specificDiscoverers)
            {
                dic.IPDiscoverer = this;
            }

            return specificDiscoverers;
        }

        /// <summary>
        /// Exposes the live list, which the next search clears.
        /// </summary>
        public IEnumerable<IIPDevice> DiscoveredDevices => _discoveredDevices;
        public event EventHandler<IIPDevice> OnDeviceDiscovered;
        public event EventHandler OnDiscoveryFinished;
        public int SearchTimeout { get; set; }
    }
}
