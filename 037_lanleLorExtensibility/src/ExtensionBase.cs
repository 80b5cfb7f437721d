/*
 * A base for device plug-ins. The constructor creates an empty device description, stores the
 * branding and fills product range and line data from overridable hooks. Derived classes fill the
 * property list that drives the post-connection and refresh reads, and build a channel list either
 * from an input count or from extension tabs. A child dependency scope is created from the
 * plug-in's module on demand and released on disconnect, unload or dispose. Simulated device data
 * comes from an XML resource embedded in the derived assembly.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Autofac;
using Autofac.Core;
using Microsoft.Practices.Prism.Events;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Base.ViewModels;
using Module = Autofac.Module;

namespace lanleLor.Extensibility
{
	public abstract class ExtensionBase : IExtension, IDisposable, INotifyPropertyChanged
	{
		public event EventHandler ExtensionInitialized;
		public IDeviceBranding DeviceBrandingData { get; protected set; }
		public SimulatedDevice SimulatedDevice { get; protected set; }

		private ViewModelBase _viewModel;
		private ExtensionViewModelBase _extensionViewModel;
		public ViewModelBase ViewModel
		{
			get { return _viewModel; }
			set { _viewModel = value; OnPropertyChanged(); }
		}

		public DeviceInfo DeviceInfo { get; }
		public bool ReadRefreshablePropertiesOnStart { get; protected set; }
		public Version MinimumApplicationVersion { get; }
		/// <summary>
		/// By default a plug-in is offered when the branding mode is Both or JbusTool; any other
		/// mode is rejected unless a derived class overrides this.
		/// </summary>
		public virtual bool IsSupportedInCurrentBranding(BrandingMode brandingMode) => brandingMode == BrandingMode.Both || brandingMode == BrandingMode.JbusTool;

		public abstract void Load();
		protected abstract void UnloadExtension(IEventAggregator eventAggregator);

		/// <summary>
		/// Constructor must call base constructor to initialize properties.
		/// </summary>
		protected ExtensionBase(IBranding branding, Version minimumApplicationVersion)
		{
			// Properties starts as an empty array, so the read queries below yield nothing instead
			// of throwing until a derived class fills the list.
			DeviceInfo = new DeviceInfo { Properties = new DeviceInfoProperty[]{} };
			MinimumApplicationVersion = minimumApplicationVersion;
			// Must run before the next call, because it creates DeviceBrandingData, which the
			// product initialization writes into.
			CheckBranding(branding);
			ReadRefreshablePropertiesOnStart = true;
			// This calls the virtual product hooks from the base constructor, so their overrides
			// run before the derived constructor body and cannot rely on fields set there.
			InitializeInformationAboutDeviceAndSupportedApplications(branding);
		}

		protected void InitializeInformationAboutDeviceAndSupportedApplications(IBranding branding)
		{
			DeviceBrandingData.ProductRangeName = GetProductRange(branding.CurrentBranding);
			DeviceInfo.DeviceName = DeviceBrandingData.DeviceName = GetProductLine(branding.CurrentBranding);
			DeviceBrandingData.ProductRange = new ProductRange(GetProductRange(branding.CurrentBranding))
			{
				Products = new List<ProductLine>{new ProductLine(GetProductLine(branding.CurrentBranding))
				{
					MinimumApplicationVersion = MinimumApplicationVersion
				}}
			};
		} 

		private void CheckBranding(IBranding branding)
		{
			DeviceBrandingData = new DeviceBranding();
			Branding = branding;
			DeviceBrandingData.Branding = branding.CurrentBranding;
		}

		protected IBranding Branding;
		private ILifetimeScope _parentScope;
		private ILifetimeScope _extensionScope;

		/// <summary>
        /// Resolves extension scope when it is not initialized.
        /// App could have been loaded without any plugins and can then load some plugins on connection
        /// The application requires extension's scope
        /// The scope shouldn't be initialized till all extensions for a particular device are loaded
        /// The extension scope may require registrations of all other UI elements which require
        /// initialization of all extensions before
        /// </summary>
		public ILifetimeScope LifetimeScope
		{
			// The getter either returns a scope or throws InvalidOperationException. It is not
			// null even when no module is supplied.
			get
			{
				if (_extensionScope == null)
				{
					InitializeExtension(_parentScope);
					if (_extensionScope == null) throw new InvalidOperationException("Extension scope has not been initialized. Did you forget to call InitializeExtension?");
				}
				return _extensionScope;
			}
		}

		public virtual void InitializeChannelsList()
		{
			// A zero or negative input count returns early and leaves any existing channel list
			// untouched.
			if (DeviceInfo.NumberOfInputChannels <= 0) return;
			var listWithAllPossibleChannels = new string[DeviceInfo.NumberOfInputChannels];
			for (var i = 0; i < DeviceInfo.NumberOfInputChannels; i++)
			{
				// Invariant culture keeps the labels as plain digits. For example, 3 inputs give
				// "1", "2", "3", and the localized "All" entry is added after them, for four
				// entries.
				listWithAllPossibleChannels[i] = (i + 1).ToString(CultureInfo.InvariantCulture);
			}
			var listWithChannels = listWithAllPossibleChannels.ToList();
			listWithChannels.Add(Base.Localization.LocalizableStrings.Instance["All"]);
			// The list is only applied to an existing channel view model, such as one a derived
			// class or the other overload created. Initialize calls this overload, so with inputs
			// above zero the numbers replace any tab captions.
			if (ChannelsListViewModel != null)
			{
				ChannelsListViewModel.DeviceChannels = listWithChannels;
			}
		}

		/// <summary>
		/// This method initializes channels using an extension view model. Should be called in case extension has many possible outputs in this case extension view model
		/// have tab items viewModels 
		/// Using this method to initialize channels list will cause that after setting in the GUI selected channel index in the model, extension viewModel also be updated 
		/// by setting a proper property in the extensionViewModel.
		/// </summary>
		public virtual void InitializeChannelsList(ExtensionViewModelBase extensionViewModel)
		{
			_extensionViewModel=extensionViewModel;
			ChannelsListViewModel = new ChannelsListViewModel
			{
				ChannelsHeader = Base.Localization.LocalizableStrings.Instance["OutputsString"],
				NumberOfChannels = extensionViewModel.ExtensionTabsViewModels.Count + 1,
				DeviceChannels = extensionViewModel.ExtensionTabsViewModels.Select(v => v.Caption).ToList()
			};
			ChannelsListViewModel.SelectedChannelChanged += ChannelsListViewModelSelectedChannelChanged;
			// Set after subscribing, so any change notification from this first selection reaches
			// the handler.
			ChannelsListViewModel.SelectedChannel = 0;
		}

		private void ChannelsListViewModelSelectedChannelChanged(object sender, int channelIndex)
		{
			// OnDisconnect clears the extension view model, so a late selection event is ignored
			// instead of failing.
			if (_extensionViewModel != null)
				_extensionViewModel.Channel = channelIndex;
		}

		public virtual bool CheckIfConnectedDeviceIsHandledByThisExtension(ICommunicationController communicationController)
		{
			return false;
		}

		public virtual Task PerformInitializationAfterConnectionIsEstablishedAsync(ICommunicationController communicationController, IExtensionInitializationProgressController progressController)
		{
			return Task.CompletedTask;
		}

		public virtual string GetProductRange(BrandingMode brandingMode)
		{
			return string.Empty;
		}

		public virtual string GetProductLine(BrandingMode brandingMode)
		{
			return string.Empty;
		}

		public virtual IEnumerable<IOperationRequest> GetOperationRequestsToBeExecutedAfterConnecting()
		{
			// Only properties flagged for reading at connection are returned, in ascending
			// Priority. OrderBy is stable, so equal priorities keep their array order. The query
			// is lazy, so each enumeration creates new requests.
			return DeviceInfo.Properties.Where(d => d.ReadOnConnectionInit).OrderBy(d => d.Priority).Select(d => new Communication.Operations.OperationRequest(d));
		}

		public virtual IEnumerable<IOperationRequest> GetRefreshableOperationsToLoadedInitially()
		{
			// Same pattern for properties flagged Refresh; ReadRefreshablePropertiesOnStart
			// defaults to true in the constructor.
			return DeviceInfo.Properties.Where(d => d.Refresh).OrderBy(d => d.Priority).Select(d => new Communication.Operations.OperationRequest(d));
		}

		public virtual bool CheckApplicationVersion(string applicationVersion, out string message)
		{
			message = string.Empty;
			return true;
		}

		public virtual void Initialize(Base.lanleLorContext context, string applicationVersion)
		{
			InitializeChannelsList();
			ExtensionInitialized?.Invoke(this, EventArgs.Empty);
		}

        public void InitializeExtension(ILifetimeScope parentScope)
        {
            // Without a module nothing is stored, not even the parent scope. The plug-in then has
            // no child scope.
            var extensionModule = GetModule();
            if (extensionModule == null)
				return;
            _parentScope = parentScope;
            // The module's registrations live only in this tagged child scope and are released
            // when it is disposed.
            _extensionScope = _parentScope.BeginLifetimeScope("extension-scope", cb =>
            {
                cb.RegisterModule(extensionModule);
            });
        }

        public virtual Module GetModule()
        {
            return null;
        }

        public ChannelsListViewModel ChannelsListViewModel { get; protected set; }

		public virtual void OnCreate()
		{
		}
		public virtual void OnDisconnect()
		{
			if (ChannelsListViewModel != null)
			{
				// Unsubscribing before disposal drops the channel view model's reference back to
				// this plug-in.
				ChannelsListViewModel.SelectedChannelChanged -= ChannelsListViewModelSelectedChannelChanged;
				ChannelsListViewModel.Dispose();
				ChannelsListViewModel = null;
			}
			ViewModel?.Dispose();
			ViewModel = null;
			_extensionViewModel = null;
			_extensionScope?.Dispose();
			_extensionScope = null;
		}
        public void Unload(IEventAggregator eventAggregator)
        {
            UnloadExtension(eventAggregator);
            LifetimeScope?.Dispose();
        }
		public virtual void LoadVersionDependantProperties(Version applicationVersion)
		{
		}

		public virtual void InitializeSimulationMode()
		{
		}

		/// <summary>
		/// Loads simulated device data.
		/// </summary>
		/// <param name="resourceName">Resource name.</param>
		protected SimulatedDevice LoadSimulatedDevice(string resourceName)
		{
			// The resource is looked up in the assembly of the runtime type, so the name must
			// match a manifest resource of the derived plug-in's assembly.
			using (var resource = Assembly.GetAssembly(GetType()).GetManifestResourceStream(resourceName))
			{
				var serializer = new XmlSerializer(typeof(SimulatedDevice));
				if (resource != null)
					return (SimulatedDevice)serializer.Deserialize(resource);
			}
			// Reached only when the stream is null, meaning no resource with that name exists.
			throw new InvalidOperationException("Failed to retrieve resource: " + resourceName);
		}

		public static string GetApplicationVersion(object rawValue)
		{
			byte[] bytes = null;
			if (rawValue is byte[] b)
			{
				bytes = b;
			}
			else if (rawValue is int i)
			{
				// The int's bytes are copied to indices 1 to 4 in the platform's byte order, which
				// puts its most significant byte at index 4 on little-endian machines. For
				// example, 0x12000000 gives byte 4 = 0x12.
				bytes = new byte[5];
				byte[] rawBytes = BitConverter.GetBytes(i);
				Array.Copy(rawBytes, 0, bytes, 1, rawBytes.Length);
			}
			// Other types, null, and arrays shorter than five bytes return an empty string.
			if (bytes == null || bytes.Length < 5)
				return String.Empty;

			var versionRaw = bytes[4];
			// The high nibble is the major part and the low nibble is the minor part, so 0x12
			// gives "1.2".
			return (versionRaw >> 4) + "." + (versionRaw & 0xF);
		}

		protected virtual IEnumerable<string> GetSupportedDevices(string productLine)
		{
			return new List<string>();
		}

		protected void RegisterSimulatedApplicationProperty(ushort deviceType, byte applicationVersion = 0x10)
		{
			// SimulatedDevice must already be set. The device type is stored high byte first at
			// indices 2 and 3, and the version at index 4, so the default 0x10 reads back through
			// GetApplicationVersion as "1.0".
			SimulatedDevice.RegisterSimulatedProperty("Application", new byte[] { 0x00, 0x02, (byte)(deviceType >> 8), (byte)deviceType, applicationVersion });
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// CallerMemberName supplies the caller's name, so the ViewModel setter raises "ViewModel".
		/// </summary>
		protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

        public void Dispose()
        {
            // This uses the field directly, so unlike Unload it never triggers
            // lazy scope creation. Clearing the field lets the next LifetimeScope access build a
            // new scope.
            _extensionScope?.Dispose();
            _extensionScope = null;
        }
	}
}
