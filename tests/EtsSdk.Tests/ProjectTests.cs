using System.Linq;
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
    }
}
