/*
 * Shared base for button-like theme controls. OnCreate seeds appearance and operation defaults,
 * OnInit decides which form panel the button opens, and AutoConfigure applies a style preset. The
 * preset depends on Style and on where the control sits, read from Holder: inside a PanelBase it
 * counts as a button, anywhere else as a control, and inside an iconic Frame as an icon. Derived
 * classes join the same path by overriding AutoConfigure and SetTemplate and the hidden
 * ButtonSettable and ButtonForm flags; the style helpers read ButtonSettable to choose between the
 * "Button" and "Label" background colors.
 */
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using JsonIgnore = System.Text.Json.Serialization.JsonIgnoreAttribute;
using JsonIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition;
using BOSCommon.References;
using TelvaZo;
using BOSCommon;
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;

using BOSCommon.Drawing;
using TelvaZo.Nodes;
using BOSCommon.Node.Object;
using BOSCommon.Interfaces;
using BOSCommon.Node.Common;
using BOSCommon.Helpers.Namespace;
using BOSCommon.References.Common;
using BOSCommon.Node.Attributes;

namespace TelvaZo.Common
{
    public abstract class ButtonBase : ControlBase, IValueDataImage, IValueSettable
    {
        protected ButtonBase() : base()
        {
        }

        protected ButtonBase(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        /// <summary>
        /// Defaults run after base.OnCreate, so they override anything ControlBase sets for the
        /// same members. FormPanel starts as an empty reference rather than null, and OnInit relies
        /// on that when it reads FormPanel.ReferencedHost without a null check.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            this.Image = new ImageReference("");
            this.BackColor = new Color("Button");
            this.Roundness = 0;
            this.FontSize = 100;
            this.Flat = true;
            this.ShowFilledImage = false;
            this.ShowConfirmationDialog = false;
            this.ConfirmationDialogText = "Are you sure?";
            this.PIN = "";
            this.FormPanel = new NodeReference();
            this.Style = ButtonBaseStyle.Automatic;
        }

        /// <summary>
        /// Exactly one of Button and Control is true: Button when the holder is a PanelBase,
        /// Control otherwise. Iconic also requires the holder to be a Frame with its Iconic flag
        /// set.
        /// </summary>
        public bool Button => Holder is PanelBase;
        public bool Control => !(Holder is PanelBase);
        public bool Iconic => (Holder is Controls.Frame frm) && frm.Iconic;

        /// <summary>
        /// When this is true, or EnableForm is on, the style helpers pick the "Button" background
        /// instead of "Label", and icon style shows the filled image. ButtonLink forces it to true.
        /// </summary>
        [SettingInfo(Hidden = true)]
        public virtual bool ButtonSettable { get; set; }

        [SettingInfo(Hidden = true)]
        public virtual bool ButtonForm { get; set; }

        /// <summary>
        /// True for every style except Manual. Settings filtered on AutoStyle == false therefore
        /// appear in the editor only in Manual style, because in other styles AutoConfigure
        /// overwrites them.
        /// </summary>
        [SettingInfo(Hidden = true)]
        public bool AutoStyle
        {
            get
            {
                return this.Style != ButtonBaseStyle.Manual;
            }
        }

        /// <summary>
        /// Copies only the image from the template control, and only when image is true. The cast
        /// throws InvalidCastException if ctl is not a ButtonBase.
        /// </summary>
        public virtual void SetTemplate(IThemeControl ctl, bool image)
        {
            if (image)
            {
                Image = ((ButtonBase)ctl).Image;
            }
        }

        [SettingInfo(DisplayName = "Style", Category = "\t\t\t\tAppearance", Description = "Use automatic button styles.")]
        public ButtonBaseStyle Style { get; set; }

        [SettingInfo(DisplayName = "Text", Category = "\t\t\t\tAppearance", Description = "Text displayed on the control.", Translate = true, TemplateIgnore = true)]
        public string Text { get; set; }

        [SettingInfo(DisplayName = "Image", Category = "\t\t\t\tAppearance", Description = "Image representing off value.", TemplateIgnore = true)]
        public ImageReference Image { get; set; }

