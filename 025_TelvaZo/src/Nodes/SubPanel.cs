/*
 * Hidden panel placed under a PanelNode that adds only a translatable Title to PanelBase. Title
 * starts empty, is filled with the host name at init when blank, and follows renames. Unlike
 * PanelNode, it has no access settings.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using BOSCommon.Node.Attributes;
using BOSCommon;

namespace TelvaZo.Nodes
{
    [Serializable]
    [NodeInfo(
        DisplayName = "Sub Panel",
        Icon = "PanelNode.svg",
        Info = "Hidden visualization panel.",
        Controls = "BOSTheme.Controls.PanelLink, BOSTheme",
        Parents = "BOSTheme.Nodes.PanelNode, BOSTheme",
        ConfigPanel = "Theme.Config.ThemeEditorWeb",
        Catergory = "Themes",
        NodeIcon = true
        )
    ]
    public class SubPanel : PanelBase
    {
        #region init
        public SubPanel()
        {
        }

        public SubPanel(SerializationInfo info, StreamingContext ctxt)
            : base(info, ctxt)
        {
        }
        #endregion

        [NodeSetting(Translate = true)]
        public string Title { get; set; }

        protected override void OnCreate()
        {
            base.OnCreate();
            Title = "";
        }
        protected override void OnInit()
        {
            base.OnInit();
            // A whitespace-only title also falls back to the node name.
            if (string.IsNullOrWhiteSpace(Title))
            {
                Title = Host.Name;
            }
        }

        /// <summary>
        /// The title takes the new node name first, and base.Rename then resets Text to the same
        /// name.
        /// </summary>
        public override void Rename()
        {
            Title = Host.Name;
            base.Rename();
        }
    }
}
