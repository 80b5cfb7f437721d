/*
 * Identifies a metric by its CLR type plus a non-empty Guid, and converts it to and from the text
 * form "assembly-qualified type name:Guid". Every public path to a value, including the tuple
 * conversion and Parse, runs through the two-argument constructor, so a null type or an empty Guid
 * throws ArgumentNullException.
 */
using System;

namespace Cyteza.Ets.Telemetry.Abstractions.Data
{
    public readonly struct MetricId : IEquatable<MetricId>
    {
        public MetricId(Type metricType, Guid guid)
            : this(metricType)
        {
            if (Guid.Empty.Equals(guid)) throw new ArgumentNullException(nameof(guid));

            Guid = guid;
        }

        /// <summary>
        /// Assigns Guid as well because a struct constructor must set every field before returning;
        /// the public constructor then overwrites it.
        /// </summary>
        private MetricId(Type metricType)
        {           
            MetricType = metricType ?? throw new ArgumentNullException(nameof(metricType));
            Guid = Guid.Empty;
        }

        public Type MetricType { get; }

        public Guid Guid { get; }

        public static implicit operator MetricId(in (Type metricType, Guid guid) tuple)
        {
            return new MetricId(tuple.metricType, tuple.guid);
        }

        public static bool operator ==(MetricId left, MetricId right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(MetricId left, MetricId right)
        {
            return !(left == right);
        }

        public static MetricId Parse(string str)
        {
            // Splits at the first colon only, so the type name is on the left and the whole
            // remainder goes to Guid.Parse.
            var formats = str.Split(new[] { ':' }, 2);

            if (formats.Length != 2) throw new FormatException("Can't parse MetricId from string.");

            // An unresolvable name yields null, which the constructor rejects with
            // ArgumentNullException.
            var metricType = Type.GetType(formats[0]);
            var guid = Guid.Parse(formats[1]);
            
            return (metricType, guid);
        }

        public static MetricId CreateFor<TMetric>()
        {
            return new MetricId(typeof(TMetric), Guid.NewGuid());
        }

        public void Deconstruct(out Type metricType, out Guid guid)
        {
            metricType = MetricType;
            guid = Guid;
        }

        public override string ToString()
        {
            // Writes the same form that Parse reads back.
            return $"{MetricType.AssemblyQualifiedName}:{Guid}";
        }

        public override bool Equals(object obj)
        {
            return obj is MetricId id && Equals(id);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(MetricType, Guid);
        }

        public bool Equals(MetricId other)
        {
            var (metricType, guid) =  other;

            return MetricType.Equals(metricType)
                   && Guid.Equals(guid);
        }
    }
}
