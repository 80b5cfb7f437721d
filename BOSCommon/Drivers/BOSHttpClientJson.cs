using System.Net.Http;
using System.Text;
using BOSCommon.Drivers.Common;
using BOSCommon.Log.Data;
using BOSCommon.Node.Common;

namespace BOSCommon.Drivers
{
    /// <summary>
    /// A driver that talks JSON over HTTP(S) to a device. Relative URLs are taken from HttpClient.BaseAddress,
    /// or from BaseUri when none is set. Devices on the local network use self-signed certificates, so the
    /// client accepts any server certificate. Failed requests are written to the device's debug log.
    /// </summary>
    public abstract class BOSHttpClientJson : IDriver
    {
        protected BOSHttpClientJson(NodeBase device)
        {
            Device = device;
            var handler = new HttpClientHandler { ServerCertificateCustomValidationCallback = (message, certificate, chain, errors) => true };
            HttpClient = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(30) };
        }

        public NodeBase Device { get; }
        public HttpClient HttpClient { get; }
        public abstract string BaseUri { get; }
        public bool Running { get; private set; }

        public virtual Task StartAsync()
        {
            Running = true;
            return Task.CompletedTask;
        }

        public virtual Task StopAsync()
        {
            Running = false;
            return Task.CompletedTask;
        }

        private Uri MakeUri(string url, Dictionary<string, string> query = null)
        {
            if (query != null && query.Count > 0)
                url += (url.Contains("?") ? "&" : "?") + string.Join("&", query.Select(q => Uri.EscapeDataString(q.Key) + "=" + Uri.EscapeDataString(q.Value)));
            if (Uri.TryCreate(url, UriKind.Absolute, out var absolute) && (absolute.Scheme == Uri.UriSchemeHttp || absolute.Scheme == Uri.UriSchemeHttps)) return absolute;
            return new Uri(HttpClient.BaseAddress ?? new Uri(BaseUri), url);
        }

        public Task<HttpResponseMessage> PostAsync(string url, HttpContent content) => HttpClient.PostAsync(MakeUri(url), content);

        /// <summary>GETs a URL and returns the response body, or null when the request failed.</summary>
        public async Task<string> GetJsonAsync(string url, Dictionary<string, string> query = null)
        {
            return await SendAsync(() => HttpClient.GetAsync(MakeUri(url, query)), url);
        }

        /// <summary>POSTs JSON (an empty body without json) and returns the response body, or null when no answer came.</summary>
        public async Task<string> PostJsonAsync(string url, string json = null)
        {
            return await SendAsync(() => HttpClient.PostAsync(MakeUri(url), new StringContent(json ?? "", Encoding.UTF8, "application/json")), url);
        }

        private async Task<string> SendAsync(Func<Task<HttpResponseMessage>> send, string url)
        {
            try
            {
                using (var response = await send())
                {
                    var body = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode)
                        Device.WriteDebug(DebugLogSourceType.Error, url, $"HTTP {(int)response.StatusCode} {body}");
                    return body;
                }
            }
            catch (Exception exception)
            {
                Device.WriteDebug(DebugLogSourceType.Error, url, exception.GetBaseException().Message);
                return null;
            }
        }
    }
}
