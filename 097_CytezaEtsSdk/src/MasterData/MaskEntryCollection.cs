/*
 * Gives typed access to the mask entries under one mask version, by position, by name or by
 * address. Items come from CreateInstance, which wraps each object-model entry in an SDK MaskEntry
 * owned by this collection. Enumeration and both lookups read those wrapped items from InnerList,
 * so the name and address indexers are linear scans over the same sequence that foreach returns.
 */
using Cyteza.Ets.ObjectModel;
using MaskEntry = Cyteza.Ets.Sdk.MasterData.MaskEntry;

namespace Cyteza.Ets.Sdk.MasterData
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    using Cyteza.Ets.ObjectModel.MasterData;

    public sealed class MaskEntryCollection : DomCollection, IEnumerable<MaskEntry>
    {
        #region Constructors

        internal MaskEntryCollection(ReadOnlyDomCollection deagleCollection, DomObject parentObject)
            : base(deagleCollection, parentObject)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the parent.
        /// </summary>
        /// <value>The parent.</value>
        public MaskVersion Parent
        {
            // The explicit cast throws InvalidCastException if the collection was built with a
            // parent that is not an SDK MaskVersion, since the constructor accepts any DomObject.
            get { return (MaskVersion)ParentInternal; }
        }

        #endregion Properties

        #region Indexers

        /// <summary>
        /// Gets the <see cref="MaskEntry"/> with the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        public MaskEntry this[string name]
        {
            get
            {
                // Returns the first entry whose Name matches under ordinal, case-sensitive string
                // equality, so duplicate names hide all but the first; a null name matches an
                // entry whose Name is null.
                var prop = (from p in this where p.Name == name select p).FirstOrDefault();
                if (prop != null)
                {
                    return prop;
                }
                // A missing name is reported as an out-of-range argument rather than returning
                // null, so callers that only probe should enumerate instead.
                throw new ArgumentOutOfRangeException("name", string.Format("No mask entry with name '{0}' exists", name));
            }
        }

        /// <summary>
        /// Gets the <see cref="MaskEntry"/> with the specified index.
        /// </summary>
        public MaskEntry this[int index]
        {
            // Because an int literal binds to this overload, looking up by address needs an
            // explicit ushort argument; for example, this[26] is an index, while this[(ushort)26]
            // searches addresses.
            get { return (MaskEntry)base[index]; }
        }

        /// <summary>
        /// Gets the <see cref="MaskEntry"/> with the specified address
        /// </summary>
        public MaskEntry this[ushort address]
        {
            get
            {
                var prop = (from p in this where p.Address == address select p).FirstOrDefault();
                if (prop != null)
                {
                    return prop;
                }
                // The address is formatted as four uppercase hex digits; address 26 appears in the
                // message as 0x001A.
                throw new ArgumentOutOfRangeException("address", string.Format("No mask entry with address 0x{0} exists", address.ToString("X4")));
            }
        }

        #endregion Indexers

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator delegates to the typed one, so both kinds of iteration
            // yield the same filtered items.
            return GetEnumerator();
        }

        #endregion IEnumerable Members

        #region IEnumerable<MaskEntry> Members

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"></see> that can be used to iterate through the collection.
        /// </returns>
        /// <filterpriority>1</filterpriority>
        public IEnumerator<MaskEntry> GetEnumerator()
        {
            // OfType skips any stored value that is not an SDK MaskEntry, including nulls, so the
            // indexers never see other types.
            return InnerList.Values.OfType<MaskEntry>().GetEnumerator();
        }

        #endregion

        #region Methods

        internal override DomObject CreateInstance(ObjectModel.DomObject deagleObject)
        {
            // The as cast gives null if the object-model item is not a mask entry, and that null
            // is passed on to the MaskEntry constructor.
            return new MaskEntry(deagleObject as ObjectModel.MasterData.MaskEntry, this);
        }

        #endregion Methods
    }
}
