/*
 * Evaluates one dependency for a channel against a device description; because it returns nothing,
 * its result goes into the objects passed in.
 */
using Pellabex.Models;
using Pellabex.Xml.Processing.Dependencies;
using Pellabex.Xml.Processing.Dependencies.Operands;

namespace Pellabex.Xml.Processing.Dependencies.Evaluator
{
    public interface IDependencyIndexEvaluator
    {
        void EvaluateParameter(DeviceDescription deviceDescription, Pellabex.Models.Dependency dependency, ushort channelIndex);
    }
}
