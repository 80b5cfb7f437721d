using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Cyteza.Ets.Telemetry.Uploader.UploaderProcess.WebApi
{
    /// <summary>
    ///     Posts a snapshot file as JSON to the route <c>Route</c> below the service address.
    /// </summary>
    public abstract class SnapshotUploadApi : ISnapshotUploadApi
    {
        private readonly IHttpClientFactory _httpClientFactory;

        protected SnapshotUploadApi(IHttpClientFactory httpClientFactory)
        {
            _httpClientFactory = httpClientFactory ?? throw new ArgumentNullException(nameof(httpClientFactory));
        }

        protected abstract string Route { get; }

        public async Task<HttpResponseMessage> UploadSnapshot(Stream snapshot, Uri host)
        {
            if (snapshot == null) { throw new ArgumentNullException(nameof(snapshot)); }
            if (host == null) { throw new ArgumentNullException(nameof(host)); }

            var client = _httpClientFactory.CreateClient(TelemetryHttpClientFactory.ClientName);
            using (var content = new StreamContent(snapshot))
            {
                content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                return await client.PostAsync(new Uri(host, Route), content).ConfigureAwait(false);
            }
        }
    }

    public class MetricsApi : SnapshotUploadApi, IMetricsApi
    {
        public MetricsApi(IHttpClientFactory httpClientFactory) : base(httpClientFactory)
        {
        }

        protected override string Route => "metrics";
    }

    public class ErrorApi : SnapshotUploadApi, IErrorApi
    {
        public ErrorApi(IHttpClientFactory httpClientFactory) : base(httpClientFactory)
        {
        }

        protected override string Route => "errors";
    }
}
