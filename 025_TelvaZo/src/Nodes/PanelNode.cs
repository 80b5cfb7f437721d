/*
 * Top-level panel node that adds a translatable title and access settings to PanelBase. The title
 * falls back to the host name when it is blank at init, and it follows renames. HasUser decides
 * access: admin panels check only the user type, and other panels check the Users address list.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Node.Attributes;
using DorroFen.Helpers;
using BOSCommon;
using BOSCommon.Data;
using BOSCommon.Node.Common;
using BOSCommon.References;
using System.ComponentModel;
using BOSCommon.Obsolete;
using Newtonsoft.Json;

namespace TelvaZo.Nodes
{
    [Serializable]
    [NodeInfo(
        DisplayName = "Panel",
        Icon = "PanelNode.svg",
        Info = "Visualization panel.",
        Controls = "BOSTheme.Controls.PanelLink, BOSTheme",
        Parents = "BOSTheme.Nodes.MainNode, BOSTheme;" +
                  "BOSTheme.Nodes.MenuNode, BOSTheme",
        ConfigPanel = "Theme.Config.ThemeEditorWeb",
        Catergory = "Themes",
        NodeIcon = true
        )
    ]
    public class PanelNode : PanelBase
    {
        #region init

        public PanelNode()
        {
        }

        public PanelNode(SerializationInfo info, StreamingContext ctxt)
            : base(info, ctxt)
        {
        }

        /// <summary>
        /// Base defaults are applied first, then an empty user list and a blank title.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();
            Users = new Addresses();
            Title = "";
        }

        protected override void OnInit()
        {
            base.OnInit();
            // A whitespace-only title is treated as blank and replaced by the node name.
            if (string.IsNullOrWhiteSpace(Title))
            {
                Title = Host.Name;
            }
        }

        #endregion



        [NodeSetting(Translate = true)]
        public string Title { get; set; }

        /// <summary>
        /// The title follows the new node name, and base.Rename then resets Text the same way.
        /// </summary>
        public override void Rename()
        {
            Title = Host.Name;
            base.Rename();
        }
        [NodeSetting(DisplayName = "Admin", Category = "\tSecurity", Description="Admin panel in not shown in menus for User and Guest profiles.")]
        public bool Admin { get; set; }
        /// <summary>
        /// The editor shows this setting only while Admin is false, matching HasUser, which ignores
        /// the list for admin panels.
        /// </summary>
        [NodeSetting(DisplayName = "Users", Category = "\tSecurity", Description="Allowed users.", Editor = "General.Config.Messages.RecipientsTypeEditor", FilterPropertyName = "Admin", FilterPropertyValue = false)]
        public Addresses Users { get; set; }
        [NodeSetting(DisplayName = "Hidden", Category = "\tSecurity", Description="Hidden panel is not shown in menus and can only be accessed by panel link.")]
        public bool Hidden { get; set; }
        [NodeSetting(DisplayName = "Locked", Category = "\tSecurity", Description="Locked panel can be accessed by entering a PIN (defined on the main theme panel).")]
        public bool Locked { get; set; }

        /// <summary>
        /// When Admin is set, only Administrator and BareLimited user types pass and the Users list
        /// is not consulted; a listed plain user is refused. When Admin is not set, userType is
        /// ignored and the result comes from Users.HasUser(userPath).
        /// </summary>
        public bool HasUser(string userPath, UserType userType)
        {
            if (Admin)
            {
                return userType == UserType.Administrator ||
                       userType == UserType.BareLimited;
            }

            return Users.HasUser(userPath);
        }
    }
}
