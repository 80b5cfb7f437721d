/*
 * Maps OWL2 XSD and RDF datatypes onto NativeTypes values by visitor double dispatch. Each Visit
 * overload handles one datatype interface and writes a single NativeTypes value into NativeType.
 * Nothing else is computed, so a caller runs a visit and then reads NativeType. One instance can
 * be reused, and each visit overwrites the previous result.
 */
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;
using Cyteza.Kim.OWL2Reasoner.DataTypes;
using Cyteza.Kim.OWL2Reasoner.DataTypes.Visitor;

namespace Cyteza.Kim.KimParsing.Visitors
{
    public class DatatypeVisitor : IDatatypeVisitor
    {
        /// <summary>
        /// Holds the result of the most recent Visit only; before any visit it is
        /// default(NativeTypes), and the setter stays private so only the Visit overloads change
        /// it.
        /// </summary>
        public NativeTypes NativeType { get; private set; }

        public void Visit(IXSDByteDatatype element)
        {
            NativeType = NativeTypes.SByte;
        }

        public void Visit(IXSDUnsignedByteDatatype element)
        {
            NativeType = NativeTypes.Byte;
        }

        public void Visit(IXSDShortDatatype element)
        {
            NativeType = NativeTypes.Int16;
        }

        public void Visit(IXSDUnsignedShortDatatype element)
        {
            NativeType = NativeTypes.UInt16;
        }

        /// <summary>
        /// Both the unbounded xsd:integer and the 32-bit xsd:int map to Int32, so they give
        /// identical results here.
        /// </summary>
        public void Visit(IXSDIntegerDatatype element)
        {
            NativeType = NativeTypes.Int32;
        }

        public void Visit(IXSDIntDatatype element)
        {
            NativeType = NativeTypes.Int32;
        }

        public void Visit(IXSDUnsignedIntDatatype element)
        {
            NativeType = NativeTypes.Uint32;
        }

        public void Visit(IXSDLongDatatype element)
        {
            NativeType = NativeTypes.Int64;
        }

        public void Visit(IXSDUnsignedLongDatatype element)
        {
            NativeType = NativeTypes.UInt64;
        }

        public void Visit(IXSDStringDatatype element)
        {
            NativeType = NativeTypes.String;
        }

        public void Visit(IXSDDoubleDatatype element)
        {
            NativeType = NativeTypes.Double;
        }

        public void Visit(IXSDFloatDatatype element)
        {
            NativeType = NativeTypes.Float;
        }

        /// <summary>
        /// xsd:decimal maps to Double, the same NativeTypes value as xsd:double.
        /// </summary>
        public void Visit(IXSDDecimalDatatype element)
        {
            NativeType = NativeTypes.Double;
        }		

        public void Visit(IXSDBooleanDatatype element)
        {
            NativeType = NativeTypes.Bool;
        }

        public void Visit(IXSDDateTimeDatatype element)
        {
            NativeType = NativeTypes.DateTime;
        }

        /// <summary>
        /// The plain literal, literal and language-string RDF datatypes all map to LangString, so
        /// the result does not tell them apart.
        /// </summary>
        public void Visit(IRDFPlainLiteralDatatype element)
        {
            NativeType = NativeTypes.LangString;
        }

        public void Visit(IRDFLiteralDatatype element)
        {
            NativeType = NativeTypes.LangString;
        }

        public void Visit(IRDFLangStringDatatype element)
        {
            NativeType = NativeTypes.LangString;
        }
    }
}
