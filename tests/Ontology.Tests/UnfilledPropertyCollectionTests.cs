using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimClassesCore.Helpers;
using Xunit;

namespace Ontology.Tests
{
    public class UnfilledPropertyCollectionTests
    {
        private class Node
        {
            public Node? Next { get; set; }

            public List<Node> Children { get; } = new List<Node>();
        }

        private static Iri Of(string name) => new Iri("http://example.org/test#" + name);

        [Fact]
        public void ValuesProvidedBeforeTheirOwners_AreSetOnceTheOwnersAreProvided()
        {
            var unfilled = new UnfilledPropertyCollection();
            unfilled.AddUnfilledProperty(Of("v1"), typeof(Node).GetProperty(nameof(Node.Next))!, Of("o1"));
            unfilled.AddUnfilledProperty(Of("v2"), typeof(Node).GetProperty(nameof(Node.Children))!, Of("o2"));
            Node v1 = new(), v2 = new(), o1 = new(), o2 = new();

            unfilled.ProvideClassInstanceForUnfilledPropertiesWhichRequireTheProvidedClassInstance(Of("v1"), v1);
            unfilled.ProvideClassInstanceForUnfilledPropertiesWhichRequireTheProvidedClassInstance(Of("v2"), v2);
            unfilled.ProvideClassInstanceForUnfilledPropertiesWhichRequireTheProvidedClassInstance(Of("o1"), o1);
            unfilled.ProvideClassInstanceForUnfilledPropertiesWhichRequireTheProvidedClassInstance(Of("o2"), o2);

            Assert.Same(v1, o1.Next);
            Assert.Same(v2, Assert.Single(o2.Children));
            Assert.False(unfilled.ContainsUnfilledProperties);
        }
    }
}