        [SettingInfo(DisplayName = "Image Filled", Category = "\t\t\t\tAppearance", Description = "Show filled image (If image is dual icon image; Ignored for icon style).", FilterPropertyName = "AutoStyle", FilterPropertyValue = false)]
        public bool ShowFilledImage { get; set; }

        [SettingInfo(DisplayName = "Background Image", Category = "\t\t\t\tAppearance", Description = "Control background image.")]
        public ImageReference BackgroundImage { get; set; }

        [SettingInfo(DisplayName = "Background Image Size", Category = "\t\t\t\tAppearance", Description = "Control background image size type.")]
        public BackgroundImageSizeType BackgroundImageSize { get; set; }

        [SettingInfo(DisplayName = "Back Color", Category = "\t\t\t\tAppearance", Description = "Background color.", FilterPropertyName = "AutoStyle", FilterPropertyValue = false)]
        public Color BackColor { get; set; }

        [SettingInfo(DisplayName = "Text Color", Category = "\t\t\t\tAppearance", Description = "Foreground color.", FilterPropertyName = "AutoStyle", FilterPropertyValue = false)]
        public Color TextColor { get; set; }

        [SettingInfo(DisplayName = "Flat", Category = "\t\t\t\tAppearance", Description = "Hide shades.", FilterPropertyName = "AutoStyle", FilterPropertyValue = false)]
        public bool Flat { get; set; }

        [SettingInfo(DisplayName = "Roundness", Category = "\t\t\t\tAppearance", Description = "Control's roundness of corners.", FilterPropertyName = "AutoStyle", FilterPropertyValue = false)]
        public int Roundness { get; set; }

        [SettingInfo(DisplayName = "Font Size", Category = "\t\t\t\tAppearance", Description = "Maximum font size in pixels.", FilterPropertyName = "AutoStyle", FilterPropertyValue = false)]
        public int FontSize { get; set; }

        [SettingInfo(DisplayName = "Orientation", Category = "\t\t\t\tAppearance", Description = "Orientation of the button.", FilterPropertyName = "AutoStyle", FilterPropertyValue = false)]
        public ButtonOrientation Orientation { get; set; }

        [SettingInfo(DisplayName = "Show Confirmation Dialog", Category = "Operation", Description = "Displays a confirmation dialog before setting the controlled property's value to its new state.", TemplateIgnore = true)]
        public bool ShowConfirmationDialog { get; set; }

        [SettingInfo(DisplayName = "Confirmation Dialog Text", Category = "Operation", Description = "Text displayed on the confirmation dialog.", FilterPropertyName = "ShowConfirmationDialog", FilterPropertyValue = true, Translate = true, TemplateIgnore = true)]
        public string ConfirmationDialogText { get; set; }

        [SettingInfo(DisplayName = "PIN", Category = "Operation", Description = "PIN code for locking the access to function.", FilterPropertyName = "ShowConfirmationDialog", FilterPropertyValue = true, TemplateIgnore = true)]
        public string PIN { get; set; }

        [SettingInfo(DisplayName = "Enable Form", Category = "Operation", Description = "Enable device form.", FilterPropertyName = "ButtonForm", FilterPropertyValue = true, TemplateIgnore = true)]
        public bool EnableForm { get; set; }

        [SettingInfo(DisplayName = "Form Panel", Category = "Operation", Description = "Link to the form theme panel. If empty the default device form will be displayed.", FilterPropertyName = "EnableForm", FilterPropertyValue = true, TemplateIgnore = true, ObjectReferenceTypeFilter = "TelvaZo.Nodes.NodeControlNode, TelvaZo")]
        public NodeReference FormPanel { get; set; }

        /// <summary>
        /// When a form is enabled but FormPanel resolves to nothing, the code looks for
        /// NodeControlNode subobjects under the host that ObjectValue points to (this needs the
        /// control to be an IValueControl). It binds FormPanel to each match in turn, so with
        /// several matches the last one wins. Setting ObjectName to the node's host path and
        /// calling Init makes ReferencedHost resolve for the next step.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();

