/*
 * Creates an operator from the current XML node.
 */
using System.Xml;

namespace Pellabex.Xml.Processing.Dependencies
{
    public interface IOperatorFactory
    {
        IOperator Create(XmlReader xmlReader);
    }
}
