/*
 * Declares how a reading-progress controller is started with its event, dispatcher, connection and
 * communication services, the operations to run after a connection is established, and an
 * extension.
 */
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using lanleLor.Base.Interfaces.Communication;

namespace lanleLor.Base.Interfaces
{
	public interface IReadingProgressController
	{
		ExtensionInitializationResult Start
		(
			IEventAggregator eventAggregator, 
			IDispatcherService dispatcherService, 
			IConnectionController connectionController, 
			ICommunicationController communicationController, 
			IEnumerable<IOperationRequest> operationsToBeExecutedAfterEstablishingConnection,
			IExtension extension
		);
	}
}
