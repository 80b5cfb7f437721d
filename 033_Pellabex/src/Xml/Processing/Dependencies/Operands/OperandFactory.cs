/*
 * Builds operands either from the XML element the reader is on or directly from a type and value.
 * The element name is mapped to an OperandType; referenced types get the referenced-reading
 * strategy and all others get the value-reading strategy. Either strategy returns null for an
 * element it rejects.
 */
using System.Xml;
using Pellabex.Xml.Processing.Dependencies.Utils;

namespace Pellabex.Xml.Processing.Dependencies.Operands
{
    public class OperandFactory : IOperandFactory
    {
        public IOperand Create(XmlReader xmlReader)
        {
            IReadOperandStrategy readOperandStrategy = IsReferencedOperand(xmlReader) ? 
                                                                                        (IReadOperandStrategy)new ReadReferencedOperandStrategy() : 
                                                                                         new ReadValueOperandStrategy();
            return readOperandStrategy.ReadFromXml(xmlReader);
        }

        private bool IsReferencedOperand(XmlReader xmlReader)
        {
            return OperandsUtil.IsReferencedOperand(DependencyObjectMapper.MapOperandName(xmlReader.Name));
        }

        public IOperand Create(OperandType type, object value) => new Operand(type, value);
    }
}
