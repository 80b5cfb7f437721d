using System.Text;
using Cyteza.Kim.Common.Interned;
using Cyteza.Kim.Common.LogicalCombinationOf;
using Cyteza.Kim.KimGenerator;
using Cyteza.Kim.KimGenerator.CodeGeneration;
using Cyteza.Kim.KimParsing;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Extractors.Types;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Classes;
using Cyteza.Kim.OWL2Reasoner;
using Xunit;

namespace Ontology.Tests
{
    public class ParserAndGeneratorTests
    {
        private const string Core = "http://schema.cyteza.org/2023/en50090-6-2/core#";

        private const string Ontology = @"
@prefix rdf:  <http://www.w3.org/1999/02/22-rdf-syntax-ns#> .
@prefix rdfs: <http://www.w3.org/2000/01/rdf-schema#> .
@prefix owl:  <http://www.w3.org/2002/07/owl#> .
@prefix xsd:  <http://www.w3.org/2001/XMLSchema#> .
@prefix core: <http://schema.cyteza.org/2023/en50090-6-2/core#> .
owl:Thing a owl:Class .
rdfs:label a owl:AnnotationProperty .
rdfs:comment a owl:AnnotationProperty .
core:Thing a owl:Class .
core:Point a owl:Class ; rdfs:subClassOf core:Thing .
core:Device a owl:Class ; rdfs:subClassOf core:Thing ;
    rdfs:subClassOf [ a owl:Restriction ; owl:onProperty core:serialNumber ; owl:qualifiedCardinality ""1""^^xsd:nonNegativeInteger ; owl:onDataRange xsd:string ] ;
    rdfs:subClassOf [ a owl:Restriction ; owl:onProperty core:hasPoint ; owl:allValuesFrom core:Point ] ;
    rdfs:subClassOf [ a owl:Restriction ; owl:onProperty core:hasPoint ; owl:maxQualifiedCardinality ""4""^^xsd:nonNegativeInteger ; owl:onClass core:Point ] .
core:serialNumber a owl:DatatypeProperty .
core:hasPoint a owl:ObjectProperty .
";

        private static KimParser Parse(string moreTurtle = "") =>
            new KimParser(new MemoryStream(Encoding.UTF8.GetBytes(Ontology + moreTurtle)), new[] { Iris.GetOrAdd(Core + "Thing") });

        private static IOWLClass Class(KimParser parser, string name) =>
            parser.ParsedClasses.Keys.Single(c => c.Iri == Iris.GetOrAdd(Core + name));

        [Fact]
        public void Parser_GivesTypesAndCardinalitiesPerProperty()
        {
            var parser = Parse();
            var device = parser.ParsedClasses[Class(parser, "Device")];

            var hasPoint = device.ParsedObjectRestrictions().Single();
            var serialNumber = device.ParsedDataRestrictions().Single();

            Assert.IsType<ParsedKimClass>(device);
            Assert.Equal(new SingleElement<IOWLClass>(Class(parser, "Point")), hasPoint.TypeConstraint.LogicalCombinationOf);
            Assert.Equal((0u, 4u), TypeCardinalityExtractor.ExtractCardinalityFrom(hasPoint.CardinalityConstraints, hasPoint.TypeConstraint));
            Assert.Equal((1u, 1u), TypeCardinalityExtractor.ExtractCardinalityFrom(serialNumber.CardinalityConstraints, serialNumber.TypeConstraint));
            Assert.Equal("http://www.w3.org/2001/XMLSchema#string",
                ((SingleElement<IOWLDatatype>)serialNumber.TypeConstraint.LogicalCombinationOf).Element.Iri.ToString());
        }

