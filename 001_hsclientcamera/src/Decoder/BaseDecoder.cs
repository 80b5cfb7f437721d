/*
 * Base class for camera decoders that fetch images over HTTP and raise lifecycle and frame events.
 * Start runs on a pool thread and waits for any previous run to finish. CreateRequest then builds
 * an HttpWebRequest with certificate and credential settings and begins it asynchronously. The
 * subclass's OnGetResponse reads the response and hands image bytes to ProcessFrame. Every event
 * is raised on the SynchronizationContext captured in the constructor. finishedEvent is reset by
 * the response handlers and set by ProcessStop or ProcessError, which is how Start and Wait know a
 * run is over.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;
using Selsatia.Common.Net;
using dalnetix;
using dalnetix.Net;
using dalnetix.Security;

namespace hs_client_camera.Decoder
{
    public abstract class BaseDecoder : IDecoder
    {
        /// <summary>
        /// Size in bytes of each read chunk and the initial capacity of the frame MemoryStream in
        /// both subclasses.
        /// </summary>
        protected const int BufferSize = 262144;
        protected const int ChunkSize = 262144;

        /// <summary>
        /// Request timeouts chosen in the constructor: MinTimeout when Interval is under 1000 ms,
        /// MaxTimeout otherwise; JpegDecoder also uses MinTimeout as its thread-monitor period.
        /// </summary>
        internal const int MaxTimeout = 60000;
        internal const int MinTimeout = 30000;

        /// <summary>
        /// Upper bound in ms for Start's wait on a previous run and the default for Wait; once it
        /// elapses the caller proceeds even if the previous run has not finished.
        /// </summary>
        internal const int WaitTimeout = 20000;

        /// <summary>
        /// Every notification is posted here, so the decoder must be constructed on a thread that
        /// has a SynchronizationContext, such as a WPF UI thread.
        /// </summary>
        protected SynchronizationContext context;

        /// <summary>
        /// Signaled while no response handler is running; it is created signaled so the first Start
        /// does not wait.
        /// </summary>
        protected ManualResetEvent finishedEvent;
        /// <summary>
        /// Cleared by Stop or an error; the subclasses' read loops poll it, so Stop takes effect
        /// only at their next check.
        /// </summary>
        protected volatile bool isActive;
        /// <summary>
        /// True once a digest re-request has been issued; it blocks a further digest attempt in
        /// Retry and tells JpegDecoder to copy the Authorization header.
        /// </summary>
        protected volatile bool isSanitized;

        /// <summary>
        /// Makes FirstFrameAvailableEvent fire once per Start; it is set inside the posted delegate
        /// and reset by Start.
        /// </summary>
        private bool firstFrame;

        public BaseDecoder(int id, Uri uri, ICredentials credentials = null, CertificatePolicy certificatePolicy = CertificatePolicy.Default, string fingerprint = null, int interval = 0)
        {
            if (uri == null)
            {
                throw new ArgumentNullException("uri");
            }

            this.ID = id;
            this.Uri = uri;

            this.Credentials = credentials;
            this.CertificatePolicy = certificatePolicy;
            this.Fingerprint = fingerprint;
            this.Interval = interval;
            // Example: interval 250 gives 30000 ms, while interval 1000 or more gives 60000 ms.
            this.Timeout = Interval < 1000 ? MinTimeout : MaxTimeout;

            this.context = SynchronizationContext.Current;
            this.finishedEvent = new ManualResetEvent(true);
        }

        public int ID { get; private set; }

        public Uri Uri { get; private set; }

        public int Interval { get; private set; }

        public int Timeout { get; private set; }

        public ICredentials Credentials { get; private set; }

        public CertificatePolicy CertificatePolicy { get; private set; }

        public string Fingerprint { get; private set; }

        public bool IsActive
        {
            get { return this.isActive; }
        }

        public event EventHandler<DecoderEventArgs> StartedEvent;
        public event EventHandler<DecoderEventArgs> RestartedEvent;
        public event EventHandler<DecoderEventArgs> StoppedEvent;
        public event EventHandler<DecoderEventArgs> FirstFrameAvailableEvent;
        public event EventHandler<FrameReadyEventArgs> FrameReadyEvent;
        public event EventHandler<DecoderErrorEventArgs> DecoderErrorEvent;

        /// <summary>
        /// async void, so callers cannot await the start or observe its exceptions; the work runs
        /// on a thread-pool thread.
        /// </summary>
        public virtual async void Start(Uri uri = null, int interval = 0)
        {
            await Task.Run(() =>
            {
                this.finishedEvent.WaitOne(WaitTimeout); // Wait for Stop to complete in case duplicate Start is called rapidly

                // Resetting these before the request lets a restarted decoder raise
                // FirstFrameAvailableEvent again and allows another digest attempt.
                this.firstFrame = false;
                this.isSanitized = false;
                this.isActive = true;

                if (uri != null)
                {
                    this.Uri = uri; // Have to update Uri to support UUID reference
                }

                // The argument replaces Interval as given, including the default 0, but only when
                // the current Interval is positive.
                if (this.Interval > 0)
                {
                    this.Interval = interval; // Update interval after password update if it was set before
                }

                this.CreateRequest();
            });
        }

        /// <summary>
        /// Builds and starts one HTTP request; it is called from Start on a pool thread, and from
        /// Authenticate on the context thread with a negotiator. Any failure here goes to
        /// ProcessError, which clears isActive and signals finishedEvent.
        /// </summary>
        private void CreateRequest(DigestNegotiator digestNegotiator = null)
        {
            try
            {
                var request = (HttpWebRequest) WebRequest.Create(this.Uri);
                request.Credentials = this.Credentials;

                this.InitializeRequest(ref request);

                if (this.Credentials != null && this.Credentials.GetCredential(this.Uri, AuthenticationType.Negotiate.ToString()) != null)
                {
                    // For negotiate authentication to work
                    request.CookieContainer = new CookieContainer();
                }

                // Carries the ID, the request and Interval to OnGetResponse through the async
                // state.
                var customRequest = new CustomRequest(this.ID, request, this.Interval);

                if (digestNegotiator != null)
                {
                    // The precomputed digest header is sent up front instead of waiting for
                    // another 401 challenge.
                    request.Headers.Add("Authorization", digestNegotiator.ComputeDigestHeader(this.Uri));
                }

                request.BeginGetResponse(this.OnGetResponse, customRequest);
                // StartedEvent is posted once the request is issued, before any response arrives.
                this.ProcessStart();
            }
            catch (Exception ex)
            {
                this.ProcessError(ex, ex.Message);
            }
        }

        /// <summary>
        /// Sets the per-request certificate validation that CertificatePolicy selects, along with
        /// PreAuthenticate and Timeout; JpegDecoder copies the callback and Timeout to every later
        /// request.
        /// </summary>
        private void InitializeRequest(ref HttpWebRequest request)
        {
            switch (this.CertificatePolicy)
            {
                case CertificatePolicy.AcceptSelfSigned:
                    // This will accept any self-signed certificate
                    request.ServerCertificateValidationCallback += (sender, cert, chain, errors) => IsSelfSignedCertificate(cert, chain, errors);
                    break;
                // The thumbprint is a hex string compared case-insensitively, so the fingerprint
                // may be given in upper or lower case.
                case CertificatePolicy.Pin:
                    // Compare fingerprint to the thumbprint property of the certificate request returns
                    request.ServerCertificateValidationCallback +=
                        (sender, cert, chain, errors) => ((X509Certificate2)cert).Thumbprint.Equals(this.Fingerprint, StringComparison.OrdinalIgnoreCase);
                    break;
                case CertificatePolicy.Default:
                    // Do nothing, just use the default behavior
                    break;
                case CertificatePolicy.AcceptAny:
                    break;
            }

            request.PreAuthenticate = true;
            request.Timeout = this.Timeout;
        }

        /// <summary>
        /// Accepts a certificate that passes normal validation, or else one whose chain has exactly
        /// one element with identical Subject and Issuer and no chain status other than
        /// UntrustedRoot. Example: a lone self-signed camera certificate reports UntrustedRoot and
        /// passes, while a chain of two or more elements, or any status such as NotTimeValid, is
        /// rejected.
        /// </summary>
        private static bool IsSelfSignedCertificate(X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            if (errors == SslPolicyErrors.None)
            {
                return true;
            }

            if (certificate == null || chain == null || (errors & SslPolicyErrors.RemoteCertificateNotAvailable) != 0)
            {
                return false;
            }

            if (chain.ChainElements.Count != 1)
            {
                return false;
            }

            var root = chain.ChainElements[0].Certificate;

            if (!String.Equals(root.Subject, root.Issuer, StringComparison.Ordinal))
            {
                return false;
            }

            foreach (X509ChainStatus status in chain.ChainStatus)
            {
                if (status.Status != X509ChainStatusFlags.NoError && status.Status != X509ChainStatusFlags.UntrustedRoot)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Only clears the flag; the subclass loop ends at its next check, and then ProcessStop
        /// signals finishedEvent. Call Wait to block until that happens.
        /// </summary>
        public virtual void Stop()
        {
            this.isActive = false;
        }

        /// <summary>
        /// Returns when the run ends or after timeout ms, whichever comes first, without reporting
        /// which.
        /// </summary>
        public void Wait(int timeout = WaitTimeout)
        {
            this.finishedEvent.WaitOne(timeout);
        }

        /// <summary>
        /// Runs on the thread that completes BeginGetResponse; implementations reset finishedEvent
        /// first and call ProcessStop in a finally block, so that Start and Wait stay in step.
        /// </summary>
        protected abstract void OnGetResponse(IAsyncResult asyncResult);

        /// <summary>
        /// The finally block marks the decoder inactive and signals finishedEvent even if posting
        /// the error throws.
        /// </summary>
        protected virtual void ProcessError(Exception exception, string message = null, int code = 0)
        {
            try
            {
                this.context.Post(delegate { this.NotifyError(this.ID, exception, message, code); }, null);
            }
            finally
            {
                this.isActive = false;
                this.isSanitized = false;
                this.finishedEvent.Set();
            }
        }

        /// <summary>
        /// Decodes one complete image. OnLoad caching reads all pixels before the MemoryStream is
        /// disposed, and freezing lets the frame be used on the context thread the notification is
        /// posted to. Data that cannot be decoded is dropped without notice.
        /// </summary>
        protected virtual void ProcessFrame(byte[] buffer)
        {
            try
            {
                BitmapFrame frame;

                using (MemoryStream stream = new MemoryStream(buffer))
                {
                    frame = BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);

                    if (frame.CanFreeze)
                    {
                        frame.Freeze();
                    }
                }

                this.context.Post(delegate
                {
                    if (!this.firstFrame)
                    {
                        this.NotifyAvailable(this.ID, new Size(frame.Width, frame.Height));
                        this.firstFrame = true;
                    }

                    this.NotifyReady(this.ID, frame);
                }, null);
            }
            catch (FileFormatException)
            {
                // This is perfectly normal and occurs from time-to-time due to the imprecise nature of bounds checking
            }
            catch (InvalidOperationException)
            {
                // This is thrown when frame.Freeze() is called when isFrozen is true
            }
            catch (NotSupportedException)
            {
                // This exception also occurs occasionally regarding the factory for the specified codec
            }
        }

        protected virtual void ProcessStart()
        {
            this.context.Post(delegate { this.NotifyStarted(this.ID); }, null);
        }

        /// <summary>
        /// finishedEvent is signaled even if posting StoppedEvent throws.
        /// </summary>
        protected virtual void ProcessStop()
        {
            try
            {
                this.context.Post(delegate { this.NotifyStopped(this.ID); }, null);
            }
            finally
            {
                this.finishedEvent.Set();
            }
        }

        protected void NotifyError(int id, Exception exception, string message = null, int code = 0)
        {
            this.DecoderErrorEvent?.Invoke(this, new DecoderErrorEventArgs(id, exception, message, code));
        }

        private void NotifyAvailable(int id, Size size)
        {
            this.FirstFrameAvailableEvent?.Invoke(this, new DecoderEventArgs(id, size));
        }

        private void NotifyReady(int id, BitmapSource bitmap)
        {
            this.FrameReadyEvent?.Invoke(this, new FrameReadyEventArgs(id, bitmap));
        }

        private void NotifyStarted(int id)
        {
            this.StartedEvent?.Invoke(this, new DecoderEventArgs(id));
        }

        protected void NotifyRestarted(int id)
        {
            this.RestartedEvent?.Invoke(this, new DecoderEventArgs(id));
        }

        private void NotifyStopped(int id)
        {
            this.StoppedEvent?.Invoke(this, new DecoderEventArgs(id));
        }

        /// <summary>
        /// Retries only when all of these hold: the response is a 401, its WWW-Authenticate header
        /// starts with Digest, the Uri has a query string, and no digest attempt has been made
        /// since Start. Any other failure ends the run through ProcessError.
        /// </summary>
        protected void Retry(WebException e)
        {
            if (e.Status == WebExceptionStatus.ProtocolError &&
                e.Response != null &&
                ((HttpWebResponse)e.Response).StatusCode == HttpStatusCode.Unauthorized &&
                e.Response.Headers["WWW-Authenticate"].StartsWith("Digest") &&
                !String.IsNullOrEmpty(this.Uri.Query) && !this.isSanitized)
            {
                this.ProcessAuthentication(e.Response.Headers);
            }
            else
            {
                this.ProcessError(e, e.Message);
            }
        }

        private void ProcessAuthentication(WebHeaderCollection headers)
        {
            this.isSanitized = true; // Sanitized password has been set to the Uri

            // Authentication continues on the context thread, while the calling handler goes on to
            // its finally block and ProcessStop.
            this.context.Post(delegate { this.Authenticate(headers); }, null);
        }

        /// <summary>
        /// Already runs on the context thread, so errors are raised directly instead of being
        /// posted.
        /// </summary>
        private void Authenticate(WebHeaderCollection headers)
        {
            try
            {
                // Now perform the digest HTTP authentication
                var digestNegotiator = new DigestNegotiator(this.Credentials);
                digestNegotiator.CreateDigestInformation(headers);

                this.CreateRequest(digestNegotiator);
            }
            catch (Exception ex)
            {
                this.NotifyError(this.ID, ex, ex.Message);
            }
        }
    }
}
