using System.Collections.Generic;
using System.Linq;
using Cyteza.Bus.Common.Configuration;
using Cyteza.Falcon.ManufacturerSdk;
using lanleLor.Base;
using lanleLor.Communication;
using lanleLor.Communication.Impl;
using lanleLor.CommunicationModel;
using Microsoft.Practices.Prism.Events;
using Pellabex.Communication;
using Pellabex.Communication.Requests;
using Xunit;

namespace DeviceTool.Tests
{
    /// <summary>
    /// 033: the client session is requested from the device through the communication controller over the bus stand-in.
    /// </summary>
    [Collection("Bus")]
    public class PellabexSessionTests
    {
        [Fact]
        public void SessionIsRequestedFromTheDeviceAndWriteNeedsWriteAccess()
        {
            SimulatedBus.UsbInterfaces.Add(new UsbConnectorParameters { Name = "USB session", DeviceIndex = 8 });
            SimulatedBusDevice device = SimulatedBus.AddDevice("1.1.66", 0x07B0);
            var requests = new List<byte[]>();
            device.FunctionPropertyHandler = (objectIndex, propertyId, data) =>
            {
                requests.Add(data);
                return new byte[] { data[1], 5, data[3], data[4], 1, (byte)SessionState.ReadAccessAndSessionIsRunning, 0, 0x12, 0x34 };
            };

            var manager = new ConnectionsManagerService(
                new ConfiguredConnectionsProvider(new ConfiguredConnectionsStorage()), new ConnectionsScanner());
            manager.SavjalneTixdConnections(new[] { new ConnectionConfiguration { Name = "USB session", Type = ConnectionType.Usb, Index = 8 } });
            var deviceAccess = new Falcon5DeviceAccess(new ConnectionStatistics(), new ValueLengthCalculator(), new EventAggregator(), manager);
            Assert.True(deviceAccess.OpenConnection(manager.GetConnectionConfiguration("USB session"), "1.1.66").IsConnected);

            TimeDrivenCommandQueue.Instance.ExecutionsPerSecond = 50;
            using (var controller = new CommunicationController(new lanleLor.Communication.Communication(deviceAccess),
                new EventAggregator(), TimeDrivenCommandQueue.Instance, null, null))
            {
                controller.Start();
                new Session(controller).BeginRead();
                Assert.Throws<SessionException>(() => new Session(controller).BeginWrite());
                controller.Stop();
            }
            deviceAccess.CloseConnection();

            Assert.Equal(2, requests.Count);
            Assert.All(requests, r => Assert.Equal(new byte[] { 0, 18, 3, 0, 0, (byte)ClientSessionControl.StartClientSession }, r));
        }
    }
}
