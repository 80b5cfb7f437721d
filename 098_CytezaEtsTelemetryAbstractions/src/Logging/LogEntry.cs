/*
 * Holds one log record as an immutable value with equality over all five fields, so two entries
 * match only when message, metadata, severity, timestamp and type all match.
 */
using System;

using Cyteza.Ets.Telemetry.Abstractions.Data;

namespace Cyteza.Ets.Telemetry.Abstractions.Logging
{
    public readonly struct LogEntry: IEquatable<LogEntry>
    {
        public LogEntry(DateTimeOffset timestamp, Severity severity, string message, string type, IMetadataCollection metadata)
        {
            Timestamp = timestamp;
            Severity = severity;
            Message = message;
            Type = type;
            Metadata = metadata;
        }

        public string Message { get; }

        public IMetadataCollection Metadata { get; }

        public Severity Severity { get; }

        public DateTimeOffset Timestamp { get; }

        public string Type { get; }

        public static bool operator ==(LogEntry left, LogEntry right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(LogEntry left, LogEntry right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Metadata goes through static object.Equals, so two null collections match and otherwise
        /// the collection's own Equals decides; DateTimeOffset.Equals compares instants, so
        /// 10:00+02:00 equals 08:00+00:00.
        /// </summary>
        public bool Equals(LogEntry other)
        {
            return Message == other.Message &&
                   Equals(Metadata, other.Metadata) &&
                   Severity == other.Severity &&
                   Timestamp.Equals(other.Timestamp) &&
                   Type == other.Type;
        }

        public override bool Equals(object obj)
        {
            return obj is LogEntry entry && Equals(entry);
        }

        public override int GetHashCode()
        {
            // Severity is cast to int before combining, and DateTimeOffset hashes by its UTC
            // instant, which keeps the hash consistent with Equals.
            return HashCode.Combine(Message, Metadata, (int)Severity, Timestamp, Type);
        }
    }
}
