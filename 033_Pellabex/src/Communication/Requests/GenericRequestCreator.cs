/*
 * Offers blocking reads of one channel parameter as bool, byte, ushort or uint. Each method asks
 * the operation creator for a one-channel read whose callback wraps the raw reply in the matching
 * response type. It then schedules that operation at low priority, waits until it has run, and
 * returns whatever the callback captured.
 */
using Pellabex.Communication.Responses;
using lanleLor.Base;
using lanleLor.Base.Interfaces;

namespace Pellabex.Communication.Requests
{
    public class GenericRequestCreator : IRequestCreator
    {
        private readonly ICommunicationController _communicationController;
        private readonly IOperationCreator _operationCreator;

        public GenericRequestCreator(ICommunicationController communicationController, IOperationCreator operationCreator)
        {
            _communicationController = communicationController;
            _operationCreator = operationCreator;
        }

        public ReadBoolParameterResponse ReadBoolParameterOneChannel(ushort channel, byte parameterIndex)
        {
            // Stays null if the callback is not invoked before the wait returns, because the wait
            // result is not checked, so callers must handle a null response.
            ReadBoolParameterResponse response = null;
            // The third argument is the requested response length: 4 here, 5 for ushort and 7 for
            // uint. In all three it is the value's byte size plus 3 (1 + 3, 2 + 3, 4 + 3).
            var operation = _operationCreator.CreateReadByteValueOneChannel(channel, parameterIndex, 4,
                responseRaw => { response = new ReadBoolParameterResponse(responseRaw); });
            _communicationController.ScheduleAndWaitUntilExecuted(operation, Priority.Low);

            return response;
        }

        public ReadByteParameterResponse ReadByteParameterOneChannel(ushort channel, byte parameterIndex)
        {
            ReadByteParameterResponse response = null;
            // Same request as the bool read, including length 4; only the response wrapper built
            // from the raw reply differs.
            var operation = _operationCreator.CreateReadByteValueOneChannel(channel, parameterIndex, 4,
                responseRaw => { response = new ReadByteParameterResponse(responseRaw); }); 
            _communicationController.ScheduleAndWaitUntilExecuted(operation, Priority.Low);

            return response;
        }

        public ReadUshortParameterResponse ReadUshortParameterOneChannel(ushort channel, byte parameterIndex)
        {
            ReadUshortParameterResponse response = null;
            // Length 5 leaves room for the two-byte value, one more than the single-byte reads.
            var operation = _operationCreator.CreateReadByteValueOneChannel(channel, parameterIndex, 5,
                responseRaw => { response = new ReadUshortParameterResponse(responseRaw); }); 
            _communicationController.ScheduleAndWaitUntilExecuted(operation, Priority.Low);

            return response;
        }

        public ReadUintParameterResponse ReadUintParameterOneChannel(ushort channel, byte parameterIndex)
        {
            ReadUintParameterResponse response = null;
            // Length 7 leaves room for the four-byte value.
            var operation = _operationCreator.CreateReadByteValueOneChannel(channel, parameterIndex, 7,
                responseRaw => { response = new ReadUintParameterResponse(responseRaw); }); 
            _communicationController.ScheduleAndWaitUntilExecuted(operation, Priority.Low);

            return response;
        }
    }
}
