/*
 * Registers this device's Autofac services on top of the base analog-device registrations. Each
 * service is registered per lifetime scope, so one device, one channel-information service and one
 * firmware updater are shared within a scope.
 */
using Autofac;
using lanleLor.AnalogDevice.IoC;
using lanleLor.Base;
using lanleLor.Calbevio.FirmwareUpdate;
using lanleLor.Calbevio.Model;
using lanleLor.Calbevio.ViewModels;
using lanleLor.Calbevio.Firmware;

namespace lanleLor.Calbevio.IoC
{
    internal class CalbevioModule : AnalogDeviceModuleBase<CalbevioDeviceDescriptor>
    {
        public CalbevioModule(DeviceInfo deviceInfo) : base(deviceInfo)
        {
        }

        protected override void Load(ContainerBuilder builder)
        {
            // The base registrations go first, so registrations added after them take precedence
            // for the same service.
            base.Load(builder);
            builder.RegisterType<FalconBootLoaderCommunication>().InstancePerLifetimeScope();
            builder.RegisterType<DemoBootLoaderCommunication>().InstancePerLifetimeScope();
            builder.RegisterType<BootLoaderCommunicationProvider>().As<IBootLoaderCommunicationProvider>().InstancePerLifetimeScope();
            builder.RegisterType<FirmwareGenerator>().As<IFirmwareTelegramGenerator>().InstancePerLifetimeScope();
            // Resolving either interface within a scope gives the same FirmwareUpdater instance.
            builder.RegisterType<FirmwareUpdater>().As<IFirmwareUpdater>().As<IFirmwareUpdateProgressLogger>().InstancePerLifetimeScope();
            builder.RegisterType<FirmwareProvider>().As<IFirmwareProvider>().InstancePerLifetimeScope();
            builder.RegisterType<FirmwareReader>().As<IFirmwareReader>().InstancePerLifetimeScope();
            // Resolving this service constructs the device, which immediately performs a
            // boot-loader version read.
            builder.RegisterType<CalbevioDevice>().As<ICalbevioDevice>().As<AnalogDevice.Model.IAnalogInputDeviceDescriptorProvider>().InstancePerLifetimeScope();
            builder.RegisterType<CalbevioExtensionViewModel>().InstancePerLifetimeScope();
            builder.RegisterType<CalbevioScallingService>().As<ICalbevioScallingService>().InstancePerLifetimeScope();
            builder.RegisterType<CalbevioChannelInformation>().As<ICalbevioChannelInformation>().InstancePerLifetimeScope();
            builder.RegisterType<CalbevioLogicInputRenderer>().As<ICalbevioLogicInputRenderer>().InstancePerLifetimeScope();
            builder.RegisterType<ChannelsListController>().As<IChannelsListController>().InstancePerLifetimeScope();
        }
    }
}
