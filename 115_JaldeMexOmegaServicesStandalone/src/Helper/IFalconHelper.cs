/*
 * Declares the Falcon SDK helper contract: listing USB and Ethernet interfaces, setting an
 * interface's individual address, closing its bus, and reading a device's programming mode and
 * serial number.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Cyteza.Falcon;
using Cyteza.Falcon.Configuration;
using Cyteza.Falcon.KnxnetIp;
using Cyteza.Falcon.KnxnetIp.Discovery;
using Cyteza.Falcon.Sdk;
using Cyteza.Falcon.Sdk.DatapointType;
using Cyteza.Falcon.Sdk.DeviceManagement;
using JaldeMex.Omega.Services.Standalone.EtsManagement;
using JaldeMex.Omega.Services.Standalone.Properties;

namespace JaldeMex.Omega.Services.Standalone.Helper
{
    public enum FalconProgrammingMode
    {
        Off,
        On,
        /// <summary>
        /// Used when the programming mode can't be determined as on or off.
        /// </summary>
        Unknown
    }

    public interface IFalconHelper
    {
        List<DisplayConnectionInterface> EnumerateUsbDevices();
        List<DisplayConnectionInterface> GetEthernetDevices();
        bool SetIndividualAddress(DisplayConnectionInterface connectionInterface);
        void CloseBus(DisplayConnectionInterface selectedInterface);
        Task<FalconProgrammingMode> GetFalconProgrammingModeAsync(CytezaDevice device);
        Task<byte[]> GetFalconSerialNumberAsync(CytezaDevice device);
    }
}
