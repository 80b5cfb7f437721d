/*
 * Builds a device numbered by deviceIndex entirely from fixed values in the constructor and
 * performs no network communication. Initialize and InitializeDeviceRuntimeData do nothing, and
 * CreateFirmwareOperations returns null.
 */
using System.ComponentModel;
using System.Net;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Ip.Communication;
using lanleLor.Ip.Devices.FirmwareUpdaters;
using lanleLor.Ip.Firmware;
using lanleLor.Ip.IPRS30;
using lanleLor.Ip.IPRS30.Interfaces;
using lanleLor.Utils;

namespace lanleLor.Ip.Devices
{
    public class AbasSimulatedDevice : Ipxs3xxDevice, IUpdateableDevice
    {
        private const string SimulatedResponse = "DISCOVERY_SEARCH_RESPONSE\r\nABA/S 1.2.1\r\nDeviceName=DRAVEVIO-IPR\r\nIpAddr=127.0.0.1\r\nSubnet=255.255.255.0\r\nGateway=10.3.101.76\r\nSerNum=\r\nMacAddr=4e:35:8e:3b:ae:4a\r\nFirmware=<not loaded>\r\nBuildnumber:3.1.1.1163\r\nPA<not loaded>\r\nECUAppState=<not loaded>";

        public AbasSimulatedDevice(int deviceIndex, IIPDeviceComunication deviceComunication, IOperationsFactory operationsFactory, IDeviceAccess deviceAccess, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(deviceComunication, operationsFactory, deviceAccess, networkInterfacesInformationProvider)
        {
            IPAddressUsedToFindDevice = IPAddress.Parse("127.0.0.1");
            // Initialize is virtual, so this call dispatches to the empty override below and the
            // response text sets nothing; every property comes from the assignments that follow.
            Initialize(SimulatedResponse);
            DeviceName = $"ABA/S {deviceIndex}";
            DeviceType = DeviceType.Abas;
            DeviceTypeRendered = ReflectionUtils.ExtractAttributeFromEnumValue<DescriptionAttribute>(DeviceType).Description;
            IPAddress = IPAddress.Parse($"127.0.0.{deviceIndex}");
            MAC = new MACAddress("00:00:00:00:00:" + deviceIndex.ToString("X2"));
            ProgrammingMode = ProgrammingMode.NotAvailable;
            FirmwareVersion = "1.2.1";
            FirmwareStatus = FirmwareStatus.Unknown;
            RawData = new RawData { Data = string.Empty };
            EcuFwVersion = "1.0";
            IpCpuFwVersion = "5185.0";
        }

        public int EstimatedUpdateTime => 100;
        /// <summary>
        /// Never assigned, so it is always null.
        /// </summary>
        public UpdateLog LastUpdateLog { get; }
        public CytezaTpLineRequiredStateDuringUpdate CytezaTpLineRequiredStateDuringUpdate => CytezaTpLineRequiredStateDuringUpdate.Connected;

        public IFirmwareOperations CreateFirmwareOperations()
        {
            // Callers that ask for firmware operations receive null here and must not use the
            // result.
            return null;
        }

        public override void Initialize(string response)
        {
        }

        public override void InitializeDeviceRuntimeData()
        {
        }

        public override bool SetManufacturerCode(Manufacturer manufacturer, BrandingMode brandingMode) => true;
    }
}
