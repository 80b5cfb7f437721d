using Cyteza.Kim.Common.Interned;
using Cyteza.Kim.DataStructures;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Extractors.Types;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.ClassInfo;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;
using Cyteza.Kim.OWL2Reasoner;
using Cyteza.Kim.OWL2Reasoner.Parsing;
using Xunit;

namespace Ontology.Tests
{
    public class TypeExtractorTests
    {
        private static KimEntityTypeInformation Type(string name) =>
            new KimEntityTypeInformation(Iris.GetOrAdd("http://example.org/test#" + name), name, "Test");

        private static readonly SuperClassReasoner NoHierarchy = new SuperClassReasoner(new SuperClass[0]);

        [Fact]
        public void SuperClassReasoner_HandlesACycleOfSubclasses()
        {
            var reasoner = new SuperClassReasoner(new[] { new SuperClass(Type("A"), Type("B")), new SuperClass(Type("B"), Type("A")) });

            Assert.True(reasoner.IsSubclassHierarchyRelation(Type("A").IRI, Type("B").IRI));
            Assert.True(reasoner.IsSubclassHierarchyRelation(Type("B").IRI, Type("A").IRI));
        }

        [Fact]
        public void Cardinality_OfUnboundedDisjointTypesStaysUnbounded()
        {
            var cardinality = TypeCardinalityExtractor.CalculateMostGenericCardinality(
                new[] { new Cardinality(new SingleTypeRange(Type("A")), 0, uint.MaxValue), new Cardinality(new SingleTypeRange(Type("B")), 0, uint.MaxValue) },
                NoHierarchy);

            Assert.Equal(uint.MaxValue, cardinality.UpperBound);
        }

        [Fact]
        public void SimplestForm_KeepsEveryUnrelatedTypeOfAnIntersection()
        {
            var range = TypeRangeExtractor.ToSimplestForm(
                new AndTypeRange(new[] { new SingleTypeRange(Type("A")), new SingleTypeRange(Type("B")) }), NoHierarchy);

            Assert.Equal(new AndTypeRange(new[] { new SingleTypeRange(Type("A")), new SingleTypeRange(Type("B")) }), range);
        }

        [Fact]
        public void PropertyType_OfAnIntersectionOfClassesIsTheirCombination()
        {
            var ontology = Load.FromTurtleAsImmutableOntology(new StringReader(@"
@prefix rdfs: <http://www.w3.org/2000/01/rdf-schema#> .
@prefix owl:  <http://www.w3.org/2002/07/owl#> .
@prefix ex:   <http://example.org/test#> .
ex:A a owl:Class . ex:B a owl:Class . ex:T a owl:Class . ex:p a owl:ObjectProperty .
ex:T rdfs:subClassOf [ a owl:Restriction ; owl:onProperty ex:p ; owl:someValuesFrom [ a owl:Class ; owl:intersectionOf ( ex:A ex:B ) ] ] ."));
            var thing = ontology.GetClassInSignature(Iris.GetOrAdd("http://example.org/test#T"));
            var restriction = Assert.IsAssignableFrom<IOWLObjectSomeValuesFrom>(ontology.SubClassAxiomsForSubClass(thing).Single().SuperClass);

            var type = Assert.IsType<AndCombination>(TypeExtractor.ParseToPropertyType(restriction, new QueueMaxOnce<IOWLClass>()));

            Assert.Equal(new[] { "http://example.org/test#A", "http://example.org/test#B" }, type.Types.Select(t => t.ToString()).OrderBy(t => t));
        }
    }
}