            if (this.EnableForm && this.FormPanel.ReferencedHost == null)
            {
                IValueControl pnl = this as IValueControl;

                if (pnl != null && pnl.ObjectValue.ReferencedHost != null)
                {
                    foreach(NodeControlNode frm in pnl.ObjectValue.ReferencedHost.GetSubobjects<NodeControlNode>())
                    {
                        FormPanel.ObjectName = frm.Host.Path;
                        FormPanel.Init(Host);
                    }
                }
            }

            // An unresolved target, or one that is not a NodeControlNode, skips reference
            // registration.
            NodeControlNode formPanel = FormPanel?.ReferencedHost?.NodeObject as NodeControlNode;

            if (formPanel != null)
            {
                // ToList iterates a snapshot, so the loop still works if registering changes
                // formPanel.References.
                foreach(ReferenceBase reference in formPanel.References.ToList())
                {
                    this.Panel.RegisterReference(reference);
                }
            }

            // Manual style keeps the user's values; every other style reapplies its preset on each
            // init.
            if (this.Style != ButtonBaseStyle.Manual)
            {
                this.AutoConfigure();
            }
        }

        /// <summary>
        /// AutoConfigure has no Manual branch, so a Manual control is left unchanged here.
        /// </summary>
        public override void UpdateTemplate()
        {
            base.UpdateTemplate();
            this.AutoConfigure();
        }

        /// <summary>
        /// Each branch starts from SetBasicStyle and then picks a roundness and either control or
        /// icon coloring. Example: Automatic style in a PanelBase that is not an iconic Frame gives
        /// Roundness 5 and control colors; outside a PanelBase it gives Roundness 0. Icon style
        /// leaves Roundness untouched, and Manual changes nothing.
        /// </summary>
        public virtual void AutoConfigure()
        {
            switch (this.Style)
            {
                case ButtonBaseStyle.Automatic:
                    this.SetBasicStyle();

                    if (Control)
                        Roundness = 0;
                    else
                        Roundness = 5;

                    if (!Iconic)
                        SetControlStyle();
                    else
                        SetIconStyle();
                    break;

                case ButtonBaseStyle.Control:
                    this.SetBasicStyle();
                    Roundness = 0;
                    SetControlStyle();
                    break;

                case ButtonBaseStyle.Button:
                    this.SetBasicStyle();
                    Roundness = 5;
                    SetControlStyle();
                    break;

                case ButtonBaseStyle.Icon:
                    this.SetBasicStyle();
                    SetIconStyle();
                    break;
            }
        }

        /// <summary>
        /// Resets orientation, font size and flat look, and picks the background by the same rule
        /// as SetControlStyle.
        /// </summary>
        private void SetBasicStyle()
        {
            this.Orientation = ButtonOrientation.Automatic;
            this.FontSize = 100;
            this.Flat = true;

            if (this.ButtonSettable || this.EnableForm)
                this.BackColor = new Color("Button");
            else
                this.BackColor = new Color("Label");
        }

        /// <summary>
        /// The background is chosen again and then initialized against Host and this control, which
        /// SetBasicStyle does not do.
        /// </summary>
        private void SetControlStyle()
        {
            if (this.ButtonSettable || this.EnableForm)
                this.BackColor = new Color("Button");
            else
                this.BackColor = new Color("Label");

            this.BackColor.Init(this.Host, this);
            this.ShowFilledImage = false;
        }

        /// <summary>
        /// Icon style clears both colors to Color.Empty and shows the filled image only for
        /// settable or form-enabled buttons.
        /// </summary>
        private void SetIconStyle()
        {
            this.BackColor = Color.Empty;
            this.TextColor = Color.Empty;
            this.ShowFilledImage = this.ButtonSettable || this.EnableForm;
        }

        /// <summary>
        /// Only sets Style back to Automatic. The preset itself is applied on the next
        /// AutoConfigure, OnInit or UpdateTemplate.
        /// </summary>
        public override void ResetStyle()
        {
            this.Style = ButtonBaseStyle.Automatic;
        }
    }
}
