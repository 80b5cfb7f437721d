/*
 * Turns the current XML element into a referenced operand, taking its index and channelIndex
 * attributes as strings and leaving Value empty for the index evaluator to fill.
 */
using System.Xml;
using Pellabex.Xml.Processing.Dependencies.Utils;

namespace Pellabex.Xml.Processing.Dependencies.Operands
{
    public class ReadReferencedOperandStrategy : IReadOperandStrategy
    {
        public IOperand ReadFromXml(XmlReader xmlReader)
        {
            // Elements with a blank name, without "operand" in the name (case-sensitive), or of a
            // non-referenced type yield null.
            if (string.IsNullOrWhiteSpace(xmlReader.Name) || 
                !xmlReader.Name.Contains("operand") ||
                !OperandsUtil.IsReferencedOperand(DependencyObjectMapper.MapOperandName(xmlReader.Name)))
            {
                return null;
            }

            OperandType type = DependencyObjectMapper.MapOperandName(xmlReader.Name);

            return new Operand()
            {
                NodeName = xmlReader.Name,
                Type = type,
                IsReferenced = true,
                Index = xmlReader.GetAttribute("index"),
                ChannelIndex = xmlReader.GetAttribute("channelIndex")
            };
        }
    }
}
