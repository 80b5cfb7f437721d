/*
 * Wires up discovery, device communication, firmware lookup and update, raw-data access,
 * unicast-group colouring and the IP view models in one Autofac module. Every registration uses
 * SingleInstance, so each service resolves to one object per container. Components that depend on
 * one another therefore all receive the same shared instances. Some registrations use the concrete
 * type itself as the service and must be resolved by that type. Three examples are the UDP client
 * pool keyed by IPEndPoint, IpDiscoveryViewModel and IpFirmwareUpdatesViewModel.
 * IpDiscoveryViewModel is exposed as both IConnectionTypeViewModel and ISupportedDevicesContainer,
 * so both interfaces point at one shared object.
 */
using Autofac;
using lanleLor.Ip.Communication;
using lanleLor.Ip.Devices.FirmwareUpdaters;
using lanleLor.Ip.Firmware;
using lanleLor.Ip.Branding;
using lanleLor.Ip.Helpers;
using lanleLor.Ip.Interfaces;
using lanleLor.Ip.IPDiscoverers;
using lanleLor.Ip.IPRS30;
using lanleLor.Ip.IPRS30.Interfaces;
using lanleLor.Ip.CYTEZAStandardSearch;
using lanleLor.Ip.RawData;
using lanleLor.Ip.ViewModels;
using lanleLor.Ip.ViewModels.FirmwareUpdate;
using lanleLor.Ip.ViewModels.Unicast;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.ViewModels;
using lanleLor.Utils;
using lanleLor.Utils.Firewall;
using lanleLor.Utils.Pool;

namespace lanleLor.Ip.IoC
{
  public class IPModule : Module
  {
    protected override void Load(ContainerBuilder builder)
    {
      // Discoveries
      builder.RegisterType<AbbipDiscoverer>().As<IIpDiscoverer>().SingleInstance();
      // Three discoverers share the IIpDiscoverer service. Resolving IEnumerable<IIpDiscoverer>
      // yields all three. Resolving a single IIpDiscoverer gives the last one registered,
      // CaterpillarDiscoverer, so registration order matters here.
      builder.RegisterType<CytezaDiscoverer>().As<IIpDiscoverer>().SingleInstance();
      builder.RegisterType<CaterpillarDiscoverer>().As<IIpDiscoverer>().SingleInstance();
      builder.RegisterType<DiscoveryService>().As<IDiscoveryService>().SingleInstance();
      builder.RegisterType<DeviceFactory>().As<IDeviceFactory>().SingleInstance();
      builder.RegisterType<DiscovererFactory>().As<IDiscovererFactory>().SingleInstance();

      // Communication
      builder.RegisterType<IPDeviceCommunicationFactory>().As<IIPDeviceCommunicationFactory>().SingleInstance();

      // Firmware
      builder.RegisterType<FirmwareFactory>().As<IFirmwareFactory>().SingleInstance();
      builder.RegisterType<FirmwareFinderManager>().As<IFirmwareFinderManager>().SingleInstance();
      builder.RegisterType<FirmwareListLoader>().As<IFirmwareListLoader>().SingleInstance();
      // One registration serves two interfaces, so IFirmwareProvider and IFirmwareChecker resolve
      // to the same FirmwareProvider object.
      builder.RegisterType<FirmwareProvider>().As<IFirmwareProvider>().As<IFirmwareChecker>().SingleInstance();

      builder.RegisterType<FirewallIssueReporter>().As<IFirewallIssueReporter>().SingleInstance();

      // Sender resources pool
      builder.RegisterType<ThreadSafeMultipleResourcesPool<System.Net.IPEndPoint, IUdpCustomClient>>()
             .As<IResourcesPool<System.Net.IPEndPoint, IUdpCustomClient>>()
             .SingleInstance();

      // Time
      builder.RegisterType<DefaultSleepService>().As<ISleepService>().SingleInstance();
      // ColorSequence is registered under its concrete type, which is how
      // UnicastGroupNameToColorMapper requests it. The single instance means there is one colour
      // order for the whole application.
      builder.RegisterType<ColorSequence>().SingleInstance();
      builder.RegisterType<UnicastGroupNameToColorMapper>().As<IUnicastGroupNameToColorMapper>().SingleInstance();            
      builder.RegisterType<UnicastGroupManager>().As<IUnicastGroupManager>().SingleInstance();

      // These three are registered as self types without interfaces; consumers must ask for the
      // concrete classes.
      builder.RegisterType<IpDeviceViewModelFactory>().SingleInstance();
      builder.RegisterType<ConfigurationViewModelBuilder>().SingleInstance();
      builder.RegisterType<UnicastGroupViewModelsCollection>().SingleInstance();
      
      // Raw data
      builder.RegisterType<RawDataFactory>().As<IRawDataFactory>().SingleInstance();
      // Iprs3xxOperationsFactory is the only implementation of IOperationsFactory registered in
      // this module.
      builder.RegisterType<Iprs3xxOperationsFactory>().As<IOperationsFactory>().SingleInstance();

      // Firmware update
      builder.RegisterType<FirmwareUpdaterProvider>().As<IFirmwareUpdaterProvider>().SingleInstance();
      // The batch and XML-RPC updaters are singletons, so any state they hold is shared by every
      // caller.
      builder.RegisterType<BatchFirmwareUpdater>().As<IBatchFirmwareUpdater>().SingleInstance();
      builder.RegisterType<XmlRpcFirmwareUpdater>().As<IXmlRpcFirmwareUpdater>().SingleInstance();

      // Ip
      builder.RegisterType<IpDiscoveryViewModel>().As<IConnectionTypeViewModel>().As<ISupportedDevicesContainer>().SingleInstance();

      // Firmware updates
      builder.RegisterType<IpFirmwareUpdatesViewModel>().As<IUpdatesTab>().SingleInstance();

      builder.RegisterType<FirmwareUpdateNotificationReceiverHttpHostFactory>().As<IFirmwareUpdateNotificationReceiverHttpHostFactory>().SingleInstance();
      // Both the firewall checker and the notification host factory are shared single instances.
      builder.RegisterType<FirewallChecker>().As<IFirewallChecker>().SingleInstance();

      // Supported devices
      builder.RegisterType<SupportedDevicesManager>().As<ISupportedDevicesManager>().SingleInstance();

      // Misc
      builder.RegisterType<DeviceTypeRenderer>().As<IDeviceTypeRenderer>().SingleInstance();

      // Ignored firmwares
      builder.RegisterType<IgnoredFirmwaresManager>().As<IIgnoredFirmwaresManager>().SingleInstance();
      builder.RegisterType<Filter>().As<IFilter>().SingleInstance();
      // Runs the base Module.Load after all registrations are added.
      base.Load(builder);
    }
  }
}
