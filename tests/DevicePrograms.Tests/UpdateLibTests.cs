using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cyteza.Falcon;
using Cyteza.Falcon.Configuration;
using Cyteza.Falcon.Sdk;
using Cyteza.Falcon.Simulation;
using NCytezaUpdateV4Lib;
using Xunit;

namespace DevicePrograms.Tests
{
    /// <summary>
    /// 020 over the in-memory bus: scan, serial-number addressing, device identity and update files.
    /// </summary>
    public class UpdateLibTests
    {
        private static readonly IndividualAddress Dimmer = new IndividualAddress(1, 2, 10);

        private static async Task<CytezaBus> ConnectAsync()
        {
            SimulatedBus.Devices[Dimmer] = new SimulatedDevice { SerialNumber = new byte[] { 0x00, 0xA6, 0x12, 0x34, 0x56, 0x78 } };
            SimulatedBus.Devices[Dimmer].Properties[(0, 12)] = new byte[] { 0x00, 0xA6 };
            SimulatedBus.Devices[Dimmer].Properties[(0, 78)] = new byte[] { 0x00, 0x00, 0x07, 0x00, 0x00, 0x01 };
            SimulatedBus.Devices[Dimmer].Properties[(0, 25)] = new byte[] { 0x01, 0x05 };
            CytezaBus bus = new CytezaBus(new IpTunnelingConnectorParameters("127.0.0.1"));
            await bus.ConnectAsync();
            return bus;
        }

        [Fact]
        public async Task ScanFindsTheDevicesOfTheRangeAndWriteReadBySerialNumberMovesOne()
        {
            using (CytezaBus bus = await ConnectAsync())
            {
                CNetwork network = new CNetwork(await bus.GetNetworkAsync());
                List<string> found = await network.axfnScanIndividualAddressRange("1.2.0", "1.2.20", null, CancellationToken.None);
                Assert.Equal(new[] { "1.2.10" }, found);

                await network.xfnWriteIndividualAddressBySerialNumber(0x00A612345678, "1.2.11", CancellationToken.None);
                Assert.Equal("1.2.11", await network.xfnReadIndividualAddressBySerialNumber(0x00A612345678, CancellationToken.None));
                Assert.False(network.bfnPingIndividualAddress("1.2.10", CancellationToken.None));
                Assert.Null(await network.xfnReadIndividualAddressBySerialNumber(0x1, CancellationToken.None));
                SimulatedBus.Devices.Remove(new IndividualAddress(1, 2, 11));
            }
        }

        [Fact]
        public async Task DeviceIdentityIsReadFromTheDeviceObject()
        {
            using (CytezaBus bus = await ConnectAsync())
            {
                CDevice device = await CDevice.xfnReadAsync(bus, "1.2.10", CancellationToken.None);
                Assert.Equal("Enertex Bayern GmbH", CManufacturer.zfnGetManufacturerName(device.muManufacturerId));
                Assert.Equal(0x00A612345678UL, device.muSerialNumber);
                Assert.Equal(0x000007000001UL, device.muHardwareType);
                Assert.Equal("1.005", CUpdate.zfnParsePidVersion(device.muFirmwareVersion));
            }
            SimulatedBus.Devices.Remove(Dimmer);
        }

        [Fact]
        public void UpdateFileRejectsBadNamesAndForeignManufacturers()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string badName = Path.Combine(folder, "firmware.zip");
            File.WriteAllBytes(badName, new byte[300]);
            Assert.Throws<FormatException>(() => new CUpdateFile(badName));

            string foreign = Path.Combine(folder, "Dimmer-1.006.bin");
            File.WriteAllBytes(foreign, new byte[] { 0x07, 0xB0, 0x00, 0x01 }.Concat(new byte[296]).ToArray());
            Assert.Throws<NotImplementedException>(() => new CUpdateFile(foreign));
        }

        [Fact]
        public void Tm4cUpdateFileSkipsBinaryHardwareInfo()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "Dimmer-1.006.b03");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            byte[] firmware = Enumerable.Range(0, 40).Select(i => (byte)i).ToArray();
            byte[] hardwareInfo = Enumerable.Repeat(new byte[] { 0xC3, 0xA4 }, 15).SelectMany(b => b).ToArray();
            File.WriteAllBytes(file, new byte[] { 0, 0, 0x07, 0xB0, 0x00, 0xA6, 0, 0, 7, 0, 0, 1 }.Concat(hardwareInfo)
                .Concat(new byte[] { 1 }).Concat(new byte[213]).Concat(firmware).ToArray());

            CUpdateFile update = new CUpdateFile(file);
            Assert.True(update.bfnUpdateRequiresRestart());
            Assert.Equal(firmware, update.maFirmware);
        }
    }
}
