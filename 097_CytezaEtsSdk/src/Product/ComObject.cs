/*
 * Presents one communication object of an ApplicationProgram, narrowing the base class's untyped
 * owner and parent collection to their concrete types and reading the object's number straight
 * from the wrapped deagle model.
 */
namespace Cyteza.Ets.Sdk.Product {
    using Cyteza.Ets.ObjectModel;
    using deagle = Cyteza.Ets.ObjectModel.Product;
    public sealed class ComObject : ComObjectBase {


        /// <summary>
        /// Initializes a new instance of the <see cref="ComObject"/> class.
        /// </summary>
        /// <param name="deagleObject">The deagle object.</param>
        /// <param name="parentCollection">The parent collection.</param>
        internal ComObject(deagle.CommunicationObject deagleObject, ComObjectCollection parentCollection) : base(deagleObject, parentCollection) { 
        
        }
        /// <summary>
        /// Gets the parent.
        /// </summary>
        /// <value>The parent.</value>
        public new ApplicationProgram Parent {
            get {
                // Relies on the owner held by the base being an ApplicationProgram, which is the
                // owner type ComObjectCollection is built with.
                return (ApplicationProgram)base.ParentInternal;
            }
        }
        /// <summary>
        /// Gets the parent collection.
        /// </summary>
        /// <value>The parent collection.</value>
        public new ComObjectCollection ParentCollection {
            get {
                return (ComObjectCollection)base.ParentCollectionInternal;
            }
        }
        /// <summary>
        /// Gets the number.
        /// </summary>
        /// <value>The number.</value>
        public uint Number {
            get {
                // Read from the wrapped object on every access; no copy is held in this class.
                return this.TypedDeagleObject.Number;
            }
        }

        private deagle.CommunicationObject TypedDeagleObject {
            get {
                // The constructor only accepts a deagle.CommunicationObject, and this cast relies
                // on the base returning that same object; any other type would throw
                // InvalidCastException.
                return (deagle.CommunicationObject)this.DeagleObject;
            }
        }
    }
}
