/*
 * Serializes an ImmutableOntology's declarations and a fixed set of axiom kinds to indented UTF-8
 * JSON, and rebuilds an ontology from that JSON. Saving walks the ontology top-down and writes one
 * named array per entity kind and per axiom kind. Class expressions are written as nested objects
 * tagged by a "$type" property that holds the runtime type's short name. Loading buffers the whole
 * stream into a byte array and drives a single forward-only Utf8JsonReader, passed by ref through
 * every reader helper so each one leaves the reader just past what it consumed. The top-level loop
 * recognises section and group names, and the group and nested-object readers stop only after
 * consuming their own closing array or object token, so nested property names never reach that
 * loop.
 */
using Cyteza.Kim.Common.Interned;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.OWL2Reasoner.Extensions;
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;

namespace Cyteza.Kim.OWL2Reasoner.Parsing
{
    /// <summary>
    /// Provides methods to save and restore ontologies.
    /// </summary>
    public static class OntologyCache
    {
        /// <summary>
        /// Byte forms of the property names that the axiom and class-expression readers compare
        /// against with Utf8JsonReader.ValueTextEquals, which checks the current property name
        /// without first building a string. Each must spell exactly the name the writer methods
        /// emit; on a mismatch the reader passes over that property, and the field is later
        /// reported as missing or left null.
        /// </summary>
        private static readonly byte[] Utf8SubClass = "SubClass".ToUtf8();
        private static readonly byte[] Utf8SuperClass = "SuperClass".ToUtf8();
        private static readonly byte[] Utf8Property = "Property".ToUtf8();
        private static readonly byte[] Utf8Domain = "Domain".ToUtf8();
        private static readonly byte[] Utf8Range = "Range".ToUtf8();
        private static readonly byte[] Utf8SubProperty = "SubProperty".ToUtf8();
        private static readonly byte[] Utf8SuperProperty = "SuperProperty".ToUtf8();
        /// <summary>
        /// Name of the discriminator property that WriteClassExpression writes first in every
        /// class-expression object; ReadClassExpression scans forward to it before choosing a
        /// type-specific reader.
        /// </summary>
        private static readonly byte[] Utf8Type = "$type".ToUtf8();
        private static readonly byte[] Utf8ObjectProperty = "ObjectProperty".ToUtf8();
        private static readonly byte[] Utf8DataProperty = "DataProperty".ToUtf8();
        private static readonly byte[] Utf8Cardinality = "Cardinality".ToUtf8();
        private static readonly byte[] Utf8Filler = "Filler".ToUtf8();
        private static readonly byte[] Utf8Operands = "Operands".ToUtf8();
        private static readonly byte[] Utf8Value = "Value".ToUtf8();

        /// <summary>
        /// Saves the supplied ontology to a stream.
        /// </summary>
        /// <param name="ontology">The ontology.</param>
        /// <param name="cache">The stream.</param>
        /// <returns>A task that returns when the ontology is finished being saved.</returns>
        public static async Task SaveToCacheAsync(ImmutableOntology ontology, System.IO.Stream cache)
        {
            // Utf8JsonWriter writes to the caller's stream without taking ownership of it, so the
            // stream stays open after saving. Indentation makes the output larger but readable;
            // LoadFromCache parses indented and compact JSON alike.
            var writer = new Utf8JsonWriter(cache, new JsonWriterOptions { Indented = true });

            // Disposing the writer asynchronously flushes any JSON still buffered in it to the
            // stream; without this the stream could end up holding only part of the document.
            await using(writer)
            {
                writer.WriteStartObject();
                /*
                 * {
                 *  "Declarations" : {
                 *      "Classes" : [
                 *          // List of class names
                 *      ],
                 *      "NamedIndividuals" : [
                 *          // List of named individual names
                 *      ],
                 *      "ObjectProperties" : [
                 *          // List of object property names
                 *      ],
                 *      "DataProperties" : [
                 *          // List of data property names
                 *      ],
                 *      "AnnotationProperties" : [
                 *          // List of annotation property names
                 *      ]
                 *  },
                 *  "Axioms" : {
                 *      "SubClassOf" : [
                 *          {
                 *              "SubClass" : // OWLClass | OWLObjectHasValue | OWLObjectCardinalityRestriction | OWLObjectIntersectionOf | OWLObjectUnionOf | OWLObjectOneOf | OWLObjectAllValuesFrom | OWLObjectSomeValuesFrom | OWLDataHasValue | OWLDataCardinalityRestriction | OWLDataAllValuesFrom | OWLDataSomeValuesFrom,
                 *              "SuperClass" : // OWLClass | OWLObjectHasValue | OWLObjectCardinalityRestriction | OWLObjectIntersectionOf | OWLObjectUnionOf | OWLObjectOneOf | OWLObjectAllValuesFrom | OWLObjectSomeValuesFrom | OWLDataHasValue | OWLDataCardinalityRestriction | OWLDataAllValuesFrom | OWLDataSomeValuesFrom
                 *          },
                 *          // ...
                 *      ],
                 *      "ObjectPropertyDomain" : [
                 *          {
                 *              "Property" : // OWLObjectProperty
                 *              "Domain" : // OWLClass | OWLObjectHasValue | OWLObjectCardinalityRestriction | OWLObjectIntersectionOf | OWLObjectUnionOf | OWLObjectOneOf | OWLObjectAllValuesFrom | OWLObjectSomeValuesFrom | OWLDataHasValue | OWLDataCardinalityRestriction | OWLDataAllValuesFrom | OWLDataSomeValuesFrom
                 *          }
                 *      ],
                 *      "ObjectPropertyRange" : [
                 *          {
                 *              "Property" : // OWLObjectProperty
                 *              "Range" : // OWLClass | OWLObjectHasValue | OWLObjectCardinalityRestriction | OWLObjectIntersectionOf | OWLObjectUnionOf | OWLObjectOneOf | OWLObjectAllValuesFrom | OWLObjectSomeValuesFrom | OWLDataHasValue | OWLDataCardinalityRestriction | OWLDataAllValuesFrom | OWLDataSomeValuesFrom
                 *          }
                 *      ],
                 *      "SubObjectPropertyOf" : [
                 *          {
                 *              "SubProperty" : // OWLObjectProperty
                 *              "SuperProperty" : // OWLObjectProperty
                 *          }
                 *      ],
                 *      "DataPropertyDomain" : [
                 *          {
                 *              "Property" : // OWLDataProperty
                 *              "Domain" :  // OWLClass | OWLObjectHasValue | OWLObjectCardinalityRestriction | OWLObjectIntersectionOf | OWLObjectUnionOf | OWLObjectOneOf | OWLObjectAllValuesFrom | OWLObjectSomeValuesFrom | OWLDataHasValue | OWLDataCardinalityRestriction | OWLDataAllValuesFrom | OWLDataSomeValuesFrom
                 *          }
                 *      ],
                 *      "DataPropertyRange" : [
                 *          {
                 *              "Property" : // OWLDataProperty
                 *              "Range" : // OWLDatatype | OWLDatatypeRestriction | OWLDataOneOf | OWLDataIntersectionOf | OWLDataUnionOf | OWLDataComplementOf
                 *          }
                 *      ],
                 *      "SubDataPropertyOf" : [
                 *          {
                 *              "SubProperty" : // OWLDataProperty
                 *              "SuperProperty" : // OWLDataProperty
                 *          }
                 *      ]
                 *  }
                 * }
                 */
                writer.WriteStartObject("Declarations");
                // Each entity kind becomes an array of IRI strings, e.g. "Classes": ["A", "B"].
                // Only the IRI is stored, so on loading each entity is rebuilt from its IRI alone.
                WriteEntities("Classes", ontology.ClassesInSignature, writer);
                // OfType keeps only named individuals; any other individual kind in the signature
                // is left out of the saved declarations.
                WriteEntities("NamedIndividuals", ontology.IndividualsInSignature.OfType<OWLNamedIndividual>(), writer);
                WriteEntities("ObjectProperties", ontology.ObjectPropertiesInSignature, writer);
                WriteEntities("DataProperties", ontology.DataPropertiesInSignature, writer);
                WriteEntities("AnnotationProperties", ontology.AnnotationPropertiesInSignature, writer);
                writer.WriteEndObject();

                writer.WriteStartObject("Axioms");
                // Each axiom group is written as an array even when it has no axioms, so a
                // completed save always contains all seven group names. The reader does not depend
                // on this order because it dispatches on property names.
                WriteSubClassOfAxioms("SubClassOf", ontology.SubClassOfAxioms, writer);
                WriteObjectPropertyDomainAxioms("ObjectPropertyDomain", ontology.ObjectPropertyDomainAxioms, writer);
                WriteObjectPropertyRangeAxioms("ObjectPropertyRange", ontology.ObjectPropertyRangeAxioms, writer);
                WriteSubObjectPropertyOfAxioms("SubObjectPropertyOf", ontology.SubObjectPropertyOfAxioms, writer);
                WriteDataPropertyDomainAxioms("DataPropertyDomain", ontology.DataPropertyDomainAxioms, writer);
                WriteDataPropertyRangeAxioms("DataPropertyRange", ontology.DataPropertyRangeAxioms, writer);
                WriteSubDataPropertyOfAxioms("SubDataPropertyOf", ontology.SubDataPropertyOfAxioms, writer);
                writer.WriteEndObject();
                
                // Closes the root object opened at the start. The Start and End calls must stay
                // balanced, because Utf8JsonWriter validates structure by default and throws
                // InvalidOperationException when an End call does not match the open container.
                writer.WriteEndObject();
            }
        }

