/*
 * Base for devices that read firmware and unicast details through XML-RPC proxies from the
 * operations factory and that reset over a multicast endpoint. InitializeDeviceRuntimeData reads
 * the last update log first and the unicast configuration second. Both steps catch and log their
 * own errors, so a failing device still finishes initialization with partial data. Firmware
 * proxies use port 19003, except in development builds for devices whose name contains "###".
 */
extern alias ToolVersion;
using System;
using System.Net;
using lanleLor.Ip.Communication;
using lanleLor.Ip.Exceptions;
using lanleLor.Ip.IPRS30;
using lanleLor.Ip.IPRS30.Interfaces;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Ip.Firmware;
using lanleLor.Ip.Firmware.Firmwares;
using lanleLor.Utils;
using lanleLor.Ip.Devices.FirmwareUpdaters;
using System.Net.NetworkInformation;
using System.Linq;
using lanleLor.Base;
using Newtonsoft.Json;
using System.Collections.Generic;
using lanleLor.Base.Logger;

namespace lanleLor.Ip.Devices
{
    public abstract class SecureIpDevice : Iprs3xxDeviceBase
    {
        protected SecureIpDevice(IIPDeviceComunication deviceComunication,
                                IOperationsFactory iprs3XxOperationsFactory,
                                IDeviceAccess deviceAccess,
                                IUnicastGroupManager unicastGroupManager,
                                Manufacturer manufacturer,
                                INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(deviceComunication, iprs3XxOperationsFactory, deviceAccess, unicastGroupManager, networkInterfacesInformationProvider)
        {
            Manufacturer = manufacturer;
        }

        public SecureIpDevice(IIPDeviceComunication deviceComunication,
                              IOperationsFactory iprs3XxOperationsFactory,
                              IPAddress ipAddress,
                              IDeviceAccess deviceAccess,
                              IUnicastGroupManager unicastGroupManager,
                              Manufacturer manufacturer,
                              INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(deviceComunication, iprs3XxOperationsFactory, ipAddress,
                      deviceAccess, unicastGroupManager, networkInterfacesInformationProvider)
        {
            Manufacturer = manufacturer;
        }


        /// <summary>
        /// Endpoint used by ResetDevice, which sends the reset pattern together with the device's
        /// MAC string.
        /// </summary>
        private static readonly IPAddress MulticastAddress = IPAddress.Parse("224.0.23.12");
        private const int MulticastPort = 3671;

        public Manufacturer Manufacturer { get; }

        /// <summary>
        /// Sets Unknown in secure mode, on an undefined state value or on any exception. Otherwise
        /// it stores the state read over port 19002, but only after a successful ping; when the
        /// ping fails, UnicastState keeps its previous value.
        /// </summary>
        protected void ReadUnicastConfiguration()
        {
            if (SecureMode == SecureMode.Enabled)
            {
                Log.LogInfo($"Device {IPAddress} is in secure mode. All unicast operations are disabled.");
                UnicastState = UnicastState.Unknown;
                return;
            }

            try
            {
                UnicastOperations = OperationsFactory.CreateUnicastOperationsXmlRpcProxy(IPAddress, 19002);
                // The using has no braces and covers the whole if, so the Ping is disposed only
                // after the unicast reads finish; a PingException thrown by Send lands in the
                // catch below.
                using (var ping = new Ping())
                if (ping.Send(IPAddress).Status == IPStatus.Success)
                {
                    var unicastState = UnicastOperations.IsActive();
                    // The device returns a raw integer, so values not defined in UnicastState are
                    // logged and mapped to Unknown.
                    if (!Enum.IsDefined(typeof(UnicastState), unicastState))
                    {
                        Log.LogError($"Unsupported value for unicast state ({unicastState}) provided by device {DeviceType} (IP Address: {IPAddress})");
                        UnicastState = UnicastState.Unknown;
                    }
                    else
                    {
                        UnicastState = (UnicastState)unicastState;
                    }

                    // Slot count, group name and addresses are read only while unicast is active;
                    // a null name becomes an empty string and a null address list an empty array.
                    if (UnicastState == UnicastState.UnicastIsActive)
                    {
                        NumberOfSupportedUnicastAddresses = Initializer(x => x.GetNumberOfSupportedAddresses(), UnicastOperations);
                        GroupName = Initializer(x => x.GetGroupName(), UnicastOperations) ?? String.Empty;
                        UnicastAddresses = Initializer(x => x.GetAddresses(), UnicastOperations) ?? new string[0];
                    }
                    if (DeviceType == DeviceType.Iprs351)
                    {
                        Log.LogInfo($"{DeviceType} ({IPAddress}) Unicast configuration. State: 0x{unicastState.ToString("X2")}, number of slots: {NumberOfSupportedUnicastAddresses}, name: {GroupName}");
                    }

                    // Runs after every successful ping whatever the state, so the catalogue also
                    // receives inactive or Unknown devices.
                    UnicastGroupManager.UpdateDevicesCatalogue(this);
                }
            }
            catch (Exception exc)
            {
                Log.LogError(exc, "Error when reading unicast configuration from device ({0})", IPAddress);
                UnicastState = UnicastState.Unknown;
            }
        }

        /// <summary>
        /// FirmwareOperations is assigned before the log read, so it stays set even when reading
        /// the log fails; the explicit PropertyChanged notification is raised only on success.
        /// </summary>
        protected void ReadFirmwareInformation()
        {
            try
            {
                FirmwareOperations = CreateFirmwareOperations();
                var lastUpdateLog = FirmwareOperations.GetLastUpdateLog();
                LastUpdateLog = new UpdateLog(lastUpdateLog);
                OnPropertyChanged("LastUpdateLog");
            }
            catch (Exception exc)
            {
                Log.LogError(exc, $"Error when reading last update log from device {DeviceType} (IP: {IPAddress}). Details: {exc.Message}");
            }
        }

        public override void ResetDevice()
        {
            var reqEndPoint = new IPEndPoint(MulticastAddress, MulticastPort);
            DeviceComunication.ResetDevice(this, reqEndPoint, ResetCommandPattern, MAC.ToString());
            // Blocks after sending the reset until the base wait helper returns, passing
            // RebootMinTime and 10.
            WaitUntilUpAndRunning(RebootMinTime, 10);
        }

        /// <summary>
        /// Firmware information is read before unicast configuration; neither step throws out of
        /// here, because both catch their errors.
        /// </summary>
        public override void InitializeDeviceRuntimeData()
        {
            lanleLor.Base.Logger.Logger.GetLogger().LogDebug(null, $"{DeviceType} ({IPAddress}) device is being initialized in thread: {System.Threading.Thread.CurrentThread.ManagedThreadId}");
            ReadFirmwareInformation();
            ReadUnicastConfiguration();
            lanleLor.Base.Logger.Logger.GetLogger().LogDebug(null, $"{DeviceType} ({IPAddress}) device has been initialized");
        }

        /// <summary>
        /// Example: ecuFwVersion "3" and ipCpuVersion "5185.0" give EcuFwVersion "0.3" and
        /// FirmwareVersion "0.3.5185.0". AvailableFirmwares is set before the status is recomputed
        /// from the same list.
        /// </summary>
        protected internal void Initialize(string ecuFwVersion, string ipCpuVersion, IEnumerable<IFirmware> firmwares)
        {
            EcuFwVersion = $"0.{ecuFwVersion}";
            IpCpuFwVersion = ipCpuVersion;
            FirmwareVersion = EcuFwVersion + "." + IpCpuFwVersion;
            AvailableFirmwares = firmwares;
            UpdateFirmwareStatus(firmwares);
        }

        /// <summary>
        /// When IsSimulatedDevice holds, success is reported without contacting the device.
        /// </summary>
        public override bool SetManufacturerCode(Manufacturer manufacturer, BrandingMode brandingMode)
        {
            if(IsSimulatedDevice())
                return true;

            return base.SetManufacturerCode(manufacturer, brandingMode);
        }

        private bool IsSimulatedDevice()
        {
            // The name is checked only in development builds, because && skips Contains otherwise.
            return ToolVersion::lanleLor.Version.Version.IsDevelopmentVersion && DeviceName.Contains("###");
        }

        public override IFirmwareOperations CreateFirmwareOperations()
        {
            if(IsSimulatedDevice())
            {
                var lastMacByte = MAC.RawBytes.Last();
                // Example: a MAC ending in 0x05 gives port 30005, so the port ranges from 30000 to
                // 30255.
                return OperationsFactory.CreateFirmwareOperationsXmlRpcProxy(IPAddress, (ushort)(30000 + lastMacByte));
            }

            return OperationsFactory.CreateFirmwareOperationsXmlRpcProxy(IPAddress, 19003);
        }
    }
}
