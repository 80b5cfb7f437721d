/*
 * A plain settable implementation of the telemetry configuration with no defaults and no derived
 * paths. Unassigned values stay null, false or zero, so Enabled is false and DelayBetweenWrites is
 * zero until a caller sets them.
 */
using System;
using System.Text.Json;
using Cyteza.Ets.Telemetry.Abstractions.Configuration;

namespace Cyteza.Ets.Telemetry.Impl.Core.Configuration
{
    public class SimpleTelemetryConfiguration : ITelemetryConfiguration
    {
        public TimeSpan DelayBetweenWrites { get; set; }

        public bool Enabled { get; set; }

        public JsonSerializerOptions JsonSerializerOptions { get; set; }

        public string MachineGuidFilePath { get; set; }

        public string MetricsDirectoryPath { get; set; }

        public string FileNameTemplate { get; set; }

        public string TimeStampFormat { get; set; }

        public string ServiceUrl { get; set; }

        public string UserGuidFilePath { get; set; }
    }
}
