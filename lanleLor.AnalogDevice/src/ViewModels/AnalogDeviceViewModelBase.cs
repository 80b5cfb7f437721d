using System.Collections.Generic;
using lanleLor.AnalogDevice.Model;
using lanleLor.Base.ViewModels;
using Microsoft.Practices.Prism.Events;

namespace lanleLor.AnalogDevice.ViewModels
{
    /// <summary>The screen of an analog device extension: its channel view models and tabs over the device model.</summary>
    public abstract class AnalogDeviceViewModelBase<T> : ExtensionViewModelBase where T : IAnalogDevice
    {
        protected AnalogDeviceViewModelBase(T device, IEventAggregator eventAggregator)
        {
            Device = device;
            EventAggregator = eventAggregator;
        }

        public T Device { get; }

        protected IEventAggregator EventAggregator { get; }

        public List<ChannelViewModelBase> ChannelsViewModels { get; protected set; } = new List<ChannelViewModelBase>();

        public override void Dispose()
        {
            foreach (var channel in ChannelsViewModels)
                channel.Dispose();
        }
    }
}
