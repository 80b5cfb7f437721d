/*
 * Reads one property from every input channel with a single all-channels command and returns one
 * result per response item, numbered 0, 1, 2 in response order. Unlike the direct variant, it does
 * not split the response by a computed item count. Each item is taken as one channel's value.
 */
using System.Collections.Generic;
using System.Linq;
using lanleLor.Base;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Communication.Commands;
using lanleLor.CommunicationModel;

namespace lanleLor.Communication.Operations
{
    public class SimulationReadFromAllChannelsOperation : Operation
    {
        private readonly byte _numberOfChannels;

        public SimulationReadFromAllChannelsOperation(IOperationRequest operationRequest, DeviceInfo deviceInfo)
            : base(deviceInfo, operationRequest.DeviceInfoProperty)
        {
            _numberOfChannels = deviceInfo.NumberOfInputChannels;
        }

        public override IEnumerable<IOperationResult> Execute(IDeviceAccess deviceAccess, int channel, double timerRates)
        {
            var readCommand = new ReadPropertyFromAllChannelsCommand(deviceAccess, DeviceInfoProperty, _numberOfChannels);
            var result = new List<OperationResult>();

            TimeDrivenCommandQueue.Instance.Enqueue(readCommand);
            readCommand.WaitForExecution(5000);

            // The wait on the command is bounded by 5000; each response item becomes one result
            // that shares the command's single Result.
            var response = ((System.Collections.IEnumerable)readCommand.Value).Cast<object>().ToArray();

            int channelCounter = 0;
            foreach (var value in response)
            {
                result.Add(new OperationResult(DeviceInfoProperty, channelCounter, value,
                    readCommand.Result));

                channelCounter += 1;
            }

            return result;
        }
    }
}
