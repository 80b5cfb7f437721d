/*
 * Immutable record of one metric capture: its timestamp, the metric records, machine, user and
 * version details, and the session id. Every reference argument is required, and a null one throws
 * ArgumentNullException; the timestamp and session id are value types and are taken as given.
 * Metrics keeps the enumerable passed in, so a lazy sequence is enumerated again each time it is
 * read, for example during serialization.
 */
using System;
using System.Collections.Generic;
using Cyteza.Ets.Telemetry.Abstractions.Data;
using Cyteza.Ets.Telemetry.Abstractions.Serializer.DataWrappers;

namespace Cyteza.Ets.Telemetry.Impl.Core.Serializer.DataWrappers
{
    public class MetricSnapshot : IMetricSnapshot
    {
        /// <inheritdoc />
        public MetricSnapshot(
            DateTimeOffset timestamp,
            IEnumerable<IMetricData> metrics,
            MachineData machine,
            UserData user,
            VersionData versions,
            Guid sessionId)
        {
            Timestamp = timestamp;
            Metrics = metrics ?? throw new ArgumentNullException(
                          nameof(metrics));
            Machine = machine ?? throw new ArgumentNullException(
                          nameof(machine));
            User = user ?? throw new ArgumentNullException(
                       nameof(user));
            Versions = versions ?? throw new ArgumentNullException(
                           nameof(versions));
            SessionId = sessionId;
        }

        /// <inheritdoc />
        public MachineData Machine { get; }

        /// <inheritdoc />
        public IEnumerable<IMetricData> Metrics { get; }

        /// <inheritdoc />
        public Guid SessionId { get; }

        /// <inheritdoc />
        public DateTimeOffset Timestamp { get; }

        /// <inheritdoc />
        public UserData User { get; }

        /// <inheritdoc />
        public VersionData Versions { get; }
    }
}
