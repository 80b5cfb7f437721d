/*
 * Fills every referenced operand of a dependency with a value fetched through the parameter
 * resolver for the channel being checked, and leaves literal operands alone. The values are
 * written into the operand objects themselves, so they stay until the next fill.
 */
using System;

namespace Pellabex.Xml.Processing.Dependencies.Evaluator
{
    public class DependencyIndexEvaluator : IDependencyIndexEvaluator
    {
        private readonly IParameterResolver _parameterResolver;

        public DependencyIndexEvaluator(IParameterResolver parameterResolver)
        {
            _parameterResolver = parameterResolver;
        }
        public void EvaluateParameter(Models.DeviceDescription deviceDescription, 
                                      Models.Dependency dependency,
                                      ushort channelIndex)
        {
            foreach (IDependencyObject dependencyObject in dependency.DependencyInfo.DependencyObjects)
            {
                if (dependencyObject is IOperand operand && operand.IsReferenced)
                {
                    // A referenced operand with a blank Index cannot be resolved, so evaluation
                    // stops with an exception.
                    if (string.IsNullOrWhiteSpace(operand.Index))
                    {
                        throw new ArgumentNullException(
                            $"Can't get value for operand with channel:{channelIndex}, Index:{operand.Index}.");
                    }

                    object value = _parameterResolver.Resolve(operand, channelIndex, deviceDescription);
                    operand.SetValue(value);
                }
            }
        }
    }
}
