/*
 * Exposes a list of references to mask versions as typed SDK MaskVersion objects. It is built over
 * a read-only object-model reference collection, its owner, and the primary collection that holds
 * the actual objects, all passed to RefCollection. Access is by position or by enumeration only;
 * unlike MaskVersionCollection, there is no lookup by version number.
 */
using Cyteza.Ets.ObjectModel;
using Cyteza.Ets.Sdk.MasterData;
using MaskVersion = Cyteza.Ets.Sdk.MasterData.MaskVersion;

namespace Cyteza.Ets.Sdk.MasterData
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Foreach over this type yields MaskVersion items through the generic GetEnumerator below.
    /// </summary>
    public sealed class RefMaskVersionCollection : RefCollection, IEnumerable<MaskVersion>
    {
        #region Constructors

        internal RefMaskVersionCollection(ReadOnlyDomCollection deagleRefCollection, DomObject parent, DomCollection primaryCollection)
            : base(deagleRefCollection, parent, primaryCollection)
        {
        }

        #endregion Constructors

        #region Indexers

        /// <summary>
        /// Gets the <see cref="MaskVersion"/> with the specified index.
        /// </summary>
        public MaskVersion this[int index]
        {
            // The cast throws InvalidCastException if the referenced item at this position is not
            // an SDK MaskVersion.
            get { return (MaskVersion)base[index]; }
        }

        #endregion Indexers

        #region Methods

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            // The non-generic path reuses the typed enumerator, so both yield the same sequence.
            return GetEnumerator();
        }

        #endregion IEnumerable Members

        #region IEnumerable<MaskVersion> Members

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"></see> that can be used to iterate through the collection.
        /// </returns>
        /// <filterpriority>1</filterpriority>
        public IEnumerator<MaskVersion> GetEnumerator()
        {
            // Values in InnerList that are not SDK MaskVersion instances, or are null, are
            // skipped, so enumeration can return fewer items than the positional indexer can
            // reach.
            return InnerList.Values.OfType<MaskVersion>().GetEnumerator();
        }

        #endregion
        #endregion Methods
    }
}
