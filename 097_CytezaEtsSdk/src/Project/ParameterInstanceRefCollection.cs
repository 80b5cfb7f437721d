/*
 * Presents a device's parameter instance references as a typed, read-only view over an underlying
 * model collection. The base collection wraps each model object through CreateInstance. The
 * indexer and enumerators then cast or filter those wrapped values to ParameterInstanceRef.
 */
using System.Collections.Generic;
using System.Linq;

using Cyteza.Ets.ObjectModel;
using Cyteza.Ets.ObjectModel.Project;


namespace Cyteza.Ets.Sdk.Project
{
    /// <summary>
    /// Represents a collection of parameter instance references.
    /// </summary>
    public sealed class ParameterInstanceRefCollection : DomCollection, IEnumerable<ParameterInstanceRef>
    {
        /// <summary>
        /// Hands the model collection and the owning object straight to the base. Parent later
        /// casts that owner to Device, so it must be one.
        /// </summary>
        internal ParameterInstanceRefCollection(ReadOnlyDomCollection deagleCollection, DomObject parentObject)
            : base(deagleCollection, parentObject)
        {
        }

        /// <summary>
        /// Overridden.
        /// </summary>
        /// <param name="deagleObject">Not <c>null</c>.</param>
        /// <returns>A non-<c>null</c> value.</returns>
        /// <remarks>Implementation requirement: this method must return a DOM object whose <see cref="DomObject.DeagleObject"/> equals <paramref name="deagleObject"/>.</remarks>
        internal override DomObject CreateInstance(ObjectModel.DomObject deagleObject)
        {
            // This is a direct cast, so a model object of any other type throws
            // InvalidCastException instead of producing a wrapper.
            return new ParameterInstanceRef((ParameterInstanceReference)deagleObject, this);
        }

        /// <summary>
        /// Gets the parent device of the collection.
        /// </summary>
        /// <value>The parent device.</value>
        public Device Parent
        {
            get { return (Device)ParentInternal; }
        }

        /// <summary>
        /// Takes a ushort, so only positions 0 to 65535 can be asked for. The value widens to int
        /// for the base indexer without loss.
        /// </summary>
        public ParameterInstanceRef this[ushort index]
        {
            get
            {
                return (ParameterInstanceRef)base[(int)index];
            }
        }

        /// <summary>
        /// Sends non-generic enumeration to the typed sequence below, so both forms yield the same
        /// items.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public new IEnumerator<ParameterInstanceRef> GetEnumerator()
        {
            // OfType drops nulls and any value that is not a ParameterInstanceRef, so enumeration
            // never fails on a stray element type.
            return this.InnerList.Values.OfType<ParameterInstanceRef>().GetEnumerator();
        }
    }
}
