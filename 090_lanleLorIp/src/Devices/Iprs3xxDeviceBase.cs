/*
 * Shared base for routers that keep a unicast address table, layered on Ipxs3xxDevice. Runtime
 * initialisation pings the device and reads whether unicast is active; if it is, it reads the
 * group name, address table and capacity through the unicast XML-RPC proxy. It publishes these on
 * the dispatcher and refreshes the unicast group catalogue, then reads the last firmware update
 * log. Every table edit goes through SetUnicastAddresses(IEnumerable<string>), which appends the
 * port suffix, retries on exceptions and caches the table only when the device returns 0. Group
 * assignment writes the table first and sets the group name only if that write succeeds.
 */
namespace lanleLor.Ip.Devices
{
    using System;
    using System.IO.IsolatedStorage;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Windows.Threading;
    using Base.Logger;
    using Communication;
    using Firmware.Firmwares;
    using IPRS30;
    using IPRS30.Interfaces;
    using IPRS30.Types;
    using System.Collections.Generic;
    using System.Linq;
    using lanleLor.Utils;
    using lanleLor.Ip.Firmware;
    using lanleLor.Base.Interfaces.Communication;
    using lanleLor.Base.Interfaces;

    public abstract class Iprs3xxDeviceBase : Ipxs3xxDevice, IUpdateableDevice
    {
        /// <summary>
        /// Retry count for unicast writes; the Initializer helper in the parent keeps its own fixed
        /// count of three.
        /// </summary>
        protected const int NumberOfRetriesInCaseOfCommunicationError = 3;
        /// <summary>
        /// Table entries are stored with this suffix, so comparisons and removals against
        /// UnicastAddresses must use the suffixed form.
        /// </summary>
        protected internal const string PortAppendix = ":3671";
        protected readonly IUnicastGroupManager UnicastGroupManager;
        private UnicastGroup _unicastGroup;

