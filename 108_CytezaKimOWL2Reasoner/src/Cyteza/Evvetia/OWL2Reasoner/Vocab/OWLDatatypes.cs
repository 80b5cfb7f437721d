using Cyteza.Evvetia.Common.Rfc3987;
using Cyteza.Evvetia.Vocabularies.Predefined;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Cyteza.Evvetia.OWL2Reasoner.Vocab
{
    using static Cyteza.Evvetia.Vocabularies.Predefined.Vocabularies;

    internal static class OWLDatatype
    {
        public static Iri RDFSLiteral => Iri<RDFS>(RDFS.Literal);

        public static Iri RDFXmlLiteral => Iri<RDF>(RDF.XMLLiteral);
        public static Iri RDFPlainLiteral => Iri<RDF>(RDF.PlainLiteral);
        public static Iri RDFLangString => Iri<RDF>(RDF.LangString);

        public static Iri XSDString => Iri<XSD>(XSD.String);
        public static Iri XSDNormalizedString => Iri<XSD>(XSD.NormalizedString);
        public static Iri XSDToken => Iri<XSD>(XSD.Token);
        public static Iri XSDLanguage => Iri<XSD>(XSD.Language);
        public static Iri XSDName => Iri<XSD>(XSD.Name);
        public static Iri XSDNCName => Iri<XSD>(XSD.NCName);
        public static Iri XSDNMToken => Iri<XSD>(XSD.NMTOKEN);

        public static Iri XSDDecimal => Iri<XSD>(XSD.Decimal);
        public static Iri XSDInteger => Iri<XSD>(XSD.Integer);
        public static Iri XSDNonNegativeInteger => Iri<XSD>(XSD.NonNegativeInteger);
        public static Iri XSDNonPositiveInteger => Iri<XSD>(XSD.NonPositiveInteger);
        public static Iri XSDPositiveInteger => Iri<XSD>(XSD.PositiveInteger);
        public static Iri XSDNegativeInteger => Iri<XSD>(XSD.NegativeInteger);
        public static Iri XSDLong => Iri<XSD>(XSD.Long);
        public static Iri XSDInt => Iri<XSD>(XSD.Int);
        public static Iri XSDShort => Iri<XSD>(XSD.Short);
        public static Iri XSDByte => Iri<XSD>(XSD.Byte);
        public static Iri XSDUnsignedLong => Iri<XSD>(XSD.UnsignedLong);
        public static Iri XSDUnsignedInt => Iri<XSD>(XSD.UnsignedInt);
        public static Iri XSDUnsignedShort => Iri<XSD>(XSD.UnsignedShort);
        public static Iri XSDUnsignedByte => Iri<XSD>(XSD.UnsignedByte);

        public static Iri XSDDouble => Iri<XSD>(XSD.Double);
        public static Iri XSDFloat => Iri<XSD>(XSD.Float);

        public static Iri XSDBoolean => Iri<XSD>(XSD.Boolean);

        public static Iri XSDHexBinary => Iri<XSD>(XSD.HexBinary);
        public static Iri XSDBase64Binary => Iri<XSD>(XSD.Base64Binary);

        public static Iri XSDAnyURI => Iri<XSD>(XSD.AnyURI);

        public static Iri XSDDateTime => Iri<XSD>(XSD.DateTime);
        public static Iri XSDDateTimeStamp => Iri<XSD>(XSD.DateTimeStamp);

        public static IImmutableSet<Iri> DatatypeIRIs => OWLDatatypes.AsImmutableSet();

        public static IImmutableDictionary<Iri, OWLDatatypeInfo> DatatypeInformation => OWLDatatypes.ToInfoDictionary();

        public static bool IsBuiltin(Iri iri) => DatatypeIRIs.Contains(iri);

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

        public class OWLDatatypeInfo
        {
            public OWLDatatypeInfo(Iri iri)
            {
                IRI = iri;
            }

            public Iri IRI { get; }
        }

        private class OWLDatatypes : IEnumerable<Iri>
        {
            public static IImmutableSet<Iri> AsImmutableSet() => ImmutableHashSet.CreateRange(new OWLDatatypes());
            public static IImmutableDictionary<Iri, OWLDatatypeInfo> ToInfoDictionary() => ImmutableDictionary.CreateRange(
                                                                                               new OWLDatatypes()
                                                                                                    .Select(iri => new KeyValuePair<Iri, OWLDatatypeInfo>(iri, new OWLDatatypeInfo(iri))));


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
