/*
 * Executes the operations on the connected device in the order of their priority: every operation
 * goes through a PrioritizedExecutor, whose worker runs it against the current device access. The
 * commands the operations create go through the time-driven command queue, which the controller
 * starts and stops together with the executor. After each operation an ExecutedPropertyEvent is
 * published per result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Practices.Prism.Events;
using lanleLor.Base;
using lanleLor.Base.Events;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Base.Logger;
using lanleLor.Communication.Operations;
using lanleLor.CommunicationModel;
using lanleLor.CommunicationModel.Interfaces;

namespace lanleLor.Communication
{
    public class CommunicationController : ICommunicationController, IExecutor<IOperation>, IDisposable
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly ITimeDrivenCommandQueue<ICommunicationCommand> _timeDrivenCommandQueue;
        private readonly PrioritizedExecutor<IOperation> _executor;
        private readonly Logger _logger = Logger.GetLogger();
        private ICommunicationSituationHandler _communicationSituationHandler;

        public CommunicationController(ICommunication communication, IEventAggregator eventAggregator,
            ITimeDrivenCommandQueue<ICommunicationCommand> timeDrivenCommandQueue,
            IMessageBoxService messageBoxService, ICultureInformationProvider cultureInformationProvider)
        {
            Communication = communication;
            _eventAggregator = eventAggregator;
            _timeDrivenCommandQueue = timeDrivenCommandQueue;
            _executor = new PrioritizedExecutor<IOperation>(this);
        }

        public ICommunication Communication { get; }

        public DeviceInfo DeviceInfo { get; set; }

        public bool HasCyclicalOperations => _executor.HasCyclicalOperations;

        public ICommunicationSituationHandler CommunicationSituationHandler
        {
            get => _communicationSituationHandler;
            set
            {
                _communicationSituationHandler = value;
                _timeDrivenCommandQueue.CommunicationSituationHandler = value;
            }
        }

        public void Start()
        {
            _timeDrivenCommandQueue.Start(null);
            _executor.Start();
        }

        public void Stop()
        {
            _executor.Stop();
            _timeDrivenCommandQueue.Stop();
        }

        public void Schedule(IOperation operation)
        {
            Schedule(operation, Priority.Normal, ExecutionMode.Once);
        }

        public void Schedule(IOperation operation, Priority priority, ExecutionMode executionMode)
        {
            _executor.Schedule(operation, priority, executionMode);
        }

        public void Schedule(IEnumerable<IOperationRequest> operationRequests, Priority priority, ExecutionMode executionMode)
        {
            _executor.Schedule(operationRequests.Select(CreateOperation), priority, executionMode);
        }

        public WaitForAllResult ScheduleAndWaitUntilExecuted(IOperation operation, Priority priority)
        {
            return _executor.ScheduleAndWaitUntilAllExecuted(new[] { operation }, priority, ExecutionMode.Once);
        }

        public WaitForAllResult ScheduleAndWAitUntilAllExecuted(IOperation operation, Priority priority)
        {
            return ScheduleAndWaitUntilExecuted(operation, priority);
        }

        public void ScheduleOperationForSingleExecution(IOperation operation, Priority priority)
        {
            Schedule(operation, priority, ExecutionMode.Once);
        }

        public void ScheduleOperationForSingleExecution(IOperationRequest operationRequest, bool ignoreGlobalChannel)
        {
            ScheduleOperationForSingleExecution(new[] { operationRequest }, ignoreGlobalChannel);
        }

        public void ScheduleOperationForSingleExecution(IEnumerable<IOperationRequest> operationRequests, bool ignoreGlobalChannel)
        {
            Schedule(operationRequests, Priority.Normal, ExecutionMode.Once);
        }

        public void ExecuteWriteOperation(IOperationRequest operationRequest)
        {
            Schedule(CreateOperation(operationRequest), Priority.High, ExecutionMode.Once);
        }

        public bool WriteProperty(DeviceInfoProperty property, object value)
        {
            if (property == null || value == null)
                return false;
            ExecuteWriteOperation(new OperationRequest(property, value));
            return true;
        }

        public void Clear()
        {
            _executor.Clear();
        }

        /// <summary>
        /// Empties the queue; with stopExecution the executor is stopped as well.
        /// </summary>
        public void Clear(bool stopExecution)
        {
            if (stopExecution)
                Stop();
            Clear();
        }

        public Task ExecuteAsync(IOperation operation)
        {
            try
            {
                var results = operation.Execute(Communication.DeviceAccess, 0, 0).ToArray();
                foreach (var result in results)
                {
                    var name = result.Property?.Name ?? operation.Name;
                    _eventAggregator.GetEvent<ExecutedPropertyEvent>()
                        .Publish(new ExecutedPropertyArgs(name, result.Result, result.CustomMessageInCaseOfError ?? string.Empty));
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, $"Operation {operation.Name} failed.");
                _eventAggregator.GetEvent<ExecutedPropertyEvent>()
                    .Publish(new ExecutedPropertyArgs(operation.Name, ExecutionResult.Error, ex.Message));
            }
            return Task.CompletedTask;
        }

        private IOperation CreateOperation(IOperationRequest operationRequest)
        {
            if (operationRequest.Operation != null)
                return operationRequest.Operation;
            if (operationRequest.Value != null)
                return new DirectWriteOperation(operationRequest, DeviceInfo);
            return new DirectReadOperation(operationRequest, DeviceInfo);
        }

        public void Dispose()
        {
            _executor.Dispose();
        }
    }
}
