/*
 * Theme control that shows a web page from a configurable URL, with a refresh interval in minutes
 * and an option to hide JavaScript dialogs. The ControlInfo attribute limits where it may be
 * placed to a Frame or PanelNode, and UIControlType names the client control type used for it.
 */
using System;
using BOSCommon.Drawing;
using BOSCommon.Helpers;
using BOSCommon.Helpers.Namespace;
using BOSCommon.Interfaces;
using BOSCommon.Object.Attributes;
using TelvaZo.Common;
using System.Runtime.Serialization;

namespace TelvaZo.Controls
{
    [ControlInfo(DisplayName = "Web Browser", Info = "Control that displays a web page with predefined address. Can be used to display public webcam images.", Icon = "WebBrowser.svg", Parents = "TelvaZo.Controls.Frame, TelvaZo; TelvaZo.Nodes.PanelNode, TelvaZo")]
    [Serializable]
    public class WebBrowser : ControlBase, IThemeControlOther
    {
        public WebBrowser() : base()
        {
        }

        public WebBrowser(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        { }

        /// <summary>
        /// New controls start at 300 by 300, pointing to a manuals page under BOSUrls.WebsiteUrl,
        /// with refresh interval 0 and dialogs shown.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            this.Size = new Size(300, 300);
            this.URL = BOSUrls.WebsiteUrl + "Software/Manuals/NORSAVANClient?print=true";
            this.RefreshInterval = 0;
            this.HideDialogs = false;
        }

        /// <summary>
        /// Hidden, client-only setting that returns the fixed type name of the UI control for this
        /// node.
        /// </summary>
        [SettingInfo(Hidden = true, ClientOnly = true)]
        public override string UIControlType => "TelvaZo.Controls.WebBrowserControl";

        [SettingInfo(DisplayName = "URL", Category = "Properties", Description = "URL address of the displayed web page.")]
        public string URL
        {
            get;
            set;
        }

        [SettingInfo(DisplayName = "Refresh Interval", Category = "Properties", Description = "Interval [in minutes] in which the web page is refreshed.")]
        public int RefreshInterval
        {
            get;
            set;
        }

        [SettingInfo(DisplayName = "Hide Dialogs", Category = "Properties", Description = "Hide javascript error dialogs. This also ignores login dialogs.")]
        public bool HideDialogs
        {
            get;
            set;
        }
    }
}
