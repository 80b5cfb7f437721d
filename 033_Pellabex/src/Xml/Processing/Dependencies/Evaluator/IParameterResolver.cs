/*
 * Finds the value that an operand refers to for a channel in a device description, returned
 * untyped as object.
 */
using Pellabex.Models;
using Pellabex.Xml.Processing.Dependencies;
using Pellabex.Xml.Processing.Dependencies.Operands;

namespace Pellabex.Xml.Processing.Dependencies.Evaluator
{
    public interface IParameterResolver
    {
        object Resolve(IOperand operand, ushort channel, DeviceDescription deviceDescription);
    }
}
