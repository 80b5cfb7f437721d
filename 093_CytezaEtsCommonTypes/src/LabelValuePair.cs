/*
 * Pairs a display label with an arbitrary value and gives the pair value equality: two pairs are
 * equal when their labels match as strings and their values match by the value's own Equals.
 */
namespace Cyteza.Ets.Common.Types
{
    public struct LabelValuePair
    {
        private readonly string _label;
        private readonly object _value;

        public string Label
        {
            get { return _label; }
        }

        public object Value
        {
            get { return _value; }
        }

        public string ValueAsString
        {
            // Returns null rather than an empty string when no value is held, so callers can tell
            // a missing value from one whose ToString is empty.
            get { if (_value != null)
                    return _value.ToString();
                    return null; }
        }

        public LabelValuePair(string label, object value)
        {
            _label = label;
            _value = value;
        }

    #region Equality

        public bool Equals(LabelValuePair other)
        {
            // The static object.Equals treats two nulls as equal and otherwise calls the first
            // argument's Equals, so a boxed int 1 and a boxed long 1 count as different values.
            return Equals(other._label, _label) && Equals(other._value, _value);
        }

        /// <summary>
        /// Implements the ==.
        /// </summary>
        /// <param name="one">The one.</param>
        /// <param name="other">The other.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static bool operator ==(LabelValuePair one, LabelValuePair other)
        {
            // Calls the static object.Equals, which boxes both pairs and reaches the
            // Equals(object) override below, which unboxes and ends in the typed Equals above.
            return Equals(one, other);
        }

        /// <summary>
        /// Implements the !=.
        /// </summary>
        /// <param name="one">The one.</param>
        /// <param name="other">The other.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static bool operator !=(LabelValuePair one, LabelValuePair other)
        {
            return !(one == other);
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (obj.GetType() != typeof(LabelValuePair)) return false;
            return Equals((LabelValuePair)obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // Combines the label and value hashes to match what Equals compares, with null
                // counting as 0 so a pair with a null label or value still hashes.
                return ((_label != null ? _label.GetHashCode() : 0) * 397) ^ (_value != null ? _value.GetHashCode() : 0);
            }
        }

    #endregion Equality
    }
}
