using Autofac;
using lanleLor.AnalogDevice.Interfaces;
using lanleLor.AnalogDevice.Model;
using lanleLor.Base;

namespace lanleLor.AnalogDevice.IoC
{
    /// <summary>The registrations every analog device extension's scope shares: its description and the conversion service.</summary>
    public abstract class AnalogDeviceModuleBase<T> : Module where T : IAnalogDeviceDescriptor, new()
    {
        protected AnalogDeviceModuleBase(DeviceInfo deviceInfo)
        {
            DeviceInfo = deviceInfo;
        }

        protected DeviceInfo DeviceInfo { get; }

        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterInstance(DeviceInfo);
            builder.RegisterType<T>().As<IAnalogDeviceDescriptor>().InstancePerLifetimeScope();
            builder.RegisterType<ConversionService>().As<IConversionService>().InstancePerLifetimeScope();
        }
    }
}
