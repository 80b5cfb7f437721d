using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac;
using Microsoft.Practices.Prism.Events;
using lanleLor.Base;
using lanleLor.Base.Help;
using lanleLor.Base.Interfaces;
using lanleLor.Communication;
using lanleLor.Communication.IoC;
using lanleLor.Configuration;
using lanleLor.Extensibility;
using lanleLor.SBus.ViewModels;
using lanleLor.Update;
using lanleLor.Update.Interfaces;
using Module = Autofac.Module;

namespace lanleLor.GUI
{
    /// <summary>
    /// Builds the tool's container: the core services (communication, update, S-bus, the feature
    /// modules), the shell's own services, the extensions manager and every extension found in the
    /// given assemblies.
    /// </summary>
    public static class Bootstrapper
    {
        /// <summary>The extension assemblies beside the program, as the classificator finds them.</summary>
        public static IEnumerable<Assembly> FindExtensionAssemblies(string programPath)
        {
            return (new AssemblyClassificator().GetPlugins(programPath) ?? Enumerable.Empty<string>()).Select(Assembly.LoadFrom);
        }

        /// <summary>The assembly's types; those that need an assembly this machine lacks (WPF under Mono) are left out.</summary>
        private static IEnumerable<System.Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null);
            }
        }

        private static bool IsExtension(System.Type type)
        {
            try
            {
                return typeof(IExtension).IsAssignableFrom(type) && !type.IsAbstract && !type.IsGenericTypeDefinition;
            }
            catch (TypeLoadException)
            {
                return false;
            }
        }

        public static IContainer BuildContainer(ISettingsManager settingsManager, IEnumerable<Assembly> extensionAssemblies, IEnumerable<Module> featureModules)
        {
            var builder = new ContainerBuilder();

            builder.RegisterInstance(settingsManager).As<ISettingsManager>();
            builder.RegisterType<EventAggregator>().As<IEventAggregator>().SingleInstance();
            builder.RegisterType<Branding>().As<IBranding>().SingleInstance();
            builder.RegisterType<DispatcherService>().As<IDispatcherService>().SingleInstance();
            // through a factory, so that the WPF message box type is loaded only when a box is shown
            builder.Register<IMessageBoxService>(c => new MessageBoxService(c.Resolve<IDispatcherService>())).SingleInstance();
            builder.RegisterType<CultureInformationProvider>().As<ICultureInformationProvider>().SingleInstance();
            builder.RegisterType<PathUtils>().As<IPathUtils>().SingleInstance();
            builder.RegisterType<RegisteredSimulatedDevices>().As<IRegisteredSimulatedDevices>().SingleInstance();
            builder.RegisterType<UIPresenter>().AsSelf().As<IUIPresenter>().SingleInstance();
            builder.RegisterType<MenuItemsManager>().AsSelf().As<IMenuItemsManager>().SingleInstance();
            builder.RegisterType<HelpUtils>().As<IHelpUtils>().SingleInstance();
            builder.RegisterType<HelpDisplayer>().AsSelf().As<IHelpDisplayer>().SingleInstance();
            builder.RegisterType<Base.Network.NetworkInterfacesInformationProvider>().As<INetworkInterfacesInformationProvider>().SingleInstance();

            // Communication (047): the bus access and the simulation access behind one ICommunication.
            builder.RegisterModule<CommunicationModule>();
            builder.RegisterType<ConnectionStatistics>().SingleInstance();
            builder.RegisterType<ValueLengthCalculator>().As<Communication.Interfaces.IValueLengthCalculator>().SingleInstance();
            builder.RegisterType<Falcon5DeviceAccess>().AsSelf().As<Base.Interfaces.Communication.IDeviceAccess>().SingleInstance();
            builder.RegisterType<SimulatedDeviceAccess>().SingleInstance();
            builder.RegisterType<ConnectionController>().AsSelf().As<IConnectionController>().SingleInstance();
            builder.Register(c => c.Resolve<IConnectionController>().CommunicationController).As<ICommunicationController>().SingleInstance();

            // Update (076)
            builder.RegisterType<UpdateConfiguration>().As<IUpdateConfiguration>().SingleInstance();
            builder.RegisterType<Update.UpdateDownloaders.HttpBasedUpdateDownloader>();
            builder.RegisterType<AssemblyFilter>().As<IAssemblyFilter>().SingleInstance();
            builder.RegisterType<LocalAssemblyProvider>().As<ILocalAssemblyProvider>().SingleInstance();
            builder.RegisterType<UpdateUtils>().SingleInstance();
            builder.RegisterType<ProcessRunner>().As<IProcessRunner>().SingleInstance();
            builder.RegisterType<StandaloneUpdateRunner>().SingleInstance();
            builder.RegisterType<lanleLor.Utils.Files.FileSystem>().As<lanleLor.Utils.IFileSystem>().SingleInstance();
            builder.RegisterType<UpdateValidator>().SingleInstance();
            builder.RegisterType<UpdateManager>().As<IUpdateManager>().SingleInstance();

            // S-bus editor (127), one screen per bus type.
            builder.RegisterType<SBusViewModel>();

            foreach (var module in featureModules)
                builder.RegisterModule(module);

            // Extensions (037 hosts them)
            builder.RegisterType<ExtensionsManager>().As<IExtensionsManager>().SingleInstance();
            foreach (var type in extensionAssemblies.SelectMany(LoadableTypes).Where(IsExtension))
                builder.RegisterType(type).As<IExtension>().SingleInstance();

            builder.RegisterType<MainViewModel>().SingleInstance();
            return builder.Build();
        }
    }
}
