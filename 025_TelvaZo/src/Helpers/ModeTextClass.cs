/*
 * Holds one entry of a value-to-appearance table: a numeric Value with its text, icon, background
 * image and colors. An entry can be built empty, copied from a ValueTextClass, or deserialized.
 * Entries sort by Value.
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
    public class ModeTextClass : HostObject, IComparable
    {
        /// <summary>
        /// Defaults give Value 0, empty text, an empty icon path and empty colors. BackgroundImage
        /// is left unassigned.
        /// </summary>
        public ModeTextClass()
        {
            this.Value = 0;
            this.Text = "";
            this.Icon = new ImageReference("");
            this.BackColor = Color.Empty;
            this.TextColor = Color.Empty;
            this.ShowFilledOnImage = false;
        }

        /// <summary>
        /// Copies the display fields of a ValueTextClass entry. Its Condition and BarColor are not
        /// carried over.
        /// </summary>
        public ModeTextClass(ValueTextClass info)
        {
            this.Value = info.Value;
            this.Text = info.Text;
            this.Icon = info.Icon;
            this.BackgroundImage = info.BackgroundImage;
            this.BackColor = info.BackColor;
            this.TextColor = info.TextColor;
            this.ShowFilledOnImage = info.ShowFilledOnImage;
        }

        public ModeTextClass(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        /// <summary>
        /// Getter only: unless a derived class overrides it, it returns the default value of its
        /// type.
        /// </summary>
        [SettingInfo, Browsable(false), Description("Condition for status update. If 'CurrentValue [Condition] Value' the control will update the status.")]
        public virtual ValueTextClassCondition Condition { get;}

        [SettingInfo, ReadOnly(true), Description("State value.")]
        public double Value { get; set; }

        [SettingInfo(Translate = true), Description("Description text."), ReadOnly(true)]
        public string Text { get; set; }

        [SettingInfo, Description("Icon image.")]
        public ImageReference Icon { get; set; }

        [SettingInfo, Description("Background image."), Browsable(true)]
        public ImageReference BackgroundImage { get; set; }
        
        [SettingInfo, Description("Control's background color for Value.")]
        public Color BackColor { get; set; }
        
        [SettingInfo, Description("Control's text color for Value.")]
        public Color TextColor { get; set; }
        
        [SettingInfo, Description("Full icon color for Value.")]
        public bool ShowFilledOnImage { get; set; }
        
        /// <summary>
        /// Uses the invariant culture, so 2.5 always prints as 2.5 and never as 2,5.
        /// </summary>
        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Orders by Value, so 1 compared with 3 gives a negative result. obj must be a
        /// ModeTextClass: another type throws InvalidCastException, and null throws
        /// NullReferenceException.
        /// </summary>
        public int CompareTo(object obj)
        {
            double target = ((ModeTextClass) obj).Value;
            return Value.CompareTo(target);
        }
    }
}
