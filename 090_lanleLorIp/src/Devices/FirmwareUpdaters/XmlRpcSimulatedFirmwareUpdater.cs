/*
 * Builds the pooling XML-RPC firmware updater from simulated operations, a simulated notification
 * receiver and the default sleep service, so an update runs against canned responses rather than a
 * device.
 */
using lanleLor.Base;
using lanleLor.Ip.Firmware.Firmwares;
using lanleLor.Ip.IPRS30;

namespace lanleLor.Ip.Devices.FirmwareUpdaters
{
    /// <summary>
    /// A very specific FirmwareUpdater implementation that reports a fake update status.
    /// </summary>
    internal class XmlRpcSimulatedFirmwareUpdater : XmlRpcFirmwareUpdaterWithPooling
    {
        public IUnicastDevice Device { get; private set; }
        public IFirmware Firmware { get; private set; }

        #region Constructors
        public XmlRpcSimulatedFirmwareUpdater()
            : base(new SimulatedOperationsFactory(), new SimulatedFirmwareUpdateNotificationReceiverFactory(), new DefaultSleepService(), null, null)
        {
        }
        #endregion
    }
}
