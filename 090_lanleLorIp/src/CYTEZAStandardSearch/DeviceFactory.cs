/*
 * Turns a discovery result into a device object by inspecting the Dibs (description blocks)
 * attached to a DeviceInfo. When exactly one device-information block, one manufacturer-data block
 * and one IP-config block are present, the private CreateDevice picks a secure IP device class and
 * fills it from those blocks. The public CreateDevice then initializes it with versions and the
 * matching local firmwares, and attaches a text summary from CreateRawData. Results that lack
 * these blocks fall back to a CaterpillarDevice or to null.
 */
using Dravevio.DiscoveryLibrary;
using Dravevio.DiscoveryLibrary.Cyteza.Dibs;
using DeviceInfo = Dravevio.DiscoveryLibrary.DeviceInfo;
using BusState = lanleLor.Ip.Devices.BusState;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Base.Logger;
using lanleLor.Ip.Communication;
using lanleLor.Ip.Devices;
using lanleLor.Ip.Firmware;
using lanleLor.Ip.Firmware.Firmwares;
using lanleLor.Ip.Interfaces;
using lanleLor.Ip.IPRS30;
using lanleLor.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace lanleLor.Ip.CYTEZAStandardSearch
{
	internal class DeviceFactory : IDeviceFactory
	{
		private readonly IIPDeviceCommunicationFactory _ipDeviceCommunicationFactory;

		private readonly IOperationsFactory _operationsFactory;

		private readonly IDeviceAccess _deviceAccess;

		private readonly IUnicastGroupManager _unicastGroupManager;

		/// <summary>
		/// Queried once for each secure device built; only firmwares designated for that device's
		/// type are used.
		/// </summary>
		private readonly IFirmwareProvider _firmwareProvider;

		/// <summary>
		/// Passed to Manufacturer.CheckIfToBeDisplayed, which decides whether a built device is
		/// returned or dropped as null.
		/// </summary>
		private readonly IBranding _branding;

		/// <summary>
		/// Handed to every device constructed here, Caterpillar devices included.
		/// </summary>
		private readonly INetworkInterfacesInformationProvider _networkInterfacesInformationProvider;

		public DeviceFactory(IIPDeviceCommunicationFactory deviceCommunicationFactory, IOperationsFactory operationsFactory, IDeviceAccess deviceAccess, IUnicastGroupManager unicastGroupManager, IFirmwareProvider firmwareProvider, IBranding branding, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
		{
			_ipDeviceCommunicationFactory = deviceCommunicationFactory;
			_operationsFactory = operationsFactory;
			_deviceAccess = deviceAccess;
			_unicastGroupManager = unicastGroupManager;
			_firmwareProvider = firmwareProvider;
			_branding = branding;
			_networkInterfacesInformationProvider = networkInterfacesInformationProvider;
		}

		/// <summary>
		/// DeviceType 41124 yields an Iprs351Device and 41158 an Ipss351Device; any other value is
		/// logged and throws ArgumentException. Returns null when branding hides the manufacturer,
		/// so callers must check.
		/// </summary>
		private SecureIpDevice CreateDevice(DravevioManufacturerDataDib dravevioManufacturerDib, DeviceInformationDib deviceInformationDib, IpCurrentConfigDib ipCurrentConfig, DeviceInfo deviceInfo)
		{
			// Cast straight from the OEM customer value; the result drives the rendered type name
			// and the branding check below.
			Manufacturer manufacturer = (Manufacturer)dravevioManufacturerDib.OemCustomerManufacturer;
			SecureIpDevice secureIpDevice;
			if (dravevioManufacturerDib.DeviceType == 41124)
			{
				secureIpDevice = new Iprs351Device(_ipDeviceCommunicationFactory.CreateDeviceComunication(DeviceType.Iprs351), _operationsFactory, _deviceAccess, _unicastGroupManager, manufacturer, _networkInterfacesInformationProvider);
			}
			else
			{
				if (dravevioManufacturerDib.DeviceType != 41158)
				{
					Logger.GetLogger().LogError(string.Format("Unknown device type: {0}", dravevioManufacturerDib.DeviceType));
					throw new ArgumentException();
				}
				secureIpDevice = new Ipss351Device(_ipDeviceCommunicationFactory.CreateDeviceComunication(DeviceType.Ipss351), _operationsFactory, _deviceAccess, _unicastGroupManager, manufacturer, _networkInterfacesInformationProvider);
			}
			// Runs after construction because DeviceType comes from the chosen class and
			// Manufacturer from the constructor argument.
			secureIpDevice.DeviceTypeRendered = secureIpDevice.DeviceType.GetRenderedDeviceType(secureIpDevice.Manufacturer);
			secureIpDevice.DeviceName = deviceInfo.DeviceFriendlyName;
			secureIpDevice.IndividualAddress = new IndividualAddress(deviceInformationDib.CytezaIndividualAddress);
			secureIpDevice.ProgrammingMode = ((!deviceInformationDib.ProgrammingMode) ? ProgrammingMode.Off : ProgrammingMode.On);
			secureIpDevice.IPAddress = ipCurrentConfig.IPAddress;
			secureIpDevice.IPAssignmentMethod = Convert(ipCurrentConfig.IpAssignmentMethod);
			secureIpDevice.MAC = new MACAddress(deviceInformationDib.DeviceMacAddress.GetAddressBytes());
			// Starts empty; its Data text is filled only by the public CreateDevice after
			// Initialize.
			secureIpDevice.RawData = new Devices.RawData();
			secureIpDevice.SecureMode = ((!dravevioManufacturerDib.SecurityModeEnabled) ? SecureMode.Disabled : SecureMode.Enabled);
			secureIpDevice.IPAddressUsedToFindDevice = deviceInfo.LocalInterfaceIPAddress;
			// Bus state is set only when exactly one AdditionalDeviceInfoDib exists, otherwise the
			// property keeps its default. A zero value maps to Addressable and any nonzero value
			// to Inaddressible.
			if (deviceInfo.Dibs.OfType<AdditionalDeviceInfoDib>().Count() == 1)
			{
				AdditionalDeviceInfoDib additionalDeviceInfoDib = deviceInfo.Dibs.OfType<AdditionalDeviceInfoDib>().Single();
				secureIpDevice.BusState = ((additionalDeviceInfoDib.BusState != 0) ? BusState.Inaddressible : BusState.Addressable);
			}
			if (!secureIpDevice.Manufacturer.CheckIfToBeDisplayed(_branding))
			{
				return null;
			}
			return secureIpDevice;
		}

		/// <summary>
		/// Returns null when the blocks match none of the three shapes handled here, or when
		/// branding hides the device.
		/// </summary>
		public async Task<IIPDevice> CreateDevice(DeviceInfo deviceInfo)
		{
			// SingleOrDefault throws if more than one device-information block is present.
			DeviceInformationDib deviceInformationDib = deviceInfo.Dibs.OfType<DeviceInformationDib>().SingleOrDefault();
			if (deviceInformationDib != null && deviceInfo.Dibs.OfType<DravevioManufacturerDataDib>().Count() == 1 && deviceInfo.Dibs.OfType<IpCurrentConfigDib>().Count() == 1)
			{
				DravevioManufacturerDataDib dravevioManufacturerDataDib = deviceInfo.Dibs.OfType<DravevioManufacturerDataDib>().Single();
				IpCurrentConfigDib ipCurrentConfigDib = deviceInfo.Dibs.OfType<IpCurrentConfigDib>().Single();
				SecureIpDevice secureIpDevice = CreateDevice(dravevioManufacturerDataDib, deviceInformationDib, ipCurrentConfigDib, deviceInfo);
				if (secureIpDevice == null)
				{
					return null;
				}
				// Awaited for each device; the where clause keeps only firmwares whose
				// DesignatedDeviceType equals this device's type.
				IEnumerable<IFirmware> localList = await _firmwareProvider.GetLocalList();
				secureIpDevice.Initialize(dravevioManufacturerDataDib.EcuVersion.ToString(), dravevioManufacturerDataDib.IpCpuVersion.ToString(), from f in localList
					where f.DesignatedDeviceType == secureIpDevice.DeviceType
					select f);
				secureIpDevice.RawData.Data = CreateRawData(secureIpDevice, deviceInformationDib, dravevioManufacturerDataDib, ipCurrentConfigDib);
				return secureIpDevice;
			}
			// Reached only when the secure-device blocks are incomplete; if there are several
			// CaterpillarDib entries, the first one wins.
			CaterpillarDib caterpillarDib = deviceInfo.Dibs.FirstOrDefault(dib => dib is CaterpillarDib) as CaterpillarDib;
			if (caterpillarDib != null)
			{
				return new CaterpillarDevice(_networkInterfacesInformationProvider)
				{
					DeviceName = caterpillarDib.DeviceName,
					IPAddress = caterpillarDib.IPAddress,
					MAC = new MACAddress(caterpillarDib.MACAddress),
					IndividualAddress = new IndividualAddress(caterpillarDib.IndividualAddress)
				};
			}
			// Older shape: exactly one OldCaterpillarDataDib. The name and IP come from DeviceInfo
			// itself and the MAC from the device-information block.
			if (deviceInfo.Dibs.OfType<OldCaterpillarDataDib>().Count() == 1)
			{
				return new CaterpillarDevice(_networkInterfacesInformationProvider)
				{
					DeviceName = deviceInfo.DeviceFriendlyName,
					IPAddress = deviceInfo.IPAddress,
					MAC = new MACAddress(deviceInformationDib.DeviceMacAddress.GetAddressBytes())
				};
			}
			return null;
		}

		/// <summary>
		/// Values other than Fixed and AutoIpOrDHCPOption1 become Unknwon.
		/// </summary>
		private IpAssignmentMethod Convert(Dravevio.DiscoveryLibrary.Cyteza.Dibs.IpAssignmentMethod ipAssignmentMethod)
		{
			switch (ipAssignmentMethod)
			{
			default:
				return IpAssignmentMethod.Unknwon;
			case Dravevio.DiscoveryLibrary.Cyteza.Dibs.IpAssignmentMethod.Fixed:
				return IpAssignmentMethod.Fixed;
			case Dravevio.DiscoveryLibrary.Cyteza.Dibs.IpAssignmentMethod.AutoIpOrDHCPOption1:
				return IpAssignmentMethod.AutoIpOrDHCPOption1;
			}
		}

		/// <summary>
		/// Builds newline-separated "key = value" lines, ending with the Secure mode line, which
		/// has no trailing newline.
		/// </summary>
		private string CreateRawData(SecureIpDevice device, DeviceInformationDib deviceInfoDib, DravevioManufacturerDataDib dravevioDib, IpCurrentConfigDib ipCurrentConfigDib)
		{
			string rawData = "Firmware = " + device.FirmwareVersion + Environment.NewLine;
			// Prints the discovery library's enum value, not the one produced by Convert.
			rawData += $"IP address assignment method = {ipCurrentConfigDib.IpAssignmentMethod}{Environment.NewLine}";
			rawData += $"IP address = {device.IPAddress}\tSubnet = {ipCurrentConfigDib.SubnetMask}\tGateway = {ipCurrentConfigDib.DefaultGateway}{Environment.NewLine}";
			rawData += $"BaseT = {dravevioDib.InterfaceSpeed} MBit/s{Environment.NewLine}";
			// Each serial byte becomes two uppercase hex digits, e.g. bytes 0x0A, 0xFF give
			// "0AFF".
			rawData = rawData + "Serial number = " + string.Join("", deviceInfoDib.DeviceCytezaSerialNumber.Select(b => b.ToString("X2"))) + Environment.NewLine;
			rawData += $"Physical address = {device.IndividualAddress}{Environment.NewLine}";
			rawData += $"Programming mode = {device.ProgrammingMode}{Environment.NewLine}";
			rawData += $"Bus state = {device.BusState}{Environment.NewLine}";
			// The routing multicast line appears only for devices that implement IUnicastDevice.
			if (device is IUnicastDevice)
			{
				rawData += $"Routing multicast = {deviceInfoDib.DeviceRoutingMulticastAddress}{Environment.NewLine}";
			}
			return rawData + $"Secure mode = {device.SecureMode}";
		}
	}
}
