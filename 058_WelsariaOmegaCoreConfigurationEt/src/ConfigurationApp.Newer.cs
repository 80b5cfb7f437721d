/*
 * Exposes an ETS add-in that, when its UI is first requested, also starts two net.tcp WCF services
 * over the project given at initialization. The host calls Initialize to store the context, and
 * GetAddInUI later reads its Project, so Initialize must come first. GetAddInUI builds the Home
 * view once per instance. If the static flag shows no servers running, it registers the NLog
 * target, hands the project to EtsServiceFactory, starts both RemotingServer hosts and sets the
 * flag. Dispose stops and disposes them and clears the flag. NLogEtsTarget forwards NLog events to
 * ETS Logger instances.
 */
using System.AddIn;
using Cyteza.Ets.Sdk;
using Cyteza.Ets.Sdk.AddIns.AddInViews;
using Cyteza.Ets.Sdk.Project;
using NLog.Config;
using NLog.Targets;
using Welsaria.Omega.Core.Configuration.Ets.App.Ui;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.ServiceModel;
using System.Windows;
using System.Xml;
using Welsaria.Omega.Core.Configuration.Ets.App.Properties;

namespace Welsaria.Omega.Core.Configuration.Ets.App
{
  [AddIn("jalneTix remote configuration", Version = "1.0.17", Publisher = "Zallanex Electric")]
  public sealed class ConfigurationApp : IEts4AddIn, IDisposable
  {

    /// <summary>
    /// Shared logger; RemotingServer also writes restart failures and unknown messages through it.
    /// </summary>
    public static Logger LOGGER = new Logger("jalneTix remote app");

    /// <summary>
    /// Host part placed into both service URIs built in GetAddInUI.
    /// </summary>
    private const string ADDRESS = "0.0.0.0";

    /// <summary>
    /// Set by Initialize. A null context here makes GetAddInUI throw when it needs to start the
    /// servers.
    /// </summary>
    private IInitializationContext m_context;
    /// <summary>
    /// Built on the first GetAddInUI call; later calls return this same instance.
    /// </summary>
    private FrameworkElement m_ui;

    public string AppId
    {
      get
      {
        LogDebug(nameof(AppId));
        return "M0064-A0191";
      }
    }

    public ConfigurationApp()
    {
      LogDebug("ctor");
    }

    /// <summary>
    ///   Initializes AddIn
    /// </summary>
    /// <param name="initializationContext">provides information about the initial state of an ETS AddIn</param>
    public void Initialize(IInitializationContext initializationContext)
    {
      LogDebug(nameof(Initialize));
      m_context = initializationContext;
    }

    public FrameworkElement GetAddInUI()
    {
      LogDebug(nameof(GetAddInUI));
      if (m_ui == null)
      {
        // Home receives the flag before this call starts anything, so the first UI gets false. A
        // later instance's UI gets true while the servers still run.
        m_ui = new Ui.Home(_serversStarted);

        if (!_serversStarted)
        {
          LOGGER.Info("Starting servers");
          // Lets NLog configuration refer to a target of type "ETS", which maps to NLogEtsTarget
          // below.
          ConfigurationItemFactory.Default.Targets.RegisterDefinition("ETS", typeof(NLogEtsTarget));

          EtsServiceFactory.SetEtsProject(m_context.Project);
          // Each RemotingServer exposes one service object under one contract on its own port. If
          // a Start throws, the flag stays false, but m_ui is already set, so this instance does
          // not retry.
          m_runtimeServer = new RemotingServer(typeof(IEtsRuntimeNetwork), new EtsRuntimeNetwork(m_context.Project, false), $@"net.tcp://{ADDRESS}:8880/RuntimeNetworkService");
          m_runtimeServer.Start();
          m_projectManagerServer = new RemotingServer(typeof(IEtsProjectManager), new EtsProjectManager(m_context.Project, false), $@"net.tcp://{ADDRESS}:8879/ProjectManagerService");
          m_projectManagerServer.Start();

          LOGGER.Info("Servers started");

          // Static, so every instance in the process sees it and a second instance skips starting
          // servers while it is true.
          _serversStarted = true;
        }
      }

      return m_ui;
    }

    #region IDisposable

