/*
 * Creates operands either from the current XML node or from a type and a value.
 */
using System.Xml;

namespace Pellabex.Xml.Processing.Dependencies
{
    public interface IOperandFactory
    {
        IOperand Create(XmlReader xmlReader);

        IOperand Create(OperandType type, object value);
    }
}
