/*
 * Base for container controls that own a list of child controls and walk it for lookups, ID
 * numbering and template refresh. A child's ID is the holder's ID, a dot and the child's index in
 * Controls. UpdateIds applies this through the whole tree, while HostInit numbers only the direct
 * children and then calls the base.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using BOSCommon.Object;
using BOSCommon.Object.Attributes;
using BOSCommon.Interfaces;

namespace TelvaZo.Common
{
    public abstract class HolderBase : ControlBase, IThemeContainer, IThemeControl
    {
        protected HolderBase() : base() { }
        protected HolderBase(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }

        protected override void OnCreate()
        {
            base.OnCreate();
            Controls = new List<IThemeControl>();
        }

        [SettingInfo(DisplayName = "Controls", Description = "Control collection.", Hidden = true)]
        public List<IThemeControl> Controls { get; set; }

        public virtual List<IThemeControl> AllControls
        {
            get
            {
                return Controls;
            }
        }

        /// <summary>
        /// Depth-first search over AllControls, which derived classes may override. The first match
        /// is returned, and the result is null if no control in the tree has that ID.
        /// </summary>
        public IThemeControl GetControlByID(string controlId)
        {
            foreach (IThemeControl control in AllControls)
            {
                if (control.ID == controlId)
                {
                    return control;
                }
                else if (control is IThemeContainer holder)
                {
                    var innerControl = holder.GetControlByID(controlId);
                    if (innerControl != null)
                    {
                        return innerControl;
                    }
                }
            }
            return null;
        }

        public virtual void UpdateIds()
        {
            foreach (IThemeControl control in Controls)
            {
                // Example: a holder with ID "3" and three children gives them "3.0", "3.1" and
                // "3.2". IndexOf returns the first position, so the same control listed twice gets
                // the same ID.
                control.ID = ID + "." + Controls.IndexOf(control);
                if (control is IThemeContainer)
                    ((IThemeContainer)control).UpdateIds();
            }
        }

        /// <summary>
        /// Refreshes each child before descending into it, so parents update before their own
        /// children.
        /// </summary>
        public void UpdateTemplates()
        {
            foreach (var control in Controls) {
                control.UpdateTemplate();
                if (control is IThemeContainer)
                    ((IThemeContainer)control).UpdateTemplates();
            }
        }

        /// <summary>
        /// Only the direct children get IDs here, with no recursion, before the base initialization
        /// runs.
        /// </summary>
        public override void HostInit()
        {
            foreach (IThemeControl control in Controls)
            {
                control.ID = ID + "." + Controls.IndexOf(control);
            }

            base.HostInit();
        }

        BOSCommon.Node.Common.NodeHost IThemeControl.Host
        {
            get => base.Host;
            set => base.Host = value;
        }
    }
}
