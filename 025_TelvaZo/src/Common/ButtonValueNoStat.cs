/*
 * Abstract base for value-bound buttons without status display. It derives straight from
 * ButtonBase and adds only the ObjectValue reference, which ButtonBase.OnInit uses through
 * IValueControl when it looks for a form panel.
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

            // Starts empty rather than null, so ButtonBase.OnInit can read its ReferencedHost.
            this.ObjectValue = new ThemeValueReference();
        }

        [SettingInfo(DisplayName = "Value", Description = "Object's value controlled by this user control.", TemplateIgnore = true, OldSerName = "CMObjectPropertyName")]
        public ThemeValueReference ObjectValue { get; set; }
    }
}
