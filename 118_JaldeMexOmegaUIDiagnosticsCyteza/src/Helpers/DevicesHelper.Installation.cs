/*
 * The installation lookups of DevicesHelper: a bus device of the design model as the diagnostics
 * tools show it (name, room, address, product, picture, state).
 */
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Omega.Common.Toolkit;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Model;
using BusDevice = JaldeMex.Omega.UI.Diagnostics.Cyteza.Model.BusDevice;

namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Helpers
{
    public partial class DevicesHelper
    {
        public BusDevice GetInstallationDevice(Installation installation, string individualAddress, ushort mask = 0, byte[] serialNumber = null, bool withIcon = false)
        {
            var coreDevice = installation?.GetBusDevices().FirstOrDefault(d => Strings.IaToString(d.PhysicalDevice) == individualAddress);
            if (coreDevice == null)
                return null;

            var device = ToBusDevice(coreDevice, withIcon);
            if (mask != 0)
                device.MaskVersion = mask;
            if (serialNumber != null)
                device.SerialNumber = serialNumber;
            return device;
        }

        public IEnumerable<BusDevice> GetInstallationDevices(Installation installation, bool withIcon)
        {
            if (installation == null)
                return Enumerable.Empty<BusDevice>();

            return installation.GetBusDevices()
                .Where(d => !string.IsNullOrEmpty(Strings.IaToString(d.PhysicalDevice)))
                .Select(d => ToBusDevice(d, withIcon))
                .ToList();
        }

        private BusDevice ToBusDevice(Welsaria.Omega.Core.Model.BusDevice coreDevice, bool withIcon)
        {
            var device = new BusDevice
            {
                Name = coreDevice.Name,
                ParentName = coreDevice.Domain?.Name,
                Address = Strings.IaToString(coreDevice.PhysicalDevice),
                Label = LocalizationManager.Label(coreDevice.CatalogProduct),
                ModelLabel = coreDevice.CatalogProduct?.Model,
                MaskVersion = coreDevice.Product?.MaskVersion ?? 0,
                BusState = coreDevice.BusState,
                CoreDevice = coreDevice,
                CoreDeviceId = coreDevice.Id,
            };
            if (withIcon)
                device.Icon = coreDevice.Reference != null ? productImageHelper.LoadImage(coreDevice.Reference) : productImageHelper.GetDefaultImage(false, ImageSize.Small);
            return device;
        }
    }
}
