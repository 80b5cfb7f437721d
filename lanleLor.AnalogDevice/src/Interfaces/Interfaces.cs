using System.Collections.Generic;
using lanleLor.AnalogDevice.Communication.Parsers;

namespace lanleLor.AnalogDevice.Interfaces
{
    /// <summary>The layout of an analog device: its channels, thresholds, logic and logger instances and its interface objects.</summary>
    public interface IAnalogDeviceDescriptor
    {
        int NumberOfOutputChannels { get; }
        int NumberOfInputChannels { get; }
        int NumberOfThresholdsPerChannel { get; }
        int NumberOfCalculationInstances { get; }
        int NumberOfLogicInstances { get; }
        int NumberOfLoggerInstances { get; }
        byte MainCommunicationObjectId { get; }
        byte NumberOfBytesInReadChannelData { get; }
        byte ThresholdsConfigurationObjectIndex { get; }
        byte AnalogInputsObjectIndex { get; }
        byte BinaryInputsObjectIndex { get; }
        byte CalculatorsObjectsIndex { get; }
        byte LogicObjectsIndex { get; }
        byte ThresholdsDataObjectIndex { get; }
    }

    /// <summary>Renders raw GPS coordinates for display.</summary>
    public interface IConversionService
    {
        string RenderLongitude(int longitude);
        string RenderLatitude(int latitude);
    }

    /// <summary>Converts channel and threshold values between their device and display form.</summary>
    public interface IScallingService
    {
        object ScaleChannelValue(int channel, object value, ChannelConfiguration channelConfiguration);
        object DescaleChannelValue(int channel, object value, ChannelConfiguration channelConfiguration);
        object ScaleThresholdValue(int channel, object value);
        object DescaleThresholdValue(int channel, object value);
    }

    /// <summary>The text of a logic gate's input from its raw configuration byte.</summary>
    public interface ILogicInputRenderer
    {
        string RenderInput(byte inputConfigurationRaw);
    }

    /// <summary>A view that shows some of the device's analog inputs.</summary>
    public interface IChannelAssociatedElement
    {
        IEnumerable<byte> GetAssociatedAnalogInputChannels();
    }
}
