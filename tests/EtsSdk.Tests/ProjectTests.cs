using System.Linq;
using Cyteza.Ets.Common.Types.Exceptions;
using Cyteza.Ets.Common.Types.Strategies;
using Cyteza.Ets.Sdk.Project;
using Xunit;

namespace EtsSdk.Tests
{
    public class ProjectTests
    {
        /// <summary>The README's example: list the devices and group addresses, rename a device and undo it.</summary>
        [Fact]
        public void NavigatesTheTopologyAndUndoesARename()
        {
            var root = SimulatedHost.OpenProject(out _);
            Project project = root.Projects.Single();
            Installation installation = project.Installations.Single();

            Assert.Equal("Demo house", project.Name);
            Assert.Equal(new[] { "1.1.1 Kitchen actuator", "1.1.2 Hall actuator" },
                installation.AllDevices.Select(d => d.IndividualAddressString + " " + d.Name).OrderBy(t => t));
            Device kitchen = installation.Areas[0].Lines[0].Devices.Single(d => d.Name == "Kitchen actuator");
            Assert.Equal("Kitchen", kitchen.Building.Name);
            Assert.Equal("Lighting", kitchen.Trade.Name);
            GroupRange middle = installation.GroupRanges[0].GroupRanges[0];
            Assert.Equal(new[] { "Kitchen light", "Hall light" }, middle.GroupAddresses.Select(g => g.Name));
            Assert.Same(middle.GroupAddresses.First(), kitchen.ComObjectInstanceRefs.First().Connectors.Single().GroupAddress);

            kitchen.Name = "Kitchen switch actuator";
            Assert.Equal("Kitchen switch actuator", kitchen.Name);
            project.UndoManager.Undo();
            Assert.Equal("Kitchen actuator", kitchen.Name);
            project.UndoManager.Redo();
            Assert.Equal("Kitchen switch actuator", kitchen.Name);
        }
    
        /// <summary>Adding an area with a line and two devices from the catalogue; each add is one undo step.</summary>
        [Fact]
        public void AddsTopologyAsUndoableSteps()
        {
            var root = SimulatedHost.OpenProject(out _);
            Project project = root.Projects.Single();
            Installation installation = project.Installations.Single();
            var catalogItem = root.Manufacturers.Single().AllCatalogItems.Single();

            Area area = installation.Areas.Add("Upper floor", 1, AddressAllocations.FirstFree).Single();
            Line line = area.Lines.Add("Line 2.1", 1).Single();
            var devices = installation.AllDevices.Add(line, catalogItem, 2, AddressAllocations.FirstFree).ToList();

            Assert.Equal(2, area.Address);
            Assert.Equal(1, line.Address);
            Assert.Equal(new[] { "2.1.1", "2.1.2" }, devices.Select(d => d.IndividualAddressString));
            Assert.Equal(2, devices[0].ComObjectInstanceRefs.Count);
            Assert.Equal(4, installation.AllDevices.Count);

            project.UndoManager.Undo();
            Assert.Equal(2, installation.AllDevices.Count);
            Assert.Empty(line.Devices);
            project.UndoManager.Undo();
            project.UndoManager.Undo();
            Assert.Equal(1, installation.Areas.Count);

            project.UndoManager.Redo();
            Assert.Equal("Upper floor", installation.Areas.Single(a => a.Address == 2).Name);
        }

        /// <summary>Changes inside an open marker are undone together; a discarded marker takes its changes back.</summary>
        [Fact]
        public void MarkersGroupAndDiscardChanges()
        {
            var root = SimulatedHost.OpenProject(out _);
            Project project = root.Projects.Single();
            Device kitchen = project.Installations.Single().AllDevices.Single(d => d.Name == "Kitchen actuator");

            using (var marker = project.UndoManager.OpenMarker("Rename and comment"))
            {
                kitchen.Name = "Actuator K1";
                kitchen.Comment = "left of the door";
                Assert.Throws<UndoRedoMarkerException>(() => project.UndoManager.Undo());
                marker.Commit();
            }
            Assert.Equal("Rename and comment", project.UndoManager.UndoMarkers.First().Description);
            project.UndoManager.Undo();
            Assert.Equal("Kitchen actuator", kitchen.Name);
            Assert.Null(kitchen.Comment);

            using (project.UndoManager.OpenMarker("Discarded"))
            {
                kitchen.Name = "Never kept";
            }
            Assert.Equal("Kitchen actuator", kitchen.Name);
        }

        /// <summary>Deleting a device removes its links to group addresses; undo links it again.</summary>
        [Fact]
        public void DeletingADeviceUnlinksItsGroupAddresses()
        {
            var root = SimulatedHost.OpenProject(out _);
            Project project = root.Projects.Single();
            Installation installation = project.Installations.Single();
            GroupAddress kitchenLight = installation.GroupRanges[0].GroupRanges[0].GroupAddresses.First();
            Device kitchen = installation.AllDevices.Single(d => d.Name == "Kitchen actuator");

            installation.AllDevices.Delete(kitchen);

            Assert.Single(installation.AllDevices);
            Assert.False(kitchenLight.IsConnected);
            Assert.Empty(installation.Buildings[0].BuildingParts[0].Devices);
            project.UndoManager.Undo();
            Assert.True(kitchenLight.IsConnected);
            Assert.Equal(2, installation.AllDevices.Count);
        }

        /// <summary>A write outside the add-in's project is refused, and nothing changes.</summary>
        [Fact]
        public void RefusesWritesToAnotherProject()
        {
            var root = SimulatedHost.OpenProject(out var project);
            var other = Cyteza.Ets.ObjectModel.ProjectFile.Open(project.Root, SimulatedHost.ProjectFilePath);
            Project otherProject = root.Projects.Single(p => p.TypedDeagleObject == other);

            Assert.Throws<System.UnauthorizedAccessException>(() => otherProject.Name = "Not mine");
            Assert.Equal("Demo house", otherProject.Name);
        }

        /// <summary>Unlinking a device from its trade clears the trade and keeps its building.</summary>
        [Fact]
        public void UnlinkingFromATradeKeepsTheBuilding()
        {
            var root = SimulatedHost.OpenProject(out _);
            Device kitchen = root.Projects.Single().Installations.Single().AllDevices.Single(d => d.Name == "Kitchen actuator");

            kitchen.Trade.Unlink(kitchen);

            Assert.Null(kitchen.Trade);
            Assert.Equal("Kitchen", kitchen.Building.Name);
        }

        /// <summary>A device finds its catalogue item when the item lies directly in a top catalogue section.</summary>
        [Fact]
        public void FindsTheCatalogItemInATopSection()
        {
            var root = SimulatedHost.OpenProject(out _);
            Device kitchen = root.Projects.Single().Installations.Single().AllDevices.Single(d => d.Name == "Kitchen actuator");

            Assert.Equal("Switch actuator 2-fold", kitchen.CatalogItem.Name);
        }
    }
}
