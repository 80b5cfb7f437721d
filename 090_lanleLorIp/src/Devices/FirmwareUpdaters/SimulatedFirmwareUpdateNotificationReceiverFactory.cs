using lanleLor.Ip.IPRS30;
using lanleLor.Ip.IPRS30.Interfaces;
using System.Net;

namespace lanleLor.Ip.Devices.FirmwareUpdaters
{
    /// <summary>
    /// Creates simulated <see cref="IFirmwareUpdateNotificationReceiverHttpHost"/> objects.
    /// </summary>
    internal class SimulatedFirmwareUpdateNotificationReceiverFactory : IFirmwareUpdateNotificationReceiverHttpHostFactory
    {
        #region IFirmwareUpdateNotificationReceiverHttpHostFactory Members
        /// <summary>
        /// For this object this value doesn't have any effect.
        /// </summary>
        public int PortBase { get; }

        /// <summary>
        /// Creates a <see cref="SimulatedFirmwareUpdateNotificationReceiver"/>.
        /// </summary>
        public IFirmwareUpdateNotificationReceiverHttpHost CreateNotificationReceiver(Iprs3NotificationReceiverService notificationReceiverService, IPAddress ipAddressUsedToDiscoverDevice, IUpdateableDevice deviceSendingNotifications)
        {
            return new SimulatedFirmwareUpdateNotificationReceiver();
        }

        /// <summary>
        /// For this object this method doesn't have any effect.
        /// </summary>
        public void Reset()
        {
        }
        #endregion
    }
}
