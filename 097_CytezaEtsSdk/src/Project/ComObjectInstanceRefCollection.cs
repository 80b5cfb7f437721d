/*
 * Exposes a Device's communication object instance references as typed SDK ComObjectInstanceRef
 * wrappers, over an object-model collection held by the DomCollection base. Entries are reached
 * only by index or enumeration, and no add or delete is offered.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.ObjectModel;

namespace Cyteza.Ets.Sdk.Project
{
    /// <summary>
    /// Collection of the communication object instance references of a Device.
    /// </summary>
    public sealed class ComObjectInstanceRefCollection :
        DomCollection, IEnumerable<ComObjectInstanceRef>
    {
        // Internal constructor for the wrapper
        internal ComObjectInstanceRefCollection(
            Cyteza.Ets.ObjectModel.Project.CommunicationObjectInstanceReferenceCollection deagleCollection, Device parentObject)
            : base(deagleCollection, parentObject)
        {
            // empty!
        }

        /// <summary>
        /// Create new instances of the SDK version of the object
        /// </summary>
        internal override DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject)
        {
            // Wraps an object-model reference with this collection as its owner; the explicit cast
            // throws InvalidCastException for any other object type.
            return new ComObjectInstanceRef((Cyteza.Ets.ObjectModel.Project.CommunicationObjectInstanceReference)deagleObject, this);
        }

        private Cyteza.Ets.ObjectModel.Project.CommunicationObjectInstanceReferenceCollection TypedDeagleObject
        {
            get { return (Cyteza.Ets.ObjectModel.Project.CommunicationObjectInstanceReferenceCollection)this.DeagleObject; }
        }

        /// <summary>
        /// Returns the parent that this ComObjectInstanceRefCollection refers to.
        /// </summary>
        public Device Parent
        {
            // The constructor accepts only a Device as parent, which is what this cast relies on.
            get { return (Device)this.ParentInternal; }
        }

        /// <summary>
        /// Gets the indexed Object from the collection.
        /// </summary>
        public new ComObjectInstanceRef this[int index]
        {
            get
            {
                return (ComObjectInstanceRef)base[index];
            }
        }

        #region IEnumerable Members

        /// <summary>
        /// Forwards to the typed enumerator so both views yield the same sequence.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator over the ComObjectInstanceRefs of the collection.
        /// </summary>
        public IEnumerator<ComObjectInstanceRef> GetEnumerator()
        {
            // OfType skips inner-list values that are not ComObjectInstanceRef wrappers, null
            // included; the order follows InnerList.Values.
            return this.InnerList.Values.OfType<ComObjectInstanceRef>().GetEnumerator();
        }
        #endregion
    }
}
