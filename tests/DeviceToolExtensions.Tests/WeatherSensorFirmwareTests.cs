using System;
using System.IO;
using System.Linq;
using lanleLor.Base;
using lanleLor.Calbevio.Exceptions;
using lanleLor.Calbevio.Firmware;
using lanleLor.Calbevio.FirmwareUpdate;
using lanleLor.Calbevio.FirmwareUpdate.States;
using lanleLor.Calbevio.Model;
using lanleLor.Communication;
using lanleLor.Communication.Impl;
using lanleLor.CommunicationModel;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace DeviceToolExtensions.Tests
{
    [Collection("Bus")]
    public class WeatherSensorFirmwareTests
    {
        private static CommunicationController Connect()
        {
            var manager = new ConnectionsManagerService(new ConfiguredConnectionsProvider(new ConfiguredConnectionsStorage()), new ConnectionsScanner());
            var access = new Falcon5DeviceAccess(new ConnectionStatistics(), new ValueLengthCalculator(), new EventAggregator(), manager);
            var opened = access.OpenConnection(new ConnectionInterface { Name = "USB0", Index = 0, Type = ConnectionType.Usb }, SimulatedWeatherSensor.Address);
            Assert.True(opened.IsConnected, opened.ErrorMessage);
            TimeDrivenCommandQueue.Instance.ExecutionsPerSecond = 50;
            var controller = new CommunicationController(new lanleLor.Communication.Communication(access), new EventAggregator(), TimeDrivenCommandQueue.Instance, null, null);
            controller.Start();
            return controller;
        }

        [Fact]
        public void The_bootloader_receives_the_firmware_file_as_telegrams_of_their_kinds()
        {
            var sensor = new SimulatedWeatherSensor();
            Firmware firmware;
            using (var file = File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "WZS_test.hex")))
                firmware = new FirmwareReader().ReadFirmware(file);
            var telegrams = new FirmwareGenerator().GenerateTelegrams(firmware).ToList();

            using (var controller = Connect())
            {
                var bootloader = new FalconBootLoaderCommunication(controller);
                Assert.Equal("2.1", bootloader.ReadVersionInformation().FirmwareVersion);
                bootloader.SendBootStart();
                Assert.Equal(BootState.WaitingForNextTelegram, bootloader.GetBootState());
                foreach (var telegram in telegrams)
                {
                    bootloader.SendTelegram(telegram);
                    Assert.Equal(BootState.WaitingForNextTelegram, bootloader.GetBootState());
                }
                controller.Stop();
            }

            // start record, a 16-byte data line in two parts, a short 6-byte line with its length, the end record
            Assert.Equal(new byte[] { FalconBootLoaderCommunication.NormalTelegramPropertyId, 202, 202, FalconBootLoaderCommunication.ShortTelegramPropertyId, FalconBootLoaderCommunication.BootEndTelegramPropertyId },
                sensor.ReceivedTelegrams.Select(t => t.Item1).ToArray());
            Assert.Equal(new byte[] { 0x00, 0x00, 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06 }, sensor.ReceivedTelegrams[1].Item2);
            Assert.Equal(new byte[] { 0x06, 0x00, 0x10, 0x10, 0x11, 0x12, 0x13, 0x14, 0x15 }, sensor.ReceivedTelegrams[3].Item2);
        }

        [Fact]
        public void A_firmware_file_ending_in_an_empty_line_loads_its_records()
        {
            var firmware = new FirmwareReader().ReadFirmware(new MemoryStream(System.Text.Encoding.ASCII.GetBytes(":00000001FF\r\n\r\n")));
            Assert.Equal(FirmwareBlockType.RecordEnd, Assert.Single(firmware.Blocks).BlockType);
        }

        [Fact]
        public void A_bootloader_that_keeps_waiting_for_its_sensor_ends_the_update()
        {
            var sensor = new SimulatedWeatherSensor();
            sensor.SetBootState((byte)BootState.WaitingForSensorResposne);
            using (var controller = Connect())
            {
                Assert.Throws<WaitingForSensorResponseException>(() => new FalconBootLoaderCommunication(controller).GetBootState());
                controller.Stop();
            }
        }

        [Fact]
        public void The_channel_configuration_holds_the_send_mode_cycle_and_temperature_offset()
        {
            var configuration = new CalbevioChannelConfiguration(new byte[] { 5, 1, 0, 2, 0, 0x2C, 0x01, 0, 0, 0xFB, 0, 0 });
            Assert.Equal(5, configuration.ChannelNumber);
            Assert.Equal(lanleLor.AnalogDevice.Communication.Parsers.AnalogObjectSendMode.OnChangeAndCyclic, configuration.ObjectSendMode);
            Assert.Equal(300u, configuration.CyclicSendTime);
            Assert.Equal(-5, configuration.TemperatureOffset);
        }
    }
}
