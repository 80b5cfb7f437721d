using System.Linq;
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
    }
}
