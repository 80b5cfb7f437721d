/*
 * A serializable settings object with no state of its own; editing is delegated to the editor
 * named in EditorAttribute, and ToString always returns the fixed label "Open ->".
 */
using BOSCommon.Object.Attributes;
using System;
using System.Runtime.Serialization;

namespace DorroFen.Settings
{
    [Serializable]
    [EditorAttribute("General.Settings.NetworkManagerEditor")]
    public class NetworkManager : BOSCommon.Object.GenericObject
    {
        public NetworkManager()
        {
        }

        public NetworkManager(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override string ToString()
        {
            return "Open ->";
        }
    }
}
