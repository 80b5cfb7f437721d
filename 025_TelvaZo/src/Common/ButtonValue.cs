/*
 * Abstract base for status buttons bound to a single object value. Because it implements
 * IValueControl, ButtonBase.OnInit can read its ObjectValue to find a form panel. After that base
 * init, its own OnInit records whether the value carries a template.
 */
using BOSCommon;
using BOSCommon.Drawing;
using BOSCommon.Helpers;
using BOSCommon.Helpers.Namespace;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.Node.Object;
using BOSCommon.Object.Attributes;
using BOSCommon.Security;
using TelvaZo.Common.Enums;
using TelvaZo.References;
using System;
using System.Runtime.Serialization;

namespace TelvaZo.Common
{
    public abstract class ButtonValue : ButtonWithStatusBase, IValueControl
    {
        protected ButtonValue() : base()
        {
        }

        protected ButtonValue(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        protected override void OnCreate()
        {
            base.OnCreate();

            // Starts as an empty reference, because ButtonBase.OnInit reads
            // ObjectValue.ReferencedHost without a null check on ObjectValue.
            this.ObjectValue = new ThemeValueReference();
        }

        [SettingInfo(DisplayName = "Value", Category = "\t\t\t\t\t\t\t\t\t\t\t\tValue", Description = "Object's value controlled by this user control.", TemplateIgnore = true, OldSerName = "CMObjectPropertyName")]
        public ThemeValueReference ObjectValue { get; set; }

        [SettingInfo(Hidden = true)]
        public bool HasTemplate { get; set; }

        [SettingInfo(DisplayName = "Template", Category = "\t\t\t\t\t\t\t\t\t\t\t\tValue", Description = "Object's value controlled by this user control.", Editor = "Theme.TypeEditors.ValueSettingsTypeEditor", TemplateIgnore = true)]
        public string ValueTemplate { get; set; }

        protected override void OnInit()
        {
            base.OnInit();

            // A null reference, null value data or an empty template all count as no template. In
            // that case ValueTemplate gets the "[Empty]" text; otherwise it holds the template
            // string itself.
            HasTemplate = !string.IsNullOrEmpty(ObjectValue?.ValueData?.Template);
            ValueTemplate = HasTemplate ? ObjectValue?.ValueData?.Template : "[Empty]";
        }
    }
}
