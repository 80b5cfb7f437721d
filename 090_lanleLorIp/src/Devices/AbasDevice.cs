/*
 * Parses a discovery response into name, address and MAC, then reads firmware data from the device
 * through an XML-RPC firmware proxy on port 19003. RefreshProperties also serves as runtime
 * initialization. It reads the last update log and the full firmware version, splits the version
 * into EcuFwVersion and IpCpuFwVersion, and then runs the base refresh. Firmware status is
 * recomputed there only from the list cached by UpdateFirmwareStatus, so that method must have run
 * before a refresh can update status.
 */
using System;
using System.Linq;
using System.Net;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Logger;
using lanleLor.Ip.Communication;
using lanleLor.Ip.Devices.FirmwareUpdaters;
using lanleLor.Ip.Firmware.Firmwares;
using lanleLor.Ip.IPRS30;
using lanleLor.Ip.IPRS30.Interfaces;
using lanleLor.Utils;

namespace lanleLor.Ip.Devices
{
    public class AbasDevice : Ipxs3xxDevice, IUpdateableDevice
    {
        /// <summary>
        /// Set by UpdateFirmwareStatus and reused on every refresh; while it is null,
        /// RefreshProperties skips the status update.
        /// </summary>
        private System.Collections.Generic.IEnumerable<IFirmware> _firmwares;

        public AbasDevice(IIPDeviceComunication deviceComunication, IOperationsFactory operationsFactory, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(deviceComunication, operationsFactory, null, networkInterfacesInformationProvider)
        {
            DeviceType = DeviceType.Abas;
            FirmwareStatus = Firmware.FirmwareStatus.Unknown;
            ProgrammingMode = ProgrammingMode.NotAvailable;
        }

        public int EstimatedUpdateTime => 1000;
        public UpdateLog LastUpdateLog { get; private set; }
        public CytezaTpLineRequiredStateDuringUpdate CytezaTpLineRequiredStateDuringUpdate { get; internal set; }

        public override void InitializeDeviceRuntimeData()
        {
            RefreshProperties();
        }

        public override void RefreshProperties()
        {
            // Up to three attempts: a failure at i = 0 or 1 is logged and followed by a one-second
            // pause, a failure at i = 2 is rethrown, and the first success leaves through the
            // break.
            for (int i = 0; i < 3; i++)
            {
                string lastUpdateLog = string.Empty;
                try
                {
                    var operations = OperationsFactory.CreateFirmwareOperationsXmlRpcProxy(IPAddress, 19003);
                    lastUpdateLog = operations.GetLastUpdateLog();
                    FirmwareVersion = operations.GetIpCpuFwVersion();
                    // Parse errors are logged inside and not rethrown, so a malformed version
                    // string does not cause a retry.
                    ExtractEcuAndRuntimeVersions(FirmwareVersion);
                    LastUpdateLog = new UpdateLog(lastUpdateLog);
                    base.RefreshProperties();
                    if (_firmwares != null)
                        base.UpdateFirmwareStatus(_firmwares);
                }
                catch (Exception exc)
                {
                    lanleLor.Base.Logger.Logger.GetLogger().LogError(exc, $"Failed to refresh properties of ABA/S ({IPAddress}). Reason: {exc.Message}");
                    lanleLor.Base.Logger.Logger.GetLogger().LogDebug(exc, $"Last update log: {lastUpdateLog}");
                    if (i == 2)
                    {
                        throw;
                    }
                    System.Threading.Thread.Sleep(1000);
                    continue;
                }
                break;
            }
        }

        public override void UpdateFirmwareStatus(System.Collections.Generic.IEnumerable<IFirmware> firmwares)
        {
            _firmwares = firmwares;
            base.UpdateFirmwareStatus(firmwares);
        }

        public override void Initialize(string response)
        {
            RawData = new RawData { Data = response};
            // Empty lines and lines starting with "\r" are dropped before indexing, so the fixed
            // positions below count only the remaining lines: 1 type and version, 2 name, 3
            // address, 7 MAC. A list of fewer than eight lines throws.
            var responseLines = response.Split(new[]{"\n"}, StringSplitOptions.RemoveEmptyEntries).Where(line => !line.StartsWith("\r")).ToArray();
            FirmwareVersion =  IpssDeviceBase.GetFirmwareVersion(responseLines[1]);
            DeviceTypeRendered = !string.IsNullOrEmpty(FirmwareVersion)
                ? responseLines[1].Replace(FirmwareVersion, string.Empty).Trim()
                : "DRAVEVIO ABA/S";
            MAC = new MACAddress(responseLines[7].Replace(MacAddressPreffix, string.Empty));
            IPAddress = IPAddress.Parse(responseLines[3].Replace(IPAddressPreffix, string.Empty).Trim('\r'));
            DeviceName = responseLines[2].Replace("DeviceName=", string.Empty).Trim('\r');
        }

        public override bool SetManufacturerCode(Manufacturer manufacturer, BrandingMode brandingMode) => true;

        private void ExtractEcuAndRuntimeVersions(string fullVersion)
        {
            try
            {
                var versions = fullVersion.Split('.');
                EcuFwVersion = $"{versions[0]}.{versions[1]}";
                IpCpuFwVersion = $"{versions[2]}.{versions[3]}";
            }
            catch(Exception exc)
            {
                Log.LogError(exc, $"Failed to update {nameof(EcuFwVersion)}/{nameof(IpCpuFwVersion)} of ABA/S device with IP address {IPAddress}");
            }
        }

        public IFirmwareOperations CreateFirmwareOperations()
        {
            return OperationsFactory.CreateFirmwareOperationsXmlRpcProxy(IPAddress, 19003);
        }
    }
}
