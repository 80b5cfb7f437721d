using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Cyteza.Ets.Sdk.Project;
using Welsaria.Omega.Core.Configuration.Ets;
using Xunit;
using Sdk = Cyteza.Ets.Sdk;

namespace AddIns.Tests
{
    /// <summary>
    /// The remote configuration service (062) on a project of the object-model stand-in, as the add-in
    /// (058) creates it inside the engineering program (the example host's host context runs the
    /// downloads on the simulated bus).
    /// </summary>
    [Collection("EtsServiceFactory")]
    public class ProjectManagerTests
    {
        internal const string H2P = "M-00FA_H-SA_HP-0A01-10-0000";

        public static Project OpenSite()
        {
            var project = Cyteza.Ets.ObjectModel.ProjectFile.Open(new Cyteza.Ets.ObjectModel.Root(), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "site.xml"));
            var root = new Sdk.Root(project.Root, new Sdk.AddinExecutionContext(project, new EtsAddInHost.HostContext(), "AddIns.Tests"));
            return root.Projects[0];
        }

        public static IEtsProjectManager LocalManager(Project project)
        {
            EtsServiceFactory.SetEtsProject(project);
            try
            {
                return EtsProjectManagerFactory.Create();
            }
            finally
            {
                EtsServiceFactory.SetEtsProject(null);
            }
        }

        [Fact]
        public async Task AddsBuildingAndDeviceSetsParameterAndLinksDatapoint()
        {
            Project project = OpenSite();
            IEtsProjectManager manager = LocalManager(project);

            await manager.AddBuildingPartAsync("b1", "House", BuildingPartType.Building, null);
            await manager.AddBuildingPartAsync("r1", "Kitchen", BuildingPartType.Room, "b1");
            await manager.AddDeviceAsync("d1", H2P, "SA-1", "Kitchen light", 0x12, "TP", 7, null, "r1", true);
            await manager.SetParameterAsync("d1", "P-Delay", "42");
            await manager.LinkDatapointAsync("d1", 0, 0x0A05, true, true, "Kitchen light");

            Installation installation = project.DefaultInstallation;
            Device device = installation.AllDevices.Single();
            Assert.Equal("Kitchen light", device.Name);
            Assert.Equal("1.2.7", device.IndividualAddressString);
            Assert.True(device.ParametersLoaded);
            Assert.Equal("Kitchen", device.Building.Name);
            Assert.Equal("House", installation.Buildings.Single().Name);
            Assert.Equal("42", device.ParameterInstanceRefs.Cast<ParameterInstanceRef>().Single(p => p.ParameterRef.Parameter.Id.EndsWith("P-Delay")).Value.ToString());
            GroupAddress address = installation.GroupRanges.Single(g => g.Address == 1).GroupRanges.Single(g => g.Address == 2).GroupAddresses.Single();
            Assert.Equal("Kitchen light", address.Name);
            Assert.Equal(0x0A05, address.Address);
        }

        [Fact]
        public async Task UnknownProductDeviceParameterAndDatapointRaiseTheirFaults()
        {
            IEtsProjectManager manager = LocalManager(OpenSite());

            var product = await Assert.ThrowsAsync<H2PNotFoundException>(() => manager.AddDeviceAsync("d1", "M-00FA_H-XX_HP-0B01-10-0000", null, null, 0x11, "TP", 1, null, null, false));
            Assert.Equal("M-00FA_H-XX_HP-0B01-10-0000", product.H2P);
            await Assert.ThrowsAsync<DeviceNotFoundException>(() => manager.SetParameterAsync("nope", "P-Delay", "1"));

            await manager.AddDeviceAsync("d1", H2P, null, null, 0x11, "TP", 1, null, null, false);
            var parameter = await Assert.ThrowsAsync<ParameterNotFoundException>(() => manager.SetParameterAsync("d1", "P-Unknown", "1"));
            Assert.Equal("P-Unknown", parameter.Id);
            var notSet = await Assert.ThrowsAsync<ParameterNotSetException>(() => manager.SetParameterAsync("d1", "P-Delay", "05"));
            Assert.Equal("5", notSet.Current);
            var datapoint = await Assert.ThrowsAsync<DatapointNotFoundException>(() => manager.LinkDatapointAsync("d1", 9, 0x0A05, true, false, null));
            Assert.Equal(9, datapoint.Index);
        }

        [Fact]
        public async Task ConfigureEndsWithTheStateOfTheDownload()
        {
            Project project = OpenSite();
            IEtsProjectManager manager = LocalManager(project);
            await manager.AddDeviceAsync("present", H2P, null, null, 0x11, "TP", 21, null, null, false);
            await manager.AddDeviceAsync("absent", H2P, null, null, 0x11, "TP", 22, null, null, false);
            Cyteza.Falcon.ManufacturerSdk.SimulatedBus.AddDevice("1.1.21", 0x07B0);

            await manager.ConfigureAsync("present", true, true);
            Assert.Equal(100, await manager.GetConfigurationProgressAsync());
            Assert.Equal(DownloadTerminationState.Success, await manager.GetConfigurationTerminationStateAsync());

            await manager.UnloadAsync("absent", true);
            Assert.Equal(DownloadTerminationState.Failed, await manager.GetConfigurationTerminationStateAsync());
            Assert.Equal("Device 1.1.22 does not answer", await manager.GetConfigurationTerminationMessageAsync());

            await Assert.ThrowsAsync<DeviceNotFoundException>(() => manager.ConfigureAsync("nope", true, true));
            Assert.Equal(DownloadTerminationState.Failed, await manager.GetConfigurationTerminationStateAsync());
        }

        [Fact]
        public async Task ClearEmptiesTheProjectAndForgetsItsDevices()
        {
            Project project = OpenSite();
            IEtsProjectManager manager = LocalManager(project);
            await manager.AddBuildingPartAsync("b1", "House", BuildingPartType.Building, null);
            await manager.AddDeviceAsync("d1", H2P, null, null, 0x21, "TP", 3, null, null, false);
            await manager.LinkDatapointAsync("d1", 1, 0x0801, false, false, null);

            await manager.ClearAsync(0);

            Installation installation = project.DefaultInstallation;
            Assert.Empty(installation.AllDevices);
            Assert.Empty(installation.GroupRanges);
            Assert.Empty(installation.Buildings);
            Assert.DoesNotContain(installation.Areas, a => a.Address == 2);
            await Assert.ThrowsAsync<DeviceNotFoundException>(() => manager.SetParameterAsync("d1", "P-Delay", "1"));
            // A part whose parent is gone with the clear goes to the building root.
            await manager.AddBuildingPartAsync("r1", "Kitchen", BuildingPartType.Room, "b1");
            Assert.Equal("Kitchen", installation.Buildings.Single().Name);
        }

        [Fact]
        public async Task RuntimeNetworkIsAvailableThroughTheProgramsBusConnection()
        {
            EtsServiceFactory.SetEtsProject(OpenSite());
            try
            {
                Assert.True(await EtsRuntimeNetworkFactory.Create().IsAvailableAsync());
            }
            finally
            {
                EtsServiceFactory.SetEtsProject(null);
            }
        }
    }
}
