/*
 * Defines a color picker button whose UI type is ColorPickerControl and which can always set its
 * value. OnCreate turns the status light on and the status text off. During OnInit, a set
 * EnableWhiteChannel flag is passed to the referenced light node when that node's type matches one
 * of three light types. The control's own flag is then cleared.
 */
using BOSCommon.Interfaces;
using System;
using BOSCommon.Node.Attributes;
using BOSCommon.Helpers.Namespace;
using BOSCommon.Node.Object;
using System.ComponentModel;
using BOSCommon.References;
using BOSCommon.Drawing;
using TelvaZo.Common;
using BOSCommon.Node.Common;
using BOSCommon.Helpers;
using BOSCommon.Object.Attributes;
using System.Runtime.Serialization;

namespace TelvaZo.Controls
{
	[Serializable]
	[ControlInfo(DisplayName = "Color Picker", Info = "Control for displaying and setting the color of light emitted by DALI multicolor lamps. Control displays the current emitted light's color as status light. When the control is clicked a form appears with a color wheel. The desired color is picked on the color wheel and slider and is displayed as the form's background color. Two shortcut buttons that set white and black colors are displayed on the form's bottom left corner. Form is closed by clicking on OK (changes are accepted) or Cancel (changes are discarded) buttons in the form's bottom right corner.", Icon = "ColorPicker.svg", Parents = "BOSTheme.Controls.Frame, BOSTheme; BOSTheme.Nodes.PanelNode, BOSTheme")]
    public class ColorPicker : ButtonValueNoStat
    {
        #region CTOR

        public ColorPicker()
        {
        }

        public ColorPicker(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        /// <summary>
        /// Base creation runs first, so these defaults replace whatever it assigned: the color
        /// shows as a status light rather than as text.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();
            this.Image = new ImageReference("ColorPicker.svg");
            this.ShowStatusLight = true;
            this.ShowStatusText = false;
        }

        #endregion
        #region PROPERTIES
        [SettingInfo(Hidden = true, ClientOnly = true)]
        public override string UIControlType { get { return $"BOSTheme.Controls.ColorPickerControl"; } }

        /// <summary>
        /// Always true, unlike Boolean which derives it from ControlType, so clicking always lets
        /// the user pick a color.
        /// </summary>
        [SettingInfo(Hidden = true, ClientOnly = true)]
        public override bool ButtonSettable
        {
            get { return true; }
        }

        [SettingInfo(DisplayName = "Show Color", Category = "Status", Description = "Show current selected color converted into text value. ")]
        public bool ShowStatusLight { get; set; }

        [SettingInfo(DisplayName = "Show Text", Category = "Status", Description = "Show current selected color converted into text value. ", OldSerName = "ShowStatusValue")]
        public bool ShowStatusText { get; set; }


        /// <summary>
        /// Hidden from the editor. OnInit reads it once per init and forwards it to the light node
        /// when the type matches.
        /// </summary>
        [SettingInfo(DisplayName = "Enable White Channel", Category = "Status", Description = "Enable setting of white channel.", Hidden = true)]
        public bool EnableWhiteChannel { get; set; }

        protected override void OnInit()
        {
            base.OnInit();
            // The node is looked up by ObjectValue.ObjectName, so the value reference must already
            // name a node when init runs. The type name is upper-cased so the substring tests
            // ignore case.
            if (this.EnableWhiteChannel)
            {
                NodeHost lightHost = this.Host.MainNode.GetNode(this.ObjectValue.ObjectName);
                string type = lightHost.NodeObject.TypeData.Type.ToUpper();
                // Only these three type substrings get the setting. For any other type the flag
                // stays set here and is checked again on the next init.
                if (type.Contains("RGBMIXER") || type.Contains("HUE.LIGHTS.COLORLIGHT") || type.Contains("HUE.LIGHTS.EXTENDEDLIGHT"))
				{
                    lightHost.NodeObject.SetSetting("EnableWhiteChannel", true);
                    // Cleared after forwarding, so later inits do not repeat the SetSetting call
                    // on the node.
                    this.EnableWhiteChannel = false;
				}
            }
        }

        #endregion
    }
}