        /// <summary>
        /// Loads an ontology from a stream.
        /// </summary>
        /// <param name="cache">The cache.</param>
        /// <returns>A task that returns the loaded ontology when it is synchronously available.</returns>
        public static async Task<ImmutableOntology> LoadFromCacheAsync(System.IO.Stream cache)
        {
            byte[] data;
            // A MemoryStream already holds its bytes, so ToArray copies its whole contents,
            // whatever the current position, in one call instead of reading in chunks.
            if (cache is System.IO.MemoryStream m)
            {
                data = m.ToArray();
            }
            else
            {
                // For simplicity, read the whole file into an array
                data = new byte[cache.Length];
                // offset counts how many bytes of data have been filled. The array was sized from
                // cache.Length, which needs a stream that reports its length, while reading starts
                // at the stream's current position.
                var offset = 0;
                while (offset < data.Length)
                {
                    // ReadAsync may return fewer bytes than requested, so each call asks for
                    // exactly the remaining data.Length - offset bytes. Example: a 10,000-byte
                    // stream that delivers at most 4,096 bytes per call takes three calls
                    // returning 4,096, 4,096 and 1,808. ConfigureAwait(false) skips resuming on
                    // the caller's synchronization context, which nothing here needs.
                    var read = await cache.ReadAsync(data, offset, data.Length - offset).ConfigureAwait(false);
                    // A zero-byte read means the stream has ended; the loop stops here even if
                    // fewer than data.Length bytes arrived.
                    if (read == 0)
                    {
                        break;
                    }
                    offset += read;
                }
            }
            // Parsing happens synchronously in a separate method because Utf8JsonReader is a ref
            // struct and cannot be kept across an await inside an async method; all reading starts
            // once the buffer is complete.
            return LoadFromCache(data);
        }

