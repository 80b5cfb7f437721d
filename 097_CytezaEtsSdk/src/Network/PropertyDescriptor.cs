/*
 * Immutable holder for one device property's descriptor: id, type, maximum element count, access
 * value and writable flag. DeviceManagement fills it from a Hawk descriptor. The values are set
 * once in the constructor and afterwards only returned by the getters.
 */
using System;

using Cyteza.Ets.Common.Types.Enumerations;

namespace Cyteza.Ets.Sdk.Network
{
    /// <summary>
    /// This class contains the property descriptor data.
    /// </summary>
    public class PropertyDescriptor
    {
        #region Fields

        /// <summary>
        /// Field holds the property id.
        /// </summary>
        private readonly byte _propertyId;

        /// <summary>
        /// Field holds the type of the property.
        /// </summary>
        private readonly PropType _propertyType;

        /// <summary>
        /// Field holds the maximum elements.
        /// </summary>
        private readonly ushort _maxElements;

        /// <summary>
        /// Field holds the access value.
        /// </summary>
        private readonly byte _access;

        /// <summary>
        /// Field holds the value whether the property is writable.
        /// </summary>
        private readonly bool _writable;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the property id.
        /// </summary>
        public byte PropertyId
        {
            get { return _propertyId; }
        }

        /// <summary>
        /// Gets the type of the property.
        /// </summary>
        public PropType PropertyType
        {
            get { return _propertyType; }
        }

        /// <summary>
        /// Gets the maximum elements.
        /// </summary>
        public ushort MaxElements
        {
            // Kept as a ushort, so the reported maximum ranges from 0 to 65535.
            get { return _maxElements; }
        }

        /// <summary>
        /// Gets the access value.
        /// </summary>
        public byte Access
        {
            // Stored as the raw byte; no meaning is given to its bits here.
            get { return _access; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is writable.
        /// </summary>
        /// <value><c>true</c> if writable; otherwise, <c>false</c>.</value>
        public bool Writable
        {
            // Kept separately from Access; the two values are not cross-checked here.
            get { return _writable; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyDescriptor"/> class.
        /// </summary>
        /// <param name="propertyId">The property id.</param>
        /// <param name="propertyType">Type of the property.</param>
        /// <param name="maxElements">The max elements.</param>
        /// <param name="access">The access.</param>
        /// <param name="writable">if set to<c>true</c> [writable].</param>
        public PropertyDescriptor(
            byte propertyId,
            PropType propertyType,
            ushort maxElements,
            byte access,
            bool writable)
        {
            // Every value is stored as given, without checks. For example, a PropType that
            // DeviceManagement made by casting an integer the enum does not name is kept as that
            // raw number.
            _propertyId = propertyId;
            _propertyType = propertyType;
            _maxElements = maxElements;
            _access = access;
            _writable = writable;
        }

        #endregion
    }
}
