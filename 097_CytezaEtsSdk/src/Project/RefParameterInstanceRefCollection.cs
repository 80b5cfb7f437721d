/*
 * Gives a typed view of parameter instance references held in a reference collection. It has the
 * same element type as ParameterInstanceRefCollection, but is built on RefCollection with a
 * primary collection passed in. The indexer and enumerators hide the base versions with new, so
 * callers receive ParameterInstanceRef items without casting.
 */
using System.Collections.Generic;
using System.Linq;

using Cyteza.Ets.ObjectModel;


namespace Cyteza.Ets.Sdk.Project
{
    /// <summary>
    /// Represents a reference collection of parameter instance references.
    /// </summary>
    public sealed class RefParameterInstanceRefCollection : RefCollection, IEnumerable<ParameterInstanceRef>
    {
        internal RefParameterInstanceRefCollection(
            ReadOnlyDomCollection deagleRefCollection, DomObject parent, DomCollection primaryCollection)
            : base(deagleRefCollection, parent, primaryCollection)
        {
        }

        /// <summary>
        /// Gets the <see cref="Cyteza.Ets.Sdk.Project.ParameterInstanceRef"/> at the specified index.
        /// </summary>
        /// <value>The parameter instance reference.</value>
        public new ParameterInstanceRef this[int index]
        {
            // Unlike ParameterInstanceRefCollection, this indexer takes an int. An element of
            // another type throws InvalidCastException.
            get { return (ParameterInstanceRef)base[index]; }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public new IEnumerator<ParameterInstanceRef> GetEnumerator()
        {
            // OfType skips nulls and elements that are not ParameterInstanceRef.
            return this.InnerList.Values.OfType<ParameterInstanceRef>().GetEnumerator();
        }
    }
}
