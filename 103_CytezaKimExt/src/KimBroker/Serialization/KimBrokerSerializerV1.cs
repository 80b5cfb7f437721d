/*
 * Writes a broker as Turtle text behind a one-line version header and reads such text back into a
 * broker. Writing adds one hasComponentId triple linking each thing's IRI to its identifier
 * string, then lets the KIM writer add the things themselves, all into one graph. Loading parses
 * the stream into runtime KIM instances. It then associates each channel, datapoint or functional
 * block that has a hasComponentId literal, so identifiers survive the round trip through that
 * triple.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using En5009062.Core;
using En5009062.Tag;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.ProgressReporting;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.KimClassesCore;
using Cyteza.Kim.KimParsing;
using Cyteza.Kim.KimWriters;
using Cyteza.Kim.Vocabularies.Predefined;
using Ontology.Cyteza;
using Unions;
using VDS.RDF;
using VDS.RDF.Parsing;
using VDS.RDF.Writing;

namespace Cyteza.Kim.Ext.KimBroker.Serialization
{
    using Vocabularies = Cyteza.Kim.Vocabularies.Predefined.Vocabularies;

    internal class KimBrokerSerializerV1 : IKimBrokerSerializer
    {
        /// <summary>
        /// Prefix for the Kim Broker specific vocabulary.
        /// </summary>
        private const string KimMtPrefix = "kimmt";
        /// <summary>
        /// Write puts this on the first line and CanParse matches it as a prefix; LoadTurtle reads
        /// it off before Load sees the rest.
        /// </summary>
        private const string Header = "#VERSION=1;";

        public void Write(KimBroker broker, TextWriter writer)
        {
            string cytezaV2MacNs = Vocabularies.GetPrefix<Vocabularies.KNXv2Mac>();

            // Prefix map handed to the KIM writer; kimmt maps to this broker's IRI.
            Dictionary<string, Uri> prefixMap = new()
            {
                [cytezaV2MacNs] = Vocabularies.GetNamespaceUri<Vocabularies.KNXv2Mac>(),
                [Vocabularies.GetPrefix<Vocabularies.DCTerms>()] = Vocabularies.GetNamespaceUri<Vocabularies.DCTerms>(),
                [Vocabularies.GetPrefix<Vocabularies.KNXv2Core>()] = Vocabularies.GetNamespaceUri<Vocabularies.KNXv2Core>(),
                [KimMtPrefix] = broker.BrokerIri,
            };
            UriNode hasComponentIdNode = new(new Uri(Vocabularies.Iri<Vocabularies.KNXv2Mac>(Vocabularies.KNXv2Mac.HasComponentId)!));

            using IGraph g = new Graph();
            // Declares hasComponentId as an OWL annotation property in the same graph as the data.
            g.Assert(hasComponentIdNode, new UriNode(new Uri(Vocabularies.Iri<Vocabularies.RDF>(Vocabularies.RDF.Property)!)), new UriNode(new Uri(Vocabularies.Iri<Vocabularies.OWL2>(Vocabularies.OWL2.OWLAnnotationProperty)!)));

            KimWriter<IKimEntity> kimWriter = new();

            foreach (var id in broker.IdentifierThingMapping.Keys)
            {
                string idValue = id.Value;
                var things = broker.IdentifierThingMapping[id];
                foreach (var item in things)
                {
                    // One triple per thing, with the thing's IRI as subject and the identifier
                    // value as a literal object; two things under one identifier each get their
                    // own triple.
                    g.Assert(
                        new UriNode(new Uri(item._iri)),
                        hasComponentIdNode,
                        new LiteralNode(idValue, true));
                }

                // Each identifier's things are added separately, so a thing listed under two
                // identifiers gets two hasComponentId values.
                kimWriter.AddToGraph(g, things, prefixMap);
            }

            CompressingTurtleWriter ttlWriter = new();
            // The header goes before the Turtle so that LoadTurtle can choose a serializer from
            // the first line.
            writer.WriteLine(Header);
            ttlWriter.Save(g, writer);
        }

        public void Load(KimBroker broker, TextReader reader)
        {   
            // Reads the remaining text and encodes it as UTF-8, because the class manager takes a
            // stream.
            byte[] bytes = Encoding.UTF8.GetBytes(reader.ReadToEnd());
            using var stream = new MemoryStream(bytes);
            Load(broker, stream);
        }

        public bool CanParse(string header)
        {
            return header.StartsWith(Header);
        }

        private void Load(KimBroker broker, Stream additionalStream)
        {
            RuntimeKimClassManager runtimeKimClass = RuntimeKimClassManager.CreateFromProjectOntology(additionalStream, KimBroker.KimRootClasses);

            IEnumerable<IThing> things = runtimeKimClass.GetInstances<IThing>();
            foreach (IThing? model in things)
            {
                // Only these three kinds can be associated; other instances are parsed but not
                // added.
                if (model is IChannel or IDatapoint or IFunctionalBlock)
                {
                    // Datapoints & Channels have hasComponentId property
                    var componentIdNode = model._additionalProperties.FirstOrDefault(po => po.Item1 == Vocabularies.Iri<Vocabularies.KNXv2Mac>(Vocabularies.KNXv2Mac.HasComponentId)!.IriString).Item2;
                    if (componentIdNode != null)
                    {
                        // A non-literal object stops the load, and things associated before it
                        // stay in the broker.
                        if(componentIdNode is not ILiteralNode textNode){
                            throw new InvalidOperationException("Datapoint hasComponentId property is not a literal.");
                        }
                        Identifier id = (Identifier)textNode.Value;
                        // When a model implements more than one of these interfaces, the order
                        // decides: channel first, then functional block, then datapoint.
                        if (model is IChannel ch)
                        {
                            broker.Associate(id, ch);
                        }
                        else if (model is IFunctionalBlock fb)
                        {
                            broker.Associate(id, fb);
                        }
                        else if (model is IDatapoint dp)
                        {
                            broker.Associate(id, dp);
                        }

                    }
                }
            }
        }
    }
}
