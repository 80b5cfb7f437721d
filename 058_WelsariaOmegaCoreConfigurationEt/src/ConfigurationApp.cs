using System;
using System.Collections.Generic;
using System.Xml;
using System.AddIn;
using System.Diagnostics;
using Cyteza.Ets.Sdk.Project;
using Cyteza.Ets.Sdk.AddIns.AddInViews;
using System.Windows;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using Welsaria.Omega.Core.Configuration.Ets.App.Ui;
using NLog;
using NLog.Config;
using NLog.Targets;
using Welsaria.Omega.Core.Configuration.Ets;

namespace Welsaria.Omega.Core.Configuration.Ets.App {
    /// <summary>
    /// The AddIn class must be public and immediately declared as AddIn
    /// and inherit from <see cref="Cyteza.Ets.Sdk.AddInViews.IEts4AddIn"/>. 
    /// </summary>
    [AddIn("jalneTix remote configuration", Version = "1.0.15", Publisher = "Northwind Controls")]
    public sealed class ConfigurationApp : IEts4AddIn, IDisposable {
        private IInitializationContext m_context;
        private FrameworkElement m_ui;
        private static bool _serversStarted = false;
        private RemotingServer m_runtimeServer;
        private RemotingServer m_projectManagerServer;

        public string AppId {
            get {
                LogDebug(nameof(AppId));
                return "M0064-A0191";
            }
        }


        /// <summary>
        /// Ctor
        /// </summary>
        public ConfigurationApp(){
            LogDebug("ctor");
        }

        #region IEts4AddIn methods

        /// <summary>
        /// Called prior to showing the AddIn UI. The application can show other UI or do some configuration work depending on the parameters passed in.
        /// </summary>
        /// <param name="initializationContext"></param>
        public void Initialize(IInitializationContext initializationContext)
        {
            LogDebug(nameof(Initialize));
            this.m_context = initializationContext;
        }


        /// <summary>
        /// This will be called by ETS whenever the AddIn AddIn tab is opened within the main ETS UI.  
        /// As this might get called again and again on the same AddIn instance (for example when the AddIn AddIn tab is opened multiple times 
        /// within the same ETS session), the UserControl instance returned should be cached for subsequent calls, 
        /// as every call to <see cref="GetAddInUI"/> should return the same object.
        /// </summary>
        /// <returns></returns>
        public FrameworkElement GetAddInUI()
        {
            LogDebug(nameof(GetAddInUI));
            if (m_ui == null) {
                m_ui = new Home(_serversStarted);
                if (!_serversStarted) {
                    ConfigurationItemFactory.Default.Targets.RegisterDefinition("ETS", typeof(NLogEtsTarget));
                    EtsServiceFactory.SetEtsProject(m_context.Project);
                    m_runtimeServer = new RemotingServer(
                        typeof(IEtsRuntimeNetwork),
                        new EtsRuntimeNetwork(m_context.Project, false),
                        $"net.tcp://{"0.0.0.0"}:8880/RuntimeNetworkService"
                    );
                    m_runtimeServer.Start();

                    m_projectManagerServer = new RemotingServer(
                        typeof(IEtsProjectManager),
                        new EtsProjectManager(m_context.Project, false),
                        $"net.tcp://{"0.0.0.0"}:8879/ProjectManagerService"
                    );
                    m_projectManagerServer.Start();

                    _serversStarted = true;
                }
            }
            return m_ui;
        }

        public void Dispose()
        {
            if (m_runtimeServer != null) {
                m_runtimeServer.Stop();
                m_runtimeServer.Dispose();
                _serversStarted = false;
            }
            if (m_projectManagerServer != null) {
                m_projectManagerServer.Stop();
                m_projectManagerServer.Dispose();
            }
        }

        private void LogDebug(string message)
        {
        }

        /// <summary>
        /// Called when configuration dialog must be shown. For this AddIn, all configuration is done within its UI so no need for this.
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="userConfiguration"></param>
        /// <returns></returns>
        public bool ShowConfigurationDialog(XmlDocument configuration, XmlDocument userConfiguration)
        {
            LogDebug(nameof(ShowConfigurationDialog));
            return false;
        }


        /// <summary>
        /// Called when changes are to be saved, AddIn
        /// </summary>
        public XmlDocument Configuration {

            get {
                LogDebug(nameof(Configuration));
                return null;
            }
        }

        /// <summary>
        ///  Called when changes are to be saved, user-dependent
        /// </summary>
        public XmlDocument UserConfiguration {
            get {
                LogDebug(nameof(UserConfiguration));
                return null;
            }
        }


        /// <summary>
        /// Will be called when selection in ETSs UI changes
        /// </summary>
        /// <param name="selectedObjects"></param>
        public void Ets4SelectionChanged(IEnumerable<Cyteza.Ets.Sdk.DomObject> selectedObjects)
        {
            LogDebug(nameof(Ets4SelectionChanged));
        }


