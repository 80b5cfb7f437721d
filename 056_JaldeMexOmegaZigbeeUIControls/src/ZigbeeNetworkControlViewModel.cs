/*
 * Follows and changes whether the gateway's network accepts new devices. The constructor
 * subscribes to the WebSocket client's state, connection and gateway events, and each event
 * updates NetworkState; the setter refreshes the three boolean view flags and the Open and Close
 * commands. On connection the current state is queried. The commands ask the gateway to open or
 * close and wait for the request, but the state itself changes only when the gateway reports it.
 * One CancellationTokenSource, created along with the subscriptions, backs every request and is
 * cancelled on Dispose.
 */
using System;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using NLog;
using JaldeMex.Omega.Common;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Zigbee.UI.Resources;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Events;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Models;

namespace JaldeMex.Omega.Zigbee.UI.Controls
{
    public class ZigbeeNetworkControlViewModel : NotifyPropertyChangedBase, IDisposable
    {
        #region Fields
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private bool _disposed = false;
        private readonly IZigbeeWebSocketsClient _webSocketsClient = null;
        private readonly IDialogService _dialogService = null;
        /// <summary>
        /// Created in Load, then cancelled and disposed in Unload; its token is passed to every
        /// gateway request, so disposing the view model ends requests that are still in flight.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource = null;
        #endregion

        #region Properties & Commands
        public CommandHandler OpenNetworkCommand { get; set; }
        public CommandHandler CloseNetworkCommand { get; set; }
        /// <summary>
        /// Starts as Unavailable, so both commands stay disabled until a connection or state event
        /// arrives.
        /// </summary>
        private ZigbeeNetworkStates _networkState = ZigbeeNetworkStates.Unavailable;
        public ZigbeeNetworkStates NetworkState 
        {
            get { return _networkState; }
            // Assigning the current value raises nothing; a real change notifies the three flags
            // and makes both commands re-evaluate whether they can run.
            set
            {
                if (_networkState != value)
                {
                    _networkState = value;
                    OnPropertyChanged(nameof(ZigbeeNetworkControlViewModel.NetworkStateOpen));
                    OnPropertyChanged(nameof(ZigbeeNetworkControlViewModel.NetworkStateClosed));
                    OnPropertyChanged(nameof(ZigbeeNetworkControlViewModel.NetworkStateUnavailable));
                    OpenNetworkCommand?.RaiseCanExecuteChanged();
                    CloseNetworkCommand?.RaiseCanExecuteChanged();
                }
            }
        }
        /// <summary>
        /// Flags for the view derived from NetworkState; at most one of them is true at a time.
        /// </summary>
        public bool NetworkStateOpen => NetworkState == ZigbeeNetworkStates.Open;
        public bool NetworkStateClosed => NetworkState == ZigbeeNetworkStates.Closed;
        public bool NetworkStateUnavailable => NetworkState == ZigbeeNetworkStates.Unavailable;

