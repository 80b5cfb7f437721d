using System.IO.BACnet;
using System.Runtime.Serialization;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;

namespace RenriLia.BACnet.Common
{
    /// <summary>A BACnet device on the network; its objects are nodes below it.</summary>
    [Serializable]
    [NodeInfo(DisplayName = "BACnet Device", Icon = "BACnet.svg", Parents = "DorroFen.Devices, DorroFen; DorroFen.DevicesFolder, DorroFen")]
    public class BACnetDevice : NodeBase
    {
        public BACnetDevice()
        {
        }

        protected BACnetDevice(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        [NodeSetting(DisplayName = "Device instance")]
        public uint DeviceInstance { get; set; }

        [NodeSetting(DisplayName = "Address")]
        public string Address { get; set; }

        /// <summary>The BACnet objects already in the tree below this device.</summary>
        public List<BACnetObjectBase> GetExistingObjects() => Host.GetDescendantsNodeObjectsOfType<BACnetObjectBase>().ToList();
    }

    /// <summary>A BACnet object of a device, by its type and instance.</summary>
    [Serializable]
    public abstract class BACnetObjectBase : NodeBase
    {
        protected BACnetObjectBase()
        {
        }

        protected BACnetObjectBase(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        [NodeSetting(DisplayName = "Object type", ReadOnly = true)]
        public BacnetObjectTypes ObjectType { get; set; }

        [NodeSetting(DisplayName = "Object instance", ReadOnly = true)]
        public long ObjectInstance { get; set; }
    }

    /// <summary>An object found on a device, as the import lists it.</summary>
    [Serializable]
    public class BACnetObjectDetails
    {
        public BACnetObjectDetails(BacnetObjectId objectId)
        {
            ObjectId = objectId;
        }

        public BacnetObjectId ObjectId { get; }
        public bool Import { get; set; }
        /// <summary>The object's instance number.</summary>
        public int Id => (int)ObjectId.Instance;
        /// <summary>The object type without its OBJECT_ prefix.</summary>
        public string Type => ObjectId.Type.ToString().Replace("OBJECT_", "");
        public bool AlreadyExists { get; set; }
        public List<BacnetPropertyValue> ObjectProperties { get; set; }
    }
}
