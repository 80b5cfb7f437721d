using System;
using System.IO;

namespace Cyteza.Ets.Telemetry.Uploader.UploaderProcess
{
    public sealed class UploaderOptions
    {
        public UploaderOptions(DirectoryInfo input, Uri host, bool dryRun)
        {
            Input = input;
            Host = host;
            DryRun = dryRun;
        }

        /// <summary>The directory holding the snapshot files.</summary>
        public DirectoryInfo Input { get; }

        /// <summary>The base address of the telemetry service, ending with "/".</summary>
        public Uri Host { get; }

        /// <summary>Uploads and deletes nothing, only reports what it would do.</summary>
        public bool DryRun { get; }

        public override string ToString() => $"Input: {Input?.FullName}, Host: {Host}, DryRun: {DryRun}";
    }
}
