/*
 * Stores typed values in one concurrent dictionary where predefined entries use their property
 * names as keys and any other entries are caller-chosen extras. The base class finds the
 * predefined names once per runtime type by reflection over properties marked PredefinedKey and
 * caches them for all instances. Derived types write predefined entries through protected
 * SetOrDeleteValue and read them with GetAs, while the public indexer refuses those names so
 * extras can never overwrite them. Views of the values are returned as new sorted snapshots, and
 * equality depends on runtime type and stored contents.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Cyteza.Ets.Telemetry.Abstractions.Exceptions;

// ReSharper disable once CheckNamespace
namespace Cyteza.Ets.Telemetry.Abstractions.Data
{
    public abstract class PredefinedKeysContainerBase : IPredefinedKeysContainer
    {
        /// <summary>
        /// Shared by every container type and keyed by runtime type, so each type is scanned only
        /// once.
        /// </summary>
        private static readonly ConcurrentDictionary<System.Type, ImmutableArray<string>> PredefinedKeysCache = new ConcurrentDictionary<System.Type, ImmutableArray<string>>();

        public abstract IReadOnlyDictionary<string, object> AdditionalValuesUntyped { get; }

        public abstract IReadOnlyDictionary<string, object> AllValuesUntyped { get; }

        public ImmutableArray<string> PredefinedKeys
        {
            get
            {
                return PredefinedKeysCache.GetOrAdd(GetType(), FindPredefinedKeysFor);
            }
        }

        private static ImmutableArray<string> FindPredefinedKeysFor(System.Type type)
        {
            if (typeof(IPredefinedKeysContainer).IsAssignableFrom(type) == false)
            {
                throw new System.ArgumentOutOfRangeException(nameof(type), type, $"Required keys not supported on type that don't inherit from {nameof(IPredefinedKeysContainer)}.");
            }

            // Attributes are searched with inherit set to true, and only public properties are
            // considered here.
            return type.GetProperties().Where(info => info.GetCustomAttributes(typeof(Attributes.PredefinedKeyAttribute), true).Length > 0).Select(info => info.Name).ToImmutableArray();
        }
    }

    public abstract class PredefinedKeysContainer<TValue, TSelf> : PredefinedKeysContainerBase, IPredefinedKeysContainer<TValue>, System.IEquatable<TSelf> where TSelf : PredefinedKeysContainer<TValue, TSelf>
    {
        protected ConcurrentDictionary<string, TValue> InternalDictionary { get; } = new ConcurrentDictionary<string, TValue>();

        public IReadOnlyDictionary<string, TValue> AdditionalValues
        {
            get
            {
                // Checks each key against the cached PredefinedKeys and copies the rest into a
                // sorted snapshot that later changes won't affect.
                return InternalDictionary.Where(pair => PredefinedKeys.Contains(pair.Key) == false)
                                         .ToImmutableSortedDictionary(pair => pair.Key, pair => pair.Value);
            }
        }

        public override IReadOnlyDictionary<string, object> AdditionalValuesUntyped
        {
            get
            {
                return AdditionalValues.ToImmutableSortedDictionary(pair => pair.Key, pair => (object) pair.Value);
            }
        }

        public IReadOnlyDictionary<string, TValue> AllValues => InternalDictionary.ToImmutableSortedDictionary();
        public override IReadOnlyDictionary<string, object> AllValuesUntyped => AllValues.ToImmutableSortedDictionary(pair => pair.Key, pair => (object) pair.Value);

        public TValue this[string key]
        {
            // Throws KeyNotFoundException for a key with no stored value, unlike GetAs, which
            // returns the default.
            get => InternalDictionary[key];
            set
            {
                if (PredefinedKeys.Contains(key))
                {
                    throw new ReservedKeyAccessException(key);
                }

                // A null value removes the entry rather than storing null.
                SetOrDeleteValue(key, value);
            }
        }

        public static bool operator ==(PredefinedKeysContainer<TValue, TSelf> left, PredefinedKeysContainer<TValue, TSelf> right) => Equals(left, right);

        public static bool operator !=(PredefinedKeysContainer<TValue, TSelf> left, PredefinedKeysContainer<TValue, TSelf> right) => !Equals(left, right);

        /// <inheritdoc />
        public override bool Equals(object? obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires the exact same runtime type, not just a shared base.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((TSelf) obj);
        }

        /// <inheritdoc />
        public bool Equals(TSelf? other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Both maps are sorted first because ConcurrentDictionary's enumeration order is not
            // defined, so equal contents compare pair by pair in key order.
            return InternalDictionary.ToImmutableSortedDictionary().SequenceEqual(other.InternalDictionary.ToImmutableSortedDictionary());
        }

        /// <inheritdoc />
        public override int GetHashCode() => InternalDictionary.Aggregate(0, (hash, pair) => hash ^ unchecked(pair.Key.GetHashCode() * 31 + EqualityComparer<TValue>.Default.GetHashCode(pair.Value)));

        protected void AddAllAdditionalValues<TIn>(IEnumerable<KeyValuePair<string, TIn>>? additionalValues) where TIn : TValue
        {
            if (additionalValues == null)
            {
                return;
            }

            foreach (var pair in additionalValues)
            {
                // Goes through the indexer, so a reserved key throws midway and the pairs before
                // it stay stored.
                this[pair.Key] = pair.Value;
            }
        }

        /// <summary>
        /// A missing key yields default(TCast): null for nullable types and Guid.Empty for Guid.
        /// </summary>
        protected TCast GetAs<TCast>(string key) where TCast : TValue => InternalDictionary.TryGetValue(key, out var value) ? (TCast) value : default;

        protected void SetOrDeleteValue(string keyName, TValue value)
        {
            if (value == null)
            {
                InternalDictionary.TryRemove(keyName, out _);
            }
            else
            {
                InternalDictionary[keyName] = value;
            }
        }
    }
}
