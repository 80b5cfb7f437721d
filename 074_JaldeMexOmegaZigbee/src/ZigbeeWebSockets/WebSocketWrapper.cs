/*
 * Wraps one client WebSocket connection with a background receive loop, automatic reconnect when
 * the server sends Close, and events for open, message, close and error. A one-slot semaphore
 * makes Connect, Disconnect, SendMessage and Reconnect take turns, so only one of them works on
 * the socket at a time. Connect starts the loop and waits until the loop signals that it is
 * running. The loop reads whole text messages and raises MessageReceived. When it exits it
 * disposes the socket, raises Closed and signals that listening has stopped; Disconnect and
 * Dispose wait for that signal. Send failures are reported through the Error event instead of
 * being thrown.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets
{
    internal class WebSocketWrapper : IDisposable
    {
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// A count of one makes this a lock that works across awaits; Reconnect takes it too, so a
        /// send waits while the loop is reconnecting.
        /// </summary>
        private SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Set in the receive loop's finally block; Disconnect and Dispose block on it until the
        /// loop has let go of the socket.
        /// </summary>
        private ManualResetEventSlim _listeningStoppedEvent = new ManualResetEventSlim();
        /// <summary>
        /// Reset just before ConnectAsync and set by the loop as it starts, so Connect returns only
        /// after the loop is running.
        /// </summary>
        private ManualResetEventSlim _listeningStartedEvent = new ManualResetEventSlim();
        /// <summary>
        /// Created on each Connect and cancelled to stop the loop; Reconnect keeps it, so the
        /// loop's token survives a reconnect.
        /// </summary>
        private CancellationTokenSource _loopCancellationTokenSource;
        /// <summary>
        /// Size of one receive read; longer messages are put together from several reads, e.g.
        /// 20000 bytes arrive as 8192, 8192 and 3616.
        /// </summary>
        private const int ReceiveChunkSize = 8192;
        private const int SendChunkSize = 1024;

        private bool _disposed;
        private ClientWebSocket _ws;
        /// <summary>
        /// Settings from the last successful Connect, kept so Reconnect can repeat the same
        /// handshake.
        /// </summary>
        private string _uri = string.Empty;
        private string _protocol = string.Empty;
        private IDictionary<string, string> _headers;

        public event Action<WebSocketWrapper> Opened;
        public event Action<WebSocketWrapper, string> MessageReceived;
        public event Action<WebSocketWrapper> Closed;
        public event Action<Exception> Error;

        private WebSocketWrapper(){}

        /// <summary>
        /// The finalizer only logs an undisposed instance and marks it disposed; it does not touch
        /// managed resources.
        /// </summary>
        ~WebSocketWrapper()
        {
            if (!_disposed)
            {
                _logger.Warn("There is a disposable object which hasn't been disposed before the finalizer call: " + GetType().Name);
            }
            Dispose(false);
        }

        public static WebSocketWrapper Create()
        {
            return new WebSocketWrapper();
        }

        public async Task Connect(string uri, string protocol, IDictionary<string, string> headers, CancellationToken token)
        {
            try
            {
                await _semaphoreSlim.WaitAsync();
                _logger.Info("WebSocketWrapper.Connect()");

                // An existing socket means a connection is already in place, so a second Connect
                // does nothing and raises no Opened.
                if (_ws != null)
                {
                    return;
                }

                _loopCancellationTokenSource = new CancellationTokenSource();
                _ws = new ClientWebSocket();
                _ws.Options.KeepAliveInterval = TimeSpan.FromSeconds(10);

                try
                {
                    if (protocol != null)
                    {
                        _ws.Options.AddSubProtocol(protocol);
                    }
                    if (headers != null)
                    {
                        foreach (KeyValuePair<string, string> header in headers)
                        {
                            _ws.Options.SetRequestHeader(header.Key, header.Value);
                        }
                    }
                    _listeningStartedEvent.Reset();
                    await _ws.ConnectAsync(new Uri(uri), token);
                    // Awaiting this waits only for the loop's synchronous start, up to its first
                    // read, not for the loop to finish; the loop then runs on the loop token, not
                    // the caller's.
                    await Task.Factory.StartNew(ReceiveLoop, CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default);
                    _listeningStartedEvent.Wait(token);
                    // The settings are stored only once the loop is running, so a failed connect
                    // leaves the earlier values in place.
                    _uri = uri;
                    _protocol = protocol;
                    _headers = headers;
                    CallOnConnected();
                }
                catch (Exception)
                {
                    // On any connect failure the partly built socket is dropped so a later Connect
                    // starts fresh; the exception still reaches the caller, and the finally
                    // releases the semaphore.
                    _ws.Dispose();
                    _ws = null;
                    throw;
                }
            }
            finally {
                _logger.Info("WebSocketWrapper.Connect() done");
                _semaphoreSlim.Release();
            }

        }

        public async Task Disconnect(CancellationToken token)
        {
            try
            {
                await _semaphoreSlim.WaitAsync();
                _logger.Info("WebSocketWrapper.Disconnect()");
                if (_ws == null)
                {
                    return;
                }
                // Stopping goes through the loop: cancelling the loop token ends its pending read,
                // and the loop's finally disposes the socket and raises Closed.
                _loopCancellationTokenSource.Cancel();
                // Blocks the thread until the loop signals that it has finished; the caller's
                // token can abandon the wait with OperationCanceledException, which is logged and
                // rethrown below.
                _listeningStoppedEvent.Wait(token);

                _loopCancellationTokenSource.Dispose();
                _loopCancellationTokenSource = null;
            }
            catch (Exception ex) {
                _logger.Fatal(ex);
                throw;
            }
            finally
            {
                _logger.Info("WebSocketWrapper.Disconnect() done");
                _semaphoreSlim.Release();

            }
        }

        public async Task SendMessage(string message, CancellationToken token)
        {
            try
            {
                await _semaphoreSlim.WaitAsync();
                _logger.Info("WebSocketWrapper.SendMessage(message = " + message + ")");
                var ws = _ws;
                if (ws == null)
                {
                    _logger.Info("WebSocketWrapper.SendMessage(message = " + message + ") Connection is not open.");
                    CallOnError(new WebSocketException("SendMessage(): Connection is not open."));
                    return;
                }
                var state = ws.State;
                if (state != WebSocketState.Open)
                {
                    _logger.Info($"WebSocketWrapper.SendMessage(message = {message}) Connection is not open. {state}");
                    CallOnError(new WebSocketException($"SendMessage(): Connection is not open. ({state})."));
                    return;
                }

                try
                {
                    var bytes = Encoding.UTF8.GetBytes(message);
                    // The whole message goes out as a single text frame with the end-of-message
                    // flag set; failures go to Error and are not thrown.
                    await ws.SendAsync(new ArraySegment<byte>(bytes, 0, bytes.Length), WebSocketMessageType.Text, true, token);
                    _logger.Info("WebSocketWrapper.SendMessage(message = " + message + ") sent");
                }
                catch (Exception ex)
                {
                    _logger.Info($"WebSocketWrapper.SendMessage(message = {message} ex = {ex}");
                    CallOnError(ex);
                }
            }
            finally {
                _logger.Info("WebSocketWrapper.SendMessage(message = " + message + ") done");
                _semaphoreSlim.Release();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Called from the receive loop after the server closes. It swaps in a new socket built
        /// from the stored settings. Because the loop reads _ws on every read, it carries on with
        /// the new socket.
        /// </summary>
        private async Task Reconnect(CancellationToken token)
        {
            await _semaphoreSlim.WaitAsync(token);
            try
            {
                _logger.Info("WebSocketWrapper.Reconnect()");

                if (_ws != null)
                {
                    _ws.Dispose();
                    _ws = null;
                }

                _ws = new ClientWebSocket();
                _ws.Options.KeepAliveInterval = TimeSpan.FromSeconds(10);
                try
                {
                    if (_protocol != null)
                    {
                        _ws.Options.AddSubProtocol(_protocol);
                    }
                    if (_headers != null)
                    {
                        foreach (KeyValuePair<string, string> header in _headers)
                        {
                            _ws.Options.SetRequestHeader(header.Key, header.Value);
                        }
                    }
                    // Unlike Connect, no new loop is started here; the existing loop keeps
                    // running.
                    await _ws.ConnectAsync(new Uri(_uri), token);
                    CallOnConnected();
                }
                catch (WebSocketException)
                {
                    _ws.Dispose();
                    _ws = null;
                    throw;
                }
            }
            finally
            {
                _logger.Info("WebSocketWrapper.Reconnect() done");
                _semaphoreSlim.Release();

            }
        }

        private async Task ReceiveLoop()
        {
            try
            {
                _logger.Info("WebSocketListener started");

                // Clearing the stopped signal before setting the started one means a Disconnect
                // that follows Connect always waits for this run of the loop.
                _listeningStoppedEvent.Reset();
                _listeningStartedEvent.Set();

                var loopToken = _loopCancellationTokenSource.Token;
                var buffer = new byte[ReceiveChunkSize];

                while (true)
                {
                    // The frames of one message are appended until EndOfMessage, and then the
                    // complete text is raised once through MessageReceived.
                    var stringResult = new StringBuilder();
                    var decoder = Encoding.UTF8.GetDecoder();
                    WebSocketReceiveResult result;
                    do
                    {
                        result = await _ws.ReceiveAsync(new ArraySegment<byte>(buffer), loopToken);

                        if (result.MessageType == WebSocketMessageType.Close)
                        {
                            _logger.Info("WebSocketListener - received Close message");
                            await _ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
                            try
                            {
                                _logger.Info("WebSocketListener - reconnecting...");
                                await Reconnect(loopToken);
                                _logger.Info("WebSocketListener - connected");
                                continue;
                            }
                            catch (WebSocketException ex)
                            {
                                _logger.Info("WebSocketListener - unable to reconnect " + ex.Message);
                                return;
                            }
                        }
                        var msg = new char[decoder.GetCharCount(buffer, 0, result.Count, result.EndOfMessage)];
                        var charCount = decoder.GetChars(buffer, 0, result.Count, msg, 0, result.EndOfMessage);
                        stringResult.Append(msg, 0, charCount);

                    } while (!result.EndOfMessage);

                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        continue;
                    }

                    // Handlers run on the loop thread, so a slow handler delays reading the next
                    // message.
                    CallOnMessage(stringResult.ToString());

                }
            }
            catch (OperationCanceledException)
            {
                // Cancellation comes from Disconnect or Dispose and may already have aborted the
                // socket, so a normal close is only attempted before the finally disposes the socket.
                try
                {
                    await _ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
                }
                catch (Exception ex)
                {
                    _logger.Info("WebSocketListener - unable to send close " + ex.Message);
                }
            }
            catch (WebSocketException ex)
            {
                // WebSocket errors are logged in the readable form built by the helper, then
                // passed to Error, and the loop ends through the finally.
                var exhelper = new WebSocketsExceptionHelper();
                var strException = exhelper.ExceptionToString(ex);
                _logger.Error("ReceiveLoop() " + strException);
                CallOnError(ex);
            }
            catch (Exception ex)
            {
                _logger.Fatal(ex);
                CallOnError(ex);
            }
            finally
            {
                // Whatever ended the loop, the socket is released and _ws is cleared, so a later
                // Connect can open a new one.
                if (_ws != null)
                {
                    _ws.Dispose();
                    _ws = null;
                }
                CallOnDisconnected();
                _listeningStoppedEvent.Set();

                _logger.Info("WebSocketListener ReceiveLoop() finished");
            }
        }

        private void CallOnMessage(string message)
        {
            MessageReceived?.Invoke(this, message);
        }

        private void CallOnDisconnected()
        {
            var onClosed = Closed;
            if (onClosed != null)
            {
                // Closed runs on the thread pool, so the loop's finally reaches the stopped signal
                // without waiting for handlers.
                RunInTask(() => onClosed(this));
            }
        }

        private void CallOnConnected()
        {
            // Raised synchronously on the thread that finished Connect or Reconnect, while the
            // semaphore is still held.
            Opened?.Invoke(this);
        }

        private void CallOnError(Exception ex)
        {
            Error?.Invoke(ex);
        }

        private static void RunInTask(Action action)
        {
            Task.Run(action);
        }

        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }
            // Only an explicit Dispose stops the loop and frees the synchronisation objects; for a
            // connected instance this call blocks until the loop has finished.
            if (disposing)
            {
                if (_ws != null)
                {
                    _loopCancellationTokenSource.Cancel();
                    _listeningStoppedEvent.Wait();

                    _loopCancellationTokenSource.Dispose();
                    _loopCancellationTokenSource = null;
                }

                _listeningStoppedEvent.Dispose();
                _listeningStoppedEvent = null;

                _listeningStartedEvent.Dispose();
                _listeningStartedEvent = null;

                _semaphoreSlim.Dispose();
                _semaphoreSlim = null;
            }
            _disposed = true;
        }

    }
}
