using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Cyteza.Ets.Telemetry.Abstractions.Data;

namespace Cyteza.Ets.Telemetry.Abstractions.Services
{
    public interface IUploadService : IDisposable
    {
        /// <summary>Runs the uploader; true when it exits with code 0.</summary>
        Task<bool> Run(CancellationToken cancellationToken);
    }

    public interface IUploaderProcess : IDisposable
    {
        event EventHandler<UploaderProcessExitedEventArgs> ProcessExited;

        void Kill();

        void Start();
    }

    public interface IUploaderProcessStarter
    {
        IUploaderProcess Start(string metricsDirectory, string serviceUrl, bool dryRun = false, bool startProcess = true);
    }

    public interface ISerializationStreamProvider
    {
        DirectoryInfo TargetDirectory { get; }

        Stream GetStream(string namePostfix);
    }

    public interface IGlobalTelemetryProvider
    {
        IEnumerable<Task> LoadInfoTasks { get; }

        MachineData Machine { get; }

        Guid SessionId { get; }

        UserData User { get; }

        VersionData Versions { get; }

        Task InitializeAsync();
    }

    public interface INetworkInformationProvider
    {
        bool HasInternet { get; }

        bool? IsMetered { get; }

        bool IsUnlimitedConnection { get; }
    }
}
