/*
 * Builds the communication controller and, once an extension is loaded, prepares it for use. The
 * controller receives the extension's device info, and the post-connect operation requests are
 * shown by their display names while the progress view model runs them. Refreshable properties may
 * then be queued. CreateCommunicationContoller must run before InitializeExtension, since the
 * latter dereferences the controller it creates.
 */
using Microsoft.Practices.Prism.Events;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Base.Logger;
using lanleLor.Base.ViewModels;
using System.Collections.Generic;
using System.Linq;

namespace lanleLor.Communication
{
    internal class CommunicationControllerService
    {
        private CommunicationController _communicationControler;
        private IEventAggregator _eventAggregator;
        private IDispatcherService _dispatcherService;
        private IConnectionController _connectionController;
        private IUIPresenter _uiPresenter;

        public ICommunicationController ControllerInstance { get { return _communicationControler; } }

        public void CreateCommunicationContoller(ICommunication communication, ConnectionStatistics connectionStatistics, 
            IEventAggregator eventAggregator, IApplicationErrorManager applicationErrorManager,
            ITimeDrivenCommandQueue<ICommunicationCommand> timeDrivenCommandQueue, 
            IDispatcherService dispatcherService, IMessageBoxService messageBoxService,
            IConnectionController connectionController, IUIPresenter uiPresenter, 
            ICultureInformationProvider cultureInformationProvider)
        {
            _communicationControler = new CommunicationController(communication, eventAggregator, timeDrivenCommandQueue, 
                messageBoxService, cultureInformationProvider);
            _eventAggregator = eventAggregator;
            _dispatcherService = dispatcherService;
            _connectionController = connectionController;
            _uiPresenter = uiPresenter;
        }

        public ExtensionInitializationResult InitializeExtension(IExtension loadedExtension)
        {
            _communicationControler.DeviceInfo = loadedExtension.DeviceInfo;

            // Materialized so the same requests feed both the name map and Start without
            // enumerating the extension's sequence twice.
            var operationRequests = loadedExtension.GetOperationRequestsToBeExecutedAfterConnecting().ToList();

            var operationRequestsUserFriendlyNames = new Dictionary<string, string>();
            foreach (var operationRequest in operationRequests)
            {
                // On duplicate names the first request wins: for two requests named X, only the
                // first one's display name is kept.
                if (!operationRequestsUserFriendlyNames.ContainsKey(operationRequest.Name))
                {
                    // Falls back to the request name when Operation is null or its
                    // UserFriendlyName is null or empty.
                    operationRequestsUserFriendlyNames.Add(operationRequest.Name,
                        !string.IsNullOrEmpty(operationRequest.Operation?.UserFriendlyName)
                            ? operationRequest.Operation?.UserFriendlyName : operationRequest.Name);
                }
            }

            // Start's result is what the method returns, and refreshable properties are scheduled
            // only after it comes back.
            var extensionInitializationResult = new ExtensionInitializationProgressViewModel(
                    operationRequestsUserFriendlyNames, loadedExtension.DeviceInfo.DeviceName)
                .Start(_eventAggregator, _dispatcherService, _connectionController, ControllerInstance, operationRequests, loadedExtension);

            
            if (loadedExtension.ReadRefreshablePropertiesOnStart)
            {
                Logger.GetLogger().LogInfo("Reading refreshable properties for " + loadedExtension.DeviceInfo.DeviceName + " extension");
                // Copied to an array so both filters below walk the same operations.
                var listOfOperations = loadedExtension.GetRefreshableOperationsToLoadedInitially().ToArray();

                // Properties without the Refresh flag are read once across all channels, and those
                // with it are queued for repeated reading, so each operation lands in exactly one
                // of the two schedules.
                _communicationControler.Schedule(listOfOperations.Where(opr => !opr.DeviceInfoProperty.Refresh), Priority.High, ExecutionMode.AllChannels);

                _communicationControler.Schedule(listOfOperations.Where(opr => opr.DeviceInfoProperty.Refresh), Priority.High, ExecutionMode.AllChannelsRepeated);
            }
            return extensionInitializationResult;
        }
    }
}
