/*
 * Gives typed access to the mask versions held by the master data, by position or by version
 * number. CreateInstance wraps each object-model mask version in an SDK MaskVersion owned by this
 * collection. The version indexer does a linear scan over the same enumeration that foreach uses,
 * and it throws when nothing matches.
 */
using Cyteza.Ets.ObjectModel;
using MaskVersion = Cyteza.Ets.Sdk.MasterData.MaskVersion;

namespace Cyteza.Ets.Sdk.MasterData
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    using Cyteza.Ets.ObjectModel.MasterData;

    public sealed class MaskVersionCollection : DomCollection, IEnumerable<MaskVersion>
    {
        #region Constructors

        internal MaskVersionCollection(ObjectModel.MasterData.MaskVersionCollection deagleCollection, DomObject parentObject)
            : base(deagleCollection, parentObject)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the parent.
        /// </summary>
        /// <value>The parent.</value>
        public CytezaMasterData Parent
        {
            // The cast throws InvalidCastException if ParentInternal is not a CytezaMasterData,
            // since the constructor accepts any DomObject.
            get { return (CytezaMasterData)ParentInternal; }
        }

        #endregion Properties

        #region Indexers

        /// <summary>
        /// Gets the <see cref="MaskVersion"/> with the specified index.
        /// </summary>
        public MaskVersion this[int index]
        {
            // An int argument binds here, so a version lookup needs an explicit ushort, as in
            // this[(ushort)0x0705]; a plain literal selects by position.
            get { return (MaskVersion)base[index]; }
        }

        /// <summary>
        /// Gets the <see cref="MaskVersion"/> with the specified version.
        /// </summary>
        public MaskVersion this[ushort version]
        {
            get
            {
                // When two versions share a value, the first in enumeration order wins.
                var justOne = (from p in this where p.Version == version select p).FirstOrDefault();
                if (justOne != null)
                {
                    return justOne;
                }
                // The version is shown as four uppercase hex digits; 1797 becomes 0x0705.
                throw new ArgumentOutOfRangeException("version", string.Format("No mask version with version 0x{0} exists", version.ToString("X4")));
            }
        }
        #endregion Indexers

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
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
            // Only values that are SDK MaskVersion instances are enumerated, so nulls or other
            // types in InnerList are silently skipped.
            return InnerList.Values.OfType<MaskVersion>().GetEnumerator();
        }

        #endregion

        #region Methods

        internal override DomObject CreateInstance(ObjectModel.DomObject deagleObject)
        {
            // A non-MaskVersion object-model item turns into a null argument through the as cast.
            return new MaskVersion(deagleObject as ObjectModel.MasterData.MaskVersion, this);
        }

        #endregion Methods
    }
}
