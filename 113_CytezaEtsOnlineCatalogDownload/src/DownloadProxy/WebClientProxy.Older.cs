/*
 * Performs the HTTP transfers used by the downloader: GET to a file, GET to memory and POST to a
 * file. The GET variants go through Call, which creates a WebClient for each call, disposes it
 * afterwards and turns a WebException into one of three catalog exceptions chosen by its status.
 * The POST variant uses WebRequest directly with a ten-minute timeout and does not pass through
 * Call, so its web exceptions reach the caller as they are.
 */
using System;
using System.Net;
using System.IO;

namespace Cyteza.Ets.OnlineCatalog.Download.DownloadProxy
{
    public class WebClientProxy
    {
        public void DownloadFile(string uri, string @file)
        {
            Call(webClient => webClient.DownloadFile(uri, file));
        }

        public void DownloadFileWithPost(string uri, string file, string postData)
        {
            var webRequest = WebRequest.Create(uri);
            webRequest.Method="POST";
            webRequest.ContentType = "text/json";
            // TimeSpan.FromMinutes(10) is 600000 milliseconds.
            webRequest.Timeout = (int) TimeSpan.FromMinutes(10).TotalMilliseconds;
            // The request body has to be written and its stream closed before GetResponse is
            // called.
            using(var stream = webRequest.GetRequestStream())
            {
                using(var writer = new StreamWriter(stream))
                {
	                writer.Write(postData);
                }

            }
            using (var response = webRequest.GetResponse())
            {

               using (var data = response.GetResponseStream())
               {
                   // With no response stream, no output file is created.
                   if(data!=null)
                   using (var output = File.Create(file))
                   {
                       data.CopyTo(output);
                   }
               }
            }
        }
        public byte[] DownloadData(Uri uri)
        {
            return Call(webClient => webClient.DownloadData(uri));
        }

        /// <summary>
        /// Adapts a void action to the generic Call by returning an empty string that is then
        /// discarded.
        /// </summary>
        private void Call(Action<WebClient> action)
        {
            Call<string>(webClient =>
                             {
                                 action(webClient);
                                 return String.Empty;
                             });
        }

        private static T Call<T>(Func<WebClient, T> action)
        {
            using (var webClient = new WebClient())
            {
                try
                {
                    return action(webClient);
                }
                catch (WebException exception)
                {
                    throw WrapException(exception);
                }
            }
        }

        /// <summary>
        /// ConnectFailure maps to not available and Timeout to the timeout exception; every other
        /// status, such as an HTTP error reply, becomes a server error.
        /// </summary>
        private static Exception WrapException(WebException exception)
        {
            if (exception.Status == WebExceptionStatus.ConnectFailure)
            {
                return new OnlineCatalogServerNotAvailable(exception);
            }
            if (exception.Status == WebExceptionStatus.Timeout)
            {
                return new OnlineCatalogTimeout(exception);
            }
            return new OnlineCatalogServerError(exception);
        }
    }
}