        /// <summary>
        /// Loads an ontology from a byte array.
        /// </summary>
        /// <param name="data">The cache.</param>
        /// <returns>The loaded ontology.</returns>
        private static ImmutableOntology LoadFromCache(byte[] data)
        {
            // Allow trailing commas in case we use them someday (they're disallowed by default to retain as much JSON compatibility as possible)
            var reader = new Utf8JsonReader(data, new JsonReaderOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
            // Declarations and axioms are gathered into fresh mutable containers and handed to the
            // ImmutableOntology constructor only after the whole document has been read.
            var declarations = new OWLDeclarations();
            var axioms = new OWLAxioms();

            // One flat pass over every token: this loop reacts only to property names. The group
            // readers advance the same reader past their whole array, so after each call the next
            // name seen here is the following group's name.
            while (reader.Read())
            {
                if (reader.TokenType == JsonTokenType.PropertyName)
                {
                    var prop = reader.GetString();
                    switch (prop)
                    {
                        // Section names need no action of their own: the object start that follows
                        // is ignored, and the group names inside are handled one by one. "Axioms"
                        // has no case and falls through the switch the same way, as does any other
                        // unlisted name.
                        case "Declarations":
                            continue;
                        // Each declared IRI goes to the matching Emplace on the declaration
                        // container; ReadEntities knows nothing about the target collection, only
                        // the callback.
                        case "Classes":
                            ReadEntities(iri => declarations.OWLClasses.Emplace(iri), ref reader);
                            break;
                        case "NamedIndividuals":
                            ReadEntities(iri => declarations.OWLNamedIndividuals.Emplace(iri), ref reader);
                            break;
                        case "ObjectProperties":
                            ReadEntities(iri => declarations.OWLObjectProperties.Emplace(iri), ref reader);
                            break;
                        case "DataProperties":
                            ReadEntities(iri => declarations.OWLDataProperties.Emplace(iri), ref reader);
                            break;
                        case "AnnotationProperties":
                            ReadEntities(iri => declarations.OWLAnnotationProperties.Emplace(iri), ref reader);
                            break;
                        // Axiom groups are parsed straight into the sets on axioms. Property names
                        // such as "SubClass" inside these arrays are consumed by the helper and
                        // never reach this switch.
                        case "SubClassOf":
                            ReadSubClassOfAxioms(axioms.SubClassOfs, ref reader);
                            break;
                        case "ObjectPropertyDomain":
                            ReadObjectPropertyDomainAxioms(axioms.ObjectPropertyDomainAxioms, ref reader);
                            break;
                        case "ObjectPropertyRange":
                            ReadObjectPropertyRangeAxioms(axioms.ObjectPropertyRangeAxioms, ref reader);
                            break;
                        case "SubObjectPropertyOf":
                            ReadSubObjectPropertyOfAxioms(axioms.SubObjectPropertyOfs, ref reader);
                            break;
                        case "DataPropertyDomain":
                            ReadDataPropertyDomainAxioms(axioms.DataPropertyDomainAxioms, ref reader);
                            break;
                        case "DataPropertyRange":
                            ReadDataPropertyRangeAxioms(axioms.DataPropertyRangeAxioms, ref reader);
                            break;
                        case "SubDataPropertyOf":
                            ReadSubDataPropertyOfAxioms(axioms.SubDataPropertyOfs, ref reader);
                            break;
                    }
                }
            }

            // The identity is built from two nulls, so a loaded ontology carries no ontology IRI
            // or version information; only the declarations and axioms read above are kept.
            return new ImmutableOntology(new OWLOntologyIdentity(null, null), declarations, axioms);
        }

        /// <summary>
        /// Writes a group of entities to a JSON object: <code>"Group" : [ iri1, iri2, iri3 ]</code>.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <param name="entities">The entities.</param>
        /// <param name="writer">The JSON writer.</param>
        private static void WriteEntities(string name, IEnumerable<IOWLEntity> entities, Utf8JsonWriter writer)
        {
            // Produces "name": ["iri1", "iri2"]; an empty sequence still writes an empty array,
            // which ReadEntities reads back as no entities.
            writer.WriteStartArray(name);
            foreach(var entity in entities)
            {
                // Only the IRI text of each entity is written; ReadEntities later passes this same
                // text to Iris.GetOrAdd.
                writer.WriteStringValue(entity.Iri.IriString);
            }
            writer.WriteEndArray();
        }

        /// <summary>
        /// Reads a group of entities from the current JSON position.
        /// </summary>
        /// <param name="emplace">The action used to add a new entity.</param>
        /// <param name="reader">The JSON reader.</param>
        private static void ReadEntities(Action<Iri> emplace, ref Utf8JsonReader reader)
        {
            // Entered with the reader on the group's property name. The first Read lands on
            // StartArray, which is passed over, and the loop ends on the matching EndArray.
            // Example: "Classes": ["A", "B"] gives the tokens StartArray, String A, String B,
            // EndArray, so emplace is called twice.
            while (reader.Read())
            {
                var token = reader.TokenType;
                switch (token)
                {
                    case JsonTokenType.EndArray:
                        return;
                    // Each string is turned into an Iri through Iris.GetOrAdd before the callback
                    // adds the entity.
                    case JsonTokenType.String:
                        var iri = Iris.GetOrAdd(reader.GetString());
                        emplace(iri);
                        break;
                    case JsonTokenType.StartArray:
                        break;
                    // Anything other than a string inside the array, such as a number or a nested
                    // object, stops loading with NotSupportedException naming the token type.
                    default:
                        throw new NotSupportedException($"Unexpected token {token}");
                }
            }
        }

        /// <summary>
        /// Writes a group of OWLSubClassOf axioms.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <param name="axioms">The axioms.</param>
        /// <param name="writer">The JSON writer.</param>
        private static void WriteSubClassOfAxioms(string name, IEnumerable<IOWLSubClassOfAxiom> axioms, Utf8JsonWriter writer)
        {
            writer.WriteStartArray(name);
            foreach (var axiom in axioms)
            {
                writer.WriteStartObject();
                WriteClassExpression(nameof(axiom.SubClass), axiom.SubClass, writer);
                WriteClassExpression(nameof(axiom.SuperClass), axiom.SuperClass, writer);
                WriteAnnotations(axiom.Annotations, writer);
                writer.WriteEndObject();
            }
            writer.WriteEndArray();
        }

        /// <summary>
        /// Reads a group of OWLSubClassOf axioms.
        /// </summary>
        /// <param name="axioms">The axioms.</param>
        /// <param name="reader">The JSON reader.</param>
        private static void ReadSubClassOfAxioms(HashSet<IOWLSubClassOfAxiom> axioms, ref Utf8JsonReader reader)
        {
            // These locals hold the fields of the axiom object being read. They live outside the
            // loop because property names, values and the closing brace arrive as separate tokens
            // over many iterations.
            IOWLClassExpression subClass = null;
            IOWLClassExpression superClass = null;
            List<IOWLAnnotation> annotations = null;
            while (reader.Read())
            {
                var item = reader.TokenType;
                switch (item)
                {
                    case JsonTokenType.EndArray:
                        return;
                    // A new axiom object starts, so values left over from the previous axiom are
                    // cleared; without this, a missing property would reuse the earlier axiom's
                    // value.
                    case JsonTokenType.StartObject:
                        subClass = null;
                        superClass = null;
                        annotations = null;
                        break;
                    // The axiom's closing brace is the signal to build it. Only the axiom object's
                    // own brace reaches this case, because ReadClassExpression consumes the
                    // closing braces of the nested expressions. A null annotations list becomes an
                    // empty sequence.
                    case JsonTokenType.EndObject:
                        axioms.Add(new OWLSubClassOfAxiom(subClass, superClass, annotations ?? Enumerable.Empty<IOWLAnnotation>()));
                        break;
                    // Property names are matched by their UTF-8 bytes. Names not listed here are
                    // passed over, and their value tokens fall through the switch unhandled.
                    case JsonTokenType.PropertyName:
                        if (reader.ValueTextEquals(Utf8SubClass))
                        {
                            // ReadClassExpression is called while the reader is still on the
                            // property name. Its own loop steps onto the nested object's start and
                            // returns after that object's closing brace.
                            subClass = ReadClassExpression(ref reader);
                        }
                        else if (reader.ValueTextEquals(Utf8SuperClass))
                        {
                            superClass = ReadClassExpression(ref reader);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Reads a group of OWLObjectPropertyDomain axioms.
        /// </summary>
        /// <param name="axioms">The axioms.</param>
        /// <param name="reader">The JSON reader.</param>
        private static void ReadObjectPropertyDomainAxioms(HashSet<IOWLObjectPropertyDomainAxiom> axioms, ref Utf8JsonReader reader)
        {
            // Same token-driven pattern as ReadSubClassOfAxioms: the locals gather one axiom's
            // Property and Domain and are reset at each object start.
            IOWLObjectPropertyExpression property = null;
            IOWLClassExpression domain = null;
            List<IOWLAnnotation> annotations = null;
            while (reader.Read())
            {
                switch (reader.TokenType)
                {
                    case JsonTokenType.EndArray:
                        return;
                    case JsonTokenType.StartObject:
                        property = null;
                        domain = null;
                        annotations = null;
                        break;
                    case JsonTokenType.EndObject:
                        // Builds the axiom on the closing brace with whatever was read; the
                        // annotations default to a new empty list when none were set.
                        axioms.Add(new OWLObjectPropertyDomainAxiom(property, domain, annotations ?? new List<IOWLAnnotation>()));
                        break;
                    case JsonTokenType.PropertyName:
                        // ReadObjectProperty moves from the property name onto its value and wraps
                        // it as a named object property, so the value must be a string IRI.
                        if (reader.ValueTextEquals(Utf8Property))
                        {
                            property = ReadObjectProperty(ref reader);
                        }
                        else if (reader.ValueTextEquals(Utf8Domain))
                        {
                            domain = ReadClassExpression(ref reader);
                        }
                        break;
                }
            }
        }

        
        /// <summary>
        /// Reads a group of OWLObjectPropertyRange axioms.
        /// </summary>
        /// <param name="axioms">The axioms.</param>
        /// <param name="reader">The JSON reader.</param>
        private static void ReadObjectPropertyRangeAxioms(HashSet<IOWLObjectPropertyRangeAxiom> axioms, ref Utf8JsonReader reader)
        {
            // Mirrors the object-property domain reader: the nested class expression under "Range"
            // is stored as the range.
            IOWLObjectPropertyExpression property = null;
            IOWLClassExpression range = null;
            List<IOWLAnnotation> annotations = null;
            while (reader.Read())
            {
                switch (reader.TokenType)
                {
                    case JsonTokenType.EndArray:
                        return;
                    case JsonTokenType.StartObject:
                        property = null;
                        range = null;
                        annotations = null;
                        break;
                    case JsonTokenType.EndObject:
                        axioms.Add(new OWLObjectPropertyRangeAxiom(property, range, annotations ?? new List<IOWLAnnotation>()));
                        break;
                    case JsonTokenType.PropertyName:
                        if (reader.ValueTextEquals(Utf8Property))
                        {
                            property = ReadObjectProperty(ref reader);
                        }
                        else if (reader.ValueTextEquals(Utf8Range))
                        {
                            range = ReadClassExpression(ref reader);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Reads a group of OWLSubObjectPropertyOf axioms.
        /// </summary>
        /// <param name="axioms">The axioms.</param>
        /// <param name="reader">The JSON reader.</param>
        private static void ReadSubObjectPropertyOfAxioms(HashSet<IOWLSubObjectPropertyOfAxiom> axioms, ref Utf8JsonReader reader)
        {
            // Both sides of the axiom are plain object-property IRIs. They are matched by name, so
            // the writer putting the super property first has no effect on reading.
            IOWLObjectPropertyExpression subProperty = null;
            IOWLObjectPropertyExpression superProperty = null;
            List<IOWLAnnotation> annotations = null;
            while (reader.Read())
            {
                var token = reader.TokenType;
                switch (token)
                {
                    case JsonTokenType.EndArray:
                        return;
                    case JsonTokenType.StartObject:
                        subProperty = null;
                        superProperty = null;
                        annotations = null;
                        break;
                    case JsonTokenType.EndObject:
                        axioms.Add(new OWLSubObjectPropertyOfAxiom(subProperty, superProperty, annotations ?? Enumerable.Empty<IOWLAnnotation>()));
                        break;
                    case JsonTokenType.PropertyName:
                        if (reader.ValueTextEquals(Utf8SubProperty))
                        {
                            subProperty = ReadObjectProperty(ref reader);
                        }
                        else if (reader.ValueTextEquals(Utf8SuperProperty))
                        {
                            superProperty = ReadObjectProperty(ref reader);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Reads a group of OWLDataPropertyDomain axioms.
        /// </summary>
        /// <param name="axioms">The axioms.</param>
        /// <param name="reader">The JSON reader.</param>
        private static void ReadDataPropertyDomainAxioms(HashSet<IOWLDataPropertyDomainAxiom> axioms, ref Utf8JsonReader reader)
        {
            // Data-property counterpart of ReadObjectPropertyDomainAxioms: Property is read as a
            // data-property IRI and Domain as a full class expression.
            IOWLDataPropertyExpression property = null;
            IOWLClassExpression domain = null;
            List<IOWLAnnotation> annotations = null;
            while (reader.Read())
            {
                switch (reader.TokenType)
                {
                    case JsonTokenType.EndArray:
                        return;
                    case JsonTokenType.StartObject:
                        property = null;
                        domain = null;
                        annotations = null;
                        break;
                    case JsonTokenType.EndObject:
                        axioms.Add(new OWLDataPropertyDomainAxiom(property, domain, annotations ?? new List<IOWLAnnotation>()));
                        break;
                    case JsonTokenType.PropertyName:
                        if (reader.ValueTextEquals(Utf8Property))
                        {
                            property = ReadDataProperty(ref reader);
                        }
                        else if (reader.ValueTextEquals(Utf8Domain))
                        {
                            domain = ReadClassExpression(ref reader);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Reads a group of OWLDataPropertyRange axioms.
        /// </summary>
        /// <param name="axioms">The axioms.</param>
        /// <param name="reader">The JSON reader.</param>
        private static void ReadDataPropertyRangeAxioms(HashSet<IOWLDataPropertyRangeAxiom> axioms, ref Utf8JsonReader reader)
        {
            // Unlike the other axiom readers, the range here is a data range, which the writer
            // stores as a bare datatype IRI string rather than a nested object.
            IOWLDataPropertyExpression property = null;
            IOWLDataRange range = null;
            List<IOWLAnnotation> annotations = null;
            while (reader.Read())
            {
                switch (reader.TokenType)
                {
                    case JsonTokenType.EndArray:
                        return;
                    case JsonTokenType.StartObject:
                        property = null;
                        range = null;
                        annotations = null;
                        break;
                    case JsonTokenType.EndObject:
                        axioms.Add(new OWLDataPropertyRangeAxiom(property, range, annotations ?? new List<IOWLAnnotation>()));
                        break;
                    case JsonTokenType.PropertyName:
                        if (reader.ValueTextEquals(Utf8Property))
                        {
                            property = ReadDataProperty(ref reader);
                        }
                        else if (reader.ValueTextEquals(Utf8Range))
                        {
                            // ReadDataRange reads the current token instead of advancing, so this
                            // Read first moves from the "Range" name onto its string value.
                            // Without it, GetString would return the property name itself, and
                            // "Range" would become the datatype IRI.
                            reader.Read();
                            range = ReadDataRange(ref reader);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Reads a group of OWLSubDataPropertyOf axioms.
        /// </summary>
        /// <param name="axioms">The axioms.</param>
        /// <param name="reader">The JSON reader.</param>
        private static void ReadSubDataPropertyOfAxioms(HashSet<IOWLSubDataPropertyOfAxiom> axioms, ref Utf8JsonReader reader)
        {
            // Data-property version of ReadSubObjectPropertyOfAxioms; each side is read with
            // ReadDataProperty, which, like ReadObjectProperty, advances onto the string value
            // itself.
            IOWLDataPropertyExpression subProperty = null;
            IOWLDataPropertyExpression superProperty = null;
            List<IOWLAnnotation> annotations = null;
            while (reader.Read())
            {
                var token = reader.TokenType;
                switch (token)
                {
                    case JsonTokenType.EndArray:
                        return;
                    case JsonTokenType.StartObject:
                        subProperty = null;
                        superProperty = null;
                        annotations = null;
                        break;
                    case JsonTokenType.EndObject:
                        axioms.Add(new OWLSubDataPropertyOfAxiom(subProperty, superProperty, annotations ?? Enumerable.Empty<IOWLAnnotation>()));
                        break;
                    case JsonTokenType.PropertyName:
                        if (reader.ValueTextEquals(Utf8SubProperty))
                        {
                            subProperty = ReadDataProperty(ref reader);
                        }
                        else if (reader.ValueTextEquals(Utf8SuperProperty))
                        {
                            superProperty = ReadDataProperty(ref reader);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Writes a group of annotations.
        /// </summary>
        /// <param name="annotations">The annotations.</param>
        /// <param name="writer">The JSON writer.</param>
        private static void WriteAnnotations(IEnumerable<IOWLAnnotation> annotations, Utf8JsonWriter writer)
        {
        }

        /// <summary>
        /// Writes a group of OWLObjectPropertyDomain axioms.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <param name="axioms">The axioms.</param>
        /// <param name="writer">The JSON writer.</param>
        private static void WriteObjectPropertyDomainAxioms(string name, IEnumerable<IOWLObjectPropertyDomainAxiom> axioms, Utf8JsonWriter writer)
        {
            // Each axiom becomes an object such as {"Property": "p", "Domain": {"$type":
            // "OWLClass", "Iri": "C"}}. nameof ties these names to the axiom's member names, and
            // they must match the UTF-8 constants the domain reader compares against.
            writer.WriteStartArray(name);
            foreach (var axiom in axioms)
            {
                writer.WriteStartObject();
                // The cast to IOWLObjectProperty means only named object properties can be saved;
                // any other property expression makes the cast throw InvalidCastException.
                WriteObjectProperty(nameof(axiom.Property), (IOWLObjectProperty)axiom.Property, writer);
                WriteClassExpression(nameof(axiom.Domain), axiom.Domain, writer);
                WriteAnnotations(axiom.Annotations, writer);
                writer.WriteEndObject();
            }
            writer.WriteEndArray();
        }

        /// <summary>
        /// Writes a group of OWLObjectPropertyRange axioms.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <param name="axioms">The axioms.</param>
        /// <param name="writer">The JSON writer.</param>
        private static void WriteObjectPropertyRangeAxioms(string name, IEnumerable<IOWLObjectPropertyRangeAxiom> axioms, Utf8JsonWriter writer)
        {
            // Same layout as the domain writer, with the class expression under "Range"; the
            // object-property range reader reads it back with ReadClassExpression.
            writer.WriteStartArray(name);
            foreach (var axiom in axioms)
            {
                writer.WriteStartObject();
                WriteObjectProperty(nameof(axiom.Property), (IOWLObjectProperty)axiom.Property, writer);
                WriteClassExpression(nameof(axiom.Range), axiom.Range, writer);
                WriteAnnotations(axiom.Annotations, writer);
                writer.WriteEndObject();
            }
            writer.WriteEndArray();
        }

        /// <summary>
        /// Writes a group of OWLSubObjectPropertyOf axioms.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <param name="axioms">The axioms.</param>
        /// <param name="writer">The JSON writer.</param>
        private static void WriteSubObjectPropertyOfAxioms(string name, IEnumerable<IOWLSubObjectPropertyOfAxiom> axioms, Utf8JsonWriter writer)
        {
            // The super property is written before the sub property. Both are plain IRI strings
            // under names produced by nameof, which equal the UTF-8 name constants used when
            // reading.
            writer.WriteStartArray(name);
            foreach (var axiom in axioms)
            {
                writer.WriteStartObject();
                WriteObjectProperty(nameof(axiom.SuperProperty), (IOWLObjectProperty)axiom.SuperProperty, writer);
                WriteObjectProperty(nameof(axiom.SubProperty), (IOWLObjectProperty)axiom.SubProperty, writer);
                WriteAnnotations(axiom.Annotations, writer);
                writer.WriteEndObject();
            }
            writer.WriteEndArray();
        }

        /// <summary>
        /// Writes a group of OWLDataPropertyDomain axioms.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <param name="axioms">The axioms.</param>
        /// <param name="writer">The JSON writer.</param>
        private static void WriteDataPropertyDomainAxioms(string name, IEnumerable<IOWLDataPropertyDomainAxiom> axioms, Utf8JsonWriter writer)
        {
            // Data-property domains reuse WriteClassExpression for the domain, but the property
            // goes through WriteDataProperty and must be a named IOWLDataProperty for the cast to
            // succeed.
            writer.WriteStartArray(name);
            foreach (var axiom in axioms)
            {
                writer.WriteStartObject();
                WriteDataProperty(nameof(axiom.Property), (IOWLDataProperty)axiom.Property, writer);
                WriteClassExpression(nameof(axiom.Domain), axiom.Domain, writer);
                WriteAnnotations(axiom.Annotations, writer);
                writer.WriteEndObject();
            }
            writer.WriteEndArray();
        }

        /// <summary>
        /// Writes a group of OWLDataPropertyRange axioms.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <param name="axioms">The axioms.</param>
        /// <param name="writer">The JSON writer.</param>
        private static void WriteDataPropertyRangeAxioms(string name, IEnumerable<IOWLDataPropertyRangeAxiom> axioms, Utf8JsonWriter writer)
        {
            writer.WriteStartArray(name);
            foreach (var axiom in axioms)
            {
                writer.WriteStartObject();
                WriteDataProperty(nameof(axiom.Property), (IOWLDataProperty)axiom.Property, writer);
                // The range is handed to WriteDataRange, which writes a bare datatype IRI under
                // "Range" and throws NotSupportedException for any other kind of data range.
                WriteDataRange(nameof(axiom.Range), axiom.Range, writer);
                WriteAnnotations(axiom.Annotations, writer);
                writer.WriteEndObject();
            }
            writer.WriteEndArray();
        }

        /// <summary>
        /// Writes a group of OWLSubDataPropertyOf axioms.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <param name="axioms">The axioms.</param>
        /// <param name="writer">The JSON writer.</param>
        private static void WriteSubDataPropertyOfAxioms(string name, IEnumerable<IOWLSubDataPropertyOfAxiom> axioms, Utf8JsonWriter writer)
        {
            // Mirrors WriteSubObjectPropertyOfAxioms for data properties, again writing the super
            // property first.
            writer.WriteStartArray(name);
            foreach (var axiom in axioms)
            {
                writer.WriteStartObject();
                WriteDataProperty(nameof(axiom.SuperProperty), (IOWLDataProperty)axiom.SuperProperty, writer);
                WriteDataProperty(nameof(axiom.SubProperty), (IOWLDataProperty)axiom.SubProperty, writer);
                WriteAnnotations(axiom.Annotations, writer);
                writer.WriteEndObject();
            }
            writer.WriteEndArray();
        }

        #region OWL Entity-related IO

        /// <summary>
        /// Writes a class expression.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <param name="expr">The class expression.</param>
        /// <param name="writer">The JSON writer.</param>
        private static void WriteClassExpression(string name, IOWLClassExpression expr, Utf8JsonWriter writer)
        {
            // Called with a name when the expression is a property value, such as "SubClass" or
            // "Filler", and with null for array elements such as boolean operands, because JSON
            // array items carry no property name.
            if (name != null)
            {
                // Name this object so that we know what it is
                writer.WriteStartObject(name);
            }
            else
            {
                writer.WriteStartObject();
            }

            // The discriminator is the runtime type's short name, not its full name. GetOWLType
            // rebuilds the full name by prefixing OWLClass's namespace, so only expression types
            // declared in that namespace and assembly can be read back.
            writer.WriteString("$type", expr.GetType().Name);
            switch (expr)
            {
                // Type-specific fields follow "$type". A named class needs only its IRI, giving
                // e.g. {"$type": "OWLClass", "Iri": "A"}.
                case OWLClass c:
                    writer.WriteString("Iri", c.Iri.IriString);
                    break;
                // Writes the property under the default name "ObjectProperty" and the individual's
                // IRI under "Value"; the cast admits only a named individual as the value.
                // ReadObjectHasValue looks for these same two names.
                case OWLObjectHasValue hasValue:
                    WriteObjectProperty(null, (IOWLObjectProperty)hasValue.ObjectProperty, writer);
                    writer.WriteString("Value", (string)((OWLNamedIndividual)hasValue.Value).Iri);
                    break;
                // Example for a minimum cardinality of 2: {"$type": "OWLObjectMinCardinality",
                // "ObjectProperty": "p", "Cardinality": 2, "Filler": {...}}. The filler recurses
                // with a name, so it becomes a nested, typed object.
                case OWLObjectCardinalityRestriction cardinalityRestriction:
                    WriteObjectProperty(null, (IOWLObjectProperty)cardinalityRestriction.PropertyExpression, writer);
                    writer.WriteNumber("Cardinality", cardinalityRestriction.Cardinality);
                    WriteClassExpression("Filler", cardinalityRestriction.Filler, writer);
                    break;
                // Boolean expressions store their operands as an array of unnamed nested
                // expression objects, each with its own "$type", so nesting of any depth is
                // written by recursion.
                case OWLNaryBooleanClassExpression naryBooleanClassExpression:
                    writer.WriteStartArray("Operands");
                    foreach(var operand in naryBooleanClassExpression.Operands)
                    {
                        WriteClassExpression(null, operand, writer);
                    }
                    writer.WriteEndArray();
                    break;
                // An enumeration of individuals stores only IRI strings under "Operands". There is
                // no per-operand "$type", so the reader treats every string after the
                // discriminator as an individual.
                case OWLObjectOneOf objectOneOf:
                    writer.WriteStartArray("Operands");
                    foreach(var operand in objectOneOf.Operands)
                    {
                        writer.WriteStringValue(operand.Iri.IriString);
                    }
                    writer.WriteEndArray();
                    break;
                // Quantified restrictions use the cardinality layout without the "Cardinality"
                // number: the property under "ObjectProperty" and the filler as a nested
                // expression.
                case OWLQuantifiedObjectRestriction quantifiedObjectRestriction:
                    WriteObjectProperty(null, (IOWLObjectProperty)quantifiedObjectRestriction.PropertyExpression, writer);
                    WriteClassExpression("Filler", quantifiedObjectRestriction.Filler, writer);
                    break;
                // The literal goes out as a nested object under "Value", which ReadDataHasValue
                // reads back through ReadLiteral.
                case OWLDataHasValue dataHasValue:
                    WriteDataProperty(null, (IOWLDataProperty)dataHasValue.DataProperty, writer);
                    WriteLiteral("Value", dataHasValue.Value, writer);
                    break;
                // Data cardinality differs from object cardinality in its filler: a data range,
                // which WriteDataRange writes as a datatype IRI string under "Filler" instead of a
                // nested object.
                case OWLDataCardinalityRestriction dataCardinalityRestriction:
                    WriteDataProperty(null, (IOWLDataProperty)dataCardinalityRestriction.PropertyExpression, writer);
                    writer.WriteNumber("Cardinality", dataCardinalityRestriction.Cardinality);
                    WriteDataRange("Filler", dataCardinalityRestriction.Filler, writer);
                    break;
                // The filler is a data range written as a plain IRI string;
                // ReadQuantifiedDataRestriction advances onto it before calling ReadDataRange.
                case OWLQuantifiedDataRestriction quantifiedDataRestriction:
                    WriteDataProperty(null, (IOWLDataProperty)quantifiedDataRestriction.PropertyExpression, writer);
                    WriteDataRange("Filler", quantifiedDataRestriction.Filler, writer);
                    break;

                // Any other class expression type stops the save with NotSupportedException; by
                // then the object start and "$type" for it have already been written.
                default:
                    throw new NotSupportedException($"Unsupported class expression {expr}");
            }

            writer.WriteEndObject();
        }

        /// <summary>
        /// Reads a class expression.
        /// </summary>
        /// <param name="reader">The JSON reader.</param>
        private static IOWLClassExpression ReadClassExpression(ref Utf8JsonReader reader)
        {
            // Entered on a property name or a StartObject token, the loop walks forward to the
            // "$type" property. If the object's closing brace comes before any dispatch, retval is
            // returned, still null.
            IOWLClassExpression retval = null;
            while (reader.Read())
            {
                switch (reader.TokenType)
                {
                    case JsonTokenType.EndObject:
                        return retval;
                    case JsonTokenType.PropertyName:
                        if (reader.ValueTextEquals(Utf8Type))
                        {
                            // The discriminator's value must be a string. The chosen reader
                            // continues from just after it and consumes the rest of the object,
                            // including its closing brace, which is why each branch returns at
                            // once.
                            if (reader.Read() && reader.TokenType == JsonTokenType.String)
                            {
                                // Example: "OWLObjectMaxCardinality" resolves to that type, fails
                                // the exact OWLClass and OWLObjectHasValue checks, and is caught
                                // by the IsAssignableFrom test for
                                // OWLObjectCardinalityRestriction, whose reader then picks the
                                // concrete constructor. Families of types are tested with
                                // IsAssignableFrom, single types with equality.
                                var type = GetOWLType(reader.GetString());
                                if (type == typeof(OWLClass))
                                {
                                    return ReadClass(ref reader);
                                }
                                if (type == typeof(OWLObjectHasValue))
                                {
                                    return ReadObjectHasValue(ref reader);
                                }
                                if (typeof(OWLObjectCardinalityRestriction).IsAssignableFrom(type))
                                {
                                    return ReadObjectCardinalityRestriction(type, ref reader);
                                }
                                if (typeof(OWLNaryBooleanClassExpression).IsAssignableFrom(type))
                                {
                                    return ReadNaryBooleanClassExpression(type, ref reader);
                                }
                                if (type == typeof(OWLObjectOneOf))
                                {
                                    return ReadOWLObjectOneOf(ref reader);
                                }
                                if (typeof(OWLQuantifiedObjectRestriction).IsAssignableFrom(type))
                                {
                                    return ReadQuantifiedObjectRestriction(type, ref reader);
                                }
                                if (type == typeof(OWLDataHasValue))
                                {
                                    return ReadDataHasValue(ref reader);
                                }
                                if (typeof(OWLDataCardinalityRestriction).IsAssignableFrom(type))
                                {
                                    return ReadDataCardinalityRestriction(type, ref reader);
                                }
                                if (typeof(OWLQuantifiedDataRestriction).IsAssignableFrom(type))
                                {
                                    return ReadQuantifiedDataRestriction(type, ref reader);
                                }
                            }
                        }
                        break;
                }
            }
            // Reached only when the reader runs out of tokens before the object closes.
            return null;
        }

        /// <summary>
        /// Writes an object property.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <param name="expr">The object property.</param>
        /// <param name="writer">The JSON writer.</param>
        private static void WriteObjectProperty(string name, IOWLObjectProperty expr, Utf8JsonWriter writer)
        {
            // Writes a single "name": "iri" pair rather than an object. Inside class expressions
            // the name defaults to "ObjectProperty", which is the name the restriction readers
            // look for.
            writer.WriteString(name ?? "ObjectProperty", expr.Iri.IriString);
        }

        /// <summary>
        /// Reads an object property.
        /// </summary>
        /// <param name="reader">The JSON reader.</param>
        private static IOWLObjectProperty ReadObjectProperty(ref Utf8JsonReader reader)
        {
            // Called with the reader on the property name; this Read steps onto the value, which
            // must be a string, since GetString throws InvalidOperationException on a number or
            // object token.
            reader.Read();
            return new OWLObjectProperty(Iris.GetOrAdd(reader.GetString()));
        }

        /// <summary>
        /// Writes a data property.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <param name="expr">The data property.</param>
        /// <param name="writer">The JSON writer.</param>
        private static void WriteDataProperty(string name, IOWLDataProperty expr, Utf8JsonWriter writer)
        {
            // Data counterpart of WriteObjectProperty; the default name "DataProperty" is the one
            // the data restriction readers match.
            writer.WriteString(name ?? "DataProperty", expr.Iri.IriString);
        }

        /// <summary>
        /// Reads a data property.
        /// </summary>
        /// <param name="reader">The JSON reader.</param>
        private static IOWLDataProperty ReadDataProperty(ref Utf8JsonReader reader)
        {
            // Same as ReadObjectProperty, but wraps the IRI as a named data property.
            reader.Read();
            return new OWLDataProperty(Iris.GetOrAdd(reader.GetString()));
        }

        /// <summary>
        /// Writes a literal.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <param name="literal">The literal.</param>
        /// <param name="writer">The JSON writer.</param>
        private static void WriteLiteral(string name, IOWLLiteral literal, Utf8JsonWriter writer)
        {
            // Example: {"Value": "42", "Datatype": "d", "LanguageTag": "en"}. The names come from
            // nameof on IOWLLiteral, so they equal the case labels in ReadLiteral.
            writer.WriteStartObject(name ?? "Literal");
            writer.WriteString(nameof(IOWLLiteral.Value), literal.Value);
            writer.WriteString(nameof(IOWLLiteral.Datatype), (string)literal.Datatype.Iri);
            // The language tag is written only when it is non-empty; on reading, its absence
            // leaves languageTag null rather than an empty string.
            if(!String.IsNullOrEmpty(literal.LanguageTag))
            {
                writer.WriteString(nameof(IOWLLiteral.LanguageTag), literal.LanguageTag);
            }
            writer.WriteEndObject();
        }

        /// <summary>
        /// Reads a literal.
        /// </summary>
        /// <param name="reader">The JSON reader.</param>
        private static IOWLLiteral ReadLiteral(ref Utf8JsonReader reader)
        {
            // The locals are filled by the callback as ReadSimpleObject reports each property; the
            // literal object is flat, so that helper's no-nesting rule holds.
            String value = null;
            Iri? datatype = null;
            String languageTag = null;

            ReadSimpleObject((prop, val) => {
                switch(prop)
                {
                    case nameof(IOWLLiteral.Value):
                        value = (string)val;
                        break;
                    case nameof(IOWLLiteral.Datatype):
                        datatype = Iris.GetOrAdd((string)val);
                        break;
                    case nameof(IOWLLiteral.LanguageTag):
                        languageTag = (string)val;
                        break;
                }
            }, ref reader);

            // A datatype is required: if no "Datatype" property was read, datatype.Value throws
            // InvalidOperationException. A missing "Value" passes null to the RDFLiteral
            // constructor.
            return new RDFLiteral(value, languageTag, datatype.Value);
        }

        /// <summary>
        /// Writes a data range.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <param name="range">The data range.</param>
        /// <param name="writer">The JSON writer.</param>
        private static void WriteDataRange(string name, IOWLDataRange range, Utf8JsonWriter writer)
        {
            // Only plain datatypes are written; every other data range kind throws
            // NotSupportedException, so the writer puts no data range into the file as an object.
            switch (range)
            {
                case OWLDatatype c:
                    writer.WriteString(name ?? "Range", (string)c.Iri);
                    break;
                default:
                    throw new NotSupportedException($"Unsupported data property range {range}");
            }
        }

        /// <summary>
        /// Reads a data range.
        /// </summary>
        /// <param name="reader">The JSON reader.</param>
        private static IOWLDataRange ReadDataRange(ref Utf8JsonReader reader)
        {
            // Expects the reader to be on the string value already, unlike ReadObjectProperty and
            // ReadDataProperty; every caller therefore calls Read itself first.
            return new OWLDatatype(Iris.GetOrAdd(reader.GetString()));
        }

        #endregion // OWL Entity-related IO

        #region Class Expression-related IO

        /// <summary>
        /// Reads a class.
        /// </summary>
        /// <param name="reader">The JSON reader.</param>
        /// <returns>The OWL class.</returns>
        private static OWLClass ReadClass(ref Utf8JsonReader reader)
        {
            // Reached after "$type" has been consumed, so ReadSimpleObject sees only the remaining
            // "Iri" pair and the closing brace of this expression object.
            Iri? iri = null;

            ReadSimpleObject((prop, val) => {
                switch (prop)
                {
                    case nameof(OWLClass.Iri):
                        iri = Iris.GetOrAdd((string)val);
                        break;
                }
            }, ref reader);

            // A class object without an "Iri" string fails loading with InvalidDataException
            // instead of producing a class with no IRI.
            if(iri == null)
            {
                throw new System.IO.InvalidDataException("Missing Iri");
            }

            return new OWLClass(iri.Value);
        }

        /// <summary>
        /// Reads an object has-value restriction.
        /// </summary>
        /// <param name="reader">The JSON reader.</param>
        /// <returns>The OWL object has-value restriction.</returns>
        private static OWLObjectHasValue ReadObjectHasValue(ref Utf8JsonReader reader)
        {
            IOWLObjectPropertyExpression property = null;
            IOWLIndividual value = null;

            // Both values are IRI strings, so the flat ReadSimpleObject is enough; the case labels
            // use nameof, so they equal the "ObjectProperty" and "Value" names written by
            // WriteClassExpression.
            ReadSimpleObject((prop, val) => {
                switch (prop)
                {
                    case nameof(OWLObjectHasValue.ObjectProperty):
                        property = new OWLObjectProperty(Iris.GetOrAdd((string)val));
                        break;
                    case nameof(OWLObjectHasValue.Value):
                        value = new OWLNamedIndividual(Iris.GetOrAdd((string)val));
                        break;
                }
            }, ref reader);

            // Both parts are required; either one missing raises InvalidDataException naming it.
            if (property == null)
            {
                throw new System.IO.InvalidDataException("Missing Property");
            }
            if (value == null)
            {
                throw new System.IO.InvalidDataException("Missing Value");
            }

            return new OWLObjectHasValue(property, value);
        }

        /// <summary>
        /// Reads an object cardinality restriction.
        /// </summary>
        /// <param name="type">The actual OWL object cardinality restriction type.</param>
        /// <param name="reader">The JSON reader.</param>
        /// <returns>The OWL object cardinality restriction.</returns>
        private static OWLObjectCardinalityRestriction ReadObjectCardinalityRestriction(Type type, ref Utf8JsonReader reader)
        {
            // cardinality is a nullable uint so that a missing "Cardinality" (null) can be told
            // apart from an explicit 0.
            IOWLObjectPropertyExpression property = null;
            uint? cardinality = null;
            IOWLClassExpression filler = null;

            // Have to read directly because ReadSimpleObject doesn't handle nested objects
            while (reader.Read())
            {
                var token = reader.TokenType;
                // End this nested object
                if(token == JsonTokenType.EndObject)
                {
                    break;
                }

                if(token == JsonTokenType.PropertyName)
                {
                    // Each expected property takes its value only when the next token has the
                    // right type; a value of another type is passed over, the field stays null,
                    // and the checks below report it as missing.
                    if (reader.ValueTextEquals(Utf8ObjectProperty))
                    {
                        if (reader.Read() && reader.TokenType == JsonTokenType.String)
                        {
                            property = new OWLObjectProperty(Iris.GetOrAdd(reader.GetString()));
                        }
                    }
                    else if (reader.ValueTextEquals(Utf8Cardinality))
                    {
                        // GetUInt32 throws FormatException if the number is negative, has a
                        // fractional part, or is larger than uint.MaxValue.
                        if (reader.Read() && reader.TokenType == JsonTokenType.Number)
                        {
                            cardinality = reader.GetUInt32();
                        }
                    }
                    else if (reader.ValueTextEquals(Utf8Filler))
                    {
                        // This Read moves onto the filler's StartObject. ReadClassExpression then
                        // reads through that object's closing brace, so the EndObject test at the
                        // top of this loop sees only the restriction's own closing brace.
                        if(reader.Read())
                        {
                            filler = ReadClassExpression(ref reader);
                        }
                    }
                }
            }

            if (property == null)
            {
                throw new System.IO.InvalidDataException("Missing Property");
            }
            if (cardinality == null)
            {
                throw new System.IO.InvalidDataException("Missing Cardinality");
            }
            if (filler == null)
            {
                throw new System.IO.InvalidDataException("Missing Filler");
            }

            // The concrete type comes from the "$type" value resolved earlier; exact equality
            // picks among the three cardinality kinds, and any other subtype reaches the
            // NotSupportedException below.
            if (type == typeof(OWLObjectMinCardinality))
            {
                return new OWLObjectMinCardinality(property, cardinality.Value, filler);
            }
            if (type == typeof(OWLObjectMaxCardinality))
            {
                return new OWLObjectMaxCardinality(property, cardinality.Value, filler);
            }
            if (type == typeof(OWLObjectExactCardinality))
            {
                return new OWLObjectExactCardinality(property, cardinality.Value, filler);
            }

            throw new NotSupportedException();
        }

        /// <summary>
        /// Reads an nary boolean class expression.
        /// </summary>
        /// <param name="type">The actual OWL nary boolean class expression type.</param>
        /// <param name="reader">The JSON reader.</param>
        /// <returns>The OWL nary boolean class expression.</returns>
        private static OWLNaryBooleanClassExpression ReadNaryBooleanClassExpression(Type type, ref Utf8JsonReader reader)
        {
            // Starts empty, so an expression whose "Operands" array is missing or empty is still
            // built, with no operands.
            List<IOWLClassExpression> operands = new List<IOWLClassExpression>();

            // Have to read directly because ReadSimpleObject doesn't handle nested objects
            while (reader.Read())
            {
                JsonTokenType token = reader.TokenType;
                // End this nested object
                if (token == JsonTokenType.EndObject)
                {
                    break;
                }

                if (token == JsonTokenType.PropertyName)
                {
                    if (reader.ValueTextEquals(Utf8Operands))
                    {
                        // Operands are read only when the value is really an array. Each
                        // StartObject inside it begins a full nested expression whose closing
                        // brace ReadClassExpression consumes, so the next token here is another
                        // operand or the EndArray.
                        if (reader.Read() && reader.TokenType == JsonTokenType.StartArray)
                        {
                            while (reader.Read())
                            {
                                token = reader.TokenType;
                                if (token == JsonTokenType.EndArray)
                                {
                                    break;
                                }
                                if (token == JsonTokenType.StartObject)
                                {
                                    operands.Add(ReadClassExpression(ref reader));
                                }
                            }
                        }
                    }
                }
            }

            // Only union and intersection are recognised; any other n-ary boolean subtype named in
            // "$type" reaches NotSupportedException.
            if (type == typeof(OWLObjectUnionOf))
            {
                return new OWLObjectUnionOf(operands);
            }
            if (type == typeof(OWLObjectIntersectionOf))
            {
                return new OWLObjectIntersectionOf(operands);
            }

            throw new NotSupportedException();
        }

        /// <summary>
        /// Reads an object one-of class expression.
        /// </summary>
        /// <param name="reader">The JSON reader.</param>
        /// <returns>The OWL object one-of class expression.</returns>
        private static OWLObjectOneOf ReadOWLObjectOneOf(ref Utf8JsonReader reader)
        {
            // Operand IRIs arrive as plain strings inside the "Operands" array. The loop does not
            // check the property name: it passes over the name and array tokens and treats every
            // string before the closing brace as an individual's IRI.
            List<IOWLNamedIndividual> operands = new List<IOWLNamedIndividual>();

            // Have to read directly because ReadSimpleObject doesn't handle nested objects
            while (reader.Read())
            {
                var token = reader.TokenType;
                // End this nested object
                if (token == JsonTokenType.EndObject)
                {
                    break;
                }

                if (token == JsonTokenType.String)
                {
                    operands.Add(new OWLNamedIndividual(Iris.GetOrAdd(reader.GetString())));
                }
            }

            return new OWLObjectOneOf(operands);
        }

        /// <summary>
        /// Reads a quantified object restriction.
        /// </summary>
        /// <param name="type">The actual OWL quantified object restriction type.</param>
        /// <param name="reader">The JSON reader.</param>
        /// <returns>The OWL quantified object restriction.</returns>
        private static OWLQuantifiedObjectRestriction ReadQuantifiedObjectRestriction(Type type, ref Utf8JsonReader reader)
        {
            // Same structure as ReadObjectCardinalityRestriction without the cardinality; the
            // filler is a nested class expression.
            IOWLObjectPropertyExpression property = null;
            IOWLClassExpression filler = null;

            // Have to read directly because ReadSimpleObject doesn't handle nested objects
            while (reader.Read())
            {
                var token = reader.TokenType;
                // End this nested object
                if (token == JsonTokenType.EndObject)
                {
                    break;
                }

                if (token == JsonTokenType.PropertyName)
                {
                    if (reader.ValueTextEquals(Utf8ObjectProperty))
                    {
                        if (reader.Read() && reader.TokenType == JsonTokenType.String)
                        {
                            property = new OWLObjectProperty(Iris.GetOrAdd(reader.GetString()));
                        }
                    }
                    else if (reader.ValueTextEquals(Utf8Filler))
                    {
                        if (reader.Read())
                        {
                            filler = ReadClassExpression(ref reader);
                        }
                    }
                }
            }

            if (property == null)
            {
                throw new System.IO.InvalidDataException("Missing Property");
            }
            if (filler == null)
            {
                throw new System.IO.InvalidDataException("Missing Filler");
            }

            // Exact type equality chooses between the universal and the existential restriction;
            // other subtypes throw NotSupportedException.
            if (type == typeof(OWLObjectAllValuesFrom))
            {
                return new OWLObjectAllValuesFrom(property, filler);
            }
            if (type == typeof(OWLObjectSomeValuesFrom))
            {
                return new OWLObjectSomeValuesFrom(property, filler);
            }

            throw new NotSupportedException();
        }

        /// <summary>
        /// Reads an data has-value restriction.
        /// </summary>
        /// <param name="reader">The JSON reader.</param>
        /// <returns>The OWL data has-value restriction.</returns>
        private static OWLDataHasValue ReadDataHasValue(ref Utf8JsonReader reader)
        {
            // property and value stay null until their tokens are seen. The literal is a nested
            // object, which ReadSimpleObject rejects, so this reader walks the tokens itself.
            IOWLDataPropertyExpression property = null;
            IOWLLiteral value = null;
            
            // Have to read directly because ReadSimpleObject doesn't handle nested objects
            while (reader.Read())
            {
                var token = reader.TokenType;
                // End this nested object
                if (token == JsonTokenType.EndObject)
                {
                    break;
                }

                if (token == JsonTokenType.PropertyName)
                {
                    if (reader.ValueTextEquals(Utf8DataProperty))
                    {
                        if (reader.Read() && reader.TokenType == JsonTokenType.String)
                        {
                            property = new OWLDataProperty(Iris.GetOrAdd(reader.GetString()));
                        }
                    }
                    else if (reader.ValueTextEquals(Utf8Value))
                    {
                        // The literal must be an object. ReadLiteral reads from its start to its
                        // closing brace, so the loop's next token is either another property or
                        // this expression's EndObject.
                        if (reader.Read() && reader.TokenType == JsonTokenType.StartObject)
                        {
                            value = ReadLiteral(ref reader);
                        }
                    }
                }
            }

            if (property == null)
            {
                throw new System.IO.InvalidDataException("Missing Property");
            }
            if (value == null)
            {
                throw new System.IO.InvalidDataException("Missing Value");
            }

            return new OWLDataHasValue(property, value);
        }

        /// <summary>
        /// Reads a data cardinality restriction.
        /// </summary>
        /// <param name="type">The actual OWL data cardinality restriction type.</param>
        /// <param name="reader">The JSON reader.</param>
        /// <returns>The OWL data cardinality restriction.</returns>
        private static OWLDataCardinalityRestriction ReadDataCardinalityRestriction(Type type, ref Utf8JsonReader reader)
        {
            // Like the object cardinality reader, except that the filler is a data range stored as
            // a string rather than a nested object.
            IOWLDataPropertyExpression property = null;
            uint? cardinality = null;
            IOWLDataRange filler = null;

            // Have to read directly because ReadSimpleObject doesn't handle nested objects
            while (reader.Read())
            {
                var token = reader.TokenType;
                // End this nested object
                if (token == JsonTokenType.EndObject)
                {
                    break;
                }

                if (token == JsonTokenType.PropertyName)
                {
                    if (reader.ValueTextEquals(Utf8DataProperty))
                    {
                        if (reader.Read() && reader.TokenType == JsonTokenType.String)
                        {
                            property = new OWLDataProperty(Iris.GetOrAdd(reader.GetString()));
                        }
                    }
                    else if (reader.ValueTextEquals(Utf8Cardinality))
                    {
                        if (reader.Read() && reader.TokenType == JsonTokenType.Number)
                        {
                            cardinality = reader.GetUInt32();
                        }
                    }
                    else if (reader.ValueTextEquals(Utf8Filler))
                    {
                        // After this Read the reader sits on the filler's string value, which is
                        // the position ReadDataRange expects.
                        if (reader.Read())
                        {
                            filler = ReadDataRange(ref reader);
                        }
                    }
                }
            }


            if (property == null)
            {
                throw new System.IO.InvalidDataException("Missing Property");
            }
            if (cardinality == null)
            {
                throw new System.IO.InvalidDataException("Missing Cardinality");
            }
            if (filler == null)
            {
                throw new System.IO.InvalidDataException("Missing Filler");
            }

            // Chooses the concrete data cardinality kind by exact type; any other subtype throws
            // NotSupportedException.
            if (type == typeof(OWLDataMinCardinality))
            {
                return new OWLDataMinCardinality(property, cardinality.Value, filler);
            }
            if (type == typeof(OWLDataMaxCardinality))
            {
                return new OWLDataMaxCardinality(property, cardinality.Value, filler);
            }
            if (type == typeof(OWLDataExactCardinality))
            {
                return new OWLDataExactCardinality(property, cardinality.Value, filler);
            }

            throw new NotSupportedException();
        }

        /// <summary>
        /// Reads a quantified data restriction.
        /// </summary>
        /// <param name="type">The actual OWL quantified data restriction type.</param>
        /// <param name="reader">The JSON reader.</param>
        /// <returns>The OWL quantified data restriction.</returns>
        private static OWLQuantifiedDataRestriction ReadQuantifiedDataRestriction(Type type, ref Utf8JsonReader reader)
        {
            // Collects the data property and the data range filler; both are strings, and the loop
            // follows the same pattern as its sibling readers.
            IOWLDataPropertyExpression property = null;
            IOWLDataRange filler = null;
            
            // Have to read directly because ReadSimpleObject doesn't handle nested objects
            while (reader.Read())
            {
                var token = reader.TokenType;
                // End this nested object
                if (token == JsonTokenType.EndObject)
                {
                    break;
                }

                if (token == JsonTokenType.PropertyName)
                {
                    if (reader.ValueTextEquals(Utf8DataProperty))
                    {
                        if (reader.Read() && reader.TokenType == JsonTokenType.String)
                        {
                            property = new OWLDataProperty(Iris.GetOrAdd(reader.GetString()));
                        }
                    }
                    else if (reader.ValueTextEquals(Utf8Filler))
                    {
                        if (reader.Read())
                        {
                            filler = ReadDataRange(ref reader);
                        }
                    }
                }
            }

            if (property == null)
            {
                throw new System.IO.InvalidDataException("Missing Property");
            }
            if (filler == null)
            {
                throw new System.IO.InvalidDataException("Missing Filler");
            }

            // Universal or existential data restriction, chosen by exact type; other subtypes
            // throw NotSupportedException.
            if (type == typeof(OWLDataAllValuesFrom))
            {
                return new OWLDataAllValuesFrom(property, filler);
            }
            if (type == typeof(OWLDataSomeValuesFrom))
            {
                return new OWLDataSomeValuesFrom(property, filler);
            }

            throw new NotSupportedException();
        }

        #endregion // Class Expression-related IO

        /// <summary>
        /// Reads a nested object with simple properties: "Name1" : string val 1, "Name2": number val 2, etc.
        /// </summary>
        /// <param name="setProperty">The action used to set each property; this gets called multiple times with each property</param>
        /// <param name="reader">The JSON reader.</param>
        private static void ReadSimpleObject(Action<string, object> setProperty, ref Utf8JsonReader reader)
        {
            // propertyName holds the last name token until its value arrives and is cleared after
            // each value is reported.
            string propertyName = null;
            while (reader.Read())
            {
                var token = reader.TokenType;
                switch (token)
                {
                    // Entered just inside an object, after its StartObject or after a "$type"
                    // value, so any StartObject or StartArray here is nested content, which this
                    // helper rejects with NotSupportedException.
                    case JsonTokenType.StartObject:
                        throw new NotSupportedException("This ReadObject overload cannot process nested objects");
                    // The object's closing brace ends the read with the reader left on it, so
                    // callers continue with whatever follows this object.
                    case JsonTokenType.EndObject:
                        return;
                    case JsonTokenType.StartArray:
                        throw new NotSupportedException("This ReadObject overload cannot process nested arrays");
                    case JsonTokenType.PropertyName:
                        propertyName = reader.GetString();
                        break;
                    case JsonTokenType.String:
                        setProperty(propertyName, reader.GetString());
                        propertyName = null;
                        break;
                    // Numbers are reported as boxed int through GetInt32, which throws
                    // FormatException for values outside the int range or with a fractional part.
                    // The callers in this class cast values to string, so a number for one of
                    // their properties fails with InvalidCastException.
                    case JsonTokenType.Number:
                        setProperty(propertyName, reader.GetInt32());
                        propertyName = null;
                        break;
                    // true, false and null values have no case and stop the read with
                    // NotSupportedException naming the token.
                    default:
                        throw new NotSupportedException($"This ReadObject overload cannot process {token}");
                }
            }
        }

        /// <summary>
        /// Gets the Type for a named OWL type.
        /// </summary>
        /// <param name="name">The type name.</param>
        /// <returns>A type.</returns>
        private static Type GetOWLType(string name)
        {
            // Builds the full type name from OWLClass's namespace and the short name stored in
            // "$type", and looks it up only in OWLClass's assembly. Assembly.GetType returns null
            // when no such type exists, and that null matches none of the branches in
            // ReadClassExpression.
            return typeof(OWLClass).Assembly.GetType(typeof(OWLClass).Namespace + "." + name);
        }
    }
}
