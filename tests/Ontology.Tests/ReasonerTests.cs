using System.Text;
using Cyteza.Kim.Common.Interned;
using Cyteza.Kim.OWL2Reasoner;
using Cyteza.Kim.OWL2Reasoner.Parsing;
using Xunit;

namespace Ontology.Tests
{
    public class ReasonerTests
    {
        private const string Prefixes = @"
@prefix rdf:  <http://www.w3.org/1999/02/22-rdf-syntax-ns#> .
@prefix rdfs: <http://www.w3.org/2000/01/rdf-schema#> .
@prefix owl:  <http://www.w3.org/2002/07/owl#> .
@prefix xsd:  <http://www.w3.org/2001/XMLSchema#> .
@prefix ex:   <http://example.org/test#> .
";

        private static ImmutableOntology Parse(string turtle) =>
            Load.FromTurtleAsImmutableOntology(new StringReader(Prefixes + turtle));

        private static IOWLClass Class(IOWLOntology ontology, string name) =>
            ontology.GetClassInSignature(Iris.GetOrAdd("http://example.org/test#" + name));

        [Fact]
        public void ShippedOntology_LoadsAndInfersIndirectSubclass()
        {
            var ontology = KimOntology.Create();
            var reasoner = new BasicKimLibReasoner(ontology);
            var site = ontology.GetClassInSignature(KimOntology.Site.Iri);

            var superClasses = reasoner.GetSuperClasses(site).Select(c => c.Iri).ToList();

            Assert.Contains(KimOntology.Location.Iri, superClasses);
            Assert.Contains(KimOntology.Thing.Iri, superClasses);
            Assert.DoesNotContain(KimOntology.Thing.Iri, reasoner.GetSuperClasses(site, direct: true).Select(c => c.Iri));
        }

        [Fact]
        public void Reasoner_MergesCyclesAndFindsIndividualsOfSubclasses()
        {
            var ontology = Parse(@"
ex:A a owl:Class . ex:B a owl:Class . ex:C a owl:Class . ex:D a owl:Class .
ex:B rdfs:subClassOf ex:A . ex:C rdfs:subClassOf ex:B . ex:D rdfs:subClassOf ex:C . ex:C rdfs:subClassOf ex:D .
ex:i a owl:NamedIndividual, ex:D .");
            var reasoner = new BasicKimLibReasoner(ontology);

            var directChildrenOfB = reasoner.GetSubClasses(Class(ontology, "B"), direct: true).Select(c => c.Iri.ToString()).OrderBy(s => s).ToList();
            var instancesOfA = reasoner.GetInstances(Class(ontology, "A")).Select(i => i.Iri.ToString()).ToList();

            Assert.Equal(new[] { "http://example.org/test#C", "http://example.org/test#D" }, directChildrenOfB);
            Assert.Equal(new[] { "http://example.org/test#i" }, instancesOfA);
        }

        [Fact]
        public void Parser_ReadsRestrictionsDatatypesAndAnnotations()
        {
            var ontology = Parse(@"
ex:Thing a owl:Class ; rdfs:label ""thing""@en .
ex:Part a owl:Class .
ex:hasPart a owl:ObjectProperty .
ex:size a owl:DatatypeProperty ; rdfs:range xsd:unsignedShort .
ex:Thing rdfs:subClassOf [ a owl:Restriction ; owl:onProperty ex:hasPart ; owl:maxQualifiedCardinality ""2""^^xsd:nonNegativeInteger ; owl:onClass ex:Part ] .");
            var thing = Class(ontology, "Thing");

            var restriction = Assert.IsAssignableFrom<IOWLObjectMaxCardinality>(ontology.SubClassAxiomsForSubClass(thing).Single().SuperClass);
            var range = Assert.Single(ontology.DataPropertyRangeAxioms).Range;
            var label = Assert.IsAssignableFrom<IOWLLiteral>(ontology.AnnotationAssertionAxioms(thing).Single(a => a.IsLabelAssertion).AnnotationValue);

            Assert.Equal(2u, restriction.Cardinality);
            Assert.Equal(Class(ontology, "Part"), restriction.Filler);
            Assert.IsAssignableFrom<global::Cyteza.Kim.OWL2Reasoner.DataTypes.IXSDUnsignedIntDatatype>(range);
            Assert.Equal(("thing", "en"), (label.Value, label.LanguageTag));
        }

        [Fact]
        public void Parser_ReadsTheOntologyIriAndVersion()
        {
            var ontology = Parse(@"
<http://example.org/test> a owl:Ontology ; owl:versionIRI <http://example.org/test/1> .
ex:A a owl:Class .");

            Assert.Equal("http://example.org/test", ontology.OntologyIdentity.OntologyIRI?.ToString());
            Assert.Equal("http://example.org/test/1", ontology.OntologyIdentity.VersionIRI?.ToString());
        }

        [Fact]
        public void Reasoner_GivesOnlyTheClassesInTheSameCycleAsEquivalents()
        {
            var ontology = Parse(@"
ex:A a owl:Class . ex:B a owl:Class . ex:C a owl:Class .
ex:B rdfs:subClassOf ex:A . ex:C rdfs:subClassOf ex:B . ex:B rdfs:subClassOf ex:C .");
            var reasoner = new BasicKimLibReasoner(ontology);

            var equivalentsOfB = reasoner.GetEquivalentClasses(Class(ontology, "B")).Select(c => c.Iri.ToString()).OrderBy(s => s).ToList();

            Assert.Equal(new[] { "http://example.org/test#A" }, reasoner.GetEquivalentClasses(Class(ontology, "A")).Select(c => c.Iri.ToString()));
            Assert.Equal(new[] { "http://example.org/test#B", "http://example.org/test#C" }, equivalentsOfB);
        }

        [Fact]
        public void Parser_KeepsPercentEncodedIrisAsWritten()
        {
            var ontology = Parse("<http://example.org/test#a%20b> a owl:Class .");

            Assert.NotNull(Class(ontology, "a%20b"));
        }

        [Fact]
        public void PositiveInteger_IsANonNegativeInteger()
        {
            var ontology = Parse("ex:count a owl:DatatypeProperty ; rdfs:range xsd:positiveInteger .");
            var range = Assert.Single(ontology.DataPropertyRangeAxioms).Range;

            Assert.IsAssignableFrom<global::Cyteza.Kim.OWL2Reasoner.DataTypes.IXSDNonNegativeIntegerDatatype>(range);
            Assert.False(range is global::Cyteza.Kim.OWL2Reasoner.DataTypes.IXSDNonPositiveIntegerDatatype);
        }

        [Fact]
        public void AdditionalOntologyData_ExtendsTheLoadedOntology()
        {
            var ontology = Parse("ex:A a owl:Class .");
            var extra = new MemoryStream(Encoding.UTF8.GetBytes(Prefixes + "ex:B a owl:Class ; rdfs:subClassOf ex:A ."));

            var (extended, reasoner) = OntologyLoader.LoadAdditionalOntologyData(ontology, extra);

            Assert.Null(Class(ontology, "B"));
            Assert.Equal(Class(extended, "B"), reasoner.GetSubClasses(Class(extended, "A")).Single());
        }
    }
}
