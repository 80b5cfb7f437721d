/*
 * Decides whether a channel's input or output is enabled by evaluating its dependency expression.
 * Both methods fetch the dependency from the provider's current device description, fill
 * referenced operands with live parameter values through the index evaluator, and then evaluate
 * the expression with a new DependencyEvaluator. The fill step must come first, because evaluation
 * reads the values it writes into the shared Dependency object.
 */
using Pellabex.Communication.Requests;
using Pellabex.Interfaces;
using Pellabex.Models;
using Pellabex.Xml.Processing.Dependencies.Utils;

namespace Pellabex.Xml.Processing.Dependencies.Evaluator
{
    public class DependencyChecker : IDependencyChecker
    {
        private readonly IDeviceDescriptionProvider _deviceDescriptionProvider;
        private readonly IDependencyIndexEvaluator _dependencyIndexEvaluator;
        public DependencyChecker(IDeviceDescriptionProvider deviceDescriptionProvider, 
                                 IDependencyIndexEvaluator dependencyIndexEvaluator)
        {
            _deviceDescriptionProvider = deviceDescriptionProvider;
            _dependencyIndexEvaluator = dependencyIndexEvaluator;
        }
        public bool IsInputEnabled(ushort channelIndex, string inputHandle)
        {
            Dependency dependency = DeviceDescriptionUtil.GetInputDependency(_deviceDescriptionProvider.DeviceDescription,channelIndex, inputHandle);

            // An input with no dependency is enabled unconditionally.
            if (dependency is null)
            {
                return true;
            }

            _dependencyIndexEvaluator.EvaluateParameter(_deviceDescriptionProvider.DeviceDescription, dependency, channelIndex);

            // A new evaluator is created for each call, and it keeps no state between evaluations.
            IDependencyEvaluator depEvaluator = new DependencyEvaluator();
            return depEvaluator.Evaluate(dependency.DependencyInfo);
        }

        public bool IsOutputEnabled(ushort channelIndex, string outputHandle)
        {
            Dependency dependency = DeviceDescriptionUtil.GetOutputDependency(_deviceDescriptionProvider.DeviceDescription, channelIndex, outputHandle);

            // The same rule applies as for inputs: without a dependency, the output is enabled.
            if (dependency is null)
            {
                return true;
            }

            _dependencyIndexEvaluator.EvaluateParameter(_deviceDescriptionProvider.DeviceDescription, dependency, channelIndex);

            IDependencyEvaluator depEvaluator = new DependencyEvaluator();
            return depEvaluator.Evaluate(dependency.DependencyInfo);
        }
    }
}