        /// <summary>
        /// This allows you to add UI to the ETS sidebar. The UIs will be shown within the sidebar for one or more of the selected objects. 
        /// The elements must be FrameworkElements e.g. UserControls, 
        /// i.e. for every object type in the selection an identical FrameworkElement is returned as part of an enumeration
        /// This method will be called for every sidebar update, so make sure that no new controls are created every time.
        /// </summary>
        /// <param name="selectedObjects"></param>
        /// <returns></returns>
        public FrameworkElement GetSidebarControl(IEnumerable<object> selectedObjects)
        {
            LogDebug(nameof(GetSidebarControl));
            return null;
        }

        /// <summary>
        /// This allows the application to respond to the opening of a project (triggered by the loading of the AddIn).
        /// </summary>
        /// <param name="openedProject"></param>
        public void OnProjectOpened(Cyteza.Ets.Sdk.Project.Project openedProject)
        {
            LogDebug(nameof(OnProjectOpened));
        }

        /// <summary>
        /// This provides the application the ability to react when the project containing it will be closed within the ETS UI
        /// </summary>
        /// <param name="closingProject"></param>
        /// <param name="changesSinceProjectOpened"></param>
        public void OnProjectClosing(Cyteza.Ets.Sdk.Project.Project closingProject, bool changesSinceProjectOpened)
        {
            LogDebug(nameof(OnProjectClosing));
        }

        /// <summary>
        /// Obsolete, not used
        /// </summary>
        /// <param name="itemIdentifier"></param>
        public void ToolbarItemClick(string itemIdentifier)
        {
            LogDebug(nameof(ToolbarItemClick));
        }

        #endregion
    }

    [Target("ETS")]
    public sealed class NLogEtsTarget : Target
    {
        private Dictionary<string, Cyteza.Ets.Sdk.Logger> etsLoggers = new Dictionary<string, Cyteza.Ets.Sdk.Logger>();

        protected override void Write(LogEventInfo logEvent)
        {
            Cyteza.Ets.Sdk.Logger logger;
            if (!etsLoggers.TryGetValue(logEvent.LoggerName, out logger))
            {
                logger = new Cyteza.Ets.Sdk.Logger(logEvent.LoggerName);
                etsLoggers[logEvent.LoggerName] = logger;
            }
            if (logEvent.Level == LogLevel.Debug)
            {
                logger.Debug(logEvent.FormattedMessage, logEvent.Exception);
            }
            else if (logEvent.Level == LogLevel.Info)
            {
                logger.Info(logEvent.FormattedMessage, logEvent.Exception);
            }
            else if (logEvent.Level == LogLevel.Warn)
            {
                logger.Warn(logEvent.FormattedMessage, logEvent.Exception);
            }
            else if (logEvent.Level == LogLevel.Error)
            {
                logger.Error(logEvent.FormattedMessage, logEvent.Exception);
            }
            else if (logEvent.Level == LogLevel.Fatal)
            {
                logger.Fatal(logEvent.FormattedMessage, logEvent.Exception);
            }
        }
    }

    public class RemotingServer : IDisposable {
        private ServiceHost m_host;
        private Type m_contract;
        private object m_service;
        private string m_uri;
        private bool m_faulted;

        public RemotingServer(Type contract, object service, string uri){
            m_contract = contract;
            m_service = service;
            m_uri = uri;
        }

        public void Start(){
            m_host = new ServiceHost(m_service);
            m_host.AddServiceEndpoint(m_contract, new NetTcpBinding(), m_uri);
            m_host.UnknownMessageReceived += OnUnknownMessageReceived;
            m_host.Faulted += OnFaulted;
            m_host.Open();
            foreach(var dispatcher in m_host.ChannelDispatchers) {
                dispatcher.Listener.Faulted += OnFaulted;
            }
        }

        public void Stop(){
            if(m_host != null) {
                if(m_host.State == CommunicationState.Faulted) {
                    m_host.Abort();
                }
                ((IDisposable)m_host).Dispose();
                m_host = null;
            }
        }

        private void OnFaulted(object sender, EventArgs e){
            try{
                if(!m_faulted) {
                    m_faulted = true;
                    Stop();
                    Start();
                }
            }
            catch (Exception) {
                // Ignore
            }
            finally {
                m_faulted = false;
            }
        }

        private void OnUnknownMessageReceived(object sender, System.ServiceModel.UnknownMessageReceivedEventArgs e){}
        public void Dispose(){
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing){
            if(disposing) {
                if(m_host != null) {
                    ((IDisposable)m_host).Dispose();
                    m_host = null;
                }
            }
        }
    }
}
