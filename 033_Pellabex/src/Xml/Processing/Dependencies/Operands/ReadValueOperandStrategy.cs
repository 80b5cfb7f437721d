/*
 * Turns the current XML element into a literal operand whose value attribute is parsed according
 * to the operand type mapped from the element name.
 */
using System.Xml;
using Pellabex.Xml.Processing.Dependencies.Utils;

namespace Pellabex.Xml.Processing.Dependencies.Operands
{
    public class ReadValueOperandStrategy : IReadOperandStrategy
    {
        public IOperand ReadFromXml(XmlReader xmlReader)
        {
            // For element names containing "operand", this accepts exactly the types the
            // referenced strategy rejects; all others yield null.
            if (string.IsNullOrWhiteSpace(xmlReader.Name) ||
                !xmlReader.Name.Contains("operand") ||
                OperandsUtil.IsReferencedOperand(DependencyObjectMapper.MapOperandName(xmlReader.Name)))
            {
                return null;
            }

            return new Operand()
            {
                NodeName = xmlReader.Name,
                Type = DependencyObjectMapper.MapOperandName(xmlReader.Name),
                Value = OperandsUtil.ParseValue(DependencyObjectMapper.MapOperandName(xmlReader.Name), xmlReader.GetAttribute("value")),
            };
        }
    }
}
