/*
 * Abstract base for status buttons bound to a whole theme object rather than to one of its values.
 * It adds only the CMObject reference on top of ButtonWithStatusBase.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using JsonIgnore = System.Text.Json.Serialization.JsonIgnoreAttribute;
using JsonIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition;
using System.Runtime.Serialization;
using BOSCommon.Drawing;
using BOSCommon;
using BOSCommon.Object.Attributes;
using TelvaZo.References;
using BOSCommon.Node.Object;
using BOSCommon.Node.Common;
using BOSCommon.Node.Attributes;
using BOSCommon.Interfaces;
using BOSCommon.Helpers.Namespace;

namespace TelvaZo.Common
{
    public abstract class ButtonObject : ButtonWithStatusBase, IObjectControl
    {
        protected ButtonObject() : base()
        {
        }

        protected ButtonObject(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        protected override void OnCreate()
        {
            base.OnCreate();

            // Set after base.OnCreate, so a freshly created control holds an empty, not null,
            // reference.
            this.CMObject = new ThemeObjectReference();
        }

        [SettingInfo(DisplayName = "Object", Description = "Object controlled by this user control.", TemplateIgnore = true, OldSerName = "CMObjectName")]
        public ThemeObjectReference CMObject { get; set; }
    }
}
