/*
 * Double dispatch over the built-in datatypes: each datatype's Accept calls the Visit overload of
 * its most specific interface.
 */
namespace Cyteza.Kim.OWL2Reasoner.DataTypes.Visitor
{
    public interface IDatatypeVisitor
    {
        void Visit(IXSDByteDatatype element);
        void Visit(IXSDUnsignedByteDatatype element);
        void Visit(IXSDShortDatatype element);
        void Visit(IXSDUnsignedShortDatatype element);
        void Visit(IXSDIntegerDatatype element);
        void Visit(IXSDIntDatatype element);
        void Visit(IXSDUnsignedIntDatatype element);
        void Visit(IXSDLongDatatype element);
        void Visit(IXSDUnsignedLongDatatype element);
        void Visit(IXSDStringDatatype element);
        void Visit(IXSDDoubleDatatype element);
        void Visit(IXSDFloatDatatype element);
        void Visit(IXSDDecimalDatatype element);
        void Visit(IXSDBooleanDatatype element);
        void Visit(IXSDDateTimeDatatype element);
        void Visit(IRDFPlainLiteralDatatype element);
        void Visit(IRDFLiteralDatatype element);
        void Visit(IRDFLangStringDatatype element);
    }
}
