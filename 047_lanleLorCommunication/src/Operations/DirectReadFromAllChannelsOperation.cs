/*
 * Reads one property from all channels of a device with a single queued command and splits the
 * flat response into one result per channel. The number of channels comes from the property's
 * element count in AllChannels mode and from the device's input channel count otherwise. When the
 * property gives a channel maximum, that maximum caps the count. The number of items per channel
 * is the response length divided by the number of channels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using lanleLor.Base;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Communication.Commands;
using lanleLor.CommunicationModel;

namespace lanleLor.Communication.Operations
{
    public class DirectReadFromAllChannelsOperation : Operation
    {
        /// <summary>
        /// Input channel count taken from the device at construction; it serves as the channel
        /// count whenever the property is not in AllChannels mode.
        /// </summary>
        private readonly byte _numberOfChannels;

        private const string AllChannelsMode = "AllChannels";

        public DirectReadFromAllChannelsOperation(IOperationRequest operationRequest, DeviceInfo deviceInfo)
            : base(deviceInfo, operationRequest.DeviceInfoProperty)
        {
            _numberOfChannels = deviceInfo.NumberOfInputChannels;
        }

        public override IEnumerable<IOperationResult> Execute(IDeviceAccess deviceAccess, int channel, double timerRate)
        {
            var results = new List<OperationResult>();
            // In AllChannels mode the command asks for the property's element count, otherwise for
            // the device's input channel count.
            var readCommand = DeviceInfoProperty.ChannelsAware == AllChannelsMode
                ? new ReadPropertyCommand(deviceAccess, DeviceInfoProperty, Mode.AllChannels, DeviceInfoProperty.Elements)
                : new ReadPropertyCommand(deviceAccess, DeviceInfoProperty, Mode.AllChannels, _numberOfChannels);

            TimeDrivenCommandQueue.Instance.Enqueue(readCommand);
            // The wait on the command is bounded by 5000; a null Value afterwards yields an empty
            // result list rather than an exception.
            readCommand.WaitForExecution(5000);

            if (readCommand.Value == null)
            {
                return results;
            }

            var response = ((System.Collections.IEnumerable)readCommand.Value).Cast<object>().ToArray();

            // Example: AllChannels mode, 8 elements, a channel maximum of 4 and 16 response items
            // give 16 / min(8, 4) = 4 items per channel; integer division drops any leftover
            // items.
            int dataItemsPerChannel =
                DeviceInfoProperty.ChannelsAware == AllChannelsMode
                    ? DeviceInfoProperty.MaxNumberOfChannelsSpecified
                        ? response.Count() / Math.Min(DeviceInfoProperty.Elements, DeviceInfoProperty.MaxNumberOfChannels)
                        : response.Count() / (int)DeviceInfoProperty.Elements
                    : DeviceInfoProperty.MaxNumberOfChannelsSpecified
                        ? response.Count() / Math.Min((int)_numberOfChannels, DeviceInfoProperty.MaxNumberOfChannels)
                        : response.Count() / (int)_numberOfChannels;
                      

            // A response with fewer items than channels makes the division zero, and that case is
            // raised as an exception.
            if (dataItemsPerChannel < 1)
            {
                throw new Exception("DirectReadFromAllChannelsOperation error");
            }

            // This is the same channel count used as the divisor above, so channelCount *
            // dataItemsPerChannel + it stays inside the response.
            int iterator =
                DeviceInfoProperty.ChannelsAware == AllChannelsMode
                    ? DeviceInfoProperty.MaxNumberOfChannelsSpecified
                        ? Math.Min(DeviceInfoProperty.Elements, DeviceInfoProperty.MaxNumberOfChannels)
                        : DeviceInfoProperty.Elements
                    : DeviceInfoProperty.MaxNumberOfChannelsSpecified
                        ? Math.Min(_numberOfChannels, DeviceInfoProperty.MaxNumberOfChannels)
                        : _numberOfChannels;

            for (int channelCount = 0; channelCount < iterator; channelCount++)
            {
                var partialResponse = new object[dataItemsPerChannel];
                for (int it = 0; it < dataItemsPerChannel; it++)
                {
                    partialResponse[it] = response[channelCount * dataItemsPerChannel + it];
                }

                // A single item per channel is returned as a scalar value and several items as an
                // object array; every result carries the command's one Result.
                results.Add(dataItemsPerChannel == 1
                    ? new OperationResult(DeviceInfoProperty, channelCount, partialResponse.First(), readCommand.Result)
                    : new OperationResult(DeviceInfoProperty, channelCount, partialResponse, readCommand.Result));
            }

            return results;
        }
    }
}
