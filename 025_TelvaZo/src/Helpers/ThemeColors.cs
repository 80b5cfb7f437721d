/*
 * Groups nine named theme colors for menus, forms, frames, buttons and labels into one
 * serializable object. The host constructor creates each color from its theme entry name, then
 * initializes every one against that host. The other two constructors leave the properties to
 * deserialization or to the caller.
 */
using System;
using BOSCommon;
using Newtonsoft.Json;
using System.Security.Policy;
using BOSCommon.Drawing;
using BOSCommon.Interfaces;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.Object;
using BOSCommon.References.Common;
using TelvaZo.Data;
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using BOSCommon.Helpers;
using BOSCommon.Node.Object;

namespace TelvaZo.Helpers
{
    [Serializable]
    public class ThemeColors : GenericObject
    {
        #region CTOR

        public ThemeColors()
        {
        }

        protected ThemeColors(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Works in two passes: all nine colors are created from entry names before any is
        /// initialized with the host. A color added to this class needs both a new Color with its
        /// name and an Init call here, or it is left unbound to the host.
        /// </summary>
        public ThemeColors(NodeHost host)
        {
            this.MenuColor = new Color("Menu");
            this.LeftMenuColor = new Color("Menu Button");
            this.SelectedTextColor = new Color("Menu Selection");
            this.FormsColor = new Color("Form");
            this.FormsButtonColor = new Color("Form Button");
            this.FormsLabelColor = new Color("Form Label");
            this.FrameColor = new Color("Frame");
            this.ButtonColor = new Color("Button");
            this.LabelColor = new Color("Label");

            this.MenuColor.Init(host);
            this.LeftMenuColor.Init(host);
            this.SelectedTextColor.Init(host);
            this.FormsColor.Init(host);
            this.FormsButtonColor.Init(host);
            this.FormsLabelColor.Init(host);
            this.FrameColor.Init(host);
            this.ButtonColor.Init(host);
            this.LabelColor.Init(host);
        }
        #endregion
        #region PROPERTIES
        [SettingInfo]
        public Color MenuColor { get; set; }
        [SettingInfo]
        public Color LeftMenuColor { get; set; }
        [SettingInfo]
        public Color FormsColor { get; set; }
        [SettingInfo]
        public Color FormsButtonColor { get; set; }
        [SettingInfo]
        public Color FormsLabelColor { get; set; }
        [SettingInfo]
        public Color SelectedTextColor { get; set; }
        [SettingInfo]
        public Color FrameColor { get; set; }
        [SettingInfo]
        public Color ButtonColor { get; set; }
        [SettingInfo]
        public Color LabelColor { get; set; }
        #endregion

    }
}
