/*
 * Wraps an element of the underlying object model and re-raises its property-change notices with
 * the wrapper as sender. It also keeps this wrapper's place in the tree through a parent element
 * and a parent collection. The root is found on first use by walking parent links upward. Moving
 * into another collection takes both links from that collection, then calls a virtual hook for
 * subtypes.
 */
using System.ComponentModel;

namespace Cyteza.Ets.Sdk
{
    /// <summary>
    /// Represents an Object Model element.
    /// </summary>
    public abstract class DomObject : INotifyPropertyChanged
    {
        private readonly global::Cyteza.Ets.ObjectModel.DomObject _deagleObject;
        private DomObject _parent;
        private DomCollectionBase _parentCollection;
        /// <summary>
        /// Filled on the first Root read; a null result is stored as null, so later reads walk
        /// again.
        /// </summary>
        private Root _root;


        internal DomObject(global::Cyteza.Ets.ObjectModel.DomObject deagleObject)
            : this(deagleObject, null, null)
        {
        }

        internal DomObject(global::Cyteza.Ets.ObjectModel.DomObject deagleObject, DomObject parent, DomCollectionBase parentCollection)
        {
            _deagleObject = deagleObject;
            _parent = parent;
            _parentCollection = parentCollection;

            // The subscription gives the wrapped element a reference to this wrapper.
            _deagleObject.PropertyChanged += OnDeagleObjectPropertyChanged;
        }


        private void OnDeagleObjectPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwards only when someone subscribed; e passes through unchanged, so property names
            // are those of the wrapped element.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }


        /// <summary>
        /// Gets the identifier of the element.
        /// </summary>
        public string Id
        {
            get { return DeagleObject.Id.ToString(); }
        }


        internal global::Cyteza.Ets.ObjectModel.DomObject DeagleObject
        {
            get { return _deagleObject; }
        }


        internal DomObject ParentInternal
        {
            get { return _parent; }
        }


        internal DomCollectionBase ParentCollectionInternal
        {
            get { return _parentCollection; }        
        }

        /// <summary>
        /// Gets the root element of this instance.
        /// </summary>
        public Root Root
        {
            get
            {
                if (_root == null)
                {
                    // The walk starts at the parent, not at this object, so a Root asking for its
                    // own Root gets null unless an ancestor is a Root.
                    DomObject current = ParentInternal;

                    while (current != null)
                    {
                        if (current is Root)
                        {
                            break;
                        }

                        current = current.ParentInternal;
                    }

                    // With no Root ancestor the loop ends on null, and the cast yields null.
                    _root = (Root)current;
                }

                return _root;
            }
        }


        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <remarks>Internal representation of the deagle object is used instead of the Sdk object model.</remarks>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            return _deagleObject.ToString();
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Binds the new parent collection.
        /// </summary>
        /// <param name="newParentCollection">The new parent collection.</param>
        internal void BindNewParentCollection(DomCollectionBase newParentCollection)
        {
            _parentCollection = newParentCollection;
            // The parent element comes from the collection, so both links agree after a rebind; a
            // null collection throws here.
            _parent = newParentCollection.ParentInternal;
            _root = null;

            // Called after both links change, so overrides see the new parents.
            NotifyNewParentsBound();
        }


        /// <summary>
        /// Hook-Method for subtypes to react to the rebinding of its parent objects.
        /// </summary>
        internal virtual void NotifyNewParentsBound()
        {
        }
    }
}
