using Cyteza.Kim.Common.TaggedString.Interfaces;
using En5009062.Loc;
using En5009062.Tag;
using Vcard.Ns;
using VDS.RDF;
using Xunit;
using IApplicationFunction = En5009062.Core.IApplicationFunction;
using IEquipment = En5009062.Core.IEquipment;

namespace Ontology.Tests
{
    public class CopyToEntityScopeTests
    {
        private static MutableFloor Floor(string name) =>
            new MutableFloor(new List<(string, INode)>(), "http://schema.cyteza.org/2023/en50090-6-2/loc#" + name, new List<string>(),
                new List<ILanguageTaggedString>(), name, null!, new List<ILanguageTaggedString>(), new List<IEquipment>(), new List<IAddress>(),
                new List<ILocation>(), new List<IApplicationFunction>(), new List<IBuilding>(), new List<IFloor>(), new List<ILocation>(),
                new List<ILocationUsage>(), new List<IFloor>(), new List<IOutside>(), new List<IRoom>(), new List<IRoomSegment>(),
                new List<ISiteSegment>(), new List<ISpace>(), new List<IFloor>());

        [Fact]
        public void NestedCopies_ShareOneScope_SoALinkBackAfterAnEarlierNestedCopyReachesTheSameCopy()
        {
            var first = Floor("first");
            var basement = Floor("basement");
            var second = Floor("second");
            first.HasLowerFloor.Add(basement);
            first.HasUpperFloor.Add(second);
            second.HasLowerFloor.Add(first);

            var copy = first.CopyToIMutableFloor();

            var secondCopy = Assert.Single(copy.HasUpperFloor);
            Assert.Same(copy, Assert.Single(secondCopy.HasLowerFloor));
        }
    }
}
