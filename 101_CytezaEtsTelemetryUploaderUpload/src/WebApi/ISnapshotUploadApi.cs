using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace Cyteza.Ets.Telemetry.Uploader.UploaderProcess.WebApi
{
    public interface ISnapshotUploadApi
    {
        /// <summary>Sends one JSON snapshot to the service at <paramref name="host" />.</summary>
        Task<HttpResponseMessage> UploadSnapshot(Stream snapshot, Uri host);
    }

    public interface IMetricsApi : ISnapshotUploadApi
    {
    }

    public interface IErrorApi : ISnapshotUploadApi
    {
    }
}
