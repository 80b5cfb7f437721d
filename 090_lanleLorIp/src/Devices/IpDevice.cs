/*
 * Holds the discovered state of one network device and the operations shared by every device kind.
 * Subclasses fill the fields in Initialize by parsing a discovery response, using the protected
 * prefix parsers, which fall back to zero values on bad input. Notifying setters let listeners
 * follow changes, such as a new address from UpdateIpOfDevice or data copied by UpdateDeviceData.
 * Blink and reset go through the injected communication object at the descriptor's service port,
 * and reset then blocks while the hosting discoverer searches again. A thread-safe timeout counter
 * drives NeedsIpUpdate, and equality and hashing use MAC, IndividualAddress and
 * DeviceTypeRendered.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Threading;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Logger;
using lanleLor.Base.ViewModels;
using lanleLor.Ip.Communication;
using lanleLor.Ip.IPDiscoverers;
using lanleLor.Ip.Firmware;
using lanleLor.Ip.Firmware.Firmwares;
using lanleLor.Utils;
using DeviceTypeCapabilitiesAttribute = lanleLor.Ip.Devices.DeviceTypeCapabilitiesAttribute;

namespace lanleLor.Ip.Devices
{
    public abstract class IpDevice : NotifyPropertyChanged, IComparable, IIPDevice
    {
        /// <summary>
        /// Line separator for splitting discovery responses in subclasses.
        /// </summary>
        protected const string MainSplitString = "\n";
        /// <summary>
        /// Labels that precede values in response lines. The parsers remove them with Replace,
        /// which strips a label wherever it occurs in the line, not only at the start.
        /// </summary>
        protected const string IPAddressPreffix = "IpAddr=";
        protected const string SubnetMaskPreffix = "Subnet=";
        protected const string GatewayIPAddressPreffix = "Gateway=";
        protected const string MacAddressPreffix = "MacAddr=";
        /// <summary>
        /// Ends in the hex marker, so ParseIndividualAddress parses the rest of the line as
        /// hexadecimal.
        /// </summary>
        protected const string IndividualAddressPreffix = "PA=0x";

        protected static readonly Logger Log = Logger.GetLogger();

        protected readonly INetworkInterfacesInformationProvider _networkInterfacesInformationProvider;
        /// <summary>
        /// Channel that BlinkLedOnDevice, ResetDevice and subclasses send requests through.
        /// </summary>
        protected IIPDeviceComunication DeviceComunication;

        public abstract void Initialize(string response);

        private RawData _rawData;

        public event EventHandler<IPChangedEventArgs> IpAddressHasChanged;
        private bool _isSelected;
        private string _firmwareVersion;
        private IndividualAddress _individualAddress;
        private DeviceType _deviceType;
        private string _deviceName;
        private IEnumerable<IFirmware> _availableFirmwares;
        private ProgrammingMode _programmingMode;
        /// <summary>
        /// The main constructor overwrites this with NotApplicable, so Unknown remains only for
        /// instances made with the other constructor.
        /// </summary>
        private FirmwareStatus _firmwareStatus = FirmwareStatus.Unknown;
        /// <summary>
        /// Read and written only through Interlocked, so timeouts reported from several threads are
        /// all counted.
        /// </summary>
        private long _numberOfCommunicationTimeouts;
        private NullDeviceCommunication nullDeviceCommunication;

        /// <summary>
        /// Sets up a fresh descriptor for subclasses to fill with ports. SubnetMaskIsValid starts
        /// true until a subclass computes it.
        /// </summary>
        protected IpDevice(IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
        {
            _networkInterfacesInformationProvider = networkInterfacesInformationProvider;
            FirmwareStatus = FirmwareStatus.NotApplicable;
            CommunicationDescriptor = new IpDeviceCommunicationDescriptor();
            DeviceComunication = deviceComunication;
            SubnetMaskIsValid = true;
        }

        /// <summary>
        /// Stores only its argument. Every other member keeps its default, for example
        /// CommunicationDescriptor stays null and FirmwareStatus stays Unknown.
        /// </summary>
        protected IpDevice(NullDeviceCommunication nullDeviceCommunication)
        {
            this.nullDeviceCommunication = nullDeviceCommunication;
        }

        /// <summary>
        /// Becomes true only from the third ReportCommunicationTimeout since the last reset: counts
        /// of 0, 1 and 2 give false, and 3 gives true. ResetCommunicationTimeoutsTimer brings it
        /// back to false.
        /// </summary>
        public bool NeedsIpUpdate => Interlocked.Read(ref _numberOfCommunicationTimeouts) > 2;

        /// <summary>
        /// When this is null, WaitUntilUpAndRunning skips searching and only sleeps.
        /// </summary>
        protected internal IIpDiscoverer HostingIPDiscoverer
        {
            get; internal set;
        }

        /// <summary>
        /// Lets subclasses run property assignments through the dispatcher, as IpssDeviceBase does
        /// for DeviceName.
        /// </summary>
        protected internal IDispatcherService DispatcherService
        {
            get; internal set;
        }

        public DeviceType DeviceType
        {
            get
            {
                return _deviceType;
            }

            set
            {
                _deviceType = value;
                OnPropertyChanged("DeviceType");
            }
        }

        public BusState BusState
        {
            get;
            protected internal set;
        }

        public string BlinkLedCommandPattern { get; protected set; }

        public string ResetCommandPattern { get; protected set; }

        public string FirmwareUpdateCommandPattern { get; protected set; }

        public string FirmwareAppPattern { get; protected set; }

        public IpDeviceCommunicationDescriptor CommunicationDescriptor { get; protected set; }

        public bool BootloaderMode { get; protected set; }

        public string ProgrammingModeRendered { get; private set; }

       /// <summary>
       /// One of the three values behind Equals and GetHashCode, so changing it while the device
       /// sits in a hash-based collection changes its hash code.
       /// </summary>
       public string DeviceTypeRendered { get; protected internal set; }

        public string DeviceName { get { return _deviceName; } protected internal set { _deviceName = value; OnPropertyChanged("DeviceName"); } }

        /// <summary>
        /// Its setter raises no change notification, so UpdateIpOfDevice raises one by hand after
        /// assigning.
        /// </summary>
        public IPAddress IPAddress { get; protected internal set; }

        public IPAddress SubnetMask { get; protected internal set; }

        public SecureMode SecureMode { get; protected internal set; }

        public MACAddress MAC { get; protected internal set; }

        public IndividualAddress IndividualAddress
        {
            get
            {
                return _individualAddress;
            }
            set
            {
                _individualAddress = value;
                OnPropertyChanged("IndividualAddress");
            }
        }

        public string FirmwareVersion
        {
            get
            {
                return _firmwareVersion;
            }
            protected set
            {
                _firmwareVersion = value;
                OnPropertyChanged("FirmwareVersion");
            }
        }


        public IPAddress Subnet { get; protected set; }

        public IPAddress Gateway { get; protected set; }

        public ProgrammingMode ProgrammingMode
        {
            get
            {
                return _programmingMode;
            }
            // Also refreshes ProgrammingModeRendered, which raises no notification of its own.
            set
            {
                _programmingMode = value;
                ProgrammingModeRendered = value.ToString();
                OnPropertyChanged("ProgrammingMode");
            }
        }

        // Capabilities

        public bool HasWebsite
        {
            get
            {
                // Reads one flag of DeviceTypeCapabilitiesAttribute for this instance through the
                // shared helper. The next three capability properties do the same, each with its
                // own flag.
                return IpDeviceTypeCapabilities.GetDeviceTypeCapability<DeviceTypeCapabilitiesAttribute, bool>(this, dc => dc.HasWebSite);
            }
        }

        public bool CanReset
        {
            get
            {
                return IpDeviceTypeCapabilities.GetDeviceTypeCapability<DeviceTypeCapabilitiesAttribute, bool>(this, dc => dc.CanBeReset);
            }
        }

        public bool CanBlinkLed
        {
            get
            {
                return IpDeviceTypeCapabilities.GetDeviceTypeCapability<DeviceTypeCapabilitiesAttribute, bool>(this, dc => dc.CanBlinkLed);
            }
        }

        public bool CanUpdateFirmware
        {
            get
            {
                return IpDeviceTypeCapabilities.GetDeviceTypeCapability<DeviceTypeCapabilitiesAttribute, bool>(this, dc => dc.CanBeUpdated);
            }
        }

        /// <summary>
        /// Total milliseconds that ResetDevice spreads over its ten wait tries.
        /// </summary>
        public int RebootMinTime
        {
            get;
            protected set;
        }

        public IEnumerable<IFirmware> AvailableFirmwares
        {
            get { return _availableFirmwares; }
            // Stores the list and then hands it to UpdateFirmwareStatus. The base version does
            // nothing, so FirmwareStatus changes here only in overriding subclasses.
            set
            {
                _availableFirmwares = value;
                UpdateFirmwareStatus(value);
            }
        }

        public FirmwareStatus FirmwareStatus
        {
            get { return _firmwareStatus; }
            set { _firmwareStatus = value; OnPropertyChanged("FirmwareStatus"); }
        }

        public RawData RawData
        {
            get
            {
                return _rawData;
            }
            set
            {
                _rawData = value;
                OnPropertyChanged("RawData");
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        public bool CanBeAddedToUnicastTable { get; protected set; }

        public bool HasUnicastTable { get; protected set; }

        /// <summary>
        /// Sends one ICMP echo to IPAddress with a 1000 ms timeout. Any reply status other than
        /// Success, or no reply object, gives false.
        /// </summary>
        public bool CheckIfAccessible()
        {
            using (Ping ping = new Ping())
            {
                PingReply pingReply = ping.Send(IPAddress, 1000);

                return pingReply != null && pingReply.Status == IPStatus.Success;
            }
        }

        /// <summary>
        /// Local address the device was reached through. IpssDeviceBase uses it to look up the
        /// local mask for its subnet check, so it must be set before Initialize runs there.
        /// </summary>
        public IPAddress IPAddressUsedToFindDevice { get; protected internal set; }
        public IpAssignmentMethod IPAssignmentMethod { get; protected internal set; }

        public bool SubnetMaskIsValid { get; protected set; }

        /// <summary>
        /// Logs the change, swaps the address, notifies the IPAddress property, and then raises
        /// IpAddressHasChanged carrying both the old and the new address, so handlers can match the
        /// device by its previous address.
        /// </summary>
        public void UpdateIpOfDevice(IPAddress ipAddress)
        {
            Log.LogWarning($"Device {DeviceType} has changed it's IP address from {IPAddress} to {ipAddress}");
            var oldIP = IPAddress;
            IPAddress = ipAddress;
            OnPropertyChanged("IPAddress");
            IpAddressHasChanged?.Invoke(this, new IPChangedEventArgs(oldIP, ipAddress));
        }

        public virtual void InitializeDeviceRuntimeData()
        {

        }

        /// <summary>
        /// Hook that the AvailableFirmwares setter and UpdateDeviceData call; the base
        /// implementation leaves FirmwareStatus unchanged.
        /// </summary>
        public virtual void UpdateFirmwareStatus(IEnumerable<IFirmware> firmwares)
        {
        }

        public virtual void BlinkLedOnDevice()
        {
            // Sends the blink pattern and MAC text to IPAddress at the descriptor's service port,
            // which each subclass sets in its constructor.
            IPEndPoint ipEndPoint = new IPEndPoint(IPAddress, CommunicationDescriptor.ServiceEndPort);
            DeviceComunication.BlinkLed(ipEndPoint, BlinkLedCommandPattern, MAC.ToString(), 20, 5000);

        }

        public virtual void ResetDevice()
        {
            IPEndPoint ipEndPoint = new IPEndPoint(IPAddress, CommunicationDescriptor.ServiceEndPort);
            // Sends the reset request and then blocks the caller. For example, a RebootMinTime of
            // 10000 gives ten tries with 1000 ms sleeps.
            DeviceComunication.ResetDevice(this, ipEndPoint, ResetCommandPattern, MAC.ToString());
            WaitUntilUpAndRunning(RebootMinTime, 10);
        }

        /// <summary>
        /// Polls for a rebooting device. Each try starts a discoverer search for this type and MAC,
        /// waits for that search to finish, and then sleeps timeout / numberOfTries milliseconds
        /// (integer division). With numberOfTries 0 the loop never runs, so no division takes
        /// place.
        /// </summary>
        public virtual void WaitUntilUpAndRunning(int timeout, int numberOfTries)
        {
            // An AutoResetEvent rearms after releasing one WaitOne, so each try waits for a new
            // finish signal.
            var searchDoneEvent = new AutoResetEvent(false);

            void OnOnDiscoveryFinished(object sender, EventArgs args)
            {
                searchDoneEvent.Set();
            }


            if (HostingIPDiscoverer != null)
            {
                // Subscribes before the first search starts, so a finish raised during that search
                // still releases the wait.
                HostingIPDiscoverer.OnDiscoveryFinished += OnOnDiscoveryFinished;
            }

            for (int i = 0; i < numberOfTries; ++i)
            {
                if (HostingIPDiscoverer != null)
                {
                    HostingIPDiscoverer.Search(DeviceType, MAC);
                    searchDoneEvent.WaitOne();
                }

                Log.LogInfo($"Checking if device ({MAC}) is up and running");
                Thread.Sleep(timeout / numberOfTries);
            }

            if (HostingIPDiscoverer != null)
            {
                // Unsubscribes so the discoverer no longer holds this local handler after the
                // method returns.
                HostingIPDiscoverer.OnDiscoveryFinished -= OnOnDiscoveryFinished;
            }
        }

        public virtual void OpenWebSite()
        {
        }

        /// <summary>
        /// Copies only name, type and version from another instance through the notifying setters.
        /// It then re-evaluates firmware status against this device's current firmware list.
        /// Address fields are left as they are.
        /// </summary>
        internal void UpdateDeviceData(IpDevice device)
        {
            DeviceName = device.DeviceName;
            DeviceType = device.DeviceType;
            FirmwareVersion = device.FirmwareVersion;
            UpdateFirmwareStatus(AvailableFirmwares);
        }

        protected virtual IPAddress ParseIPAddressWithPreffix(string line, string preffix)
        {
            try
            {
                if (line.StartsWith(preffix))
                    return IPAddress.Parse(line.Replace(preffix, string.Empty).Trim());

                if (IPAddress.TryParse(line.Replace(preffix, string.Empty).Trim(), out var resultedIP))
                {
                    return resultedIP;
                }

                return new IPAddress(new byte[] { 0, 0, 0, 0 });
            }
            catch (Exception)
            {
                return new IPAddress(new byte[] { 0, 0, 0, 0 });
            }
        }

        protected virtual IPAddress ParseIPAddress(string line)
        {
            return ParseIPAddressWithPreffix(line, IPAddressPreffix);
        }

        protected virtual IPAddress ParseSubnetAddress(string line)
        {
            return ParseIPAddressWithPreffix(line, SubnetMaskPreffix);
        }

        /// <summary>
        /// Any exception from the MACAddress constructor gives an all-zero MAC instead.
        /// </summary>
        protected static MACAddress ParseMACAddress(string line)
        {
            try
            {
                return new MACAddress(line.Replace(MacAddressPreffix, string.Empty).Trim());
            }
            catch (Exception)
            {
                return new MACAddress("00:00:00:00:00:00");
            }
        }

        /// <summary>
        /// Parses the text after the prefix as a 16-bit hex number; for example, "PA=0x1103" gives
        /// 0x1103, which is 4355. Non-hex text, or a value above FFFF, throws and falls back to
        /// "0.0.0".
        /// </summary>
        protected static IndividualAddress ParseIndividualAddress(string line)
        {
            try
            {
                return new IndividualAddress(ushort.Parse(line.Replace(IndividualAddressPreffix, string.Empty).Trim(),
                    NumberStyles.HexNumber));
            }
            catch (Exception)
            {
                return new IndividualAddress("0.0.0");
            }
        }

        /// <summary>
        /// Reads the single digit after "DHCP=". A digit of 0 or 1 maps to Fixed and 4 to
        /// AutoIpOrDHCPOption2; any other digit, or no match, gives Unknwon.
        /// </summary>
        protected virtual IpAssignmentMethod ParseIpAssignmentMethod(string line)
        {
            try
            {
                var match = Regex.Match(line, @"DHCP=(?<DhcpValue>\d)");
                var value = match.Groups["DhcpValue"].Value;

                if (value == "0" || value == "1")
                    return IpAssignmentMethod.Fixed;

                if (value == "4")
                    return IpAssignmentMethod.AutoIpOrDHCPOption2;
                return IpAssignmentMethod.Unknwon;
            }
            catch (Exception)
            {
                return IpAssignmentMethod.Unknwon;
            }
        }

        #region IComparable

        public int CompareTo(IpDevice other)
        {
            // Orders devices by DeviceName with ordinal comparison. CompareOrdinal accepts null
            // names, sorting them before non-null ones.
            return string.CompareOrdinal(DeviceName, other.DeviceName);
        }

        public int CompareTo(object obj)
        {
            // Anything that is not an IpDevice, including null, compares as -1.
            if (!(obj is IpDevice other))
                return -1;

            return CompareTo(other);
        }

        #endregion

        #region IEquitable

        /// <summary>
        /// Uses the same three fields as GetHashCode, so devices that are equal also hash alike.
        /// </summary>
        public virtual bool Equals(IpDevice other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Equals(other.MAC, MAC) && Equals(other.IndividualAddress, IndividualAddress) && Equals(other.DeviceTypeRendered, DeviceTypeRendered);
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if ((obj is IpDevice) == false)
            {
                return false;
            }

            return Equals((IpDevice)obj);
        }

        public override int GetHashCode()
        {
            // Combines the three equality fields by multiplying by 397 and XOR-ing. The unchecked
            // block lets the multiplication wrap instead of throwing, and a null field contributes
            // 0.
            unchecked
            {
                var hashCode = MAC != null ? MAC.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ (IndividualAddress != null ? IndividualAddress.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (DeviceTypeRendered != null ? DeviceTypeRendered.GetHashCode() : 0);
                return hashCode;
            }
        }

        #endregion

        /// <summary>
        /// Returns false when no local interface owns currentAddress. Otherwise it compares the two
        /// networks through the IPAddress extension, using the local mask and the device's mask.
        /// </summary>
        protected bool IsInSameSubnet(IPAddress currentAddress, IPAddress deviceAddress,
            IPAddress deviceSubnetMask)
        {
            var localSubnetMask = GetLocalAddressMask(currentAddress);

            if (localSubnetMask is null)
                return false;

            return currentAddress.IsInSameSubnet(localSubnetMask, deviceAddress, deviceSubnetMask);
        }

        public void ReportCommunicationTimeout()
        {
            // Called on each timeout; three calls without a reset make NeedsIpUpdate true.
            Interlocked.Increment(ref _numberOfCommunicationTimeouts);
        }

        public void ResetCommunicationTimeoutsTimer()
        {
            Interlocked.Exchange(ref _numberOfCommunicationTimeouts, 0);
        }

        /// <summary>
        /// Scans the provider's non-loopback interfaces for a unicast address equal to localAddress
        /// and returns that entry's IPv4 mask from the first match. With no match it returns null,
        /// which IsInSameSubnet treats as false.
        /// </summary>
        protected IPAddress GetLocalAddressMask(IPAddress localAddress)
        {
            foreach (var networkInterface in _networkInterfacesInformationProvider.GetAllNetworkInterfaces(false))
            {
                if (networkInterface.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                {
                    continue;
                }

                var foundMatchingUnicastIPAddressInformation =
                    networkInterface.GetIPProperties().UnicastAddresses.FirstOrDefault(
                        (UnicastIPAddressInformation addressInformation)
                            => Equals(addressInformation.Address, localAddress));

                if (foundMatchingUnicastIPAddressInformation != null)
                {
                    return foundMatchingUnicastIPAddressInformation.IPv4Mask;
                }
            }

            return null;
        }
    }
}
