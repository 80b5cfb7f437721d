/*
 * Gives typed access to the medium types in the master data, by position, by name or by number.
 * CreateInstance wraps each object-model medium type in an SDK MediumType that belongs to this
 * collection. Both the name and number indexers scan the typed enumeration linearly and return the
 * first match. When nothing matches, they throw ArgumentOutOfRangeException instead of returning
 * null. Unlike the other master-data collections here, the constructor requires a
 * CytezaMasterData parent, so the Parent cast matches what was passed in.
 */
using Cyteza.Ets.ObjectModel;
using MediumType = Cyteza.Ets.Sdk.MasterData.MediumType;

namespace Cyteza.Ets.Sdk.MasterData
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    using Cyteza.Ets.ObjectModel.MasterData;

    public sealed class MediumTypeCollection : DomCollection, IEnumerable<MediumType>
    {
        #region Constructors

        internal MediumTypeCollection(ObjectModel.MasterData.MediumTypeCollection deagleCollection, CytezaMasterData parentObject)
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
            get { return (CytezaMasterData)ParentInternal; }
        }

        #endregion Properties

        #region Indexers

        /// <summary>
        /// Gets the <see cref="MediumType"/> with the specified index.
        /// </summary>
        public MediumType this[int index]
        {
            // This is the positional overload; number lookups must pass a uint, since an int
            // literal like this[2] selects by position.
            get { return (MediumType)base[index]; }
        }

        /// <summary>
        /// Gets the <see cref="MediumType"/> with the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        public MediumType this[string name]
        {
            get
            {
                // Matching uses ordinal, case-sensitive equality, so differently cased names do
                // not match.
                var prop = (from p in this where p.Name == name select p).FirstOrDefault();
                if (prop != null)
                {
                    return prop;
                }
                // The name is inserted without quotes; if name is null, the message shows an empty
                // gap where the name would be.
                throw new ArgumentOutOfRangeException("name", string.Format("No medium type with name {0} exists", name));
            }
        }

        /// <summary>
        /// Gets the <see cref="MediumType"/> with the specified number.
        /// </summary>
        public MediumType this[uint number]
        {
            get
            {
                // Only the first medium type with this number is returned if numbers repeat.
                var justOne = (from p in this where p.Number == number select p).FirstOrDefault();
                if (justOne != null)
                {
                    return justOne;
                }
                // The number appears in decimal here, unlike the hex formatting used by the mask
                // lookups.
                throw new ArgumentOutOfRangeException("number", string.Format("No medium type with number {0} exists", number));
            }
        }
        #endregion Indexers

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion IEnumerable Members

        #region IEnumerable<MediumType> Members

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"></see> that can be used to iterate through the collection.
        /// </returns>
        /// <filterpriority>1</filterpriority>
        public IEnumerator<MediumType> GetEnumerator()
        {
            // OfType drops nulls and non-MediumType values, so the scans in the indexers only
            // compare real medium types.
            return InnerList.Values.OfType<MediumType>().GetEnumerator();
        }

        #endregion

        #region Methods

        internal override DomObject CreateInstance(ObjectModel.DomObject deagleObject)
        {
            // The as cast yields null for an object-model item of another type, and that null is
            // handed to the MediumType constructor.
            return new MediumType(deagleObject as ObjectModel.MasterData.MediumType, this);
        }

        #endregion Methods
    }
}
