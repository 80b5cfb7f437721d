/*
 * Lists the contract that CommunicationService fulfils. Unlike the implementation, EnqueCommand
 * gives postEnqueAction no default here. Callers using the interface must therefore pass it
 * explicitly, and null is accepted by the shown implementation.
 */
using System;
using System.Collections.Generic;

using lanleLor.Base.Interfaces.Communication;

namespace lanleLor.Communication.Interfaces
{
    public interface ICommunicationService
    {
        void EnqueCommand<T>(T command, Action<T> postEnqueAction) where T : ICommunicationCommand;
        IEnumerable<IOperationResult> ExecuteOperation(IOperation operation, int channel = 0, double timerRates = 0);
        IEnumerable<IOperationResult> ExecuteOperation(Func<IDeviceAccess, IOperation> operationCreator);

        void ExecuteWriteOperation(IOperationRequest writepOperationRequest);
        void ExecuteWriteOperation(string propertyName, IDictionary<string, object> write);

        void ScheduleOperationForSignleExecution(IOperationRequest operationRequest);
        void ScheduleOperationForSignleExecution(IEnumerable<IOperationRequest> operationRequest);
    }
}
