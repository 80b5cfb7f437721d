/*
 * Stand-in for the BACnet protocol library (System.IO.BACnet), which no package registry reachable here serves:
 * only the value types that the BACnet driver and the configuration program's import hand around — object types
 * (numbers of the BACnet standard), object identifiers, values and property values. No protocol.
 */
using System.Collections.Generic;

namespace System.IO.BACnet
{
    public enum BacnetObjectTypes : uint
    {
        OBJECT_ANALOG_INPUT = 0,
        OBJECT_ANALOG_OUTPUT = 1,
        OBJECT_ANALOG_VALUE = 2,
        OBJECT_BINARY_INPUT = 3,
        OBJECT_BINARY_OUTPUT = 4,
        OBJECT_BINARY_VALUE = 5,
        OBJECT_CALENDAR = 6,
        OBJECT_DEVICE = 8,
        OBJECT_MULTI_STATE_INPUT = 13,
        OBJECT_MULTI_STATE_OUTPUT = 14,
        OBJECT_NOTIFICATION_CLASS = 15,
        OBJECT_SCHEDULE = 17,
        OBJECT_MULTI_STATE_VALUE = 19,
        OBJECT_STRUCTURED_VIEW = 29,
        OBJECT_BITSTRING_VALUE = 39,
        OBJECT_CHARACTERSTRING_VALUE = 40,
    }

    [Serializable]
    public struct BacnetObjectId
    {
        public BacnetObjectId(BacnetObjectTypes type, uint instance)
        {
            Type = type;
            Instance = instance;
        }

        public BacnetObjectTypes Type;
        public uint Instance;

        public override string ToString() => Type + ":" + Instance;
    }

    [Serializable]
    public struct BacnetValue
    {
        public BacnetValue(object value)
        {
            Value = value;
        }

        public object Value;

        public override string ToString() => Value?.ToString() ?? "";
    }

    [Serializable]
    public struct BacnetPropertyReference
    {
        public BacnetPropertyReference(uint propertyIdentifier, uint propertyArrayIndex = uint.MaxValue)
        {
            this.propertyIdentifier = propertyIdentifier;
            this.propertyArrayIndex = propertyArrayIndex;
        }

        public uint propertyIdentifier;
        public uint propertyArrayIndex;
    }

    [Serializable]
    public struct BacnetPropertyValue
    {
        public BacnetPropertyReference property;
        public IList<BacnetValue> value;
    }
}
