using System.Collections.Generic;
using System.Windows;
using lanleLor.AnalogDevice.Communication.Parsers;
using lanleLor.AnalogDevice.EventArgs;
using lanleLor.AnalogDevice.Interfaces;
using lanleLor.AnalogDevice.Model;
using lanleLor.Base.Interfaces;
using lanleLor.Base.ViewModels;

namespace lanleLor.AnalogDevice.ViewModels
{
    /// <summary>
    /// The tab of one input channel: it shows the channel's current value (scaled for display)
    /// as the device reports it, or that the value is out of range or the sensor failed.
    /// </summary>
    public abstract class ChannelViewModelBase : TabItemViewModelBase, IChannelAssociatedElement
    {
        private object _value;
        private string _valueName;
        private string _unit;
        private string _outOfRangeLabel;
        private bool _isOutOfRange;
        private Visibility _sensorErrorVisibility = Visibility.Collapsed;
        private Visibility _infoVisibility = Visibility.Collapsed;
        private ViewModelBase _infoViewModel;

        protected ChannelViewModelBase(ChannelConfiguration channelConfiguration, IAnalogDevice device)
        {
            ChannelConfiguration = channelConfiguration;
            Device = device;
            ChannelNumber = channelConfiguration.ChannelNumber;
            Device.AnalogInputDataRead += DeviceAnalogInputDataRead;
        }

        public IAnalogDevice Device { get; }
        public ChannelConfiguration ChannelConfiguration { get; }
        public byte ChannelNumber { get; }
        protected IHelpDisplayer HelpDisplayer { get; set; }

        public object Value
        {
            get => _value;
            private set { _value = value; OnPropertyChanged(); }
        }

        public string ValueName
        {
            get => _valueName;
            set { _valueName = value; OnPropertyChanged(); }
        }

        public string Unit
        {
            get => _unit;
            set { _unit = value; OnPropertyChanged(); }
        }

        public bool IsOutOfRange
        {
            get => _isOutOfRange;
            private set { _isOutOfRange = value; OnPropertyChanged(); }
        }

        public string OutOfRangeLabel
        {
            get => _outOfRangeLabel;
            set { _outOfRangeLabel = value; OnPropertyChanged(); }
        }

        public Visibility SensorErrorVisibility
        {
            get => _sensorErrorVisibility;
            set { _sensorErrorVisibility = value; OnPropertyChanged(); }
        }

        public Visibility InfoVisibility
        {
            get => _infoVisibility;
            set { _infoVisibility = value; OnPropertyChanged(); }
        }

        public ViewModelBase InfoViewModel
        {
            get => _infoViewModel;
            set { _infoViewModel = value; OnPropertyChanged(); }
        }

        public IEnumerable<byte> GetAssociatedAnalogInputChannels()
        {
            return new[] { ChannelNumber };
        }

        protected virtual void OnAnalogInputData(AnalogInputData data)
        {
            IsOutOfRange = data.State == AnalogInputState.OutOfRange;
            SensorErrorVisibility = data.State == AnalogInputState.SensorError ? Visibility.Visible : Visibility.Collapsed;
            Value = data.State == AnalogInputState.Ok
                ? Device.ScallingService?.ScaleChannelValue(ChannelNumber, data.Value, ChannelConfiguration) ?? data.Value
                : null;
        }

        private void DeviceAnalogInputDataRead(object sender, EventArgs<AnalogInputData> e)
        {
            if (e.Data.ChannelNumber == ChannelNumber)
                OnAnalogInputData(e.Data);
        }

        public override void Dispose()
        {
            Device.AnalogInputDataRead -= DeviceAnalogInputDataRead;
        }
    }

    /// <summary>A channel tab shown with a border (a channel without thresholds).</summary>
    public class ChannelWithBorderViewModel : ChannelViewModelBase
    {
        public ChannelWithBorderViewModel(ChannelConfiguration channelConfiguration, IAnalogDevice device)
            : base(channelConfiguration, device)
        {
        }
    }
}
