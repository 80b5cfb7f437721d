using System.Collections.Generic;
using lanleLor.Base.Interfaces.Communication;

namespace lanleLor.Base.Interfaces
{
    /// <summary>
    /// Schedules the operations on the connected device by priority and executes them.
    /// </summary>
    public interface ICommunicationController
    {
        ICommunication Communication { get; }
        DeviceInfo DeviceInfo { get; set; }
        bool HasCyclicalOperations { get; }
        ICommunicationSituationHandler CommunicationSituationHandler { get; set; }

        void Schedule(IOperation operation);
        void Schedule(IOperation operation, Priority priority, ExecutionMode executionMode);
        void Schedule(IEnumerable<IOperationRequest> operationRequests, Priority priority, ExecutionMode executionMode);
        WaitForAllResult ScheduleAndWaitUntilExecuted(IOperation operation, Priority priority);
        WaitForAllResult ScheduleAndWAitUntilAllExecuted(IOperation operation, Priority priority);
        void ScheduleOperationForSingleExecution(IOperation operation, Priority priority);
        void ScheduleOperationForSingleExecution(IOperationRequest operationRequest, bool ignoreGlobalChannel);
        void ScheduleOperationForSingleExecution(IEnumerable<IOperationRequest> operationRequests, bool ignoreGlobalChannel);
        void ExecuteWriteOperation(IOperationRequest operationRequest);
        bool WriteProperty(DeviceInfoProperty property, object value);
        void Start();
        void Stop();
        void Clear();
        void Clear(bool keepCyclicalOperations);
    }
}
