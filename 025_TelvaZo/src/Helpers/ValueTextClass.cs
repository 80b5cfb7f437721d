/*
 * Holds one entry of a value-to-appearance table: a settable Condition, a numeric Value, and the
 * text, images and colors tied to it, including a bar color. Entries sort by Value. ModeTextClass
 * has a constructor that copies one of these entries.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.Serialization;
using BOSCommon.Drawing;
using BOSCommon.Node.Object;
using BOSCommon.Object.Attributes;
using BOSCommon.References;

namespace TelvaZo.Helpers
{
    [Serializable]
    public class ValueTextClass : HostObject, IComparable
    {
        /// <summary>
        /// Defaults give Value 0, empty text, an empty icon path, empty colors and
        /// ShowFilledOnImage off. Condition and BackgroundImage keep their type defaults.
        /// </summary>
        public ValueTextClass()
        {
            this.Value = 0;
            this.Text = "";
            this.Icon = new ImageReference("");
            this.BackColor = Color.Empty;
            this.TextColor = Color.Empty;
            this.ShowFilledOnImage = false;
            this.BarColor = Color.Empty;
        }

        public ValueTextClass(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        /// <summary>
        /// Unlike ModeTextClass, this Condition has a setter, so stored or edited data can change
        /// it.
        /// </summary>
        [SettingInfo, Browsable(true), Description("Condition for status update. If 'CurrentValue [Condition] Value' the control will update the status.")]
        public virtual ValueTextClassCondition Condition { get; set; }

        [SettingInfo, Browsable(true), Description("State value.")]
        public double Value { get; set; }

        [SettingInfo(Translate = true), Description("Description text."), Browsable(true)]
        public string Text { get; set; }

        [SettingInfo, Description("Icon image."), Browsable(true)]
        public ImageReference Icon { get; set; }

        [SettingInfo(DisplayName = "Background Image"), Description("Background image."), Browsable(true)]
        public ImageReference BackgroundImage { get; set; }
        
        [SettingInfo(DisplayName = "Back Color"), Description("Control's background color for Value.")]
        public Color BackColor { get; set; }
        
        [SettingInfo(DisplayName = "Text Color"), Description("Control's text color for Value.")]
        public Color TextColor { get; set; }
        
        [SettingInfo(DisplayName = "Show Filled On Image"), Description("Full icon color for Value.")]
        public bool ShowFilledOnImage { get; set; }
        
        [SettingInfo(DisplayName = "Bar Color"), Description("Bar color for Value.")]
        public Color BarColor { get; set; }
        
        /// <summary>
        /// Formats with the invariant culture, so 0.25 becomes 0.25 under every system culture, the
        /// same text ModeTextClass produces.
        /// </summary>
        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Compares only Value: 5 against 5 gives 0 even when the texts differ. The cast throws
        /// InvalidCastException for any object that is not a ValueTextClass, and a null obj throws
        /// NullReferenceException.
        /// </summary>
        public int CompareTo(object obj)
        {
            double target = ((ValueTextClass) obj).Value;
            return Value.CompareTo(target);
        }
    }
}
