using System;
using System.Linq;
using Cyteza.Ets.Common.Types.Enumerations;
using Cyteza.Ets.Sdk.Network;
using Cyteza.Ets.Sdk.Project;
using Cyteza.Falcon.ManufacturerSdk;
using Xunit;

namespace EtsSdk.Tests
{
    /// <summary>Device management of the project's devices, against devices of the simulated bus.</summary>
    [Collection("Simulated bus")]
    public class DeviceManagementTests : IDisposable
    {
        private readonly Project _project;
        private readonly Cyteza.Ets.Sdk.Root _root;
        private readonly SimulatedBusDevice _kitchenDevice;

        public DeviceManagementTests()
        {
            SimulatedBus.Clear();
            _kitchenDevice = SimulatedBus.AddDevice("1.1.1", 0x07B0);
            _root = SimulatedHost.OpenProject(out _);
            _project = _root.Projects.Single();
        }

        public void Dispose()
        {
            SimulatedBus.Clear();
        }

        private Cyteza.Ets.Sdk.Project.Device Device(string name) => _project.Installations.Single().AllDevices.Single(d => d.Name == name);

        [Fact]
        public void WritesAndReadsMemoryAndPropertiesOfTheDevice()
        {
            using (DeviceManagement management = _root.CreateDeviceManagement(Device("Kitchen actuator"), false))
            {
                management.Connect();
                management.WriteMemory(ResourceAddressSpace.StandardMemory, 0x4400, new byte[] { 0x02, 0x1E }, null, WriteOptions.Verify);
                management.WriteProperty(0, 11, PropType.PID_SERIAL, 1, 1, new byte[] { 0, 0xFA, 1, 2, 3, 4 }, null, WriteOptions.NoVerify);

                Assert.Equal(new byte[] { 0x02, 0x1E }, management.ReadMemory(ResourceAddressSpace.StandardMemory, 0x4400, 2));
                Assert.Equal(0x1E, _kitchenDevice.Memory[0x4401]);
                Assert.Equal(new byte[] { 0, 0xFA, 1, 2, 3, 4 }, management.ReadProperty(0, 11, PropType.PID_SERIAL, 1, 1, 6));
                Assert.Equal("MV-07B0", management.GetDeviceDescriptor().MaskVersion.Name);
                Assert.Equal(0, management.AccessLevel);
            }
        }

        [Fact]
        public void ADeviceThatIsNotOnTheBusDoesNotAnswer()
        {
            using (DeviceManagement management = _root.CreateDeviceManagement(Device("Hall actuator"), false))
            {
                var error = Assert.Throws<InvalidOperationException>(() => management.Connect());
                Assert.Contains("1.1.2", error.Message);
            }
        }

        [Fact]
        public void AWrongAccessKeyMayReadButNotWrite()
        {
            _kitchenDevice.Properties["key"] = BitConverter.GetBytes(0x12345678u);
            _kitchenDevice.Memory[0x4400] = 7;

            using (DeviceManagement management = _root.CreateDeviceManagement(Device("Kitchen actuator"), false))
            {
                Assert.Equal(15, management.AccessLevel);
                Assert.Equal(new byte[] { 7 }, management.ReadMemory(ResourceAddressSpace.StandardMemory, 0x4400, 1));
                Assert.Throws<InvalidOperationException>(() => management.WriteMemory(ResourceAddressSpace.StandardMemory, 0x4400, new byte[] { 1 }, null, WriteOptions.NoVerify));
                Assert.Equal(7, _kitchenDevice.Memory[0x4400]);
            }
        }

        [Fact]
        public void CompareReportsADifference()
        {
            _kitchenDevice.Memory[0x4400] = 1;
            using (DeviceManagement management = _root.CreateDeviceManagement(Device("Kitchen actuator"), false))
            {
                management.CompareMemory(ResourceAddressSpace.StandardMemory, 0x4400, new byte[] { 1 }, null);
                Assert.Throws<OnlineManagementException>(() => management.CompareMemory(ResourceAddressSpace.StandardMemory, 0x4400, new byte[] { 2 }, null));
            }
        }
    }
}
