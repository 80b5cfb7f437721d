/*
 * IDependencyChecker tells whether a channel's input or output, named by handle, is enabled.
 * IDependencyEvaluator reduces one DependencyInfo to true or false.
 */
using Pellabex.Models;

namespace Pellabex.Xml.Processing.Dependencies.Evaluator
{
    public interface IDependencyChecker
    {
        bool IsInputEnabled(ushort channelIndex, string inputHandle);

        bool IsOutputEnabled(ushort channelIndex, string outputHandle);
    }

    public interface IDependencyEvaluator
    {
        bool Evaluate(DependencyInfo dependencyInfo);
    }
}
