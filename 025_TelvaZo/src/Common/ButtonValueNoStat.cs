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
using TelvaZo.References;
using System;
using System.Runtime.Serialization;

namespace TelvaZo.Common
{
    public abstract class ButtonValueNoStat : ButtonBase, IValueControl
    {
        protected ButtonValueNoStat() : base()
        {
        }

        protected ButtonValueNoStat(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        protected override void OnCreate()
        {
            base.OnCreate();

            this.ObjectValue = new ThemeValueReference();
        }

        [SettingInfo(DisplayName = "Value", Description = "Object's value controlled by this user control.", TemplateIgnore = true, OldSerName = "CMObjectPropertyName")]
        public ThemeValueReference ObjectValue { get; set; }
    }
}
