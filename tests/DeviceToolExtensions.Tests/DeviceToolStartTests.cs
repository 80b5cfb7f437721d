using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Autofac;
using lanleLor.AnalogDevice.Communication.Parsers;
using lanleLor.AnalogDevice.EventArgs;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Calbevio;
using lanleLor.Calbevio.Model;
using lanleLor.Communication;
using lanleLor.GUI;
using Xunit;

namespace DeviceToolExtensions.Tests
{
    [Collection("Bus")]
    public class DeviceToolStartTests
    {
        private static readonly Assembly[] Extensions = { typeof(CalbevioExtension).Assembly };

        internal static IExtensionsManager LoadExtensions(IContainer container)
        {
            var extensionsManager = container.Resolve<IExtensionsManager>();
            var loaded = new ManualResetEventSlim();
            extensionsManager.LoadExtensions();
            if (extensionsManager.CheckIfAllExtensionsAreLoaded(loaded.Set))
                loaded.Set();
            Assert.True(loaded.Wait(TimeSpan.FromSeconds(10)));
            return extensionsManager;
        }

        [Fact]
        public void The_tool_connects_picks_the_extension_by_device_type_and_reads_the_sensor()
        {
            var sensor = new SimulatedWeatherSensor();
            using (var container = Bootstrapper.BuildContainer(TestSettings.Create(), Extensions, new Autofac.Module[0]))
            {
                var extensionsManager = LoadExtensions(container);
                var connection = container.Resolve<ConnectionController>();
                connection.SelectedConnectionInterface = new ConnectionInterface { Name = "USB0", Index = 0, Type = ConnectionType.Usb };

                var opened = connection.OpenConnection(SimulatedWeatherSensor.Address);
                Assert.True(opened.IsConnected, opened.ErrorMessage);
                Assert.Equal(CalbevioExtension.CalbevioDeviceType, connection.DeviceType);
                Assert.Equal("1.2", connection.ApplicationVersion);

                var extension = extensionsManager.SetMatchingExtension(connection.DeviceType);
                Assert.IsType<CalbevioExtension>(extension);
                connection.InitializeExtension(extension);

                // the initial reads filled the device model from the sensor's answers
                var device = ((CalbevioExtension)extension).LifetimeScope.Resolve<ICalbevioDevice>();
                Assert.Equal(9, device.ChannelsConfigurations.Count());
                Assert.Equal(AnalogNoYes.No, device.ChannelsConfigurations.ElementAt(4).ChannelInUse);
                Assert.Equal(30f, device.ChannelsConfigurations.ElementAt(5).ThresholdConfigurations[1].UpperLimit);
                Assert.Equal(4, device.LoggerConfigurations.Count());
                Assert.Equal(lanleLor.AnalogDevice.AnalogDetectedSensorType.Wesa31, device.ReadDateTimeConf.SensorType);
                Assert.Equal("2.1", device.FirmwareVersion);

                // entering a channel reads its value repeatedly
                var values = new System.Collections.Concurrent.BlockingCollection<AnalogInputData>();
                EventHandler<EventArgs<AnalogInputData>> read = (sender, e) => values.Add(e.Data);
                device.AnalogInputDataRead += read;
                device.ScheduleAnalogInputDataRefresh((byte)AnalogChannel.Temperature);
                Assert.True(values.TryTake(out var value, TimeSpan.FromSeconds(10)));
                device.ClearCommunication();
                device.AnalogInputDataRead -= read;
                Assert.Equal(AnalogInputState.Ok, value.State);
                Assert.Equal(SimulatedWeatherSensor.ChannelValue(5), value.Value);
                Assert.True(value.IsAboveThreshold(0));

                connection.CloseConnection();
                Assert.False(connection.IsConnected);
            }
        }

        [Fact]
        public void A_device_type_no_extension_handles_selects_none()
        {
            using (var container = Bootstrapper.BuildContainer(TestSettings.Create(), Extensions, new Autofac.Module[0]))
                Assert.Null(LoadExtensions(container).SetMatchingExtension(0x1234));
        }

        [Fact]
        public void A_tool_branded_for_one_manufacturer_loads_no_extension_made_for_all_brands()
        {
            using (var container = Bootstrapper.BuildContainer(TestSettings.Create("DRAVEVIO"), Extensions, new Autofac.Module[0]))
                Assert.Empty(LoadExtensions(container).LoadedExtensions);
        }
    }
}
