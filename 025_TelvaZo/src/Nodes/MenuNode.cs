/*
 * Defines a menu node that can sit under a theme's root node or under another menu. It stores an
 * image, an admin flag and a list of allowed users. HasUser decides access from these settings,
 * and ConvertSettings turns stored string images into image references.
 */
using BOSCommon.Client.Actions;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.Node.Object;
using BOSCommon.References.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace TelvaZo.Nodes
{
    [Serializable()]
    [NodeInfo(DisplayName = "Menu", Icon = "MenuNode.svg", Info = "Visualization category.",
    Parents="TelvaZo.Nodes.MainNode, TelvaZo;TelvaZo.Nodes.MenuNode, TelvaZo", Catergory = "Themes",
    Movable =true,UnsortedNode = true, NodeIcon = true)]
    public class MenuNode : NodeBase, BOSCommon.Obsolete.IConvertSettings
    {
        #region Standard Code
        public MenuNode() : base()
        {

        }

        public MenuNode(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {

        }
        #endregion

        #region Node Overrides

        /// <summary>
        /// Users gets an empty list here, so HasUser can call it on a new node even when no users
        /// are set.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();
            Image = new BOSCommon.References.ImageReference(@"Common\" + "Floor.svg");
            Users = new DorroFen.Helpers.Addresses();
        }
        #endregion
        #region Settings

        [NodeSetting(DisplayName = "Image", Category = "Visual Appearance", Description = "Image that represents the panel. Image will be displayed on navigation menus.")]
        [Browsable(true), DefaultValue(null)]
        public BOSCommon.References.ImageReference Image
        {
            get;
            set;
        }

        [NodeSetting(DisplayName = "Admin", Category ="\tSecurity", Description = "Admin panel in not shown in menus for User and Guest profiles.")]
        public bool Admin
        {
            get;
            set;
        }

        /// <summary>
        /// FilterPropertyName and FilterPropertyValue tie this setting to Admin being false.
        /// </summary>
        [NodeSetting(DisplayName = "Users", Category = "\tSecurity", Description = "Allowed users.", Editor = "General.Config.Messages.RecipientsTypeEditor",
             FilterPropertyName = "Admin", FilterPropertyValue = false)]
        public DorroFen.Helpers.Addresses Users
        {
            get;
            set;
        }
        #endregion

        [Browsable(false)]
        public string Text
        {
            get;
            private set;
        }
        #region Node Overrides
        /// <summary>
        /// Text comes from the host name after base initialization and can only be set inside this
        /// class.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            Text = Host.Name;
        }

        public override void RegisterTranslations()
        {
            // Besides the base registrations, the host name itself is registered, so the menu name
            // shown through Text can be translated.
            base.RegisterTranslations();

            //register the member name (Host.Name)  as a translatable string also
            Host.RegisterTranslationString(Host.Name);
        }
        #endregion
        /// <summary>
        /// Changes the matching entries in place and returns the same list. Only an entry named
        /// "Image" whose value is a string becomes an ImageReference, and all other entries stay as
        /// they are.
        /// </summary>
        public List<NodeSettingData> ConvertSettings(List<NodeSettingData> input)
        {
            foreach (var item in input)
            {
                if (item.Name == "Image" && item.Value is string)
                {
                    item.Value = new BOSCommon.References.ImageReference(item.Value as string);
                }
            }

            return input;
        }

        /// <summary>
        /// In admin mode only the Admin and System user types pass and userPath is ignored.
        /// Otherwise the allowed-user list decides by path alone and userType is ignored.
        /// </summary>
        public bool HasUser(string userPath, BOSCommon.Data.UserType userType)
        {
            if (Admin)
                return userType == BOSCommon.Data.UserType.Admin || userType == BOSCommon.Data.UserType.System;
            else
                return Users.HasUser(userPath);
        }
    }
}
