using System;
using System.Net;

namespace lanleLor.Utils
{
    /// <summary>
    /// A WebClient whose requests give up after the given time.
    /// </summary>
    public class WebClientWithTimeout : WebClient
    {
        private readonly int _timeoutInMs;

        public WebClientWithTimeout(int timeoutInMs)
        {
            _timeoutInMs = timeoutInMs;
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            var request = base.GetWebRequest(address);
            if (request != null)
                request.Timeout = _timeoutInMs;
            return request;
        }
    }
}
