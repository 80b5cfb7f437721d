/*
 * Abstract base for buttons that link to another theme panel. It adds the target panel reference
 * and an arrow option, and reports itself settable, so ButtonBase styles it with the "Button"
 * background and, in icon style, the filled image.
 */
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using JsonIgnore = System.Text.Json.Serialization.JsonIgnoreAttribute;
using JsonIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition;
using System.Runtime.Serialization;
using BOSCommon.Drawing;
using BOSCommon;
using BOSCommon.Object.Attributes;
using BOSCommon.Node.Object;
using BOSCommon.Node.Common;
using BOSCommon.Interfaces;
using BOSCommon.Helpers.Namespace;
using BOSCommon.References;

namespace TelvaZo.Common
{
    public abstract class ButtonLink : ButtonBase, ILinkControl
    {
        protected ButtonLink() : base()
        {
        }

        protected ButtonLink(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        protected override void OnCreate()
        {
            base.OnCreate();

            // New link buttons start with an empty, not null, panel reference and the arrow shown.
            this.TargetPanel = new ThemePanelReference();
            this.ShowArrow = true;
        }

        public override bool ButtonSettable => true;

        /// <summary>
        /// The type filter limits the selectable targets to PanelNode, MainNode and SubPanel nodes.
        /// </summary>
        [SettingInfo(DisplayName = "Panel Link", Description = "Link to another panel.", TemplateIgnore = true, ObjectReferenceTypeFilter = "TelvaZo.Nodes.PanelNode, TelvaZo;TelvaZo.Nodes.MainNode, TelvaZo;TelvaZo.Nodes.SubPanel, TelvaZo", OldSerName = "PanelName")]
        public ThemePanelReference TargetPanel { get; set; }

        [SettingInfo(DisplayName = "Show Arrow", Description = "Show arrow icon on button.")]
        public bool ShowArrow { get; set; }
    }
}
