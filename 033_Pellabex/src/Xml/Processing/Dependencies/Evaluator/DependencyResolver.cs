/*
 * Links the channels, inputs and outputs of a device description to their Function and Dependency
 * objects by matching id and index strings. A dependency index of "0xFFFF" or null means none. An
 * index beginning with "0x80" is searched in the device-wide Dependencies list, while any other
 * input or output index is searched in the owning function's list. When no match exists, the
 * target's Dependency keeps whatever it held before.
 */
using System.Linq;
using Pellabex.Models;

namespace Pellabex.Xml.Processing.Dependencies.Evaluator
{
    /// <summary>
    /// This class is used to resolve references for dependencies
    /// </summary>
    public class DependencyResolver : IDependencyResolver
    {
        /// <summary>
        /// Channels with exactly one function reference are bound to it straight away; the others
        /// wait for ResolveChannel with the chosen function id.
        /// </summary>
        public void ResolveChannelsWithOneFunction(DeviceDescription deviceDescription)
        {
            foreach (Channel channel in deviceDescription.Channels)
            {
                if (channel.FunctionReferences.Count == 1)
                {
                    // First throws InvalidOperationException if the referenced id is missing from
                    // Functions.
                    Function function = deviceDescription.Functions.First(x =>
                        x.Id == channel.FunctionReferences.First().Id);
                    channel.Function = function;

                    ResolveChannelDependency(deviceDescription, channel);
                }
            }
        }

        public void ResolveChannel(DeviceDescription deviceDescription, Channel channel, string selectedFunctionId)
        {
            // These two ids select no function, so the channel is left unchanged.
            if (selectedFunctionId == "0xFFFF" || selectedFunctionId == "0x0000")
            {
                return;
            }
            Function function = deviceDescription.Functions.First(x => x.Id == selectedFunctionId);

            channel.Function = function;

            ResolveChannelDependency(deviceDescription, channel);
        }

        private void ResolveChannelDependency(DeviceDescription deviceDescription, Channel channel)
        {
            if (channel.DependencyIndex == "0xFFFF")
            {
                return;
            }

            // This check must run before StartsWith below, which would throw on null.
            if (channel.DependencyIndex == null)
            {
                return;
            }

            // Channel indexes that do not start with "0x80" are not looked up anywhere.
            if (channel.DependencyIndex.StartsWith("0x80"))
            {
                Dependency dependency = deviceDescription.Dependencies.FirstOrDefault(x => x.Index == channel.DependencyIndex);

                if (dependency != null)
                {
                    channel.Dependency = dependency;
                }
            }
        }

        public void ResolveInput(DeviceDescription deviceDescription, Function function, Input input)
        {
            if (input.DependencyIndex == "0xFFFF")
            {
                return;
            }

            if (input.DependencyIndex == null)
            {
                return;
            }

            if (input.DependencyIndex.StartsWith("0x80"))
            {
                Dependency dependency = deviceDescription.Dependencies.FirstOrDefault(x => x.Index == input.DependencyIndex);

                if (dependency != null)
                {
                    input.Dependency = dependency;
                }
            }
            else
            {
                // A local index is searched only among the dependencies of the function passed in,
                // so function must not be null for such indexes.
                Dependency dependency = function.Dependencies.FirstOrDefault(x => x.Index == input.DependencyIndex);

                if (dependency != null)
                {
                    input.Dependency = dependency;
                }
            }
        }

        /// <summary>
        /// Uses the same lookup rules as ResolveInput, applied to an output.
        /// </summary>
        public void ResolveOutput(DeviceDescription deviceDescription, Function function, Output output)
        {
            if (output.DependencyIndex == "0xFFFF")
            {
                return;
            }

            if (output.DependencyIndex == null)
            {
                return;
            }

            if (output.DependencyIndex.StartsWith("0x80"))
            {
                Dependency dependency = deviceDescription.Dependencies.FirstOrDefault(x => x.Index == output.DependencyIndex);

                if (dependency != null)
                {
                    output.Dependency = dependency;
                }
            }
            else
            {
                Dependency dependency = function.Dependencies.FirstOrDefault(x => x.Index == output.DependencyIndex);

                if (dependency != null)
                {
                    output.Dependency = dependency;
                }
            }
        }
    }
}
