/*
 * Declares a disposable device extension. It raises ExtensionInitialized, reports whether it
 * supports a branding mode and whether a connected device belongs to it, and supplies its view
 * models, device data and simulated device. It also provides the operation requests to run after
 * connecting and the refreshable ones to load first, plus checks and loaders that depend on the
 * application version.
 */
using System;
using Autofac;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Base.ViewModels;
using Microsoft.Practices.Prism.Events;

namespace lanleLor.Base.Interfaces
{
	public interface IExtension : IDisposable
	{
		event EventHandler ExtensionInitialized;
		bool IsSupportedInCurrentBranding(BrandingMode brandingMode);

		void OnCreate();

		void InitializeExtension(ILifetimeScope parentScope);

		Version MinimumApplicationVersion { get; }
		DeviceInfo DeviceInfo { get; }
		SimulatedDevice SimulatedDevice { get; }
		ViewModelBase ViewModel { get; }
		bool ReadRefreshablePropertiesOnStart { get; }
		void Load();

		void OnDisconnect();

		/// <summary>
		/// Unload is the only lifecycle call here that receives the event aggregator.
		/// </summary>
		void Unload(IEventAggregator eventAggregator);
		IDeviceBranding DeviceBrandingData { get; }
		ChannelsListViewModel ChannelsListViewModel { get; }
		bool CheckIfConnectedDeviceIsHandledByThisExtension(ICommunicationController communicationController);
		/// <summary>
		/// Receives a progress controller, so each operation run during initialization can be
		/// reported.
		/// </summary>
		System.Threading.Tasks.Task PerformInitializationAfterConnectionIsEstablishedAsync(ICommunicationController communicationController, IExtensionInitializationProgressController progressController);
		System.Collections.Generic.IEnumerable<IOperationRequest> GetOperationRequestsToBeExecutedAfterConnecting();
		System.Collections.Generic.IEnumerable<IOperationRequest> GetRefreshableOperationsToLoadedInitially();
		/// <summary>
		/// Returns a bool and passes an explanatory message out through the out parameter.
		/// </summary>
		bool CheckApplicationVersion(string applicationVersion, out string message);
		void Initialize(lanleLorContext lanleLorObjects, string applicationVersion);
		void LoadVersionDependantProperties(Version applicationVersion);
		void InitializeSimulationMode();
		string GetProductLine(BrandingMode brandingMode);
		string GetProductRange(BrandingMode brandingMode);
	}
}
