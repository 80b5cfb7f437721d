/*
 * Lets a caller adjust every WebRequest the WebClient creates, such as setting a timeout or
 * writing a POST body, because GetWebRequest passes each new request through the stored callback
 * before returning it.
 */
using System;
using System.Net;

namespace Cyteza.Ets.OnlineCatalog.Download.DownloadProxy
{
    public class ConfigurableWebClient : WebClient
    {
        private readonly Action<WebRequest> _configureRequest;

        public ConfigurableWebClient(Action<WebRequest> configureRequest)
        {
            _configureRequest = configureRequest;
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            var webRequest = base.GetWebRequest(address);
            _configureRequest(webRequest);
            return webRequest;
        }
    }
}
