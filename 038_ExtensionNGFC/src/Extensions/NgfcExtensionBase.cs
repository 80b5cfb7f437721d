/*
 * Adapts one NGFC device model T to the host's extension framework. The constructor fills
 * DeviceInfo from the type and output count each concrete subclass passes. Load resolves the view
 * model from the lifetime scope and registers this object as the communication situation handler.
 * After connecting, a resolved T supplies the requests to run, and OnDisconnect hands the failure
 * flag to the view model before dropping it. Failed commands are never retried: the first failure
 * closes the connection, shows a message and stops.
 */
using Autofac;
using Extension.NGFC.Devices;
using Extension.NGFC.IoC;
using Extension.NGFC.Localization;
using Extension.NGFC.Simulation;
using Extension.NGFC.ViewModels;
using System;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Base.Logger;
using lanleLor.Base.ViewModels;
using lanleLor.Extensibility;
using lanleLor.GUI.Utils;
namespace Extension.NGFC.Extensions
{
    /// <summary>
    /// The lifetime scope must be able to resolve both NgfcExtensionViewModel&lt;T&gt; and T
    /// itself. Otherwise Load or the post-connect step throws.
    /// </summary>
    public abstract class NgfcExtensionBase<T> : 
        ExtensionBase,
        ICommunicationSituationHandler where T : NgfcDevice
    {
        private readonly ICommunicationController _communicationController;
        private readonly IConnectionController _connectionController;
        private readonly IMessageBoxService _messageBoxService;
        /// <summary>
        /// True only while ShouldContinueAfterFirstFailure runs. OnDisconnect passes its current
        /// value on to the view model.
        /// </summary>
        private bool _failure;

        protected abstract string GetBaseProductLine();

        public string DeviceRange { get; protected set; }

        /// <summary>
        /// Static constructors run once per closed generic type, so this resource dictionary is
        /// added once for each T in use.
        /// </summary>
        static NgfcExtensionBase()
        {
            ResourceTools.AddResourceDictionary("pack://application:,,,/Extension.NGFC;component/Views/Extension.xaml");
        }

        protected NgfcExtensionBase(
          IBranding branding,
          ushort deviceType,
          byte numberOfOutputs,
          ICommunicationController communicationController,
          IConnectionController connectionController,
          IMessageBoxService messageBoxService)
          : base(branding, new Version("1.0"))
        {
            this.DeviceInfo.NumberOfOutputChannels = numberOfOutputs;
            this.DeviceInfo.DeviceType = deviceType;
            // This virtual call runs before any subclass constructor body, so overrides must not
            // depend on subclass instance state.
            this.DeviceInfo.DeviceName = this.GetBaseProductLine();
            this.DeviceRange = "S";
            this._communicationController = communicationController;
            this._connectionController = connectionController;
            this._messageBoxService = messageBoxService;
        }

        public override void InitializeSimulationMode()
        {
            this.SimulatedDevice = new SimulatedDevice(this.Branding, 0, this.DeviceInfo.DeviceType, this);
            SimulatedDeviceGenerator.GenerateSimulatedPropertiesForNgfc(this.DeviceInfo.NumberOfOutputChannels, this.SimulatedDevice);
            this.RegisterSimulatedApplicationProperty(this.DeviceInfo.DeviceType, 16);
        }

        public override void Load()
        {
            try
            {
                // The view model is resolved before channels are set up, because
                // InitializeChannelsList receives it.
                NgfcExtensionViewModel<T> ngfcExtensionViewModel = this.LifetimeScope.Resolve<NgfcExtensionViewModel<T>>();
                this.ViewModel = ngfcExtensionViewModel;
                this.InitializeChannelsList(ngfcExtensionViewModel);
                // Registers this instance with the communication controller. This is the role in
                // which the two failure methods below decide on retries and continuation.
                this._communicationController.CommunicationSituationHandler = this;
            }
            catch (Exception ex)
            {
                Logger.GetLogger().LogError("Error during loading device: " + ex.Message + ".");
                // A bare throw rethrows after logging and keeps the original stack trace.
                throw;
            }
        }

        public override void OnDisconnect()
        {
            (this.ViewModel as NgfcExtensionViewModel<T>)?.OnDisconnect(this._failure);
            // The as cast yields null when no NGFC view model is set, for example before Load or
            // after a previous disconnect, and the call is then skipped.
            base.OnDisconnect();
            // Cleared only after the base call, so a repeated disconnect finds no view model to
            // notify.
            this.ViewModel = null;
        }

        public override System.Collections.Generic.IEnumerable<IOperationRequest> GetOperationRequestsToBeExecutedAfterConnecting()
        {
            try
            {
                // A T is resolved and initialized before it is asked for its requests. Resolution
                // or initialization errors are logged and rethrown.
                T device = this.LifetimeScope.Resolve<T>();
                device.Initialize();
                return device.GetOperationRequestsToBeExecutedAfterConnecting();
            }
            catch (Exception ex)
            {
                Logger.GetLogger().LogError("Error during device connection " + ex.Message + ".");
                throw;
            }
        }

        public bool ShouldAttemptAgainAfterFailure(
          ICommunicationCommand communicationCommand,
          int numberOfFailedAttempts)
        {
            // Never retries a failed command, whatever the number of failed attempts.
            return false;
        }

        public bool ShouldContinueAfterFirstFailure(
          ICommunicationCommand communicationCommand)
        {
            // The flag is set only around CloseConnection and the message box. An OnDisconnect
            // that runs within this call reports true, and any later one reports false.
            this._failure = true;
            this._connectionController.CloseConnection();
            this._messageBoxService.ShowInformation(LocalizableStrings.Messages["NgfcCommunicationProblemDetected"].ToString(), LocalizableStrings.Messages["NgfcDisconnecting"].ToString(), true);
            this._failure = false;
            // Returning false stops after this first failure.
            return false;
        }

        protected override void UnloadExtension(
          Microsoft.Practices.Prism.Events.IEventAggregator eventAggregator)
        {
            // The null-conditional call skips disposal when no scope exists.
            this.LifetimeScope?.Dispose();
        }

        public override string GetProductRange(BrandingMode brandingMode)
        {
            // The same range string is returned for every branding mode.
            return "JRA/S.x.x.x.2";
        }

        public override string GetProductLine(BrandingMode brandingMode)
        {
            if (brandingMode == BrandingMode.Free)
                return this.GetBaseProductLine() + "1";
            return this.GetBaseProductLine();
        }

        public override Autofac.Module GetModule()
        {
            // Each call returns a new NgfcModule<T>, which carries the registrations for this
            // model.
            return (Autofac.Module)new NgfcModule<T>();
        }
    }
}
