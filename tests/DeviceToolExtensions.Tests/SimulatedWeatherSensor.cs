using System;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Bus.Common.Configuration;
using Cyteza.Falcon.ManufacturerSdk;

namespace DeviceToolExtensions.Tests
{
    /// <summary>
    /// A weather sensor on the bus stand-in (device type 41114 at 1.1.10): its command interface on
    /// object 5 (selection 204, command 201) and its bootloader on object 6 answer as the extension
    /// expects. Channel n measures 10·n + 0.5; the bootloader records every telegram it receives.
    /// </summary>
    internal class SimulatedWeatherSensor
    {
        public const string Address = "1.1.10";
        private byte _bootState = 4;

        public SimulatedWeatherSensor()
        {
            SimulatedBus.Clear();
            SimulatedBus.UsbInterfaces.Add(new UsbConnectorParameters { Name = "USB0", DeviceIndex = 0 });
            Device = SimulatedBus.AddDevice(Address, 0x07B0);
            Device.Properties["0/13/1"] = new byte[] { 0x00, 0x02, 0xA0, 0x9A, 0x12 };
            Device.Properties["6/204/1"] = new byte[] { 2, 1, 1, 0, 3, 0, 1 };
            Device.Properties["6/201/1"] = new byte[4];
            Device.Properties["6/207/1"] = new[] { _bootState };
            Device.Properties["5/209/1"] = new byte[] { 0, 2, 1, 0, 0, 0, 0 };
            Device.PropertyWriteHandler = Written;
        }

        public SimulatedBusDevice Device { get; }

        public List<Tuple<byte, byte[]>> ReceivedTelegrams { get; } = new List<Tuple<byte, byte[]>>();

        public static float ChannelValue(int channel) => channel * 10 + 0.5f;

        private void Written(byte objectIndex, byte propertyId, byte[] data)
        {
            if (objectIndex == 5 && propertyId == 204)
                Select(data[0]);
            else if (objectIndex == 5 && propertyId == 201 && data[0] == 10)
                Device.Properties["5/201/1"] = new byte[] { 0 }.Concat(BitConverter.GetBytes(ChannelValue(data[1]))).Concat(new byte[] { 0x02, 0, 0, 0 }).ToArray();
            else if (objectIndex == 6 && propertyId == 206)
                SetBootState(0);
            else if (objectIndex == 6)
            {
                ReceivedTelegrams.Add(Tuple.Create(propertyId, data));
                SetBootState(0);
            }
        }

        public void SetBootState(byte state)
        {
            _bootState = state;
            Device.Properties["6/207/1"] = new[] { state };
        }

        private void Select(byte selection)
        {
            var channel = (byte)(selection >> 4);
            Device.Properties["5/205/1"] = new byte[] { channel, channel == 4 ? (byte)0 : (byte)1, 0, 1, 0, 60, 0, 0, 0, 0xFE, 0, 0 };
            Device.Properties["5/206/1"] = new byte[] { 1 }.Concat(BitConverter.GetBytes(5f)).Concat(BitConverter.GetBytes(30f))
                .Concat(BitConverter.GetBytes(1f)).Concat(new byte[19]).ToArray();
            Device.Properties["5/207/1"] = new byte[] { 1, 0, 1, 38, 0, 0 };
            Device.Properties["5/210/1"] = new byte[] { selection, 1, 2, 10, 5 };
        }
    }
}
