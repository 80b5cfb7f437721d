/*
 * The built-in datatypes of OWL 2; each interface derives from the datatype it restricts in the XSD
 * type hierarchy, so a datatype is an instance of its base types' interfaces.
 */
namespace Cyteza.Kim.OWL2Reasoner.DataTypes
{
    public interface IRDFLiteralDatatype : IOWLDatatype { }
    public interface IRDFPlainLiteralDatatype : IOWLDatatype { }
    public interface IRDFLangStringDatatype : IOWLDatatype { }
    public interface IRDFXMLLiteralDatatype : IOWLDatatype { }
    public interface IOWLRealDatatype : IOWLDatatype { }
    public interface IOWLRationalDatatype : IOWLRealDatatype { }
    public interface IOWLUndefinedDatatype : IOWLDatatype { }

    public interface IXSDStringDatatype : IOWLDatatype { }
    public interface IXSDNormalizedStringDatatype : IXSDStringDatatype { }
    public interface IXSDTokenDatatype : IXSDNormalizedStringDatatype { }
    public interface IXSDLanguageDatatype : IXSDTokenDatatype { }
    public interface IXSDNameDatatype : IXSDTokenDatatype { }
    public interface IXSDNCNameDatatype : IXSDNameDatatype { }
    public interface IXSDNMTokenDatatype : IXSDTokenDatatype { }

    public interface IXSDDecimalDatatype : IOWLDatatype { }
    public interface IXSDIntegerDatatype : IXSDDecimalDatatype { }
    public interface IXSDNonNegativeIntegerDatatype : IXSDIntegerDatatype { }
    public interface IXSDNonPositiveIntegerDatatype : IXSDIntegerDatatype { }
    public interface IXSDPositiveIntegerDatatype : IXSDNonNegativeIntegerDatatype { }
    public interface IXSDNegativeIntegerDatatype : IXSDNonPositiveIntegerDatatype { }
    public interface IXSDLongDatatype : IXSDIntegerDatatype { }
    public interface IXSDIntDatatype : IXSDLongDatatype { }
    public interface IXSDShortDatatype : IXSDIntDatatype { }
    public interface IXSDByteDatatype : IXSDShortDatatype { }
    public interface IXSDUnsignedLongDatatype : IXSDNonNegativeIntegerDatatype { }
    public interface IXSDUnsignedIntDatatype : IXSDUnsignedLongDatatype { }
    public interface IXSDUnsignedShortDatatype : IXSDUnsignedIntDatatype { }
    public interface IXSDUnsignedByteDatatype : IXSDUnsignedShortDatatype { }

    public interface IXSDDoubleDatatype : IOWLDatatype { }
    public interface IXSDFloatDatatype : IOWLDatatype { }
    public interface IXSDBooleanDatatype : IOWLDatatype { }
    public interface IXSDHexBinaryDatatype : IOWLDatatype { }
    public interface IXSDBase64BinaryDatatype : IOWLDatatype { }
    public interface IXSDAnyURIDatatype : IOWLDatatype { }
    public interface IXSDDateTimeDatatype : IOWLDatatype { }
    public interface IXSDDateTimeStampDatatype : IXSDDateTimeDatatype { }
}
