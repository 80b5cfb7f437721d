using System.Linq;
using Cyteza.Bus.Common;
using Cyteza.Bus.Common.Configuration;
using Cyteza.Falcon.ManufacturerSdk;
using lanleLor.Base;
using lanleLor.Base.Events;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Communication;
using lanleLor.Communication.Impl;
using lanleLor.Communication.Operations;
using lanleLor.CommunicationModel;
using Microsoft.Practices.Prism.Events;
using Xunit;
using Priority = lanleLor.Base.Priority;

// one test at a time: Mono's type loader has crashed the host when several tests loaded types at once
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DeviceTool.Tests
{
    [Collection("Bus")]
    public class CommunicationJobTests
    {
        private static readonly DeviceInfoProperty Brightness = new DeviceInfoProperty
        {
            Name = "Brightness", ObjectId = 1, PropertyId = 60, Index = 1, Elements = 1,
            EibPropertyDataType = "Byte", ChannelsAware = "NoChannels"
        };

        private static ConnectionsManagerService CreateConnectionsManager()
        {
            var manager = new ConnectionsManagerService(
                new ConfiguredConnectionsProvider(new ConfiguredConnectionsStorage()), new ConnectionsScanner());
            manager.SavjalneTixdConnections(new[] { new ConnectionConfiguration { Name = "USB0", Type = ConnectionType.Usb, Index = 0 } });
            return manager;
        }

        [Fact]
        public void Reads_and_writes_a_device_through_the_controller_then_resets_it()
        {
            SimulatedBus.Clear();
            SimulatedBus.UsbInterfaces.Add(new UsbConnectorParameters { Name = "USB0", DeviceIndex = 0 });
            var device = SimulatedBus.AddDevice("1.1.5", 0x07B0);
            device.Memory[0x103] = 0x00;
            device.Memory[0x104] = 0x02;

            var manager = CreateConnectionsManager();
            var deviceAccess = new Falcon5DeviceAccess(new ConnectionStatistics(), new ValueLengthCalculator(), new EventAggregator(), manager);
            var opened = deviceAccess.OpenConnection(manager.GetConnectionConfiguration("USB0"), "1.1.5");
            Assert.True(opened.IsConnected, opened.ErrorMessage);

            TimeDrivenCommandQueue.Instance.ExecutionsPerSecond = 50;
            using (var controller = new CommunicationController(new lanleLor.Communication.Communication(deviceAccess),
                new EventAggregator(), TimeDrivenCommandQueue.Instance, null, null))
            {
                controller.Start();
                var write = new DirectWriteOperation(new OperationRequest(Brightness, new byte[] { 0x7F }), null);
                Assert.Equal(WaitForAllResult.OK, controller.ScheduleAndWaitUntilExecuted(write, Priority.High));

                byte[] read = null, memory = null;
                controller.ScheduleAndWaitUntilExecuted(new DirectReadOperation(new OperationRequest(Brightness), null, v => read = v), Priority.Normal);
                controller.ScheduleAndWaitUntilExecuted(new ReadMemoryOperation(0x103, 2, v => memory = v), Priority.Normal);
                controller.Stop();

                Assert.Equal(new byte[] { 0x7F }, read);
                Assert.Equal(new byte[] { 0x00, 0x02 }, memory);
            }

            deviceAccess.WriteGroupValue(new GroupAddress("1/2/3"), new byte[] { 1 });
            Assert.Equal(new byte[] { 1 }, SimulatedBus.GroupTelegrams.Single().Value);

            deviceAccess.CloseConnection();
            var usb = new ConnectionInterface { Name = "USB0", Type = ConnectionType.Usb };
            Assert.Equal(RestartResult.Success, deviceAccess.MasterResetAsync(usb, "1.1.5").Result);
            Assert.Empty(device.Properties);
        }

        [Fact]
        public void A_composite_read_whose_bytes_fail_verification_reports_its_failure_to_the_caller()
        {
            SimulatedBus.Clear();
            SimulatedBus.UsbInterfaces.Add(new UsbConnectorParameters { Name = "USB0", DeviceIndex = 0 });
            var device = SimulatedBus.AddDevice("1.1.8", 0x07B0);
            device.Properties[SimulatedBusDevice.Key(1, 60, 1)] = new byte[] { 0x7F };
            var manager = CreateConnectionsManager();
            var deviceAccess = new Falcon5DeviceAccess(new ConnectionStatistics(), new ValueLengthCalculator(), new EventAggregator(), manager);
            Assert.True(deviceAccess.OpenConnection(manager.GetConnectionConfiguration("USB0"), "1.1.8").IsConnected);
            var events = new EventAggregator();
            var published = new System.Collections.Generic.List<ExecutedPropertyArgs>();
            events.GetEvent<ExecutedPropertyEvent>().Subscribe(published.Add);

            TimeDrivenCommandQueue.Instance.ExecutionsPerSecond = 50;
            using (var controller = new CommunicationController(new lanleLor.Communication.Communication(deviceAccess), events, TimeDrivenCommandQueue.Instance, null, null))
            {
                controller.Start();
                var composite = new CompositeOperation(new[] { new DirectReadOperation(new OperationRequest(Brightness), null) }, "Check", bytes => bytes[0] == 0x01, null);
                controller.ScheduleAndWaitUntilExecuted(composite, Priority.Normal);
                controller.Stop();
            }
            deviceAccess.CloseConnection();

            var executed = Assert.Single(published);
            Assert.Equal(("Check", ExecutionResult.RepeatRequired), (executed.PropertyName, executed.Result));
        }

        [Fact]
        public void Reading_all_channels_gives_each_channel_its_own_bytes_and_a_read_cancelled_by_stop_is_not_a_success()
        {
            SimulatedBus.Clear();
            SimulatedBus.UsbInterfaces.Add(new UsbConnectorParameters { Name = "USB0", DeviceIndex = 0 });
            var device = SimulatedBus.AddDevice("1.1.6", 0x07B0);
            for (byte channel = 0; channel < 3; channel++)
                device.Properties[SimulatedBusDevice.Key(1, 61, 1 + channel)] = new byte[] { (byte)(10 * channel), (byte)(10 * channel + 1) };
            var manager = CreateConnectionsManager();
            var deviceAccess = new Falcon5DeviceAccess(new ConnectionStatistics(), new ValueLengthCalculator(), new EventAggregator(), manager);
            Assert.True(deviceAccess.OpenConnection(manager.GetConnectionConfiguration("USB0"), "1.1.6").IsConnected);
            var levels = new DeviceInfoProperty { Name = "Levels", ObjectId = 1, PropertyId = 61, Index = 1, Elements = 2, EibPropertyDataType = "Byte", ChannelsAware = "SingleChannel" };
            var queue = TimeDrivenCommandQueue.Instance;
            try
            {
                queue.ExecutionsPerSecond = 50;
                queue.Start(null);
                var results = new DirectReadFromAllChannelsOperation(new OperationRequest(levels), new DeviceInfo { NumberOfInputChannels = 3 })
                    .Execute(deviceAccess, 0, 0).ToArray();
                Assert.Equal(new int?[] { 0, 1, 2 }, results.Select(r => r.Channel));
                Assert.Equal(new object[] { (byte)20, (byte)21 }, (object[])results[2].Value);

                queue.Stop();
                queue.ExecutionsPerSecond = 0.1;
                queue.Start(null);
                var read = new lanleLor.Communication.Commands.ReadPropertyCommand(deviceAccess, levels, 0);
                queue.Enqueue(read);
                queue.Stop();                                  // cancels the queued read
                read.WaitForExecution(1000);
                Assert.Equal(ExecutionResult.Cancelled, read.Result);
            }
            finally
            {
                queue.Stop();
                queue.ExecutionsPerSecond = 50;
                deviceAccess.CloseConnection();
            }
        }

        [Fact]
        public void A_device_info_built_from_a_blueprint_keeps_its_properties_rules_and_channel_counts()
        {
            var rule = new DeviceInfoCompositeRule { Input = "Brightness", Expression = "x" };
            var blueprint = new DeviceInfo
            {
                DeviceName = "Sensor", DeviceType = 0x07B0, Properties = new[] { Brightness },
                Rules = new[] { rule }, NumberOfInputChannels = 3, NumberOfOutputChannels = 2
            };

            var built = DeviceInfoBuilder.Build(blueprint);

            Assert.Equal("Sensor", built.DeviceName);
            Assert.Same(Brightness, Assert.Single(built.Properties));
            Assert.Same(rule, Assert.Single(built.Rules));
            Assert.Equal(3, built.NumberOfInputChannels);
            Assert.Equal(2, built.NumberOfOutputChannels);
        }

        [Fact]
        public void An_indirect_write_puts_its_value_into_the_written_bytes()
        {
            SimulatedBus.Clear();
            SimulatedBus.UsbInterfaces.Add(new UsbConnectorParameters { Name = "USB0", DeviceIndex = 0 });
            var device = SimulatedBus.AddDevice("1.1.7", 0x07B0);
            device.Properties[SimulatedBusDevice.Key(1, 62, 1)] = new byte[] { 0x00, 0x05, 0x00 };
            var manager = CreateConnectionsManager();
            var deviceAccess = new Falcon5DeviceAccess(new ConnectionStatistics(), new ValueLengthCalculator(), new EventAggregator(), manager);
            Assert.True(deviceAccess.OpenConnection(manager.GetConnectionConfiguration("USB0"), "1.1.7").IsConnected);
            var setpoint = new DeviceInfoProperty
            {
                Name = "Setpoint", ObjectId = 1, PropertyId = 62, Index = 1, Elements = 3, EibPropertyDataType = "Byte",
                ChannelsAware = "NoChannels", Data = "0x00,0x05,0x00", ByteIndex = "2"
            };
            var queue = TimeDrivenCommandQueue.Instance;
            try
            {
                queue.ExecutionsPerSecond = 50;
                queue.Start(null);
                new IndirectWriteOperation(new OperationRequest(setpoint, (byte)0x2A), new DeviceInfo()).Execute(deviceAccess, 0, 0);
                Assert.Equal(new byte[] { 0x00, 0x05, 0x2A }, device.Properties[SimulatedBusDevice.Key(1, 62, 2)]);
            }
            finally
            {
                queue.Stop();
                deviceAccess.CloseConnection();
            }
        }

        [Fact]
        public void Only_the_filter_that_resets_the_queue_publishes_the_resetting_filter_event()
        {
            var events = new EventAggregator();
            var published = new System.Collections.Generic.List<string>();
            events.GetEvent<FilterPropertiesWithPredicateEvent>().Subscribe(f => published.Add("reset:" + f(new[] { Brightness }).Count()));
            events.GetEvent<FilterPropertiesWithPredicateEventAndNotResettingCommunication>().Subscribe(f => published.Add("keep:" + f(new[] { Brightness }).Count()));
            var service = new CommunicationFilterService(events);

            service.FilterRefreshableProperties(p => p.Name == "Brightness");
            service.FilterRefreshablePropertiesAndResetQueueImmediately(p => p.Name == "Other");

            Assert.Equal(new[] { "keep:1", "reset:0" }, published);
        }

        [Fact]
        public void Opening_an_address_without_a_device_reports_it_unavailable()
        {
            SimulatedBus.Clear();
            SimulatedBus.UsbInterfaces.Add(new UsbConnectorParameters { Name = "USB0", DeviceIndex = 0 });
            var manager = CreateConnectionsManager();
            var deviceAccess = new Falcon5DeviceAccess(new ConnectionStatistics(), new ValueLengthCalculator(), new EventAggregator(), manager);

            var result = deviceAccess.OpenConnection(manager.GetConnectionConfiguration("USB0"), "1.1.9");

            Assert.False(result.IsConnected);
            Assert.Equal(MediationResult.DeviceWithAddressNotAvailable, result.OpenConnectionRequesStatus);
        }
    }
}