        private string _statusMessage = null;
        /// <summary>
        /// Text shown during an open or close request; both commands set it back to an empty string
        /// when the request ends, whether or not it succeeded.
        /// </summary>
        public string StatusMessage { 
            get { return _statusMessage; } 
            set
            {
                if (_statusMessage != value)
                {
                    _statusMessage = value;
                    OnPropertyChanged(nameof(StatusMessage));
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Calls Load at once, so the handlers are attached and the token source exists as soon as
        /// the object is created; Dispose is the only place they are released.
        /// </summary>
        public ZigbeeNetworkControlViewModel(IZigbeeWebSocketsClient webSocketsClient)
        {
            // The DI service must be configured in OmegaZigbeeHybrid
            _dialogService = JaldeMex.Omega.Configuration.DIHelper.GetRequiredService<JaldeMex.Omega.Common.Toolkit.IDialogService>() as JaldeMex.Omega.Common.Toolkit.IDialogService;
            _webSocketsClient = webSocketsClient;
            // Async lambdas let the commands await the gateway; the execute methods catch every
            // exception themselves, so none escapes the lambda.
            OpenNetworkCommand = new CommandHandler(async (param) => await this.OpenNetworkCommandExecute(), (param) => this.OpenNetworkCommandCanExecute());
            CloseNetworkCommand = new CommandHandler(async (param) => await this.CloseNetworkCommandExecute(), (param) => this.CloseNetworkCommandCanExecute());
            Load();
        }

        /// <summary>
        /// Logs a warning when Dispose was never called; Dispose(false) skips Unload, so the client
        /// and the token source are left alone.
        /// </summary>
        ~ZigbeeNetworkControlViewModel()
        {
            if (_disposed == false)
                _logger.Warn("There is a disposable object which hasn't been disposed before the finalizer call: " + GetType().Name);
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Load()
        {
            _cancellationTokenSource = new CancellationTokenSource();
            _webSocketsClient.NetworkStateChanged += WebSocketsClient_NetworkState;
            _webSocketsClient.Connected += WebSocketsClient_Connected;
            _webSocketsClient.GatewayReady += WebSocketsClient_GatewayReady;
            _webSocketsClient.GatewayStopped += WebSocketsClient_GatewayStopped;
        }

        /// <summary>
        /// Cancels first, so awaiting requests see a cancelled token, then disposes the source and
        /// detaches all four handlers.
        /// </summary>
        private void Unload()
        {
            _cancellationTokenSource.Cancel();
            _cancellationTokenSource.Dispose();
            _webSocketsClient.NetworkStateChanged -= WebSocketsClient_NetworkState;
            _webSocketsClient.Connected -= WebSocketsClient_Connected;
            _webSocketsClient.GatewayReady -= WebSocketsClient_GatewayReady;
            _webSocketsClient.GatewayStopped -= WebSocketsClient_GatewayStopped;
        }

        /// <summary>
        /// A stopped gateway disables both commands until a Connected or NetworkStateChanged event
        /// brings a new state.
        /// </summary>
        private void WebSocketsClient_GatewayStopped(object sender, GatewayStoppedEventArgs e)
        {
            _logger.Error("Hybrid Module is NOT READY: " + e.Message);
            NetworkState = ZigbeeNetworkStates.Unavailable;
        }

        /// <summary>
        /// Readiness is only logged; the state changes through the network state event or through
        /// the query made on connection.
        /// </summary>
        private void WebSocketsClient_GatewayReady(object sender, GatewayDataEventArgs e)
        {
            _logger.Info("Hybrid Module is READY");
        }
        /// <summary>
        /// Raises the flag and command notifications again even when the setter saw no change, so
        /// the view re-reads them on every state event.
        /// </summary>
        private void WebSocketsClient_NetworkState(object sender, NetworkStateEventArgs e)
        {
            _logger.Info($"WebSocketsClient_NetworkState(e.NetworkState = {e.NetworkState})");
            NetworkState = e.NetworkState;
            CloseNetworkCommand.RaiseCanExecuteChanged();
            OpenNetworkCommand.RaiseCanExecuteChanged();
            OnPropertyChanged(nameof(NetworkStateOpen));
            OnPropertyChanged(nameof(NetworkStateClosed));
            OnPropertyChanged(nameof(NetworkStateUnavailable));
            _logger.Info($"WebSocketsClient_NetworkState(e.NetworkState = {e.NetworkState}) done");
        }
        /// <summary>
        /// An async void event handler, so every exception is caught here; one that left the method
        /// would be rethrown on the synchronization context instead of reaching the code that
        /// raised the event.
        /// </summary>
        private async void WebSocketsClient_Connected(object sender, EventArgs e)
        {
            try
            {
                if (_webSocketsClient.IsConnected)
                {
                    // Setting Unavailable first disables both commands while the query is pending;
                    // if the query throws, the state stays Unavailable.
                    NetworkState = ZigbeeNetworkStates.Unavailable;
                    NetworkState = await _webSocketsClient.GetNetworkStateAsync(_cancellationTokenSource.Token);
                }
            }
            catch (ZigbeeWebSocketsException wex)
            {
                _logger.Error("Unable to get ZigBee network state: " + wex.Message);
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }

        /// <summary>
        /// Opening is allowed only on a connected client while the network is Closed; the Close
        /// command mirrors this and requires Open.
        /// </summary>
        private bool OpenNetworkCommandCanExecute()
        { 
            return _webSocketsClient != null && _webSocketsClient.IsConnected && NetworkState == ZigbeeNetworkStates.Closed;
        }
        /// <summary>
        /// Does not set NetworkState itself; the new state arrives through NetworkStateChanged. The
        /// wait cursor is released when the using block ends, before finally clears the status
        /// text.
        /// </summary>
        private async Task OpenNetworkCommandExecute()
        {
            try
            {
                // We need to block the UI while changing the ZigBee network state,
                // and than release it again
                using (new WaitCursor())
                {
                    StatusMessage = "Opening network...";
                    await _webSocketsClient.SetNetworkStateAsync(ZigbeeNetworkStates.Open, _cancellationTokenSource.Token);
                }
            }
            catch (Exception ex)
            {
                HandleException(JaldeMex.Omega.Zigbee.UI.Resources.Resources_Hybrid.errorUnableToOpenNetwork, ex);
            }
            finally
            {
                StatusMessage = string.Empty;
            }
        }

        private bool CloseNetworkCommandCanExecute()
        {
            return _webSocketsClient != null && _webSocketsClient.IsConnected && NetworkState == ZigbeeNetworkStates.Open;
        }
        private async Task CloseNetworkCommandExecute()
        {
            try
            {
                // We need to block the UI while changing the ZigBee network state,
                // and than release it again
                using (new WaitCursor())
                {
                    StatusMessage = "Closing network...";
                    await _webSocketsClient.SetNetworkStateAsync(ZigbeeNetworkStates.Closed, _cancellationTokenSource.Token);
                }
            }
            catch (Exception ex)
            {
                HandleException(JaldeMex.Omega.Zigbee.UI.Resources.Resources_Hybrid.errorUnableToCloseNetwork, ex);
            }
            finally
            {
                StatusMessage = string.Empty;
            }
        }

        /// <summary>
        /// WebSocket failures and cancellations, including those caused by Unload cancelling the
        /// token, show a warning with the message only; anything else shows a critical error with
        /// the full exception text.
        /// </summary>
        private void HandleException(string caption, Exception ex)
        {
            if (ex is WebSocketException || ex is OperationCanceledException)
            {
                string message = ex.Message;
                _dialogService.ShowDialog(caption + "\n\n" + message, true, Resources.Resources_Hybrid.titleError, DialogServiceButtons.Ok, DialogServiceIcon.Warning, "", "");
            }
            else
            {
                var msg = $"{caption}\n\n{ex.ToString()}";
                _dialogService.ShowDialog(msg, true, Resources.Resources_Hybrid.titleCriticalError, DialogServiceButtons.Ok, DialogServiceIcon.Warning, "", "");
            }
        }

        /// <summary>
        /// Asks WPF to re-query CanExecute on commands; when called off the UI thread, it posts
        /// itself to the dispatcher with BeginInvoke and returns without waiting.
        /// </summary>
        private void InvalidateRequerySuggested()
        {
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(InvalidateRequerySuggested));
            }
            else
            {
                System.Windows.Input.CommandManager.InvalidateRequerySuggested();
            }
        }

        /// <summary>
        /// Common disposing method
        /// </summary>
        private void Dispose(bool disposing)
        {
            // The flag turns repeated Dispose calls, and the finalizer after a Dispose, into
            // no-ops; only an explicit Dispose runs Unload.
            if (_disposed)
                return;
            if (disposing == true)
            {
                Unload();
            }
            _disposed = true;
        }
        #endregion
    }

}
