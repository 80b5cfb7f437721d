/*
 * Models the Ipss311 device, which has no unicast table, unlike the Iprs3xx routers. It reuses the
 * base runtime initialisation for the device name and firmware proxy. It then reads the last
 * firmware update log into LastUpdateLog and raises its change.
 */
namespace lanleLor.Ip.Devices
{
    using System;
    using System.IO.IsolatedStorage;
    using System.Net;
    using System.Windows.Threading;
    using Communication;
    using Firmware.Firmwares;
    using IPRS30;
    using FirmwareUpdaters;
    using IPRS30.Interfaces;
    using IPRS30.Types;
    using lanleLor.Ip.Firmware;
    using lanleLor.Base.Interfaces.Communication;
    using lanleLor.Base.Interfaces;

    public class Ipss311Device : Ipxs3xxDevice, IUpdateableDevice
    {
        public Ipss311Device(IIPDeviceComunication deviceComunication,
            lanleLor.Ip.Communication.IOperationsFactory iprs3XxOperationsFactory,
            IDeviceAccess deviceAccess, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(deviceComunication, iprs3XxOperationsFactory, deviceAccess, networkInterfacesInformationProvider)
        {
            FirmwareStatus = FirmwareStatus.Unknown;
            DeviceType = DeviceType.Ipss311;
        }

        #region IUpdateableDevice methods

        /// <summary>
        /// 360 here, against 600 for the Iprs3xx routers.
        /// </summary>
        public int EstimatedUpdateTime => 360;

        public lanleLor.Ip.Devices.FirmwareUpdaters.UpdateLog LastUpdateLog { get; private set; }

        public CytezaTpLineRequiredStateDuringUpdate CytezaTpLineRequiredStateDuringUpdate => CytezaTpLineRequiredStateDuringUpdate.Connected;

        /// <summary>
        /// Creates a new proxy on each call, independent of the FirmwareOperations field used
        /// during initialisation.
        /// </summary>
        public IFirmwareOperations CreateFirmwareOperations()
        {
            return OperationsFactory.CreateFirmwareOperationsXmlRpcProxy(base.IPAddress, 19003);
        }
        #endregion

        public override void InitializeDeviceRuntimeData()
        {
            base.InitializeDeviceRuntimeData();

            try
            {
                string lastUpdateLog = FirmwareOperations.GetLastUpdateLog();

                LastUpdateLog = new FirmwareUpdaters.UpdateLog(lastUpdateLog);
                // The private setter raises no notification, so the change is raised here
                // explicitly.
                OnPropertyChanged("LastUpdateLog");
            }
            catch (Exception ex)
            {
                Log.LogError(ex,
                    string.Format("Error when communicating with device {0} (IP: {1})", DeviceType, IPAddress));
            }
        }
    }
}
