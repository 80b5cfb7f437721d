/*
 * Gives a typed view of communication object instance references held in a reference collection.
 * It is built from the model's reference list, the owning object and a primary collection, all
 * passed to RefCollection. The indexer and enumerators hide the base versions with new, so callers
 * get ComObjectInstanceRef items directly.
 */
using System.Collections.Generic;
using System.Linq;

using Cyteza.Ets.ObjectModel;


namespace Cyteza.Ets.Sdk.Project
{
    /// <summary>
    /// Represents a reference collection of communication object instance references.
    /// </summary>
    public sealed class RefComObjectInstanceRefCollection : RefCollection, IEnumerable<ComObjectInstanceRef>
    {
        internal RefComObjectInstanceRefCollection(
            ReadOnlyDomCollection deagleRefCollection, DomObject parent, DomCollection primaryCollection)
            : base(deagleRefCollection, parent, primaryCollection)
        {
        }

        /// <summary>
        /// Gets the <see cref="Cyteza.Ets.Sdk.Project.ComObjectInstanceRef"/> at the specified index.
        /// </summary>
        /// <value>The communication object instance reference.</value>
        public new ComObjectInstanceRef this[int index]
        {
            // A direct cast, so an element of another type throws InvalidCastException.
            get { return (ComObjectInstanceRef)base[index]; }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public new IEnumerator<ComObjectInstanceRef> GetEnumerator()
        {
            // OfType skips nulls and elements of other types.
            return this.InnerList.Values.OfType<ComObjectInstanceRef>().GetEnumerator();
        }
    }
}
