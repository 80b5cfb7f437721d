/*
 * Defines a theme control that shows a boolean value. Depending on its ControlType, it toggles the
 * value, writes a fixed value, or only displays it. OnCreate sets the defaults. ButtonSettable and
 * EnableInvert are computed from ControlType, and the attribute filters use them together with
 * ControlType to decide which Operation settings an editor shows. SetTemplate copies the three
 * Operation settings from a template control of the same class.
 */
using BOSCommon.Interfaces;
using System;
using BOSCommon.Node.Attributes;
using BOSCommon.Helpers.Namespace;
using BOSCommon.Node.Object;
using BOSCommon.References;
using TelvaZo.Common;
using BOSCommon.Drawing;
using BOSCommon.Helpers;
using BOSCommon.Object.Attributes;
using System.Runtime.Serialization;
using BOSCommon.Node.Common;

namespace TelvaZo.Controls
{
    [Serializable]
    [ControlInfo(DisplayName = "Boolean", Info = "Control for displaying and setting boolean (ON/OFF, true/false, YES/NO, 1/0) values. Can be configured as a SetButton, Label or a ToggleButton.", Icon = "ThemeBoolean.svg", Parents = "BOSTheme.Controls.Frame, BOSTheme; BOSTheme.Nodes.PanelNode, BOSTheme", HasTemplates = true)]

    public class Boolean : ButtonValue, IValueDataBoolean, IValueDataControl
    {
        #region CTOR

        public Boolean()
        {
        }

        public Boolean(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        /// <summary>
        /// Runs base creation first, then replaces its results with the boolean defaults: a
        /// ToggleButton with the Boolean.svg image whose set value is false.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();
            this.ControlType = BoolControlType.ToggleButton;
            this.Image = new ImageReference("Boolean.svg");
            this.SetButtonValue = false;
        }

        #endregion

        #region PROPERTIES
        /// <summary>
        /// True for ToggleButton, SetButton and MouseDownButton. For Label, or any other
        /// ControlType value, the control reports that the button cannot set the property.
        /// </summary>
        [SettingInfo(Hidden = true, ClientOnly = true)]
        public override bool ButtonSettable
        {
            get { return this.ControlType == BoolControlType.ToggleButton || this.ControlType == BoolControlType.SetButton || this.ControlType == BoolControlType.MouseDownButton; }
        }

        [SettingInfo(Hidden = true, ClientOnly = true)]
        public override bool ButtonForm
        {
            get { return true; }
        }

        /// <summary>
        /// InvertValue names this property in its FilterPropertyName, so the Invert Value setting
        /// appears only while ControlType is ToggleButton or Label.
        /// </summary>
        [SettingInfo(Hidden = true, ClientOnly = true)]
        public bool EnableInvert
        {
            get { return this.ControlType == BoolControlType.ToggleButton || this.ControlType == BoolControlType.Label; }
        }

        [SettingInfo(Hidden = true, ClientOnly = true)]
        public override string UIControlType { get { return "BOSTheme.Controls.BooleanControl"; } }

        [SettingInfo(DisplayName = "Control Type", Category = "Operation", Description = "Control's display type. ToggleButton is a button that toggles controlled property's value. Label is a read only control - only displays the controlled property's state and does not set the controlled property's value. SetButton sends a predefined value to current controlled property. SetButton can also be configured to display a confirmation dialog before changing the controlled property's state", TemplateSettable = true)]
        public BoolControlType ControlType { get; set; }

        [SettingInfo(DisplayName = "Invert Value", Category = "Operation", Description = "Invert the input value.", FilterPropertyName = "EnableInvert", FilterPropertyValue = true, TemplateSettable = true)]
        public bool InvertValue { get; set; }

        /// <summary>
        /// Through the attribute filter, this setting is shown only while ControlType equals
        /// SetButton.
        /// </summary>
        [SettingInfo(DisplayName = "Set Button Value", Category = "Operation", Description = "Value that the controlled property will be set to when the SetButton is clicked.", FilterPropertyName = "ControlType", FilterPropertyValue = BoolControlType.SetButton, TemplateSettable = true)]
        public bool SetButtonValue { get; set; }

        #endregion

        #region METHODS
        /// <summary>
        /// Base template data is applied first. The explicit cast throws InvalidCastException when
        /// ctl is not a Boolean, and then none of the three settings is copied.
        /// </summary>
        public override void SetTemplate(IThemeControl ctl, bool image)
        {
            base.SetTemplate(ctl, image);
            Boolean c = (Boolean)ctl;
            this.ControlType = c.ControlType;
            this.SetButtonValue = c.SetButtonValue;
            this.InvertValue = c.InvertValue;
        }
        #endregion
    }
}
