using System;
using System.Net.Http;

namespace Cyteza.Ets.Telemetry.Uploader.UploaderProcess.WebApi
{
    /// <summary>
    ///     Hands out clients that share one handler, so connections are reused for the whole run.
    /// </summary>
    public sealed class TelemetryHttpClientFactory : IHttpClientFactory, IDisposable
    {
        public const string ClientName = "telemetry";

        private readonly HttpClientHandler _handler = new HttpClientHandler();

        public HttpClient CreateClient(string name) => new HttpClient(_handler, disposeHandler: false);

        public void Dispose() => _handler.Dispose();
    }
}
