/*
 * Autofac module that registers the communication services, each as a single shared instance per
 * container.
 */
using Autofac;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Communication.Impl;
using lanleLor.Communication.Interfaces;
using lanleLor.CommunicationModel;

namespace lanleLor.Communication.IoC
{
    public class CommunicationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // PreserveExistingDefaults keeps an earlier registration for the same service as the
            // default, so this one applies only when nothing else was registered.
            builder.RegisterType<Communication>().PreserveExistingDefaults().As<ICommunication>().SingleInstance();
            // Hands out the static TimeDrivenCommandQueue.Instance, the same queue that
            // DirectReadOperation enqueues to directly.
            builder.Register(c => TimeDrivenCommandQueue.Instance).PreserveExistingDefaults().As<
                ITimeDrivenCommandQueue<ICommunicationCommand>>().SingleInstance();
            builder.RegisterType<ConfiguredConnectionsProvider>().As<IConfiguredConnectionsProvider>().SingleInstance();
            builder.RegisterType<ConfiguredConnectionsStorage>().As<IConfiguredConnectionsStorage>().SingleInstance();
            builder.RegisterType<ConnectionsScanner>().As<IConnectionsScanner>().SingleInstance();
            // ConnectionsManagerService is exposed only as IConnectionsManagerService, so its
            // IConnectionsScanner dependency resolves to ConnectionsScanner rather than to itself.
            builder.RegisterType<ConnectionsManagerService>().As<IConnectionsManagerService>().SingleInstance();
            builder.RegisterType<SelectedConnectionManager>().As<ISelectedConnectionManager>().SingleInstance();
            base.Load(builder);
        }
    }
}
