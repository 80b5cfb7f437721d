using System.Runtime.Serialization;
using BOSCommon.Node.Object;

namespace BOSCommon.Object
{
    /// <summary>A host object edited as a whole in the configuration program (holidays, theme colours, managers).</summary>
    [Serializable]
    public class GenericObject : HostObject
    {
        public GenericObject()
        {
        }

        protected GenericObject(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
