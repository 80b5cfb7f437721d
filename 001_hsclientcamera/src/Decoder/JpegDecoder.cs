/*
 * Polls a camera for single still images. After the first response it issues a fresh GET every
 * Interval ms until stopped, reading each whole body and passing it to ProcessFrame. A timeout is
 * reported and the loop continues. Other web errors end the loop and go to Retry, which may
 * re-request with digest authentication. While the decoder is active, a background task logs the
 * state of the handler thread.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using dalnetix;
using dalnetix.Security;

namespace hs_client_camera.Decoder
{
    public class JpegDecoder : BaseDecoder
    {
        /// <summary>
        /// 250 is under 1000, so the base class picks MinTimeout for these requests.
        /// </summary>
        private const int DefaultInterval = 250;

        public JpegDecoder(int id, Uri uri, ICredentials credentials = null, CertificatePolicy certificatePolicy = CertificatePolicy.Default, string fingerprint = null, int interval = DefaultInterval)
            : base(id, uri, credentials, certificatePolicy, fingerprint, interval)
        {
        }

        protected override void OnGetResponse(IAsyncResult asyncResult)
        {
            try
            {
                this.finishedEvent.Reset();

                // Captured so the task below can check the thread running this handler. It logs
                // every MinTimeout ms while that thread is neither plain Background nor Background
                // waiting, and stops once isActive is false.
                var currentThread = Thread.CurrentThread;

                //Monitor status of thread that BeginGetResponse is on, log thread states
                //Task to monitor HTTP get request thread

                _ = Task.Run(() => {

                    while (this.isActive)
                    {
                        if (currentThread.ThreadState != System.Threading.ThreadState.Background
                                && currentThread.ThreadState != (System.Threading.ThreadState.Background |
                                System.Threading.ThreadState.WaitSleepJoin))
                            CLog.logError("Camera plugin request status: " + currentThread.ThreadState
                                            + "; uri: " + this.Uri + "; isActive: " + this.isActive);

                        Thread.Sleep(MinTimeout);
                    }
                            //https://stackoverflow.com/questions/594507/how-can-i-determine-if-a-thread-is-running-in-c
                    });

                var customRequest = (CustomRequest) asyncResult.AsyncState;
                var request = customRequest.Request;

                //Initial Http request response
                using (var initialResponse = (HttpWebResponse)request.EndGetResponse(asyncResult))
                {
                    this.ProcessResponse(initialResponse);
                }

                // Each pass sleeps Interval ms, then sends a new request built from the original
                // request's Uri, credentials, certificate callback and Timeout.
                while (this.isActive)
                {
                    Thread.Sleep(customRequest.Interval);

                    //Subsequenent Http requests 
                    //https://forums.adobe.com/message/6785386#6785386

                    HttpWebRequest newRequest = (HttpWebRequest)WebRequest.Create(request.RequestUri);
                    //Don't clone request https://stackoverflow.com/questions/2891361/clone-a-httpwebrequest/2891383              

                    newRequest.Credentials = request.Credentials;
                    newRequest.ServerCertificateValidationCallback += request.ServerCertificateValidationCallback;
                    newRequest.Timeout = request.Timeout;

                    //Set authorization header if already authenticated
                    if (this.isSanitized)
                    {
                        // Reuses the digest header that CreateRequest added to the original
                        // request.
                        newRequest.Headers.Add("Authorization", request.Headers["Authorization"]);
                    }

                    try
                    {
                        using (var response = (HttpWebResponse)newRequest.GetResponse())
                        {
                            this.ProcessResponse(response);
                        }
                    }
                    catch (WebException e)
                    {
                        // Clearing isSanitized lets the rethrown 401 reach Retry with a digest
                        // attempt allowed again.
                        if (e.Status == WebExceptionStatus.ProtocolError &&
                            e.Response != null &&
                            ((HttpWebResponse)e.Response).StatusCode == HttpStatusCode.Unauthorized &&
                            this.isSanitized)
                        { 
                            //Authentication preset in header, catch exception
                            this.isSanitized = false; //Reset authentication status to false
                        }

                        // A timeout raises an error and RestartedEvent, and the loop continues
                        // with the next poll.
                        if (e.Status == WebExceptionStatus.Timeout) //Recovery from timeout exception
                        {
                            context.Post(delegate
                            {
                                this.NotifyError(this.ID, e, e.Message);

                                this.NotifyRestarted(this.ID);
                            }, null);
                        }
                        else
                        {
                            // Any other web error leaves the loop and reaches the outer catch.
                            throw e;
                        }
                    }

                }//isActive
            }
            catch (WebException e)
            {
                this.Retry(e);
            }
            catch (Exception e)
            {
                this.ProcessError(e, e.Message);
            }
            finally
            {
                // Runs on every exit path, posting StoppedEvent and signaling finishedEvent.
                this.ProcessStop();
            }
        }

        /// <summary>
        /// Reads the entire body into memory before decoding. A WebException during the read is
        /// logged and the partial image is discarded; other exceptions propagate to OnGetResponse.
        /// </summary>
        private void ProcessResponse(HttpWebResponse response)
        {
            using (var responseStream = response.GetResponseStream())
            {
                responseStream.ReadTimeout = 10000; // give camera some time to reconnect

                using (var memoryStream = new MemoryStream(BufferSize))
                {
                    var buffer = new byte[BufferSize];
                    int bytesRead;
                    bool timedOut = false;

                    try
                    {
                        while ((bytesRead = responseStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            memoryStream.Write(buffer, 0, bytesRead);
                        }
                    }
                    catch (WebException e)
                    {
                        timedOut = true;
                        CLog.logError("Camera plugin", GetType().FullName + " ProcessResponse", e);
                    }

                    if (!timedOut)
                    {
                        this.ProcessFrame(memoryStream.ToArray());
                    }
                }
            }
        }
    }
}
