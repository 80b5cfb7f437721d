/*
 * A serializable settings object holding no state of its own; the editor named in EditorAttribute
 * does the editing, and ToString returns the fixed label "Open ->".
 */
using BOSCommon.Object.Attributes;
using System;
using System.Runtime.Serialization;

namespace DorroFen.Settings
{
    [Serializable]
    [EditorAttribute("General.Settings.WirelessManagerEditor")]
    public class WirelessManager : BOSCommon.Object.GenericObject
    {
        public WirelessManager()
        {
        }

        public WirelessManager(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override string ToString()
        {
            return "Open ->";
        }
    }
}
