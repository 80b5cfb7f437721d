/*
 * Reads channel parameters in the background one channel at a time, spaced out by two timers.
 * StartBackgroundParametersReading creates the per-channel dictionary and calls the virtual
 * ExecuteOperations before either timer starts, so whatever it puts in the dictionary is what gets
 * read. The 500 ms timer stages one channel's requests and hands them over one at a time. The 400
 * ms timer schedules each handed-over request asynchronously on the communication controller. Both
 * handlers and the force method lock the instance, so they never run at the same time.
 */
using lanleLor.Base;
using lanleLor.Base.Interfaces.Communication;
using System.Timers;
using lanleLor.Base.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Pellabex.Communication.Services.Interfaces;

namespace Pellabex.Communication.Services
{
    public class BackgroundParameterReaderService : IBackgroundParameterReaderService
    {
        private readonly ICommunicationController _communicationController;
        /// <summary>
        /// Requests of the channel last taken from AllOperationsToExecute that still wait to be
        /// handed over.
        /// </summary>
        private Queue<IOperationRequest> _operationsToAdd;
        /// <summary>
        /// Holds at most one request: the add handler only enqueues into it when it is empty, and
        /// the execute handler dequeues that request.
        /// </summary>
        private Queue<IOperationRequest> _operationsToExecute;
        private ushort _executingChannelIndex;
        private bool _isForceOperation;
        private Timer _executeOperationTimer;
        private Timer _addOperationTimer ;
        /// <summary>
        /// Pending requests per channel index; a channel leaves it once its requests are staged or
        /// forced.
        /// </summary>
        protected Dictionary<ushort, List<IOperationRequest>> AllOperationsToExecute;

        public BackgroundParameterReaderService(ICommunicationController communicationController)
        {
            _communicationController = communicationController;
        }

        public void StartBackgroundParametersReading(IParameterServices parameterServices)
        {
            AllOperationsToExecute = new Dictionary<ushort, List<IOperationRequest>>();
            _operationsToExecute = new Queue<IOperationRequest>();
            _operationsToAdd = new Queue<IOperationRequest>();

            _addOperationTimer = new Timer(500);
            _executeOperationTimer = new Timer(400);
            _addOperationTimer.Elapsed += AddOperationTimer_Elapsed;
            _executeOperationTimer.Elapsed += ExecuteOperationTimer_Elapsed;

            // Runs before the timers start, so the first tick already sees the requests it adds.
            ExecuteOperations(parameterServices);
            _addOperationTimer.Start();
            _executeOperationTimer.Start();
        }

        public virtual void ExecuteOperations(IParameterServices parameterServices) {}

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void AddOperationTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (_isForceOperation)
            {
                return;
            }

            // Waits until the previous request was scheduled, which spaces requests at least one
            // execute tick apart.
            if (_operationsToExecute.Any())
            {
                return;
            }

            // A new channel is taken only when the current one is fully staged; Dictionary
            // enumeration gives no defined channel order.
            if (!_operationsToAdd.Any() && AllOperationsToExecute.Any())
            {
                KeyValuePair<ushort, List<IOperationRequest>> parameters = AllOperationsToExecute.First();
                AllOperationsToExecute.Remove(parameters.Key);
                _executingChannelIndex = parameters.Key;
                foreach (var parameter in parameters.Value)
                {
                    _operationsToAdd.Enqueue(parameter);
                }
            }

            if (!_operationsToAdd.Any())
            {
                return;
            }
            IOperationRequest operation = _operationsToAdd.Dequeue();
            _operationsToExecute.Enqueue(operation);

            // Nothing is left to stage, so the timer stops and unhooks its handler.
            if (!AllOperationsToExecute.Any() && !_operationsToAdd.Any())
            {
                _addOperationTimer.Stop();
                _addOperationTimer.Elapsed -= AddOperationTimer_Elapsed;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void ExecuteOperationTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (!_operationsToExecute.Any())
            {
                return;
            }

            var operation = _operationsToExecute.Dequeue();
            if (operation != null)
                _communicationController.Schedule(operation.Operation, _isForceOperation ? Priority.High : Priority.Normal, ExecutionMode.Asynchronous);

            // Stops only after a request was dispatched with nothing pending; an idle tick returns
            // above without stopping.
            if (!AllOperationsToExecute.Any() && !_operationsToAdd.Any())
            {
                _executeOperationTimer.Stop();
                _executeOperationTimer.Elapsed -= ExecuteOperationTimer_Elapsed;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void ForceBackgroundReadingForChannel(ushort channelIndex)
        {
            // Sends all pending requests of one channel at once instead of waiting for the timers;
            // a channel that is already staged or absent from the dictionary is left as it is.
            _isForceOperation = true;
            if (AllOperationsToExecute.ContainsKey(channelIndex))
            {
                var forceOperation = AllOperationsToExecute.FirstOrDefault(x => x.Key == channelIndex);
                AllOperationsToExecute.Remove(forceOperation.Key);
                _communicationController.Schedule(forceOperation.Value, Priority.Normal, ExecutionMode.Asynchronous);
            }

            _isForceOperation = false;
        }
    }
}
