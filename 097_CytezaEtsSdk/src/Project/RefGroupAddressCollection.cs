/*
 * Gives a typed view of group addresses held in a reference collection. It is built from the
 * model's reference list, the owning object and a primary collection, all passed to RefCollection.
 * Indexing casts each element to GroupAddress, and enumeration filters to that type.
 */
using System.Collections.Generic;
using System.Linq;

using Cyteza.Ets.ObjectModel;


namespace Cyteza.Ets.Sdk.Project
{
    /// <summary>
    /// Represents a reference collection of group addresses.
    /// </summary>
    public sealed class RefGroupAddressCollection : RefCollection, IEnumerable<GroupAddress>
    {
        internal RefGroupAddressCollection(
            ReadOnlyDomCollection deagleRefCollection, DomObject parent, DomCollection primaryCollection)
            : base(deagleRefCollection, parent, primaryCollection)
        {
        }

        /// <summary>
        /// Gets the <see cref="Cyteza.Ets.Sdk.Project.GroupAddress"/> at the specified index.
        /// </summary>
        /// <value>The group address.</value>
        public new GroupAddress this[int index]
        {
            // An element that is not a GroupAddress makes this cast throw InvalidCastException.
            get { return (GroupAddress)base[index]; }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // Non-generic enumeration yields the same filtered sequence as the typed one.
            return this.GetEnumerator();
        }

        public new IEnumerator<GroupAddress> GetEnumerator()
        {
            return this.InnerList.Values.OfType<GroupAddress>().GetEnumerator();
        }
    }
}
