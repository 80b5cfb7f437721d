/*
 * Registers the weather station's services with Autofac on top of the shared analog device
 * registrations, which are loaded first. Every registration lives per lifetime scope. One scope
 * therefore holds one device together with its own bootloader, firmware, scaling, channel
 * information and view model instances, and everything resolved in that scope shares them.
 */
using Autofac;
using Extension.Calbevio.Firmware;
using Extension.Calbevio.FirmwareUpdate;
using Extension.Calbevio.Model;
using Extension.Calbevio.ViewModels;
using lanleLor.AnalogDevice;
using lanleLor.AnalogDevice.IoC;
using lanleLor.AnalogDevice.Model;
using lanleLor.Base;
using IFirmwareReader = Extension.Calbevio.Firmware.IFirmwareReader;

namespace Extension.Calbevio.IoC
{
    internal class CalbevioModule : AnalogDeviceModuleBase<CalbevioDeviceDescriptor>
    {
        public CalbevioModule(DeviceInfo deviceInfo) : base(deviceInfo)
        {
        }

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // Both bootloader communications are registered only under their concrete types.
            builder.RegisterType<FalconBootLoaderCommunication>().InstancePerLifetimeScope();
            builder.RegisterType<DemoBootLoaderCommunication>().InstancePerLifetimeScope();
            builder.RegisterType<BootLoaderCommunicationProvider>().As<IBootLoaderCommunicationProvider>().InstancePerLifetimeScope();
            builder.RegisterType<FirmwareGenerator>().As<IFirmwareTelegramGenerator>().InstancePerLifetimeScope();
            // One instance per scope serves as both the updater and the progress logger.
            builder.RegisterType<FirmwareUpdater>().As<IFirmwareUpdater>().As<IFirmwareUpdateProgressLogger>().InstancePerLifetimeScope();
            builder.RegisterType<FirmwareProvider>().As<IFirmwareProvider>().InstancePerLifetimeScope();
            builder.RegisterType<FirmwareReader>().As<IFirmwareReader>().InstancePerLifetimeScope();

            // The same device instance also serves as the descriptor provider.
            builder.RegisterType<CalbevioDevice>().As<ICalbevioDevice>().As<IAnalogInputDeviceDescriptorProvider>().InstancePerLifetimeScope();

            builder.RegisterType<CalbevioExtensionViewModel>().InstancePerLifetimeScope();

            builder.RegisterType<CalbevioScallingService>().As<ICalbevioScallingService>().InstancePerLifetimeScope();
            builder.RegisterType<CalbevioChannelInformation>().As<ICalbevioChannelInformation>().InstancePerLifetimeScope();
            builder.RegisterType<CalbevioLogicInputRenderer>().As<ICalbevioLogicInputRenderer>().InstancePerLifetimeScope();
            builder.RegisterType<ChannelsListController>().As<IChannelsListController>().InstancePerLifetimeScope();
        }
    }
}
