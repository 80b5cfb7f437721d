/*
 * Base for controls bound to a single object through CMObject. OnCreate gives each new control an
 * empty object reference and a frame color built from the name "Frame". Through IObjectControl,
 * ControlBase.UpdateTemplate can reach CMObject to apply a template. The interface's Host maps to
 * the inherited host.
 */
using System;
using BOSCommon.Node.Object;
using BOSCommon.Object.Attributes;
using System.Runtime.Serialization;
using BOSCommon;
using BOSCommon.Drawing;
using BOSCommon.Node.Common;

namespace TelvaZo.Common
{
    public abstract class NodeControlBase : ControlBase, IObjectControl
    {
        protected NodeControlBase() : base() { }
        protected NodeControlBase(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }

        protected override void OnCreate()
        {
            base.OnCreate();
            CMObject = new References.ThemeObjectReference();
            FrameColor = new Color("Frame");
        }

        [SettingInfo(DisplayName = "Object", Description = "Object's value controlled by this user control.",
             OldSerName = "CMObjectName")]
        public References.ThemeObjectReference CMObject { get; set; }

        [SettingInfo(Hidden = true)]
        public Color FrameColor { get; set; }

        [SettingInfo(Hidden = true, ClientOnly = true)]
        public string Text { get; set; }

        /// <summary>
        /// Explicit interface implementation that reads and writes the inherited Host.
        /// </summary>
        NodeHost IObjectControl.Host
        {
            get => base.Host;
            set => base.Host = value;
        }
    }
}
