/*
 * Wraps WebClient and WebRequest calls to the catalog server so that every request gets a
 * ten-minute timeout and every WebException becomes a catalog-specific exception. All public calls
 * go through Call, which builds a ConfigurableWebClient whose request callback sets the timeout
 * and, for the POST variants, writes a JSON body. The asynchronous file downloads pair the
 * client's progress and completion events with a CancelHandler. Until the server reports anything,
 * that handler polls the caller's progress callback every 200 ms, so a caller can cancel a
 * transfer that has not started to answer. The end of an asynchronous download is signalled
 * through a caller-supplied ManualResetEvent.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

namespace Cyteza.Ets.OnlineCatalog.Download.DownloadProxy
{
    public class WebClientProxy : IWebClientProxy
    {
        /// <summary>
        /// Converted to milliseconds for WebRequest.Timeout: 10 minutes gives 600000.
        /// </summary>
        private const int TimeoutInMinutes = 10;

        public void DownloadFile(string uri, string file)
        {
            Call(webClient => webClient.DownloadFile(uri, file));
        }

        /// <summary>
        /// Returns as soon as the download has started. The caller waits on waitForCompletion,
        /// which is set after success, failure or cancellation, and learns of failures only through
        /// onError.
        /// </summary>
        public void DownloadFile(string uri, string file, Func<ProgressInfo, bool> progress, Action<Exception> onError, ManualResetEvent waitForCompletion)
        {
            Call(webClient => DownloadFileAsync(uri, file, progress, onError, waitForCompletion, webClient));
        }

        /// <summary>
        /// Both event handlers are attached before DownloadFileAsync starts, so they are in place
        /// for the first progress or completion event.
        /// </summary>
        private static void DownloadFileAsync(string uri, string file, Func<ProgressInfo, bool> progress, Action<Exception> onError, ManualResetEvent waitForCompletion, WebClient webClient)
        {
            var cancel = new CancelHandler(progress, () => webClient.CancelAsync());

            webClient.DownloadProgressChanged += (sender, args) =>
            {
                // The first progress or completion event ends the CancelHandler's polling loop, so
                // its zero-valued heartbeat calls happen only while nothing has arrived from the
                // server.
                cancel.ServerFeedback();
                // A false result cancels the transfer. This path does not set IsCancelled, so the
                // completion handler still passes any error to onError.
                var @continue = progress(new ProgressInfo(args.ProgressPercentage, args.TotalBytesToReceive, args.BytesReceived));
                if (!@continue)
                    webClient.CancelAsync();
            };
            webClient.DownloadFileCompleted += (sender, args) =>
            {
                cancel.ServerFeedback();
                // Errors are suppressed only when the CancelHandler's heartbeat cancelled the
                // download.
                if (!cancel.IsCancelled)
                    HandleCompletionError(onError, args);

                // Runs for every outcome, so the caller's wait ends once the completion event
                // fires. The client is disposed here because the asynchronous path has no using
                // block.
                waitForCompletion.Set();
                webClient.Dispose();
            };
            try
            {
                webClient.DownloadFileAsync(new Uri(uri), file);
            }
            catch
            {
                cancel.ServerFeedback();
                waitForCompletion.Set();
                webClient.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Lets a caller cancel a download that has not yet produced any event, by polling the
        /// progress callback from a background task.
        /// </summary>
        private class CancelHandler
        {
            private readonly Func<ProgressInfo, bool> _progress;
            private bool _isCancelled;

            public bool IsCancelled
            {
                get { return _isCancelled; }
            }

            public CancelHandler(Func<ProgressInfo, bool> progress, Action stop)
            {
                _progress = progress;
                // Each round waits up to 200 ms for server feedback. When none arrives, it calls
                // progress with an all-zero ProgressInfo, and a false result marks the download
                // cancelled and invokes stop. The callback can therefore run on a thread-pool
                // thread as well as on the client's event thread.
                Task.Factory.StartNew(() =>
                {
                    while (!_progressFeedbackFromServer.WaitOne(200))
                    {
                        var stopDownload = !progress(new ProgressInfo(0, 0, 0));
                        if (stopDownload != true)
                            continue;
                        try
                        {
                            // The flag is set before stop so that the completion handler, which
                            // fires after CancelAsync, sees it. Exceptions from stop are
                            // swallowed.
                            _isCancelled = true;
                            stop();
                        }
                        catch (Exception)
                        {
                        }
                    }
                });

            }

            private readonly AutoResetEvent _progressFeedbackFromServer = new AutoResetEvent(false);

            public void ServerFeedback()
            {
                _progressFeedbackFromServer.Set();
            }
        }

        /// <summary>
        /// When onError is null, errors are dropped.
        /// </summary>
        private static void HandleCompletionError(Action<Exception> onError, System.ComponentModel.AsyncCompletedEventArgs args)
        {
            if (args.Error != null && onError != null)
                onError(args.Error);
        }

        public void DownloadFileWithPostAsync(string uri, string file, string postData, Func<ProgressInfo, bool> progress, Action<Exception> onError, ManualResetEvent waitForCompletEvent)
        {
            // The lambda returns 0 only so that the generic Call overload, which takes
            // configureRequest, can be used. PostRequest then runs when the WebClient creates its
            // request, after the timeout has been set.
            Call(webClient =>
                     {
                         DownloadFileAsync(uri, file, progress, onError, waitForCompletEvent, webClient);
                         return 0;
                     }, webRequest => PostRequest(postData, webRequest));
        }

        /// <summary>
        /// Synchronous POST download that lets the caller reject the response by its ContentLength
        /// before any body is read. The copy to the file is handed to AsyncDownloader and waited
        /// for, and an exception that ended it is thrown here.
        /// </summary>
        public void DownloadFileWithPost(string uri, string file, string postData, Predicate<long> predicateContinueBasedOnContentLength, Action<long> progress)
        {
            try
            {
                var httpReq = WebRequest.Create(uri);
                PostRequest(postData, httpReq);
                var response = httpReq.GetResponse();
                var contentlength = response.ContentLength;
                // Returning false closes the response before the target file is opened.
                var @continue = predicateContinueBasedOnContentLength(contentlength);
                if (!@continue)
                {
                    response.Close();
                    return;
                }
                var responseStream = response.GetResponseStream();
                FileStream fileStream;
                try
                {
                    fileStream = File.Create(file);
                }
                catch
                {
                    response.Close();
                    throw;
                }
                var waitForCompletionEvent = new ManualResetEvent(false);
                var asyncDownloader = new AsyncDownloader(responseStream, fileStream, waitForCompletionEvent, progress);
                asyncDownloader.Start();
                waitForCompletionEvent.WaitOne();
                if (asyncDownloader.Error != null)
                    throw asyncDownloader.Error;
            }
            catch (WebException exception)
            {
                // Only WebExceptions are mapped; file and stream errors propagate unchanged.
                throw WrapException(exception);
            }
        }

        /// <summary>
        /// Sets POST, a JSON content type and the ten-minute timeout, then writes postData to the
        /// request stream. Disposing the writer closes the stream, which must happen before the
        /// response is requested. StreamWriter's default encoding is UTF-8 without a byte-order
        /// mark.
        /// </summary>
        private static void PostRequest(string postData, WebRequest webRequest)
        {
            webRequest.Method = "POST";
            webRequest.ContentType = "text/json";
            webRequest.Timeout = (int)TimeSpan.FromMinutes(TimeoutInMinutes).TotalMilliseconds;
            using (var stream = webRequest.GetRequestStream())
            {
                using (var writer = new StreamWriter(stream))
                {
                    writer.Write(postData);
                }
            }
        }

        public string DownloadString(Uri uri)
        {
            return Call(webClient => webClient.DownloadString(uri));
        }

        public byte[] DownloadData(Uri uri)
        {
            return Call(webClient => webClient.DownloadData(uri));
        }

        public bool DownloadBool(Uri uri)
        {
            // bool.Parse accepts only true or false, ignoring case and surrounding whitespace, and
            // throws FormatException for anything else.
            return bool.Parse(DownloadString(uri));
        }

        /// <summary>
        /// Adapts a void action to the generic overload, so every call shares the same client setup
        /// and exception mapping.
        /// </summary>
        private static void Call(Action<WebClient> action)
        {
            Call(webClient =>
                     {
                         action(webClient);
                         return string.Empty;
                     });
        }

        /// <summary>
        /// Builds a new UTF-8 client for each call; configureRequest defaults to a no-op.
        /// </summary>
        private static T Call<T>(Func<WebClient, T> action, Action<WebRequest> configureRequest = null)
        {
            configureRequest = configureRequest ?? (noop => { });
            var webClient = new ConfigurableWebClient(request =>
                {

                    // The timeout is applied before configureRequest, so a configuration callback
                    // can still change it.
                    request.Timeout = (int)TimeSpan.FromMinutes(TimeoutInMinutes).TotalMilliseconds;
                    configureRequest(request);
                })
                {
                    Encoding = Encoding.UTF8
                };
            try
            {
                // Only WebExceptions thrown synchronously are mapped here; failures of the
                // asynchronous downloads arrive later through the completion event.
                return action(webClient);
            }
            catch (WebException e)
            {
                throw WrapException(e);
            }
        }

        /// <summary>
        /// Connection failures and timeouts get their own exceptions. A protocol error whose JSON
        /// body FromData turns into an exception returns that exception. Every other case,
        /// including a protocol error without such a body, becomes OnlineCatalogServerError.
        /// </summary>
        private static Exception WrapException(WebException exception)
        {
            switch (exception.Status)
            {
                case WebExceptionStatus.ConnectFailure:
                    return new OnlineCatalogServerNotAvailable(exception);
                case WebExceptionStatus.Timeout:
                    return new OnlineCatalogTimeout(exception);

                case WebExceptionStatus.ProtocolError:
                    var customException = TryExtractCustomError(exception);
                    if (customException != null)
                        return customException;
                    break;
            }
            return new OnlineCatalogServerError(exception);
        }

        /// <summary>
        /// Returns null when the error response is not JSON or has no body, so WrapException falls
        /// back to a generic server error.
        /// </summary>
        private static DownloadNotAllowedException TryExtractCustomError(WebException exception)
        {
            // A plain substring test: any content type containing "json" passes.
            if (!exception.Response.ContentType.Contains("json"))
                return null;
            using (var downloadStream = exception.Response.GetResponseStream())
            {
                if (downloadStream == null)
                    return null;
                using (var clone = new MemoryStream())
                {
                    // The body is copied into memory and rewound before it is read as text.
                    downloadStream.CopyTo(clone);
                    clone.Position = 0;
                    using (var reader = new StreamReader(clone))
                    {
                        var jsonData = reader.ReadToEnd();
                        var scriptSerializer = new JavaScriptSerializer();
                        var customException = scriptSerializer.Deserialize<CustomExceptionData>(jsonData);
                        return DownloadNotAllowedException.FromData(customException);
                    }
                }
            }
        }
    }
}
