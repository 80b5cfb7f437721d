using System.Linq;
using Cyteza.Ets.Common.Types;
using Cyteza.Ets.Common.Types.Enumerations;
using Cyteza.Ets.Common.Types.Exceptions;
using Cyteza.Ets.Common.Types.Strategies;
using Cyteza.Ets.Sdk.Project;
using Xunit;

namespace EtsSdk.Tests
{
    public class GroupAddressTests
    {
        private static GroupRange GroundFloor(out Project project)
        {
            project = SimulatedHost.OpenProject(out _).Projects.Single();
            return project.Installations.Single().GroupRanges[0].GroupRanges[0];
        }

        private static string Text(GroupAddress address)
        {
            ushort value = address.TypedDeagleObject.Address;
            return string.Format("{0}/{1}/{2}", value >> 11, (value >> 8) & 7, value & 0xFF);
        }

        [Theory]
        [InlineData(AddressAllocations.FirstFree, 0, "1/1/0 1/1/2")]
        [InlineData(AddressAllocations.Append, 0, "1/1/4 1/1/5")]
        [InlineData(AddressAllocations.StartAt, 2304 + 10, "1/1/10 1/1/11")]
        public void AllocatesAddressesByStrategy(AddressAllocations allocation, int start, string expected)
        {
            GroupRange groundFloor = GroundFloor(out _);

            var added = groundFloor.GroupAddresses.Add("Light", 2, allocation, (ushort)start).ToList();

            Assert.Equal(expected, string.Join(" ", added.Select(Text)));
            Assert.Equal(new[] { "Light_0", "Light_1" }, added.Select(a => a.Name));
        }

        [Fact]
        public void RefusesMoreAddressesThanTheRangeHolds()
        {
            GroupRange groundFloor = GroundFloor(out _);

            Assert.Throws<ValidationResultException>(() => groundFloor.GroupAddresses.Add("Too many", 255, AddressAllocations.FirstFree));
            Assert.Equal(2, groundFloor.GroupAddresses.Count);
        }

        [Fact]
        public void NewMainGroupTakesTheNextFreeSpan()
        {
            var project = SimulatedHost.OpenProject(out _).Projects.Single();
            GroupRangeCollection mainGroups = project.Installations.Single().GroupRanges;

            GroupRange added = mainGroups.Add("Blinds", 1, AddressAllocations.FirstFree, 0).Single();

            Assert.Equal(0, added.RangeStart);
            Assert.Equal(2047, added.RangeEnd);
            Assert.Equal((ushort)0, added.Address);
        }

        /// <summary>Text out of the address span or with reversed ends is refused, and hex bounds print intact.</summary>
        [Fact]
        public void ParsesAndPrintsAddressesAndRanges()
        {
            Assert.False(GroupAddressValue.TryParse("$1FFFF", out _));
            Assert.False(Range.TryParse("70000-70001", out _));
            Assert.False(Range.TryParse("20-10", out _));
            Assert.Equal("($0001-$00FF)", new Range((ushort)1, (ushort)255).ToString("$(X-X)"));
        }

        /// <summary>A strategy for free group ranges can be made without source ranges.</summary>
        [Fact]
        public void FreeRangeStrategyNeedsNoSourceRanges()
        {
            var project = SimulatedHost.OpenProject(out _).Projects.Single();

            var strategy = AddressStrategy.CreateStrategy(project.Installations.Single().GroupRanges, GroupAddressStyle.Free, AddressAllocations.FirstFree, 0);

            Assert.True(strategy.Next());
        }
    
        /// <summary>A copied device gets a new group address in the target range where its source had one.</summary>
        [Fact]
        public void CopiesADeviceWithNewGroupAddresses()
        {
            GroupRange groundFloor = GroundFloor(out Project project);
            Installation installation = project.Installations.Single();
            Device kitchen = installation.AllDevices.Single(d => d.Name == "Kitchen actuator");
            Line line = kitchen.Line;

            Device copy = installation.AllDevices.Copy(new[] { kitchen }, line, 1, GroupAddressStrategy.CreateNewThisRange(groundFloor, AddressAllocations.FirstFree), AddressAllocations.FirstFree).Single();

            Assert.Equal("1.1.3", copy.IndividualAddressString);
            GroupAddress linked = copy.ComObjectInstanceRefs.First().Connectors.Single().GroupAddress;
            Assert.Equal("1/1/0", Text(linked));
            Assert.Equal("Kitchen light", linked.Name);
            Assert.Single(groundFloor.GroupAddresses.First(g => g.Name == "Kitchen light" && g != linked).Connectors);
        }
    }
}