        [Fact]
        public void Parser_AcceptsAMaxCardinalityOnAnIntersectionOfClasses()
        {
            var parser = Parse(@"
core:Sensor a owl:Class ; rdfs:subClassOf core:Thing ;
    rdfs:subClassOf [ a owl:Restriction ; owl:onProperty core:hasPoint ; owl:maxQualifiedCardinality ""2""^^xsd:nonNegativeInteger ;
        owl:onClass [ a owl:Class ; owl:intersectionOf ( core:Point core:Thing ) ] ] .");

            Assert.Single(parser.ParsedClasses[Class(parser, "Sensor")].ParsedObjectRestrictions());
        }

        [Fact]
        public void Parser_KeepsEachValueOfAnAnonymousTemplateOnce()
        {
            var parser = Parse(@"
core:Meter a owl:Class ; rdfs:subClassOf core:Thing ;
    rdfs:subClassOf [ a owl:Restriction ; owl:onProperty core:hasPoint ;
        owl:someValuesFrom [ a owl:Class ; owl:intersectionOf ( core:Point [ a owl:Restriction ; owl:onProperty core:serialNumber ; owl:hasValue ""p1"" ] ) ] ] .");

            var hasPoint = parser.ParsedClasses[Class(parser, "Meter")].ParsedObjectRestrictions().Single();
            var template = Assert.Single(hasPoint.ParsedAnonymousTemplateInstances.PropertyValueConstraints);

            Assert.Single(Assert.Single(template.DataPropertiesWithConstraint).Value.ParsedHasValueRestrictions);
        }

        [Fact]
        public void Parser_HandlesACycleOfSubclasses()
        {
            var parser = Parse(@"
core:X a owl:Class ; rdfs:subClassOf core:Thing, core:Y .
core:Y a owl:Class ; rdfs:subClassOf core:X .");

            Assert.Contains(Class(parser, "Thing"), parser.ParsedClasses[Class(parser, "X")].ParsedSuperClasses(false).Select(c => c.OWLClass));
        }

        [Fact]
        public void Parser_ParsesASubPropertyWithTwoSuperProperties()
        {
            var parser = Parse(@"
core:relatesTo a owl:ObjectProperty .
core:hasSensorPoint a owl:ObjectProperty ; rdfs:subPropertyOf core:hasPoint, core:relatesTo ; rdfs:range core:Point, core:Thing .");

            Assert.Single(parser.ParsedClasses[Class(parser, "Device")].ParsedObjectRestrictions().Single().GetSubProperties(true));
        }

        [Fact]
        public void Generator_RendersAClassFromTheTemplates()
        {
            var templates = KimClassGenerator.GenerateClassTemplates(SaveOntology(), new[] { Iris.GetOrAdd(Core + "Thing") }, Path.GetTempFileName());
            var device = templates.Single(t => t.ClassName.UnqualifiedName.AgnosticName == "Device");
            var folder = Path.Combine(Path.GetTempPath(), "kim-generated-" + Guid.NewGuid());

            CodeGenerator.WriteAgnosticInterface(device, folder);
            CodeGenerator.WriteMutableClass(device, folder);

            var deviceInterface = File.ReadAllText(Path.Combine(folder, "En5009062", "Core", "IDevice.cs"));
            var mutableDevice = File.ReadAllText(Path.Combine(folder, "En5009062", "Core", "MutableDevice.cs"));
            Assert.Contains("namespace En5009062.Core", deviceInterface);
            Assert.Contains("public interface IDevice : En5009062.Core.IThing", deviceInterface);
            Assert.Contains("string SerialNumber { get; }", deviceInterface);
            Assert.Contains("IReadOnlyCollection<En5009062.Core.IPoint> HasPoint { get; }", deviceInterface);
            Assert.Contains("public class MutableDevice : global::Cyteza.Kim.Kim.Predefined.UniqueKimInstance, En5009062.Core.IMutableDevice", mutableDevice);
            Assert.Contains("public IList<En5009062.Core.IPoint> HasPoint { get; set; }", mutableDevice);
        }

        [Fact]
        public void Generator_GivesAnUnsignedIntPropertyAnUnsignedType()
        {
            var ontology = Ontology + @"
core:Meter a owl:Class ; rdfs:subClassOf core:Thing ;
    rdfs:subClassOf [ a owl:Restriction ; owl:onProperty core:pulseCount ; owl:qualifiedCardinality ""1""^^xsd:nonNegativeInteger ; owl:onDataRange xsd:unsignedInt ] .
core:pulseCount a owl:DatatypeProperty .
";
            var templates = KimClassGenerator.GenerateClassTemplates(SaveOntology(ontology), new[] { Iris.GetOrAdd(Core + "Thing") }, Path.GetTempFileName());
            var meter = templates.Single(t => t.ClassName.UnqualifiedName.AgnosticName == "Meter");
            var folder = Path.Combine(Path.GetTempPath(), "kim-generated-" + Guid.NewGuid());

            CodeGenerator.WriteAgnosticInterface(meter, folder);

            Assert.Contains("ulong PulseCount { get; }", File.ReadAllText(Path.Combine(folder, "En5009062", "Core", "IMeter.cs")));
        }

        [Fact]
        public void Generator_MarksTheInterfaceOfASingleSuperclassAsInterfaceOnly()
        {
            var templates = KimClassGenerator.GenerateClassTemplates(SaveOntology(), new[] { Iris.GetOrAdd(Core + "Thing") }, Path.GetTempFileName());
            var device = templates.Single(t => t.ClassName.UnqualifiedName.AgnosticName == "Device");

            var thing = device.ImplementedInterfacesForInterface.Single(i => i.Interface.UnqualifiedName.AgnosticName == "IThing");

            Assert.False(thing.isClassWhileInterfaceRequired);
        }

        private static string SaveOntology(string ontology = Ontology)
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, ontology);
            return path;
        }
    }
}