        protected Iprs3xxDeviceBase(IIPDeviceComunication deviceComunication,
            lanleLor.Ip.Communication.IOperationsFactory iprs3XxOperationsFactory,
            IDeviceAccess deviceAccess, IUnicastGroupManager unicastGroupManager, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(deviceComunication, iprs3XxOperationsFactory, deviceAccess, networkInterfacesInformationProvider)
        {
            // These devices always have a unicast table and may appear in other devices' tables;
            // UnicastState stays Unknown until runtime initialisation reads it.
            HasUnicastTable = true;
            CanBeAddedToUnicastTable = true;
            FirmwareStatus = FirmwareStatus.Unknown;
            UnicastGroupManager = unicastGroupManager;
            UnicastState = UnicastState.Unknown;
        }

        protected Iprs3xxDeviceBase(IIPDeviceComunication deviceComunication,
            lanleLor.Ip.Communication.IOperationsFactory iprs3XxOperationsFactory,
            IPAddress ipAddress,
            IDeviceAccess deviceAccess, IUnicastGroupManager unicastGroupManager, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : this(deviceComunication, iprs3XxOperationsFactory, deviceAccess, unicastGroupManager, networkInterfacesInformationProvider)
        {
            IPAddress = ipAddress;
            // Ports 19002 and 19003 host the unicast and firmware XML-RPC services.
            UnicastOperations = OperationsFactory.CreateUnicastOperationsXmlRpcProxy(ipAddress, 19002);
            FirmwareOperations = OperationsFactory.CreateFirmwareOperationsXmlRpcProxy(ipAddress, 19003);
        }

        /// <summary>
        /// Stays null when the device is built without an address, until
        /// InitializeDeviceRuntimeData creates it; each initialisation replaces it for the current
        /// address.
        /// </summary>
        protected IUnicastOperations UnicastOperations;

        public UnicastGroup UnicastGroup
        {
            get { return _unicastGroup; }
            set
            {
                _unicastGroup = value;
                OnPropertyChanged("UnicastGroup");
            }
        }

        private UnicastState _unicastState;
        public UnicastState UnicastState
        {
            get { return _unicastState; }
            protected set
            {
                _unicastState = value;
                OnPropertyChanged("UnicastState");
            }
        }

        /// <summary>
        /// True only when a table has been read or written and a unicast group with a non-empty
        /// name is assigned; GroupName read from the device is not consulted.
        /// </summary>
        public bool IsInUnicastGroup
        {
            get
            {
                return UnicastAddresses != null && !string.IsNullOrEmpty(UnicastGroup?.Name);
            }
        }

        /// <summary>
        /// Stays 0 when unicast was inactive at initialisation, and becomes 0 when all three reads
        /// fail.
        /// </summary>
        public int NumberOfSupportedUnicastAddresses { get; protected set; }

        private string _groupName;

        public string GroupName
        {
            get
            {
                return _groupName;
            }
            protected set
            {
                _groupName = value;
                OnPropertyChanged("GroupName");
            }
        }

        private string[] _unicastAddresses;
        public string[] UnicastAddresses
        {
            get
            {
                return _unicastAddresses;
            }
            protected set
            {
                _unicastAddresses = value;
                OnPropertyChanged("UnicastAddresses");
            }
        }

        /// <summary>
        /// Runs two independent stages, so a failure in the unicast stage still lets the update log
        /// be read.
        /// </summary>
        public override void InitializeDeviceRuntimeData()
        {
            try
            {
                base.InitializeDeviceRuntimeData();

                UnicastOperations = OperationsFactory.CreateUnicastOperationsXmlRpcProxy(IPAddress, 19002);

                // An unreachable device skips the unicast reads without an error and keeps its
                // previous UnicastState.
                PingReply reply;
                using (var pingSender = new Ping())
                {
                    reply = pingSender.Send(IPAddress);
                }

                if (reply.Status == IPStatus.Success)
                {
                    // Read once with no retries; an exception here goes to the catch, which sets
                    // the state to Unknown.
                    UnicastState unicastState = (UnicastState)UnicastOperations.IsActive();
                    var groupName = string.Empty;
                    var groups = new string[] { };
                    var numberOfSupportedUnicastAddresses = 0;

                    if (unicastState == UnicastState.UnicastIsActive)
                    {
                        groupName = Initializer(op => op.GetGroupName(), UnicastOperations);
                        // A null table, or three failed reads, becomes an empty array, so an
                        // active device never ends up with a null UnicastAddresses here.
                        groups = Initializer(op => op.GetAddresses(), UnicastOperations) ?? new string[] { };
                        numberOfSupportedUnicastAddresses = Initializer(op => op.GetNumberOfSupportedAddresses(), UnicastOperations);
                    }

                    // All network reads finish before this point, so only property assignment and
                    // the catalogue update run on the dispatcher thread.
                    DispatcherService.Invoke(() =>
                    {
                        UnicastState = unicastState;
                        // For an inactive device the group name and table held from earlier are
                        // kept, not cleared.
                        if (UnicastState == UnicastState.UnicastIsActive)
                        {
                            GroupName = groupName;
                            UnicastAddresses = groups;
                            NumberOfSupportedUnicastAddresses = numberOfSupportedUnicastAddresses;
                        }

                        UnicastGroupManager.UpdateDevicesCatalogue(this);
                    });
                }
            }
            catch (Exception ex)
            {
                Log.LogError(ex, "Error when communicating with device ({0})", IPAddress);
                // Unlike the success path, this assignment runs on the calling thread.
                UnicastState = UnicastState.Unknown;
            }

            try
            {
                string lastUpdateLog = FirmwareOperations.GetLastUpdateLog();

                LastUpdateLog = new lanleLor.Ip.Devices.FirmwareUpdaters.UpdateLog(lastUpdateLog);
                OnPropertyChanged("LastUpdateLog");
            }
            catch (Exception ex)
            {
                Log.LogError(ex,
                    string.Format("Error when communicating with device {0} (IP: {1})", DeviceType, IPAddress));
            }
        }

        public SetUnicastAddressesResult SetUnicastAddresses(params IPAddress[] ipAddresses)
        {
            // The identity Select turns the array into IEnumerable<IPAddress>, so overload
            // resolution picks the private converter; passing the array directly would call this
            // method again without end.
            return SetUnicastAddresses(ipAddresses.Select(ipAddress => ipAddress));
        }

        public SetUnicastAddressesResult SetUnicastAddresses(IEnumerable<string> ipAddresses)
        {
            ipAddresses = ipAddresses.Select(ipAddress => ipAddress.EndsWith(PortAppendix) ? ipAddress : ipAddress + PortAppendix).ToArray();
            // Only exceptions are retried; any returned code, success or failure, ends the loop at
            // once.
            for (int i = 0; i < NumberOfRetriesInCaseOfCommunicationError; i++)
            {
                try
                {
                    var result = UnicastOperations.SetAddresses(ipAddresses.ToArray());
                    // On a nonzero device code the cached table keeps its old content.
                    if (result == 0) { UnicastAddresses = ipAddresses.ToArray(); }
                    return (SetUnicastAddressesResult)result;
                }
                catch (Exception ex)
                {
                    Log.LogError(ex, "Error when setting unicast addresses table: {0} in device {1}.", string.Join(",", ipAddresses), IPAddress);
                }
            }

            // Reached only after three attempts that all threw.
            return SetUnicastAddressesResult.UnknownError;
        }

        public SetUnicastAddressesResult AddIPAddressToUnicastAddresses(params IPAddress[] ipAddress)
        {
            // UnicastAddresses is null until it is read or written, hence the empty fallback.
            // Cached entries already carry :3671 and pass normalisation unchanged, and duplicates
            // are sent as they are.
            var addresses = new List<string>(UnicastAddresses ?? new string[] { });

            addresses.AddRange(ipAddress.Select(ip => ip.ToString()));
            return SetUnicastAddresses(addresses);
        }

        public SetUnicastAddressesResult HandleUnicastAddressesAssignment(IEnumerable<IUnicastDevice> ipDevices, string unicastGroupName)
        {
            // Excludes the device's own address so it never lists itself: members A, B and this
            // device C give C the table A:3671, B:3671. An empty member list writes an empty
            // table.
            var arrangedConfiguration =
                SetUnicastAddresses(ipDevices.Select(ip => ip.IPAddress).Except(new[] { IPAddress })) ==
                SetUnicastAddressesResult.Success;

            // A failed table write returns before the name is touched, so the device's group name
            // stays as it was.
            if (arrangedConfiguration == false)
            {
                Log.LogError(
                    $"Since setting unicast addresses failed on {DeviceType} ({IPAddress}) unicast group name will not be set.");
                return SetUnicastAddressesResult.UnknownError;
            }

            for (int i = 0; i < NumberOfRetriesInCaseOfCommunicationError; i++)
            {
                try
                {
                    UnicastOperations.SetGroupName(unicastGroupName);
                    GroupName = unicastGroupName;
                    IsSelected = false;
                    return SetUnicastAddressesResult.Success;
                }
                catch (Exception ex)
                {
                    // The logged try counts from 0, so the last attempt reads 2/3.
                    Log.LogError(ex,
                        $"Failed to update unicast group name on {DeviceType} ({IPAddress}). Try {i}/{NumberOfRetriesInCaseOfCommunicationError}. Reason: {ex.Message}");
                }
            }

            return SetUnicastAddressesResult.UnknownError;
        }

        public SetUnicastAddressesResult RemoveAddressesFromUnicastTable(
            IEnumerable<IPAddress> ipAddresses)
        {
            // Needs UnicastAddresses to be non-null. Matching uses the suffixed form; the port is
            // then stripped and added back by SetUnicastAddresses. Except also collapses duplicate
            // entries.
            var remainingUnicastAddressesTable = UnicastAddresses
               .Except(ipAddresses.Select(ip => ip + PortAppendix))
               .Select(s => s).ToArray();

            return SetUnicastAddresses(remainingUnicastAddressesTable.Select(s => StringUtils.RemovePortFromIpString(s)));
        }

        public SetUnicastAddressesResult RemoveFromUnicastGroup()
        {
            // Goes through the assignment path with no members and an empty name, which writes an
            // empty table and clears the name. The name is then cleared again here and the local
            // group dropped.
            if (HandleUnicastAddressesAssignment(Enumerable.Empty<IUnicastDevice>(), string.Empty) ==
                SetUnicastAddressesResult.Success)
            {
                for (int i = 0; i < NumberOfRetriesInCaseOfCommunicationError; i++)
                {
                    try
                    {
                        UnicastOperations.SetGroupName(string.Empty);
                        // This is the only path that clears UnicastGroup;
                        // HandleUnicastAddressesAssignment updates GroupName but not UnicastGroup.
                        UnicastGroup = null;
                        return SetUnicastAddressesResult.Success;
                    }
                    catch (Exception ex)
                    {
                        Log.LogError(ex,
                            $"Failed to clear unicast group name on {DeviceType} ({IPAddress}). Try {i}/{NumberOfRetriesInCaseOfCommunicationError}. Reason: {ex.Message}");
                    }
                }
            }

            return SetUnicastAddressesResult.UnknownError;
        }

        private SetUnicastAddressesResult SetUnicastAddresses(IEnumerable<IPAddress> ipAddresses)
        {
            var conversion = ipAddresses.Select(ip => ip.ToString()).ToArray();

            return SetUnicastAddresses(conversion);
        }

        #region IUpdateableDevice methods

        /// <summary>
        /// Builds a new proxy for the current IPAddress on each call, separate from the
        /// FirmwareOperations field.
        /// </summary>
        public virtual IFirmwareOperations CreateFirmwareOperations()
        {
            return OperationsFactory.CreateFirmwareOperationsXmlRpcProxy(IPAddress, 19003);
        }

        /// <summary>
        /// Ipss311 uses 360 for the same property.
        /// </summary>
        public int EstimatedUpdateTime => 600;

        public lanleLor.Ip.Devices.FirmwareUpdaters.UpdateLog LastUpdateLog { get; protected set; }

        public CytezaTpLineRequiredStateDuringUpdate CytezaTpLineRequiredStateDuringUpdate => CytezaTpLineRequiredStateDuringUpdate.Connected;

        #endregion
    }
}
