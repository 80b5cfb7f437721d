/*
 * Stands in for the notification HTTP host without listening on anything: it exposes a wildcard
 * endpoint, always reports a successful start, and ignores stop and dispose.
 */
using lanleLor.Ip.IPRS30;
using lanleLor.Ip.IPRS30.Interfaces;
using System;
using System.Net;

namespace lanleLor.Ip.Devices.FirmwareUpdaters
{
    /// <summary>
    /// A minimal implementation of the <see cref="IFirmwareUpdateNotificationReceiverHttpHost"/> interface, used only in the <see cref="XmlRpcSimulatedFirmwareUpdater"/>.
    /// </summary>
    class SimulatedFirmwareUpdateNotificationReceiver : IFirmwareUpdateNotificationReceiverHttpHost, IDisposable
    {
        #region Public Properties
        public IPEndPoint IPEndPoint { get; }
        #endregion

        #region Constructors
        public SimulatedFirmwareUpdateNotificationReceiver()
        {
            // Any address with port 0 is a wildcard endpoint, not a bound socket.
            IPEndPoint = new IPEndPoint(IPAddress.Any, 0);
        }
        #endregion

        #region Public Methods
        public void Dispose()
        {
        }

        public void Start(Action actionOnSuccessfulStart, Action<Exception> actionOnFailureStart)
        {
            // The failure callback is never called.
            actionOnSuccessfulStart();
        }

        public void Stop()
        {
        }
        #endregion
    }
}
