using System.Linq;
using Autofac;
using Autofac.Core;
using Autofac.Core.Registration;
using Autofac.Core.Resolving.Pipeline;
using lanleLor.Base.Interfaces;

namespace DeviceToolExtensions.Tests
{
    /// <summary>
    /// For a test host without WPF: nothing implementing IMessageBoxService can be loaded under Mono
    /// (the interface speaks in WPF's MessageBox types), so every component that asks for one is given
    /// none. The NGFC extensions use theirs only to report a failed communication.
    /// </summary>
    internal class NoMessageBoxes : Module
    {
        protected override void AttachToComponentRegistration(IComponentRegistryBuilder componentRegistry, IComponentRegistration registration)
        {
            registration.PipelineBuilding += (sender, pipeline) =>
                pipeline.Use(PipelinePhase.ParameterSelection, (context, next) =>
                {
                    context.ChangeParameters(context.Parameters.Concat(new Parameter[] { new TypedParameter(typeof(IMessageBoxService), null) }));
                    next(context);
                });
        }
    }
}
