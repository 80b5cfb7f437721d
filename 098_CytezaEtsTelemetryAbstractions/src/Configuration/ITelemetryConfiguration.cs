using System;
using System.Text.Json;

namespace Cyteza.Ets.Telemetry.Abstractions.Configuration
{
    public interface IBackgroundWriterConfiguration
    {
        TimeSpan DelayBetweenWrites { get; }

        bool Enabled { get; }
    }

    public interface IJsonSerializerConfiguration
    {
        JsonSerializerOptions JsonSerializerOptions { get; }
    }

    public interface ISerializationStreamConfiguration
    {
        string FileNameTemplate { get; }

        string MetricsDirectoryPath { get; }

        string TimeStampFormat { get; }
    }

    public interface IUploadConfiguration
    {
        bool Enabled { get; }

        string MetricsDirectoryPath { get; }

        string ServiceUrl { get; }
    }

    public interface IGlobalTelemetryConfiguration
    {
        string MachineGuidFilePath { get; }

        string UserGuidFilePath { get; }
    }

    public interface ITelemetryConfiguration : IBackgroundWriterConfiguration, IJsonSerializerConfiguration,
        ISerializationStreamConfiguration, IUploadConfiguration, IGlobalTelemetryConfiguration
    {
        new bool Enabled { get; }

        new string MetricsDirectoryPath { get; }
    }
}
