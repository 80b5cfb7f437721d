/*
 * Common base for the 3xx IP devices. Initialize parses the discovery response into two firmware
 * version parts and a combined version. InitializeDeviceRuntimeData creates the firmware XML-RPC
 * proxy and reads the device name over the KNXnet/IP port. UpdateFirmwareStatus compares both
 * parts with the catalogue firmwares for the same device type. Initializer gives derived classes a
 * read helper that tries three times.
 */
namespace lanleLor.Ip.Devices
{
    using System;
    using System.ComponentModel;
    using System.IO.IsolatedStorage;
    using System.Net;
    using System.Windows.Threading;
    using Interfaces;
    using lanleLor.Ip.Communication;
    using lanleLor.Ip.Firmware;
    using lanleLor.Ip.Firmware.Firmwares;
    using lanleLor.Ip.IPRS30.Interfaces;
    using lanleLor.Ip.IPRS30.Types;
    using lanleLor.Utils;
    using lanleLor.Base.Interfaces.Communication;
    using lanleLor.Base.Logger;
    using lanleLor.Base.Interfaces;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    public abstract class Ipxs3xxDevice : IpssDeviceBase
    {
        protected readonly IDeviceAccess DeviceAccess;

        public string EcuFwVersion { get; protected internal set; }
        public string IpCpuFwVersion { get; protected internal set; }

        protected Ipxs3xxDevice(IIPDeviceComunication deviceComunication,
            lanleLor.Ip.Communication.IOperationsFactory iprs3XxOperationsFactory, IDeviceAccess deviceAccess, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(deviceComunication, networkInterfacesInformationProvider)
        {
            OperationsFactory = iprs3XxOperationsFactory;
            DeviceAccess = deviceAccess;
        }

        public lanleLor.Ip.Communication.IOperationsFactory OperationsFactory { get; }
        protected IFirmwareOperations FirmwareOperations;

        public override void Initialize(string response)
        {
            base.Initialize(response);
            // Splits on \n only; each extractor removes the \r left at the end of its line.
            string[] dataItems = response.Split(new[] { "\n" }, StringSplitOptions.None);
            EcuFwVersion = ExtractEcuVersion(dataItems);
            IpCpuFwVersion = ExtractRuntimeVersion(dataItems);
            // For example, a line ending v1.2 and a line ending 1.0.34 give 1.2 and 34, so
            // FirmwareVersion becomes 1.2.34.
            FirmwareVersion = EcuFwVersion + "." + IpCpuFwVersion;
            DeviceTypeRendered = ReflectionUtils.ExtractAttributeFromEnumValue<DescriptionAttribute>(DeviceType).Description;
        }

        public virtual void RefreshProperties()
        {
        }

        public virtual bool SetManufacturerCode(Base.Manufacturer manufacturer, BrandingMode brandingMode)
        {
			// The manufacturer written comes from the branding mode, while the manufacturer
			// argument only appears in the log text; for example, SiemensBranding writes Siemens
			// whatever is passed.
			var result = DeviceAccess.WriteManufacturerToIpDevice(IPAddress, IndividualAddress.ToString(), Convert(brandingMode));
            if (result)
            {
                Logger.GetLogger().LogInfo($"Succeded to set {manufacturer} manufacturer on {DeviceType.GetDesrciption(brandingMode)} ({IPAddress}).");
            }
            else
            {
                Logger.GetLogger().LogError($"Failed to set {manufacturer} manufacturer on {DeviceType.GetDesrciption(brandingMode)} ({IPAddress}).");
            }

            return result;
        }

        private Base.Manufacturer Convert(BrandingMode brandingMode)
        {
            if (brandingMode == BrandingMode.SelsatiaBranding)
            {
                return Base.Manufacturer.Selsatia;
            }

            if (brandingMode == BrandingMode.SiemensBranding)
            {
                return Base.Manufacturer.Siemens;
            }

            // Any branding mode other than the two above maps to QUAMEBEX.
            return Base.Manufacturer.QUAMEBEX;
        }

        public override void InitializeDeviceRuntimeData()
        {
            if (IPAddress.Equals(IPAddress.Parse("0.0.0.0")))
            {
                return;
            }

            FirmwareOperations = OperationsFactory.CreateFirmwareOperationsXmlRpcProxy(IPAddress, 19003);

            // The name is read over the KNXnet/IP port 3671, not through the XML-RPC services.
            var endPoint = new IPEndPoint(IPAddress, 3671);

            try
            {
                string deviceName = DeviceComunication.GetDeviceName(endPoint);

                // The network read is already done, so only the property change runs on the
                // dispatcher thread.
                DispatcherService.Invoke(() =>
                {
                    DeviceName = deviceName;
                });
            }
            catch (Exception ex)
            {
                // A failed name read is only logged, and DeviceName keeps its old value.
                Logger.GetLogger().LogError($"Error when reading device name of {endPoint}. Msg: {ex.Message}");
            }
        }

        public override void UpdateFirmwareStatus(IEnumerable<IFirmware> firmwares)
        {
            // A null catalogue leaves FirmwareStatus unchanged, whereas a missing version part
            // sets it to Unknown.
            if (firmwares == null)
            {
                return;
            }

            if (EcuFwVersion == null || IpCpuFwVersion == null)
            {
                Log.LogError("ECU FW Version: " + EcuFwVersion + ", IP CPU FW Version: " + IpCpuFwVersion);
                FirmwareStatus = FirmwareStatus.Unknown;
                return;
            }

            // Only firmwares for this exact device type count; with none, Any is false and the
            // status is UpToDate.
            var designatedFirmwares = firmwares.Where(f => f.DesignatedDeviceType == DeviceType);
            FirmwareStatus =
                designatedFirmwares.Any(
                    f => f.CheckIfNewer(EcuFwVersion, IpCpuFwVersion))
                    ? FirmwareStatus.NewFirmwareAvailable
                    : FirmwareStatus.UpToDate;
        }

        /// <summary>
        /// Calls the reader up to three times with 50 ms pauses. After three failures it returns
        /// default(TV), such as null for strings and 0 for ints, instead of throwing.
        /// </summary>
        protected TV Initializer<TO, TV>(Func<TO, TV> valueProvider, TO operationProvider)
        {
            for (int i = 0; i < 3; i++)
            {
                try
                {
                    return valueProvider(operationProvider);
                }
                catch (Exception ex)
                {
                    Log.LogError(ex, $"Error during communication with {DeviceType} device ({IPAddress}). Try number: {i}. Details: {ex.Message}.");
                    Thread.Sleep(50);
                }
            }

            return default(TV);
        }

        private string ExtractRuntimeVersion(string[] dataItems)
        {
            // Takes the text after the last dot on line index 1, so a line ending 1.0.34 gives 34;
            // a response with fewer than two lines throws.
            return dataItems[1].Split(new[] { "." }, StringSplitOptions.None).Last().Replace("\r", string.Empty);
        }

        private string ExtractEcuVersion(string[] dataItems)
        {
            // Takes the text after the last 'v' on line index 9, so the response needs at least
            // ten lines.
            return dataItems[9].Split(new[] { "v" }, StringSplitOptions.None).Last().Replace("\r", string.Empty);
        }
    }
}
