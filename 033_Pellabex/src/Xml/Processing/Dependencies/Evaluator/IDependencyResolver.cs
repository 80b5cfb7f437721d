/*
 * Applies dependencies to a device description at several levels: channels with one function, a
 * channel once a function id is chosen, and single inputs or outputs.
 */
using Pellabex.Models;

namespace Pellabex.Xml.Processing.Dependencies.Evaluator
{
    public interface IDependencyResolver
    {
        void ResolveChannelsWithOneFunction(DeviceDescription deviceDescription);

        void ResolveChannel(DeviceDescription deviceDescription, Channel channel, string selectedFunctionId);

        void ResolveInput(DeviceDescription deviceDescription, Models.Function function, Input input);

        void ResolveOutput(DeviceDescription deviceDescription, Models.Function function, Output output);
    }
}
