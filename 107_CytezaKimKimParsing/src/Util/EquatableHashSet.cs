/*
 * Gives a hash set value equality: Equals compares contents with any ICollection<T> through
 * SetEquals, ignoring order and duplicates, and GetHashCode combines element hashes so equal
 * contents hash alike.
 */
using System.Collections.Generic;

namespace Cyteza.Kim.KimParsing.Util
{
    public class EquatableHashSet<T> : HashSet<T>
    {
        public EquatableHashSet(ICollection<T> collection)
            : base(collection)
        {
        }

        public override bool Equals(object obj)
        {
            if (obj is ICollection<T> set)
            {
                return SetEquals(set);
            }

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            var hashCode = 0;
            foreach (var item in this)
            {
                // XOR is order-independent, so hashes 5 and 3 give 6 whichever is enumerated
                // first; null items add 0.
                hashCode ^= item == null ? 0 : item.GetHashCode();
            }

            return hashCode;
        }
    }
}
