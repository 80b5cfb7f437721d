/*
 * Shared base for theme controls: a hosted object with ID, name, location and size, lookups for
 * its panel and parent, and a template refresh when it starts. OnInit calls UpdateTemplate. For a
 * value control with AutoStyle on, UpdateTemplate applies the bound value data's template if that
 * data names this control's exact type, and otherwise clears the value reference. One specific
 * object control type instead takes its template from the node value named "Value".
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using BOSCommon;
using BOSCommon.Drawing;
using BOSCommon.Interfaces;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Object;
using BOSCommon.Object.Attributes;
using BOSCommon.Object.Namespace;

namespace TelvaZo.Common
{
    [Serializable]
    public abstract class ControlBase : HostObject, IThemeControl
    {
        protected ControlBase() : base() { }
        protected ControlBase(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }

        #region Base Members

        [SettingInfo(Hidden = true, ClientOnly = true)]
        public abstract string UIControlType { get; }

        #endregion

        protected override void OnCreate()
        {
            base.OnCreate();
            Location = new Point(0, 0);
            // New controls start at the origin with a 60 by 60 size.
            Size = new Size(60, 60);
        }

        [SettingInfo(Hidden = true)]
        public string ID { get; set; }

        /// <summary>
        /// Null when Root is not an IThemePanel, because of the as cast.
        /// </summary>
        public IThemePanel Panel
        {
            get
            {
                return Root as IThemePanel;
            }
        }

        public IThemeControl Holder
        {
            get { return Parent as IThemeControl; }
        }

        [SettingInfo(Hidden = true)]
        public string Name { get; set; }

        [SettingInfo(DisplayName = "Location", Description = "Control's location.", TemplateIgnore = true)]
        public Point Location { get; set; }

        [SettingInfo(DisplayName = "Size", Description = "Control's size.", TemplateIgnore = true)]
        public virtual Size Size { get; set; }

        /// <summary>
        /// Nothing happens unless the control implements IValueDataControl and its AutoStyle is
        /// true.
        /// </summary>
        public virtual void UpdateTemplate()
        {
            if (this is IValueDataControl nodeControl &&
                nodeControl.AutoStyle)
            {
                if (this is IValueControl valueControl)
                {
                    if (valueControl.ObjectValue.ValueData != null)
                    {
                        // The type string comparison makes sure the template is only applied to
                        // the control type it was made for. On a mismatch the reference is
                        // cleared.
                        if (valueControl.ObjectValue.ValueData.Controls == 
                            Reflector.GetTypeString(GetType()))
                            valueControl.ObjectValue.ValueData.SetTemplateToControl(this, false);
                        else
                            valueControl.ObjectValue.ClearReference();
                    }
                }
                else if (this is IObjectControl objectControl)
                {
                    if (UIControlType == "RenriLia.Tasks.Controls.VariableGroupControl")
                    {
                        // Single throws unless exactly one node value is named "Value".
                        objectControl.CMObject.ReferencedHost.NodeObject.NodeValues
                            .Single(x => x.Name == "Value")
                            .SetTemplateToControl(this, false);
                    }
                }
            }
        }

        public virtual void ResetStyle() { }

        protected override void OnInit()
        {
            base.OnInit();

            UpdateTemplate();
        }

        /// <summary>
        /// MemberwiseClone copies only the fields, so the copy and the original share any objects
        /// those fields refer to.
        /// </summary>
        public ControlBase ShallowCopy()
        {
            return (ControlBase)base.MemberwiseClone();
        }

        /// <summary>
        /// Explicit interface implementation that reads and writes the inherited Host.
        /// </summary>
        BOSCommon.Node.Common.NodeHost IThemeControl.Host { 
            get => base.Host; 
            set => base.Host = value; 
        }
    }
}
