using System;
using System.Net;

namespace lanleLor.Ip.IPRS30.Interfaces
{
    /// <summary>The HTTP host on which the tool receives a device's update notifications.</summary>
    public interface IFirmwareUpdateNotificationReceiverHttpHost
    {
        IPEndPoint IPEndPoint { get; }

        void Start(Action actionOnSuccessfulStart, Action<Exception> actionOnFailureStart);
        void Stop();
    }

    /// <summary>Creates a notification host per device on the next free port.</summary>
    public interface IFirmwareUpdateNotificationReceiverHttpHostFactory
    {
        int PortBase { get; }

        IFirmwareUpdateNotificationReceiverHttpHost CreateNotificationReceiver(Iprs3NotificationReceiverService notificationReceiverService, IPAddress ipAddressUsedToDiscoverDevice, IUpdateableDevice device);
        void Reset();
    }
}
