using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Practices.Prism.Events;
using lanleLor.Base.Events;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;

namespace lanleLor.Base.ViewModels
{
    /// <summary>
    /// Runs the reads an extension needs right after the connection is established and shows their
    /// progress: every operation request is scheduled once, each ExecutedPropertyEvent is reported as
    /// one executed operation, then the extension finishes its own initialization.
    /// </summary>
    public class ExtensionInitializationProgressViewModel : ViewModelBase, IReadingProgressController, IExtensionInitializationProgressController
    {
        private const int TimeoutPerOperationInMs = 5000;
        private readonly IDictionary<string, string> _userFriendlyNames;
        private int _numberOfExecutedOperations;

        public ExtensionInitializationProgressViewModel(IDictionary<string, string> userFriendlyNames, string deviceName)
        {
            _userFriendlyNames = userFriendlyNames;
            DeviceName = deviceName;
        }

        public string DeviceName { get; }

        public ObservableCollection<OperationExecutionStatusViewModel> ExecutedOperations { get; } =
            new ObservableCollection<OperationExecutionStatusViewModel>();

        public int NumberOfExecutedOperations
        {
            get => _numberOfExecutedOperations;
            set { _numberOfExecutedOperations = value; OnPropertyChanged(); }
        }

        public int TotalNumberOfOperationsToBeExecuted { get; set; }

        public ExtensionInitializationResult Start(IEventAggregator eventAggregator, IDispatcherService dispatcherService,
            IConnectionController connectionController, ICommunicationController communicationController,
            IEnumerable<IOperationRequest> operationsToBeExecutedAfterEstablishingConnection, IExtension extension)
        {
            var requests = operationsToBeExecutedAfterEstablishingConnection.ToList();
            // The executor keeps one of several queued operations with the same name (the later one),
            // so as many executions are awaited as there are names.
            var distinctOperations = requests.Select(r => r.Name).Distinct().Count();
            TotalNumberOfOperationsToBeExecuted = distinctOperations;
            var allExecuted = new CountdownEvent(distinctOperations);
            var failed = false;

            void OnExecuted(ExecutedPropertyArgs args)
            {
                string description;
                if (!_userFriendlyNames.TryGetValue(args.PropertyName ?? string.Empty, out description))
                    description = args.PropertyName;
                ReportOperationExecution(description, args.Result);
                if (args.Result != ExecutionResult.Success && args.Result != ExecutionResult.Valid)
                    failed = true;
                if (allExecuted.CurrentCount > 0)
                    allExecuted.Signal();
            }

            var executedEvent = eventAggregator.GetEvent<ExecutedPropertyEvent>();
            executedEvent.Subscribe(OnExecuted);
            try
            {
                communicationController.ScheduleOperationForSingleExecution(requests, false);
                if (!allExecuted.Wait(TimeoutPerOperationInMs * (distinctOperations + 1)))
                    return ExtensionInitializationResult.Failed;
            }
            finally
            {
                executedEvent.Unsubscribe(OnExecuted);
            }

            extension.PerformInitializationAfterConnectionIsEstablishedAsync(communicationController, this).Wait();
            return failed ? ExtensionInitializationResult.Failed : ExtensionInitializationResult.Success;
        }

        public OperationExecutionStatusViewModel ReportOperationExecution(string description, ExecutionResult executionResult)
        {
            var status = new OperationExecutionStatusViewModel(description, executionResult);
            ExecutedOperations.Add(status);
            NumberOfExecutedOperations++;
            return status;
        }

        public Task<OperationExecutionStatusViewModel> ReportOperationExecutionAsync(string description, ExecutionResult executionResult)
        {
            return Task.FromResult(ReportOperationExecution(description, executionResult));
        }
    }
}
