/*
 * The Zigbee diagnostics tab: the live connection to the gateway that the Zigbee controls (devices,
 * logs, monitor, network) work over. Connect opens it to the gateway that the controller settings
 * name (IZigbeeConnectionInfo); every control follows it through the client's events.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Zigbee.ZigbeeHttp;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets;

namespace JaldeMex.Omega.UI.Diagnostics.Zigbee
{
    public class DiagnosticsZigbeeViewModel : NotifyPropertyChangedBase
    {
        private readonly IZigbeeWebSocketsClient _webSocketsClient;
        private string _connectionError;
        private bool _isConnecting;

        public DiagnosticsZigbeeViewModel(IZigbeeWebSocketsClient webSocketsClient)
        {
            _webSocketsClient = webSocketsClient;
            _webSocketsClient.Connected += (sender, e) => OnConnectionChanged();
            _webSocketsClient.Disconnected += (sender, e) => OnConnectionChanged();
            ConnectCommand = new CommandHandler(async o => await ConnectAsync(), o => !IsConnected && !_isConnecting && !string.IsNullOrEmpty(Host));
        }

        public string Host => _webSocketsClient.Host;

        public bool IsConnected => _webSocketsClient.IsConnected;

        /// <summary>
        /// Why the last connection attempt failed; empty once connected.
        /// </summary>
        public string ConnectionError { get => _connectionError; private set => RaiseAndSetIfChanged(ref _connectionError, value); }

        public ICommand ConnectCommand { get; }

        /// <summary>
        /// Opens the live connection (within ten seconds); a failure is kept in ConnectionError.
        /// </summary>
        public async Task ConnectAsync()
        {
            _isConnecting = true;
            try
            {
                using var source = new CancellationTokenSource(10000);
                await _webSocketsClient.ConnectAsync(source.Token);
                ConnectionError = string.Empty;
            }
            catch (Exception ex)
            {
                ConnectionError = new HttpExceptionHelper().ExceptionToStringAndTips(ex).Item1;
            }
            finally
            {
                _isConnecting = false;
                OnConnectionChanged();
            }
        }

        private void OnConnectionChanged()
        {
            OnPropertyChanged(nameof(IsConnected));
            OnPropertyChanged(nameof(Host));
            ((CommandHandler)ConnectCommand).RaiseCanExecuteChanged();
        }
    }
}
