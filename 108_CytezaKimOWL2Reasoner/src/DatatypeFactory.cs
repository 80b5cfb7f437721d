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
			if (Mapping.TryGetValue(dataTypeIri, out var factory))
			{
				return factory();
			}

			return new UndefinedDatatype(dataTypeIri);
		}

		private static readonly IReadOnlyDictionary<Iri, Func<IOWLDatatype>> Mapping = new Dictionary<Iri, Func<IOWLDatatype>>
		{
			// OWL2 DataRanges
			{ OWLDatatype.XSDInteger,       () => new XSDIntegerDatatype(OWLDatatype.XSDInteger) },
			{ OWLDatatype.XSDBoolean,       () => new XSDBooleanDatatype(OWLDatatype.XSDBoolean) },
			{ OWLDatatype.XSDByte,          () => new XSDByteDatatype(OWLDatatype.XSDByte) },
			{ OWLDatatype.XSDDecimal,       () => new XSDDecimalDatatype(OWLDatatype.XSDDecimal) },
			{ OWLDatatype.XSDDouble,        () => new XSDDoubleDatatype(OWLDatatype.XSDDouble) },
			{ OWLDatatype.XSDFloat,         () => new XSDFloatDatatype(OWLDatatype.XSDFloat) },
			{ OWLDatatype.XSDInt,           () => new XSDIntDatatype(OWLDatatype.XSDInt) },
			{ OWLDatatype.XSDLanguage,      () => new XSDLanguageDatatype(OWLDatatype.XSDLanguage) },
			{ OWLDatatype.XSDLong,          () => new XSDLongDatatype(OWLDatatype.XSDLong) },
			{ OWLDatatype.RDFLangString,    () => new RDFLangStringDatatype(OWLDatatype.RDFLangString) },
			{ OWLDatatype.RDFPlainLiteral,  () => new RDFPlainLiteralDatatype(OWLDatatype.RDFPlainLiteral) },
			{ OWLDatatype.RDFSLiteral,      () => new RDFLiteralDatatype(OWLDatatype.RDFSLiteral) },
			{ OWLDatatype.RDFXmlLiteral,    () => new RDFXMLLiteralDatatype(OWLDatatype.RDFXmlLiteral) },
			{ OWLDatatype.XSDAnyURI,        () => new XSDAnyURIDatatype(OWLDatatype.XSDAnyURI) },
			{ OWLDatatype.XSDBase64Binary,  () => new XSDBase64BinaryDatatype(OWLDatatype.XSDBase64Binary) },
			{ OWLDatatype.XSDDateTime,      () => new XSDDateTimeDatatype(OWLDatatype.XSDDateTime) },
			{ OWLDatatype.XSDDateTimeStamp, () => new XSDDateTimeStampDatatype(OWLDatatype.XSDDateTimeStamp) },
			{ OWLDatatype.XSDHexBinary,     () => new XSDHexBinaryDatatype(OWLDatatype.XSDHexBinary) },
			{ OWLDatatype.XSDName,          () => new XSDNameDatatype(OWLDatatype.XSDName) },
			{ OWLDatatype.XSDNCName,        () => new XSDNCNameDatatype(OWLDatatype.XSDNCName) },
			{ OWLDatatype.XSDNMToken,       () => new XSDNMTokenDatatype(OWLDatatype.XSDNMToken) },
			{ OWLDatatype.XSDNegativeInteger,    () => new XSDNegativeIntegerDatatype(OWLDatatype.XSDNegativeInteger) },
			{ OWLDatatype.XSDPositiveInteger,    () => new XSDPositiveIntegerDatatype(OWLDatatype.XSDPositiveInteger) },
			{ OWLDatatype.XSDNonNegativeInteger, () => new XSDNonNegativeIntegerDatatype(OWLDatatype.XSDNonNegativeInteger) },
			{ OWLDatatype.XSDNonPositiveInteger, () => new XSDNonPositiveIntegerDatatype(OWLDatatype.XSDNonPositiveInteger) },
			{ OWLDatatype.XSDNormalizedString,   () => new XSDNormalizedStringDatatype(OWLDatatype.XSDNormalizedString) },
			{ OWLDatatype.XSDShort,         () => new XSDShortDatatype(OWLDatatype.XSDShort) },
			{ OWLDatatype.XSDString,        () => new XSDStringDatatype(OWLDatatype.XSDString) },
			{ OWLDatatype.XSDToken,         () => new XSDTokenDatatype(OWLDatatype.XSDToken) },
			{ OWLDatatype.XSDUnsignedByte,  () => new XSDUnsignedByteDatatype(OWLDatatype.XSDUnsignedByte) },
			{ OWLDatatype.XSDUnsignedInt,   () => new XSDUnsignedIntDatatype(OWLDatatype.XSDUnsignedInt) },
			{ OWLDatatype.XSDUnsignedLong,  () => new XSDUnsignedLongDatatype(OWLDatatype.XSDUnsignedLong) },
			{ OWLDatatype.XSDUnsignedShort, () => new XSDUnsignedShortDatatype(OWLDatatype.XSDUnsignedShort) },
			{ Interned.Iris.GetOrAdd("http://www.w3.org/2002/07/owl#rational"), () => new OWLRationalDatatype(Interned.Iris.GetOrAdd("http://www.w3.org/2002/07/owl#rational"))},
			{ Interned.Iris.GetOrAdd("http://www.w3.org/2002/07/owl#real"), () => new OWLRealDatatype(Interned.Iris.GetOrAdd("http://www.w3.org/2002/07/owl#real"))},
		};
	}
}