    /// <summary>
    /// Assigned only in the instance that started the servers; in every other instance they stay
    /// null and Dispose leaves them alone.
    /// </summary>
    private RemotingServer m_runtimeServer;
    private RemotingServer m_projectManagerServer;
    private static bool _serversStarted = false;

    public void Dispose()
    {
      LogDebug(nameof(Dispose));
      if (m_runtimeServer != null)
      {
        m_runtimeServer.Stop();
        m_runtimeServer.Dispose();
        // Cleared only when this instance owned the runtime server, so a new instance can start
        // the servers again on its first GetAddInUI.
        _serversStarted = false;
      }
      if (m_projectManagerServer != null)
      {
        m_projectManagerServer.Stop();
        m_projectManagerServer.Dispose();
      }
      // Written even when this instance started nothing.
      LOGGER.Info("Servers stopped");
    }

    private void LogDebug(string message)
    {
    }

    #endregion

    #region IEts4AddIn - not implemented

    /// <summary>
    ///   Shows the AddIn configuration dialog (optional)
    /// </summary>
    /// <param name="configuration">global configuration</param>
    /// <param name="userConfiguration">user configuration</param>
    /// <returns>True if changes were made, otherwise false</returns>
    public bool ShowConfigurationDialog(XmlDocument configuration, XmlDocument userConfiguration)
    {
      LogDebug(nameof(ShowConfigurationDialog));
      // False reports that no changes were made.
      return false;
    }

    /// <summary>
    ///   The global configuration of the AddIn can be accessed in read access
    /// </summary>
    public XmlDocument Configuration
    {
      get
      {
        LogDebug(nameof(Configuration));
        // No global configuration document is provided.
        return null;
      }
    }

    /// <summary>
    ///   The user configuration of the AddIn can be accessed in read access
    /// </summary>
    public XmlDocument UserConfiguration
    {
      get
      {
        LogDebug(nameof(UserConfiguration));
        return null;
      }
    }

    public void Ets4SelectionChanged(IEnumerable<DomObject> selectedObjects)
    {
      LogDebug(nameof(Ets4SelectionChanged));
    }

    public FrameworkElement GetSidebarControl(IEnumerable<object> selectedObjects)
    {
      LogDebug(nameof(GetSidebarControl));
      return null;
    }

    public void OnProjectOpened(Project openedProject)
    {
      LogDebug(nameof(OnProjectOpened));
    }

    public void OnProjectClosing(Project closingProject, bool changesSinceProjectOpened)
    {
      LogDebug(nameof(OnProjectClosing));
    }

    public void ToolbarItemClick(string itemIdentifier)
    {
      LogDebug(nameof(ToolbarItemClick));
    }

    #endregion
  }

  [Target("ETS")]
  public sealed class NLogEtsTarget : Target
  {
    /// <summary>
    /// One ETS Logger per NLog logger name, created on the first event with that name and reused
    /// after.
    /// </summary>
    private Dictionary<string, Logger> etsLoggers
        = new Dictionary<string, Logger>();

    protected override void Write(NLog.LogEventInfo logEvent)
    {
      if (!etsLoggers.TryGetValue(logEvent.LoggerName, out Logger etsLogger))
      {
        etsLogger = new Logger(logEvent.LoggerName);
        etsLoggers[logEvent.LoggerName] = etsLogger;
      }

      // Levels map one to one. Trace matches no branch, so Trace events are dropped.
      if (logEvent.Level == NLog.LogLevel.Debug)
      {
        etsLogger.Debug(logEvent.FormattedMessage, logEvent.Exception);
      }
      else if (logEvent.Level == NLog.LogLevel.Info)
      {
        etsLogger.Info(logEvent.FormattedMessage, logEvent.Exception);
      }
      else if (logEvent.Level == NLog.LogLevel.Warn)
      {
        etsLogger.Warn(logEvent.FormattedMessage, logEvent.Exception);
      }
      else if (logEvent.Level == NLog.LogLevel.Error)
      {
        etsLogger.Error(logEvent.FormattedMessage, logEvent.Exception);
      }
      else if (logEvent.Level == NLog.LogLevel.Fatal)
      {
        etsLogger.Fatal(logEvent.FormattedMessage, logEvent.Exception);
      }
    }
  }
}
