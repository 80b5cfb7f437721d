using System.Text;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Ext;
using Cyteza.Kim.Ext.KimBroker;
using Cyteza.Kim.Ext.Serialization;
using Cyteza.Kim.KimClassesCore;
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
    }
}
