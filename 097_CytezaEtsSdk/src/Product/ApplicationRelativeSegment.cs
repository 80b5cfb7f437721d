/*
 * Exposes a memory segment placed at an offset relative to its application. Offset and
 * LoadStateMachine are read straight from the wrapped model object on every access rather than
 * stored as copies.
 */
using DeagleProduct = Cyteza.Ets.ObjectModel.Product;

namespace Cyteza.Ets.Sdk.Product
{
    /// <summary>
    /// Class modeling Cyteza.Ets.ObjectModel.Product.ApplicationRelativeSegment,
    /// providing a read only interface to client.
    /// </summary>
    public sealed class ApplicationRelativeSegment : ApplicationSegment
    {
        internal ApplicationRelativeSegment(DeagleProduct.ApplicationRelativeSegment deagleObject, ApplicationSegmentCollection parentCollection)
            : base(deagleObject, parentCollection)
        {
        }

        /// <summary>
        /// Offset, in bytes
        /// </summary>
        public uint Offset { get { return TypedDeagleObject.Offset; } }

        /// <summary>
        /// Load state connected to this segment
        /// </summary>
        public ushort LoadStateMachine { get { return TypedDeagleObject.LoadStateMachine; } }

        /// <summary>
        /// Re-casts the base model object on each access. The constructor accepts only a relative
        /// segment model object, which is what this cast expects.
        /// </summary>
        private DeagleProduct.ApplicationRelativeSegment TypedDeagleObject { get { return (DeagleProduct.ApplicationRelativeSegment)DeagleObject; } }

    }
}
