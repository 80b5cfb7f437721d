/*
 * Lists the RDF, RDFS and XSD datatype IRIs treated as built-in, and answers whether an IRI is one
 * of them and what info belongs to it. Each IRI property asks the vocabulary for its IRI. The
 * private enumerator yields all 33 of them, and from it the set behind IsBuiltin and the
 * dictionary behind GetDatatypeInfo are built. Both collections are expression-bodied properties,
 * so they are rebuilt from the enumerator on every access rather than cached.
 */
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.Vocabularies.Predefined;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Cyteza.Kim.OWL2Reasoner.Vocab
{
    using Cyteza.Kim.Vocabularies.Predefined;
    using static Cyteza.Kim.Vocabularies.Predefined.Vocabularies;

    internal static class OWLDatatype
    {
        /// <summary>
        /// Each of these properties calls Vocabularies.Iri on every read; none stores its result.
        /// </summary>
        public static Iri RDFSLiteral => Vocabularies.Iri<RDFS>(RDFS.Literal);

        public static Iri RDFXmlLiteral => Vocabularies.Iri<RDF>(RDF.XMLLiteral);
        public static Iri RDFPlainLiteral => Vocabularies.Iri<RDF>(RDF.PlainLiteral);
        public static Iri RDFLangString => Vocabularies.Iri<RDF>(RDF.langString);

        public static Iri XSDString => Vocabularies.Iri<XSD>(XSD.String);
        public static Iri XSDNormalizedString => Vocabularies.Iri<XSD>(XSD.NormalizedString);
        public static Iri XSDToken => Vocabularies.Iri<XSD>(XSD.Token);
        public static Iri XSDLanguage => Vocabularies.Iri<XSD>(XSD.Language);
        public static Iri XSDName => Vocabularies.Iri<XSD>(XSD.Name);
        public static Iri XSDNCName => Vocabularies.Iri<XSD>(XSD.NCName);
        public static Iri XSDNMToken => Vocabularies.Iri<XSD>(XSD.NMTOKEN);

        public static Iri XSDDecimal => Vocabularies.Iri<XSD>(XSD.Decimal);
        public static Iri XSDInteger => Vocabularies.Iri<XSD>(XSD.Integer);
        public static Iri XSDNonNegativeInteger => Vocabularies.Iri<XSD>(XSD.NonNegativeInteger);
        public static Iri XSDNonPositiveInteger => Vocabularies.Iri<XSD>(XSD.NonPositiveInteger);
        public static Iri XSDPositiveInteger => Vocabularies.Iri<XSD>(XSD.PositiveInteger);
        public static Iri XSDNegativeInteger => Vocabularies.Iri<XSD>(XSD.NegativeInteger);
        public static Iri XSDLong => Vocabularies.Iri<XSD>(XSD.Long);
        public static Iri XSDInt => Vocabularies.Iri<XSD>(XSD.Int);
        public static Iri XSDShort => Vocabularies.Iri<XSD>(XSD.Short);
        public static Iri XSDByte => Vocabularies.Iri<XSD>(XSD.Byte);
        public static Iri XSDUnsignedLong => Vocabularies.Iri<XSD>(XSD.UnsignedLong);
        public static Iri XSDUnsignedInt => Vocabularies.Iri<XSD>(XSD.UnsignedInt);
        public static Iri XSDUnsignedShort => Vocabularies.Iri<XSD>(XSD.UnsignedShort);
        public static Iri XSDUnsignedByte => Vocabularies.Iri<XSD>(XSD.UnsignedByte);

        public static Iri XSDDouble => Vocabularies.Iri<XSD>(XSD.Double);
        public static Iri XSDFloat => Vocabularies.Iri<XSD>(XSD.Float);

        public static Iri XSDBoolean => Vocabularies.Iri<XSD>(XSD.Boolean);

        public static Iri XSDHexBinary => Vocabularies.Iri<XSD>(XSD.HexBinary);
        public static Iri XSDBase64Binary => Vocabularies.Iri<XSD>(XSD.Base64Binary);

        public static Iri XSDAnyURI => Vocabularies.Iri<XSD>(XSD.AnyURI);

        public static Iri XSDDateTime => Vocabularies.Iri<XSD>(XSD.DateTime);
        public static Iri XSDDateTimeStamp => Vocabularies.Iri<XSD>(XSD.DateTimeStamp);

        /// <summary>
        /// A new immutable set is built on each read, so every IsBuiltin call enumerates all 33
        /// IRIs again.
        /// </summary>
        public static IImmutableSet<Iri> DatatypeIRIs => OWLDatatypes.AsImmutableSet();

        /// <summary>
        /// Also rebuilt on each read with a fresh OWLDatatypeInfo per IRI, so infos from two calls
        /// are different objects.
        /// </summary>
        public static IImmutableDictionary<Iri, OWLDatatypeInfo> DatatypeInformation => OWLDatatypes.ToInfoDictionary();

        public static bool IsBuiltin(Iri iri) => DatatypeIRIs.Contains(iri);

        /// <summary>
        /// Returns the info for a built-in IRI; any IRI not found by the dictionary's key lookup
        /// throws ArgumentException naming the iri parameter.
        /// </summary>
        public static OWLDatatypeInfo GetDatatypeInfo(Iri iri)
        {
            if (DatatypeInformation.TryGetValue(iri, out var info))
            {
                return info;
            }
            else
            {
                throw new ArgumentException($"'{iri}' is not a built-in datatype.", nameof(iri));
            }
        }

        /// <summary>
        /// Holds only the datatype's IRI, set once by the constructor.
        /// </summary>
        public class OWLDatatypeInfo
        {
            public OWLDatatypeInfo(Iri iri)
            {
                IRI = iri;
            }

            public Iri IRI { get; }
        }

        /// <summary>
        /// Feeds both public collections, so a new datatype needs both a property and a yield here,
        /// or it is neither built-in nor given info.
        /// </summary>
        private class OWLDatatypes : IEnumerable<Iri>
        {
            public static IImmutableSet<Iri> AsImmutableSet() => ImmutableHashSet.CreateRange(new OWLDatatypes());
            /// <summary>
            /// Pairs each IRI with a new info object; CreateRange throws on a repeated key with a
            /// different value, and separate info objects differ, so each IRI must be yielded once.
            /// </summary>
            public static IImmutableDictionary<Iri, OWLDatatypeInfo> ToInfoDictionary() => ImmutableDictionary.CreateRange(
                                                                                               new OWLDatatypes()
                                                                                                    .Select(iri => new KeyValuePair<Iri, OWLDatatypeInfo>(iri, new OWLDatatypeInfo(iri))));


            /// <summary>
            /// Yields in the same grouped order as the properties above; the order does not affect
            /// the set or the dictionary built from it.
            /// </summary>
            public IEnumerator<Iri> GetEnumerator()
            {
                yield return RDFSLiteral;

                yield return RDFXmlLiteral;
                yield return RDFPlainLiteral;
                yield return RDFLangString;

                yield return XSDString;
                yield return XSDNormalizedString;
                yield return XSDToken;
                yield return XSDLanguage;
                yield return XSDName;
                yield return XSDNCName;
                yield return XSDNMToken;

                // The fourteen decimal and integer types, from decimal down to unsignedByte.
                yield return XSDDecimal;
                yield return XSDInteger;
                yield return XSDNonNegativeInteger;
                yield return XSDNonPositiveInteger;
                yield return XSDPositiveInteger;
                yield return XSDNegativeInteger;
                yield return XSDLong;
                yield return XSDInt;
                yield return XSDShort;
                yield return XSDByte;
                yield return XSDUnsignedLong;
                yield return XSDUnsignedInt;
                yield return XSDUnsignedShort;
                yield return XSDUnsignedByte;

                yield return XSDDouble;
                yield return XSDFloat;

                yield return XSDBoolean;

                yield return XSDHexBinary;
                yield return XSDBase64Binary;

                yield return XSDAnyURI;

                yield return XSDDateTime;
                yield return XSDDateTimeStamp;
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
