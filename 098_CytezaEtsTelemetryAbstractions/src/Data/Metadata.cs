/*
 * Wraps one validated key and value pair used as a metadata tag, with conversions to and from
 * tuples and KeyValuePair, and equality based on key and typed value. The public constructor
 * enforces the rules, while the private one, used by the KeyValuePair conversion, stores the pair
 * as given.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

// ReSharper disable once CheckNamespace
namespace Cyteza.Ets.Telemetry.Abstractions.Data
{
    public class Metadata<T> : IMetadata<T>, IEquatable<IMetadata>
    {
        public Metadata(string key, T value)
        {
            // Null checks run before the whitespace checks, so a null key raises
            // ArgumentNullException rather than ArgumentException.
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }

            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            if (string.IsNullOrWhiteSpace(key))
            {
                throw new ArgumentException("Key can't be empty", nameof(key));
            }

            if (value is string valueString && string.IsNullOrWhiteSpace(valueString))
            {
                throw new ArgumentException("Value can't be an empty string", nameof(value));
            }

            // A value that is itself metadata is refused, so a tag's value is never another tag.
            if (value is IMetadata)
            {
                throw new ArgumentException("Can't nest a metadata into another metadata's value", nameof(value));
            }

            _valueContainer = new KeyValuePair<string, T>(key, value);
        }

        private Metadata(in KeyValuePair<string, T> pair)
        {
            _valueContainer = pair;
        }

        public string Key => _valueContainer.Key;

        public object ObjectValue => _valueContainer.Value;

        public T Value => _valueContainer.Value;

        public static implicit operator Metadata<T>(in (string key, T value) tuple) => new Metadata<T>(tuple.key, tuple.value);

        public static implicit operator KeyValuePair<string, T>(in Metadata<T> metadata) => metadata._valueContainer;

        public static implicit operator KeyValuePair<string, object>(in Metadata<T> metadata) => new KeyValuePair<string, object>(metadata.Key, metadata.ObjectValue);

        /// <summary>
        /// Goes through the private constructor, so none of the public constructor's checks apply
        /// to the pair.
        /// </summary>
        public static implicit operator Metadata<T>(in KeyValuePair<string, T> pair) => new Metadata<T>(pair);

        /// <summary>
        /// The static object.Equals handles null on either side before calling the virtual Equals.
        /// </summary>
        public static bool operator ==(in Metadata<T> left, in Metadata<T> right) => Equals(left, right);

        public static bool operator !=(in Metadata<T> left, in Metadata<T> right) => !Equals(left, right);

        /// <inheritdoc />
        public bool Equals(IMetadata? other)
        {
            // Only a tag with the same type argument can match: a Metadata<int> and an
            // IMetadata<long> with equal key and number compare unequal.
            if (other is IMetadata<T> typedOther)
            {
                return typedOther.Key == Key && Equals(typedOther.Value, Value);
            }

            return false;
        }

        /// <inheritdoc />
        public override bool Equals(object? obj) => obj is IMetadata metadata && Equals(metadata);

        /// <inheritdoc />
        public override int GetHashCode() => _valueContainer.GetHashCode();

        private readonly KeyValuePair<string, T> _valueContainer;
    }
}
