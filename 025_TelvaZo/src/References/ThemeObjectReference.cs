/*
 * Defines a reference to another object in a theme, plus a list of read values and an extra
 * parameters object. It reads and writes settings on the target object, and reading falls back to
 * a default when there is no target. After initialization it registers itself with the root panel,
 * but only when that root is an IThemePanel.
 */
using BOSCommon.Interfaces;
using BOSCommon.Object.Attributes;
using BOSCommon.Node.Object;
using TelvaZo.Common;
using BOSCommon.References.Common;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System;

namespace TelvaZo.References
{
    [Serializable()]
    [Editor("Theme.TypeEditors.ObjectReferenceTypeEditor")]
    public class ThemeObjectReference : ReferenceBase
    {
        public ThemeObjectReference()
        {
            ReadValues = new List<string>();
            ObjectName = string.Empty;
        }

        public ThemeObjectReference(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        public override string ToString()
        {
            if (Empty)
                return "[Empty]";
            else if (!Error)
            {
                return ObjectName;
            }
            else
                return "[Error]" + ObjectName;

        }

        public override string ToInfoString()
        {
            if (ReferencedHost == null)
                return "[Error]";
            else
                return Host.Path;
        }

        /// <summary>
        /// Null when the root is not an IThemePanel, and then no registration happens.
        /// </summary>
        public IThemePanel Panel
        {
            get
            {
                return Root as IThemePanel;
            }
        }

        [SettingInfo()]
        public List<string> ReadValues
        {
            get;
            set;
        }

        [SettingInfo()]
        public object ExtendedParameters
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes against the host of the given control.
        /// </summary>
        public void Init(MultipleObjectControl host)
        {
            Init(host.Host, null);
        }

        /// <summary>
        /// The default is returned only when no target is resolved; otherwise the target's value is
        /// returned as is.
        /// </summary>
        public object GetSetting(string propetyName, object def)
        {
            if (ReferencedHost != null)
                return ReferencedHost.GetSetting(propetyName);
            else
                return def;
        }

        public void SetValue(string propetyName, object value)
        {
            // Does nothing when no target is resolved.
            ReferencedHost?.SetSetting(propetyName, value, false);
        }

        protected override void OnInit()
        {
            // An object name equal to the owner's own path is cleared before base initialization
            // runs.
            if (Host?.Path == ObjectName)
                ObjectName = "";

            base.OnInit();
            // Registration happens after base initialization, so the panel receives a reference
            // that is already set up.
            Panel?.RegisterReference(this);
        }
    }
}
