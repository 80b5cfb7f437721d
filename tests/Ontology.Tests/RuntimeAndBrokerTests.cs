using System.Reflection;
using System.Text;
using Cyteza.Kim.Common.Interned;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Ext;
using Cyteza.Kim.Ext.KimBroker;
using Cyteza.Kim.Ext.Serialization;
using Cyteza.Kim.KimClassesCore;
using Cyteza.Kim.KimClassesCore.RuntimeClasses;
using Cyteza.Kim.KimClassesCore.Templates;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Properties;
using En5009062.Core;
using Xunit;

namespace Ontology.Tests
{
    public class RuntimeAndBrokerTests
    {
        private const string Core = "http://schema.cyteza.org/2023/en50090-6-2/core#";

        [Fact]
        public void RuntimeClasses_TurnTheOntologysIndividualsIntoGeneratedTypes()
        {
            var project = new MemoryStream(Encoding.UTF8.GetBytes(@"
@prefix core: <http://schema.cyteza.org/2023/en50090-6-2/core#> .
@prefix owl:  <http://www.w3.org/2002/07/owl#> .
core:dp7 a owl:NamedIndividual, core:Datapoint ; core:readable true ."));

            var manager = RuntimeKimClassManager.CreateFromProjectOntology(project, RuntimeKimClassManager.KimRootClasses);

            var datapoint = Assert.Single(manager.GetInstances<IDatapoint>());
            Assert.Equal(Core + "dp7", datapoint._iri);
            Assert.True(datapoint.Readable);
            Assert.True(manager.Validate((IKimEntity)datapoint));
        }

        [Fact]
        public void Broker_WritesADatapointAsTurtleAndReadsItBack()
        {
            var broker = new KimBroker(new Uri("https://iot.cyteza.org/broker_test#"));
            var datapoint = broker.CreateDatapointBuilder("dp1").WithReadable(true).WithWritable(false).Build();
            var turtle = new StringWriter();

            broker.ToTurtle(turtle);
            var loaded = new KimBroker(broker.BrokerIri);
            loaded.LoadTurtle(new StringReader(turtle.ToString()));

            Assert.StartsWith("#VERSION=1;", turtle.ToString());
            var thing = Assert.IsAssignableFrom<IDatapoint>(Assert.Single(loaded.IdentifierThingMapping[new Identifier("dp1")]));
            Assert.Equal(datapoint._iri, thing._iri);
            Assert.Equal((true, false), (thing.Readable, thing.Writable));
        }

        [Fact]
        public void SemanticAnnotation_ExpandsThePrefixesItsHeaderDeclares()
        {
            const string annotation = "# Serialization-Format-Version=2, KIM-Version=(<http://schema.cyteza.org/2020/ontology/v2>, 1, 1), @prefix c: <" + Core + "> . # c:Datapoint";
            var serializer = new SemanticAnnotationSerializer();

            var iri = Assert.Single(serializer.DeserializeIris(serializer.GetHeaderOrDefault(annotation), annotation));

            Assert.Equal(Core + "Datapoint", iri.ToString());
        }

        [Fact]
        public void SemanticAnnotation_ReadsAnEmptyAnnotationAsNoIris()
        {
            var serializer = new SemanticAnnotationSerializer();
            var annotation = serializer.SerializeHeader() + serializer.Serialize(new global::Cyteza.Kim.Common.Rfc3987.Iri[0]);

            Assert.Empty(serializer.DeserializeIris(serializer.GetHeaderOrDefault(annotation), annotation));
        }

        [Theory]
        [InlineData(1u, false)]
        [InlineData(null, true)]
        public void Template_BakesADataChoiceOnASingleValuedProperty(uint? lowerbound, bool? expected)
        {
            var readable = new Choice(nameof(MutableDatapoint.Readable), lowerbound, "false", "true");

            Assert.Equal(expected, BakeDatapoint(TemplateOntology(), readable).Readable);
        }

        [Fact]
        public void Template_BakesAnIndividualChoiceOnASingleValuedProperty()
        {
            var manager = TemplateOntology();
            var knx = manager.GetInstances<En5009062.Tag.IProtocol>().Single();

            Assert.Same(knx, BakeDatapoint(manager, new Choice(nameof(MutableDatapoint.OperatesOnProtocol), 1u, knx)).OperatesOnProtocol);
        }

        private static RuntimeKimClassManager TemplateOntology() =>
            RuntimeKimClassManager.CreateFromProjectOntology(new MemoryStream(Encoding.UTF8.GetBytes(@"
@prefix core: <http://schema.cyteza.org/2023/en50090-6-2/core#> .
@prefix tag:  <http://schema.cyteza.org/2023/en50090-6-2/tag#> .
@prefix owl:  <http://www.w3.org/2002/07/owl#> .
@prefix rdfs: <http://www.w3.org/2000/01/rdf-schema#> .
tag:Protocol a owl:Class ; rdfs:subClassOf tag:Tag .
tag:knx a owl:NamedIndividual, tag:Protocol .
core:dp7 a owl:NamedIndividual, core:Datapoint ; core:readable true .")), RuntimeKimClassManager.KimRootClasses);

        /// <summary>A template with the given choice that bakes copies of the individual dp7.</summary>
        private static MutableDatapoint BakeDatapoint(RuntimeKimClassManager manager, IChoice choice)
        {
            var prototype = ((ICodeGeneratedMutableEntity)manager.GetInstances<IDatapoint>().Single()).CopyToImmutableEntity();
            var template = new KimTemplate<ImmutableDatapoint, MutableDatapoint>(Iris.GetOrAdd(Core + "switch"), "switch", (ImmutableDatapoint)prototype,
                new RuntimeKimClassWithTemplates(Iris.GetOrAdd(Core + "Datapoint"), "Datapoint", typeof(MutableDatapoint)), null, new ILanguageTaggedString[0], new string[0],
                new Dictionary<PropertyInfo, IReadOnlyCollection<ObjectProperty.LinkedTemplate>>(), new[] { choice });
            return (MutableDatapoint)template.Bake();
        }

        private class Choice : IChoice
        {
            public Choice(string property, uint? lowerbound, params object[] options) =>
                (Property, Lowerbound, Options) = (typeof(MutableDatapoint).GetProperty(property), lowerbound, options);

            public PropertyInfo Property { get; }

            public uint? Lowerbound { get; }

            public uint? Upperbound => 1;

            public IReadOnlyCollection<object> Options { get; }

            public Type Type => Property.PropertyType;
        }
    }
}
