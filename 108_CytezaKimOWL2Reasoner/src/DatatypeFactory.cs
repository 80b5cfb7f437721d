/*
 * Turns a datatype IRI into a new datatype object. A static table pairs each supported IRI with a
 * delegate that builds the matching datatype class, passing that same IRI to its constructor.
 * CreateDatatype looks the IRI up and runs the delegate, so every call yields a fresh instance
 * rather than a shared one. An IRI missing from the table still gets an object, an
 * UndefinedDatatype wrapping it, instead of an exception.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
	using Common;
	using Common.Rfc3987;
	using DataTypes;
	using System;
	using System.Collections.Generic;
	using Vocab;

	internal static class DatatypeFactory
	{
		internal static IOWLDatatype CreateDatatype(Iri dataTypeIri)
		{
			// Lookup goes through the dictionary's equality for Iri; a hit on, say, the owl:real
			// key runs that entry's delegate and returns a new OWLRealDatatype.
			if (Mapping.TryGetValue(dataTypeIri, out var factory))
			{
				return factory();
			}

			// Any IRI without a table entry ends up here; the result still works as an
			// IOWLDatatype, and its UndefinedDatatype class is what marks the IRI as unrecognized.
			return new UndefinedDatatype(dataTypeIri);
		}

		/// <summary>
		/// Built once, when the class is first used. The collection initializer calls Add for each
		/// entry, so a repeated key would throw during static initialization and make the whole
		/// class unusable; keys must stay distinct. The last two entries build their IRIs from
		/// strings through Common.Interned.Iris.GetOrAdd, and each of their delegates calls
		/// GetOrAdd again when it runs instead of reusing the key.
		/// </summary>
		private static readonly IReadOnlyDictionary<Iri, Func<IOWLDatatype>> Mapping = new Dictionary<Iri, Func<IOWLDatatype>>
		{
			// OWL2 DataRanges
			{ Vocab.OWLDatatype.XSDInteger,       () => new XSDIntegerDatatype(Vocab.OWLDatatype.XSDInteger) },
			{ Vocab.OWLDatatype.XSDBoolean,       () => new XSDBooleanDatatype(Vocab.OWLDatatype.XSDBoolean) },
			{ Vocab.OWLDatatype.XSDByte,          () => new XSDByteDatatype(Vocab.OWLDatatype.XSDByte) },
			{ Vocab.OWLDatatype.XSDDecimal,       () => new XSDDecimalDatatype(Vocab.OWLDatatype.XSDDecimal) },
			{ Vocab.OWLDatatype.XSDDouble,        () => new XSDDoubleDatatype(Vocab.OWLDatatype.XSDDouble) },
			{ Vocab.OWLDatatype.XSDFloat,         () => new XSDFloatDatatype(Vocab.OWLDatatype.XSDFloat) },
			{ Vocab.OWLDatatype.XSDInt,           () => new XSDIntDatatype(Vocab.OWLDatatype.XSDInt) },
			{ Vocab.OWLDatatype.XSDLanguage,      () => new XSDLanguageDatatype(Vocab.OWLDatatype.XSDLanguage) },
			{ Vocab.OWLDatatype.XSDLong,          () => new XSDLongDatatype(Vocab.OWLDatatype.XSDLong) },
			{ Vocab.OWLDatatype.RDFLangString,    () => new RDFLangStringDatatype(Vocab.OWLDatatype.RDFLangString) },
			{ Vocab.OWLDatatype.RDFPlainLiteral,  () => new RDFPlainLiteralDatatype(Vocab.OWLDatatype.RDFPlainLiteral) },
			{ Vocab.OWLDatatype.RDFSLiteral,      () => new RDFLiteralDatatype(Vocab.OWLDatatype.RDFSLiteral) },
			{ Vocab.OWLDatatype.RDFXmlLiteral,    () => new RDFXMLLiteralDatatype(Vocab.OWLDatatype.RDFXmlLiteral) },
			{ Vocab.OWLDatatype.XSDAnyURI,        () => new XSDAnyURIDatatype(Vocab.OWLDatatype.XSDAnyURI) },
			{ Vocab.OWLDatatype.XSDBase64Binary,  () => new XSDBase64BinaryDatatype(Vocab.OWLDatatype.XSDBase64Binary) },
			{ Vocab.OWLDatatype.XSDDateTime,      () => new XSDDateTimeDatatype(Vocab.OWLDatatype.XSDDateTime) },
			{ Vocab.OWLDatatype.XSDDateTimeStamp, () => new XSDDateTimeStampDatatype(Vocab.OWLDatatype.XSDDateTimeStamp) },
			{ Vocab.OWLDatatype.XSDHexBinary,     () => new XSDHexBinaryDatatype(Vocab.OWLDatatype.XSDHexBinary) },
			{ Vocab.OWLDatatype.XSDName,          () => new XSDNameDatatype(Vocab.OWLDatatype.XSDName) },
			{ Vocab.OWLDatatype.XSDNCName,        () => new XSDNCNameDatatype(Vocab.OWLDatatype.XSDNCName) },
			{ Vocab.OWLDatatype.XSDNMToken,       () => new XSDNMTokenDatatype(Vocab.OWLDatatype.XSDNMToken) },
			{ Vocab.OWLDatatype.XSDNegativeInteger,    () => new XSDNegativeIntegerDatatype(Vocab.OWLDatatype.XSDNegativeInteger) },
			{ Vocab.OWLDatatype.XSDPositiveInteger,    () => new XSDPositiveIntegerDatatype(Vocab.OWLDatatype.XSDPositiveInteger) },
			{ Vocab.OWLDatatype.XSDNonNegativeInteger, () => new XSDNonNegativeIntegerDatatype(Vocab.OWLDatatype.XSDNonNegativeInteger) },
			{ Vocab.OWLDatatype.XSDNonPositiveInteger, () => new XSDNonPositiveIntegerDatatype(Vocab.OWLDatatype.XSDNonPositiveInteger) },
			{ Vocab.OWLDatatype.XSDNormalizedString,   () => new XSDNormalizedStringDatatype(Vocab.OWLDatatype.XSDNormalizedString) },
			{ Vocab.OWLDatatype.XSDShort,         () => new XSDShortDatatype(Vocab.OWLDatatype.XSDShort) },
			{ Vocab.OWLDatatype.XSDString,        () => new XSDStringDatatype(Vocab.OWLDatatype.XSDString) },
			{ Vocab.OWLDatatype.XSDToken,         () => new XSDTokenDatatype(Vocab.OWLDatatype.XSDToken) },
			{ Vocab.OWLDatatype.XSDUnsignedByte,  () => new XSDUnsignedByteDatatype(Vocab.OWLDatatype.XSDUnsignedByte) },
			{ Vocab.OWLDatatype.XSDUnsignedInt,   () => new XSDUnsignedIntDatatype(Vocab.OWLDatatype.XSDUnsignedInt) },
			{ Vocab.OWLDatatype.XSDUnsignedLong,  () => new XSDUnsignedLongDatatype(Vocab.OWLDatatype.XSDUnsignedLong) },
			{ Vocab.OWLDatatype.XSDUnsignedShort, () => new XSDUnsignedShortDatatype(Vocab.OWLDatatype.XSDUnsignedShort) },
			{ Common.Interned.Iris.GetOrAdd("http://www.w3.org/2002/07/owl#rational"), () => new OWLRationalDatatype(Common.Interned.Iris.GetOrAdd("http://www.w3.org/2002/07/owl#rational"))},
			{ Common.Interned.Iris.GetOrAdd("http://www.w3.org/2002/07/owl#real"), () => new OWLRealDatatype(Common.Interned.Iris.GetOrAdd("http://www.w3.org/2002/07/owl#real"))},
		};
	}
}
