/*
 * Holds a broker's map from identifiers to things and moves it to and from Turtle text. Channels,
 * datapoints and functional blocks are appended under an identifier, either directly or when a
 * builder from CreateDatapointBuilder runs Build. The builder's IRI is the broker IRI followed by
 * the identifier value. ToTurtle writes with the version 1 serializer. LoadTurtle reads the first
 * line as a version header and picks the serializer that accepts it, which then adds the loaded
 * things to this same map.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using En5009062.Core;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.Interned;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.Ext.KimBroker.Serialization;
using Cyteza.Kim.Vocabularies.Predefined;
using Ontology.Cyteza;

namespace Cyteza.Kim.Ext.KimBroker
{
    using Vocabularies = Cyteza.Kim.Vocabularies.Predefined.Vocabularies;

    public class KimBroker : IKimBroker
    {
        private const string BaseIri = "https://iot.cyteza.org";

        /// <summary>
        /// Root classes passed to the runtime class manager when a serialized broker is loaded.
        /// </summary>
        internal static readonly List<Iri> KimRootClasses = new()
        {
            Vocabularies.Iri<Vocabularies.OWL2>(Vocabularies.OWL2.OWLClass)!,
            Vocabularies.Iri<Vocabularies.KNXv2Core>(Vocabularies.KNXv2Core.Address)!,
            Vocabularies.Iri<Vocabularies.QUDT>(Vocabularies.QUDT.Unit)!,
            Iris.GetOrAdd("http://www.w3.org/2006/vcard/ns#Address")!,
        };

        private static readonly ICollection<IKimBrokerSerializer> Serializers = new IKimBrokerSerializer[] { new KimBrokerSerializerV1() };

        /// <summary>
        /// The default IRI differs for each instance: the base IRI, then broker_ and a GUID in N
        /// format (32 hex digits, no dashes), ending in '#', so GetIri appends identifier values as
        /// fragments.
        /// </summary>
        public KimBroker() : this(new Uri($"{BaseIri}/broker_{Guid.NewGuid():N}#")) { }

        public IdentifierThingMap IdentifierThingMapping { get; } = new();

        public KimBroker(Uri brokerIri)
        {
            BrokerIri = brokerIri;
        }

        public Uri BrokerIri { get; }

        /// <inheritdoc/>
        public void Associate(Identifier identifier, IChannel channel)
        {
            Associate(identifier, (IThing)channel);
        }

        /// <inheritdoc/>
        public void Associate(Identifier identifier, IDatapoint datapoint)
        {
            Associate(identifier, (IThing)datapoint);
        }

        /// <inheritdoc/>
        public void Associate(Identifier identifier, IFunctionalBlock functionalBlock)
        {
            Associate(identifier, (IThing)functionalBlock);
        }

        /// <inheritdoc/>
        public void ToTurtle(TextWriter writer)
        {
            // Writing always uses the first serializer, cast to the V1 type, whatever version was
            // loaded.
            KimBrokerSerializerV1 serializer = (KimBrokerSerializerV1)Serializers.First();
            serializer.Write(this, writer);
        }

        /// <inheritdoc/>
        public void LoadTurtle(TextReader reader)
        {
            // Consumes the header line, so the chosen serializer reads only the rest of the
            // reader.
            string? header = reader.ReadLine();
            if(header is null){
                throw new InvalidOperationException("Given reader does not contain version information.");
            }

            IKimBrokerSerializer serializer;
            foreach (var item in Serializers)
            {
                // The first serializer whose CanParse accepts the header wins. Loading adds to the
                // existing mappings rather than clearing them.
                if(item.CanParse(header)){
                    serializer = item;
                    serializer.Load(this, reader);
                    return;
                }
            }

            throw new InvalidOperationException($"Given reader contains an unsupported version: {header}.");
        }

        /// <inheritdoc/>
        public DatapointBuilder CreateDatapointBuilder(Identifier identifier) 
            => new DatapointBuilder(
                (dp) => Associate(identifier, dp),
                GetIri(identifier));

        /// <summary>
        /// Appends to the list of a known identifier, so duplicates are kept and one identifier can
        /// map to several things; the first thing for an identifier creates its list.
        /// </summary>
        private void Associate(Identifier identifier, IThing thing)
        {
            if (IdentifierThingMapping.TryGetValue(identifier, out var things))
            {
                things.Add(thing);
                return;
            }

            IdentifierThingMapping[identifier] = new List<IThing> { thing };
        }

        private Uri GetIri(Identifier identifier)
        {
            return GetIri(identifier.Value);
        }

        private Uri GetIri(string localName)
        {
            // Plain concatenation: with a BrokerIri ending in '#' and identifier dp1, the result
            // is that IRI with dp1 as its fragment.
            return new Uri($"{BrokerIri}{localName}");
        }
    }
}
