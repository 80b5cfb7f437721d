using System;
using System.Collections.Generic;
using System.ComponentModel;
using lanleLor.AnalogDevice.Communication.Parsers;
using lanleLor.AnalogDevice.EventArgs;
using lanleLor.AnalogDevice.Interfaces;
using lanleLor.Base.Interfaces.Communication;

namespace lanleLor.AnalogDevice.Model
{
    /// <summary>A device whose input channels deliver analog values.</summary>
    public interface IDeviceWithAnalogInputs
    {
        event EventHandler<EventArgs<AnalogInputData>> AnalogInputDataRead;

        /// <summary>Reads the channel's value repeatedly (until the communication is cleared); each value comes with AnalogInputDataRead.</summary>
        void ScheduleAnalogInputDataRefresh(byte channelNumber);
    }

    /// <summary>The model of an analog sensor device: its configuration as read after connecting, and its analog inputs.</summary>
    public interface IAnalogDevice : IDeviceWithAnalogInputs, IAnalogInputDeviceDescriptorProvider, INotifyPropertyChanged
    {
        IEnumerable<ChannelConfiguration> ChannelsConfigurations { get; }
        IEnumerable<LogicConfiguration> LogicConfigurations { get; }
        IConversionService ConversionService { get; }
        IScallingService ScallingService { get; }
        IChannelInformation ChannelInformation { get; }

        /// <summary>The reads that fill the configuration, run once after connecting.</summary>
        IEnumerable<IOperation> CreateOperationsToReadInitially();
        void ClearCommunication();
    }

    /// <summary>The value ranges of a device's channels and thresholds.</summary>
    public interface IChannelInformation
    {
        Tuple<double, double> GetDeclaredMinMaxValuesForChannel(byte channelNumber);
        Tuple<double, double> GetMinMaxValuesForChannelValue(byte channelNumber);
        Tuple<double, double> GetMinMaxValuesForThreshold(byte channelNumber, byte thresholdNumber);
    }

    /// <summary>Gives the descriptor of the analog device it models.</summary>
    public interface IAnalogInputDeviceDescriptorProvider
    {
        IAnalogDeviceDescriptor GetAnalogDeviceDescriptor();
    }
}
