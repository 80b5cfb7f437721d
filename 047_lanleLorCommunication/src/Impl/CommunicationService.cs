/*
 * Acts as a single entry point that routes communication work to injected collaborators. Commands
 * go to a time-driven queue, and operations run directly against the communication object's device
 * access. Write and scheduling requests are forwarded to the controller. Most entry points reset
 * the disconnect timer before doing their work. The property-name write resets it only when the
 * controller reports success, and EnqueCommand never resets it. The asynchronous variant runs on a
 * task and delivers its result or failure through an optional SynchronizationContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Base.Logger;
using lanleLor.Communication.Interfaces;

namespace lanleLor.Communication.Impl
{
    public class CommunicationService : ICommunicationService
    {
        private readonly ITimeDrivenCommandQueue<ICommunicationCommand> _timeDrivenCommandQueue;
        private readonly ICommunication _communication;
        private readonly ICommunicationController _communicationControler;
        private readonly IConnectionDisconnectTimer _connectionDisconnectTimer;
        private readonly IExtensionsManager _extensionsManager;
        private readonly Logger _logger = Logger.GetLogger();
        public CommunicationService(ITimeDrivenCommandQueue<ICommunicationCommand> timeDrivenCommandQueue, ICommunication communication, ICommunicationController communicationController, IConnectionDisconnectTimer connectionDisconnectTimer, IExtensionsManager extensionsManager)
        {
            _timeDrivenCommandQueue = timeDrivenCommandQueue;
            _communication = communication;
            _communicationControler = communicationController;
            _connectionDisconnectTimer = connectionDisconnectTimer;
            _extensionsManager = extensionsManager;
        }
        /// <summary>
        /// The optional callback runs synchronously on the caller's thread right after enqueueing
        /// and receives the same command instance. Passing null skips it.
        /// </summary>
        public void EnqueCommand<T>(T command, Action<T> postEnqueAction = null) where T : ICommunicationCommand
        {
            _timeDrivenCommandQueue.Enqueue(command);
            if (postEnqueAction != null)
            {
                postEnqueAction(command);
            }
        }
        /// <summary>
        /// Channel and timerRates are passed to the operation unchanged, so omitting them means
        /// channel 0 and rate 0.
        /// </summary>
        public IEnumerable<IOperationResult> ExecuteOperation(IOperation operation, int channel = 0, double timerRates = 0)
        {
            _connectionDisconnectTimer.ResetDisconnectTimer();
            return operation.Execute(_communication.DeviceAccess, channel, timerRates);
        }

        /// <summary>
        /// The creator receives the current device access, and the resulting operation runs through
        /// the other overload with default channel and rates. As a result, the timer is reset twice
        /// per call.
        /// </summary>
        public IEnumerable<IOperationResult> ExecuteOperation(Func<IDeviceAccess, IOperation> operationCreator)
        {
            _connectionDisconnectTimer.ResetDisconnectTimer();
            return ExecuteOperation(operationCreator(_communication.DeviceAccess));
        }

        public void ExecuteWriteOperation(IOperationRequest writepOperationRequest)
        {
            _connectionDisconnectTimer.ResetDisconnectTimer();
            _communicationControler.ExecuteWriteOperation(writepOperationRequest);
        }
        /// <summary>
        /// Nothing happens when no extension is loaded. Otherwise the value stored under the same
        /// key as the property name is written, or null when that key is absent.
        /// </summary>
        public void ExecuteWriteOperation(string propertyName, IDictionary<string, object> write)
        {
            var extension = _extensionsManager.CurrentlyLoadedExtension;
            if (extension == null)
            {
                return;
            }

            // The name must match exactly. When nothing matches, null is handed to WriteProperty
            // as the property.
            var property = _extensionsManager.CurrentlyLoadedExtension.DeviceInfo.Properties.FirstOrDefault(p => p.Name == propertyName);

            if (_communicationControler.WriteProperty(property, write.ContainsKey(propertyName) ? write[propertyName] : null))
            {
                _connectionDisconnectTimer.ResetDisconnectTimer();
            }
        }
        public void ScheduleOperationForSignleExecution(IOperationRequest operationRequest)
        {
            _connectionDisconnectTimer.ResetDisconnectTimer();
            // A single request is wrapped in a one-element array so it shares the batch path, with
            // the same false flag.
            _communicationControler.ScheduleOperationForSingleExecution(new[] { operationRequest }, false);
        }
        public void ScheduleOperationForSignleExecution(IEnumerable<IOperationRequest> operationRequest)
        {
            _connectionDisconnectTimer.ResetDisconnectTimer();
            _communicationControler.ScheduleOperationForSingleExecution(operationRequest, false);
        }

        /// <summary>
        /// Uses the default task scheduler and returns no task, so completion is seen only through
        /// postAction or the context.
        /// </summary>
        public void ExecuteOperationAsync(IOperation operation, Action<IEnumerable<IOperationResult>> postAction, SynchronizationContext sc)
        {
            Task.Factory.StartNew(() =>
            {
                IEnumerable<IOperationResult> res;
                try
                {
                    res = ExecuteOperation(operation);
                }
                catch (Exception ex)
                {
                    if (sc != null)
                    {
                        // Posting a throwing delegate re-raises the failure on the context's
                        // thread, wrapped in an AggregateException. In that case postAction is not
                        // called. Without a context, the exception faults the task instead.
                        sc.Post(o => { throw new AggregateException(ex); }, null);
                        return;
                    }
                    throw;
                }
                if (sc != null)
                {
                    // Post is asynchronous, so postAction runs later on the context's thread.
                    // Without a context it runs directly on the task's thread.
                    sc.Post(o => postAction(res), null);
                }
                else
                {
                    postAction(res);
                }
            });
        }
    }
}
