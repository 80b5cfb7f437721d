using NORSAVANCommon;
using NORSAVANCommon.Drawing;
using NORSAVANCommon.Helpers;
using NORSAVANCommon.Helpers.Collections;
using NORSAVANCommon.Helpers.Namespace;
using NORSAVANCommon.Inputs;
using NORSAVANCommon.Node.Attributes;
using NORSAVANCommon.Node.Common;
using NORSAVANCommon.Node.Object;
using NORSAVANCommon.Object.Attributes;
using NORSAVANCommon.Security;
using NORSAVANCommon.UI;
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

            HasTemplate = !string.IsNullOrEmpty(ObjectValue?.ValueData?.Template);
            ValueTemplate = HasTemplate ? ObjectValue?.ValueData?.Template : "[Empty]";
        }
    }
}
