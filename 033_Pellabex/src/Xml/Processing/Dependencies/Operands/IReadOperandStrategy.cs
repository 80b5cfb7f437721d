/*
 * Reads one operand from the current XML node.
 */
using System.Xml;

namespace Pellabex.Xml.Processing.Dependencies.Operands
{
    public interface IReadOperandStrategy
    {
        IOperand ReadFromXml(XmlReader xmlReader);
    }
}
