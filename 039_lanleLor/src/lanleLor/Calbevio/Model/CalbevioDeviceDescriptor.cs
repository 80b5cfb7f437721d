/*
 * Describes the weather station's layout to the analog-device framework. It has nine input
 * channels with two thresholds each, four logic and four logger instances, and no outputs or
 * calculators. Every object index it supports is 5.
 */
namespace lanleLor.Calbevio.Model
{
    using System;
    using lanleLor.AnalogDevice.Interfaces;

    /// <summary>
    /// <see cref="IAnalogDeviceDescriptor"/> for the weather station
    /// </summary>
    public sealed class CalbevioDeviceDescriptor : IAnalogDeviceDescriptor
    {
        public int NumberOfOutputChannels => 0;

        public int NumberOfInputChannels => 9;

        public int NumberOfThresholdsPerChannel => 2;

        public int NumberOfCalculationInstances => 0;

        public int NumberOfLogicInstances => 4;

        public int NumberOfLoggerInstances => 4;

        public byte MainCommunicationObjectId => 5;

        public byte NumberOfBytesInReadChannelData => 9;

        public byte ThresholdsConfigurationObjectIndex => 5;

        public byte AnalogInputsObjectIndex => 5;

        /// <summary>
        /// Reading either of these two properties always throws NotSupportedException, so shared
        /// code must not query them for this device.
        /// </summary>
        public byte BinaryInputsObjectIndex => throw new NotSupportedException("Binary inputs are not supported by this device");

        public byte CalculatorsObjectsIndex => throw new NotSupportedException("Calculators are not supported by this device");

        public byte LogicObjectsIndex => 5;

        public byte ThresholdsDataObjectIndex => 5;
    }
}
