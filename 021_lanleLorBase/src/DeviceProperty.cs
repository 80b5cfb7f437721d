/*
 * Immutable descriptor that ties a named property to its object index, property index and data
 * type; all four values are fixed in the constructor.
 */
using Cyteza.Bus.Common;

namespace lanleLor.Base
{
    public sealed class DeviceProperty
    {
        public DeviceProperty(string name, byte objectIdx, byte propertyIdx, PropertyDataType propertyDataType)
        {
            Name = name;
            ObjectIdx = objectIdx;
            PropertyIdx = propertyIdx;
            PropertyDataType = propertyDataType;
        }
        #region Properties
        public string Name { get; }
        public byte ObjectIdx { get; }
        public byte PropertyIdx { get; }
        public PropertyDataType PropertyDataType { get; }
        #endregion Properties
    }
}
