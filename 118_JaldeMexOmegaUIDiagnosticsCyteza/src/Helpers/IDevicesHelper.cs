/*
 * Finds the devices of the open installation as the diagnostics tools show them.
 */
using System.Collections.Generic;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Model;
using Welsaria.Omega.Core.Model;
using BusDevice = JaldeMex.Omega.UI.Diagnostics.Cyteza.Model.BusDevice;

namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Helpers
{
    public interface IDevicesHelper
    {
        /// <summary>
        /// The installation's bus device with this individual address (for example "1.1.5"), or
        /// null when none has it. A mask or serial number read from the bus is kept on the result.
        /// </summary>
        BusDevice GetInstallationDevice(Installation installation, string individualAddress, ushort mask = 0, byte[] serialNumber = null, bool withIcon = false);

        /// <summary>
        /// Every bus device of the installation that has an individual address.
        /// </summary>
        IEnumerable<BusDevice> GetInstallationDevices(Installation installation, bool withIcon);
    }
}
