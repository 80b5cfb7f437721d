/*
 * Operation that carries a start and an end offset, given at construction, for one device
 * property. Execute walks the offsets from the start up to, but not including, the end. It then
 * returns its result list without queuing any device command.
 */
using System.Collections.Generic;
using lanleLor.Base;
using lanleLor.Base.Interfaces.Communication;

namespace lanleLor.Communication.Operations
{
    public class DirectReadFromMultipleOffsetsOperation : Operation
    {
        private readonly int _startOffset;
        private readonly int _endOffset;

        public DirectReadFromMultipleOffsetsOperation(IOperationRequest operationRequest, DeviceInfo deviceInfo, int startOffset, int endOffset)
            : base(deviceInfo, operationRequest.DeviceInfoProperty)
        {
            _startOffset = startOffset;
            _endOffset = endOffset;
        }

        public override IEnumerable<IOperationResult> Execute(IDeviceAccess deviceAccess, int channel, double timerRates)
        {
            var results = new List<OperationResult>();
            var iterations = DeviceInfoProperty.Elements;

            for (var i = _startOffset; i < _endOffset; i++)
            {
                var tempProperty = new DeviceInfoProperty();
            }

            return results;
        }
    }
}
