/*
 * Hosts one service object as a WCF net.tcp endpoint and restarts the host when it or one of its
 * listeners faults. The constructor only stores the contract, instance and URI. Start builds and
 * opens the host, then hooks the listeners, and Stop tears it down. OnFaulted runs Stop then
 * Start, guarded against nesting. Dispose releases the host without Stop's abort step.
 */
using System;
using System.ServiceModel;

namespace Welsaria.Omega.Core.Configuration.Ets.App
{
  public class RemotingServer : IDisposable
  {
    private ServiceHost m_host;

    private Type m_contract;
    private object m_service;
    private string m_uri;

    public RemotingServer(Type contract, object service, string uri)
    {
      m_contract = contract;
      m_service = service;
      m_uri = uri;
    }

    public void Start()
    {
      // ServiceHost(object) hosts this exact instance as a singleton, so the service class must
      // use single instance mode or Open throws.
      m_host = new ServiceHost(m_service);
      m_host.AddServiceEndpoint(m_contract, new NetTcpBinding(), m_uri);
      m_host.UnknownMessageReceived += OnUnknownMessageReceived;
      m_host.Faulted += OnFaulted;
      m_host.Open();

      // Attach Fault handler to underlying listeners
      foreach (var channelDispatcherBase in m_host.ChannelDispatchers)
      {
        // Channel dispatchers and their listeners exist only after Open, so they are hooked here.
        channelDispatcherBase.Listener.Faulted += OnFaulted;
      }
    }


    public void Stop()
    {
      if (m_host != null)
      {
        // Closing a faulted host throws, so it is aborted before Dispose.
        if (m_host.State == CommunicationState.Faulted)
        {
          m_host.Abort();
        }

        ((IDisposable)m_host).Dispose();
        m_host = null;
      }
    }

    /// <summary>
    /// Set while a restart runs, so a fault raised during it does not start a nested restart.
    /// </summary>
    private bool m_faulted;

    private void OnFaulted(object sender, EventArgs e)
    {
      try
      {
        {
          if (!m_faulted)
          {
            m_faulted = true;
            Stop();
            Start();
          }
        }
      }
      catch (Exception ex)
      {
        // A failed restart is logged and not rethrown. m_host may then be null or a host that
        // never opened.
        ConfigurationApp.LOGGER.Error($"{m_uri} - Service Faulted and Restart Failed: Sender: {sender}, Event: {e}", ex);
      }
      finally
      {
        // Cleared in every case so the next fault can trigger a restart again.
        m_faulted = false;
      }
    }

    private void OnUnknownMessageReceived(object sender, UnknownMessageReceivedEventArgs e)
    {
      ConfigurationApp.LOGGER.Error($"{m_uri} - Unknown Message Received: Sender: {sender}, Message: {e}");
    }

    #region IDisposable

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Disposes the host directly, with no abort, even if it is faulted.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (m_host != null)
        {
          ((IDisposable)m_host).Dispose();
          m_host = null;
        }
      }
    }

    #endregion
  }
}
