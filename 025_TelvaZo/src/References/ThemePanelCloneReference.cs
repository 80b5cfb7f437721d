/*
 * Defines a reference that only records an object name and shows it as its link string, or
 * "[Empty]", or the link with "[Error]" in front.
 */
using BOSCommon.References.Common;
using BOSCommon.Object.Attributes;
using System;
using System.Runtime.Serialization;

namespace TelvaZo.References
{
    [Serializable()]
    [Editor("Theme.TypeEditors.ObjectReferenceTypeEditor")]
    public class ThemePanelCloneReference : ReferenceBase
    {
        /// <summary>
        /// Public, so callers can reset the reference to an empty object name; the default
        /// constructor uses it too.
        /// </summary>
        public void Initialize()
        {
            ObjectName = string.Empty;
        }

        public ThemePanelCloneReference()
        {
            Initialize();
        }

        public ThemePanelCloneReference(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }


        public override string ToString()
        {
            if (Empty)
                return "[Empty]";
            else if (!Error)
                return LinkString;
            else
                return "[Error] " + LinkString;
        }

        /// <summary>
        /// A read-only view of ObjectName, flagged as client-only.
        /// </summary>
        [SettingInfo(ClientOnly = true)]
        public string LinkString
        {
            get
            {
                return ObjectName;
            }
        }
    }
}
