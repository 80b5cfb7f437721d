/*
 * Exposes a device's extra 16-bit addresses as an enumerable list that can only grow. Unlike the
 * other collections, it is itself a single DomObject wrapping the object model's address list, so
 * count, index and enumeration read straight through to that list. Both Add overloads check write
 * access on the root, open an undo record against the parent device, call the object model, and
 * then commit.
 */
using System.Collections;
using System.Collections.Generic;

namespace Cyteza.Ets.Sdk.Project
{
    public sealed class AdditionalDeviceAddressCollection : DomObject, IEnumerable<ushort>
    {
        #region Constructors

        internal AdditionalDeviceAddressCollection(Cyteza.Ets.ObjectModel.DomObject deagleObject, DomObject parentObject, DomCollection parentCollection)
            : base(deagleObject, parentObject, parentCollection)
        {
        }

        #endregion

        #region Public Properties

        public int Count
        {
            get { return TypedDeagleObject.Count; }
        }

        public Device Parent
        {
            get { return (Device)ParentInternal; }
        }

        public ushort this[int index]
        {
            get { return TypedDeagleObject[index];}
        }

        /// <summary>
        /// Adds a single address under its own undo record.
        /// </summary>
        public void Add(ushort additionalAddress)
        {
            Root.ValidateWriteAccess(this);

            using (var undo = new CollectionChangeUndoSupport("AdditionalDeviceAddress", Parent,
                                 additionalAddress,
                                 CollectionChangeUndoSupport.CollectionOperation.Add))
            {
                // Commit runs only after the object model returns from Add, so an address it
                // rejects by throwing leaves the undo record uncommitted.
                TypedDeagleObject.Add(additionalAddress);
                undo.Commit();
            }
        }

        public void Add(IEnumerable<ushort> additionalAddresses)
        {
            Root.ValidateWriteAccess(this);

            // The whole batch shares one undo record, and the same sequence instance goes to both
            // the record and the object model.
            using (var undo = new CollectionChangeUndoSupport("AdditionalDeviceAddress", Parent,
                                 additionalAddresses,
                                 CollectionChangeUndoSupport.CollectionOperation.Add))
            {
                TypedDeagleObject.Add(additionalAddresses);
                undo.Commit();
            }
        }

        #endregion

        #region IEnumerable<ushort> Members

        public IEnumerator<ushort> GetEnumerator()
        {
            // Enumerates the object model's list directly; no snapshot is taken here.
            return TypedDeagleObject.GetEnumerator();
        }

        #endregion

        #region Internal Properties

        internal Cyteza.Ets.ObjectModel.Project.AdditionalDeviceAddressCollection TypedDeagleObject
        {
            get { return (Cyteza.Ets.ObjectModel.Project.AdditionalDeviceAddressCollection)DeagleObject; }
        }

        #endregion

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
