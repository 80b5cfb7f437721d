/*
 * Menu node that holds per-platform launch settings: a Windows program with its arguments and
 * working directory, an Android enable mode with a program name and URL, iOS and browser URLs, and
 * a menu image. OnCreate switches off each enable flag and blanks the program and URL strings,
 * except AndroidUrl, which it leaves unset. Text is the display label. It ignores outside writes,
 * is set to the host name at init, and is replaced with a translation in Translate.
 * ConvertSettings upgrades stored string image paths to image references.
 */
namespace TelvaZo.Nodes
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Runtime.Serialization;
    using BOSCommon;
    using BOSCommon.Client.Actions;
    using BOSCommon.Object.Attributes;
    using TelvaZo.Controls;
    using TelvaZo.Nodes;
    using Drawing = BOSCommon.Drawing;
    using BOSCommon.Node.Attributes;
    using BOSCommon.Node.Common;
    using BOSCommon.Obsolete;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using BOSCommon.References;

    [Serializable]
    [NodeInfo(
        DisplayName = "Start Program",
        Icon = "RunProgram.svg",
        Info = "Starts a program on the device.",
        Parents = "BOSTheme.Nodes.MainNode, BOSTheme; " +
                  "BOSTheme.Nodes.MenuNode, BOSTheme",
        Catergory = "Themes",
        NodeIcon = true
        )]
    public class StartProgram : NodeBase, IConvertSettings
    {
        #region fields
        /// <summary>
        /// Label backing field, written only by OnInit and Translate.
        /// </summary>
        private string mText;
        #endregion

        #region init
        public StartProgram()
        {
        }

        public StartProgram(SerializationInfo info, StreamingContext ctxt)
            : base(info, ctxt)
        {
        }

        protected override void OnCreate()
        {
            base.OnCreate();
            WinEnable = false;
            WinProgramName = "";
            WinProgramArguments = "";
            WinWorkingDirectory = "";
            // Android uses an enum, not a bool, so its off state is AndroidProgStartEnable.False.
            AndroidEnable = AndroidProgStartEnable.False;
            AndroidProgramName = "";
            IOSEnable = false;
            IOSUrl = "";
            BrowserEnable = false;
            BrowserUrl = "";
            Image = new ImageReference(@"Common\WebLink.svg");
        }
        #endregion

        #region properties

        [Browsable(false)]
        public string UIControlType
        {
            get { return "BOSTheme.Nodes.StartProgram"; }
        }

        [NodeSetting(DisplayName = "Win Enable", Category = "bOS Client Windows", Description = "Enable this button on bOS Client for Windows.")]
        [Browsable(true)]
        public bool WinEnable { get; set; }

        [NodeSetting(DisplayName = "Win Program Name", Category = "bOS Client Windows", Description="Name of the windows program to start.")]
        [Browsable(true)]
        public string WinProgramName { get; set; }

        [NodeSetting(DisplayName = "Win Program Arguments", Category = "bOS Client Windows", Description="Arguments for the program.")]
        [Browsable(true)]
        public string WinProgramArguments { get; set; }

        [NodeSetting(DisplayName = "Win Working Directory", Category = "bOS Client Windows", Description="Working directory.")]
        [Browsable(true)]
        public string WinWorkingDirectory { get; set; }

        [NodeSetting(DisplayName = "Android Enable", Category = "bOS Client Android", Description = "Enable this button on bOS Client for Android.")]
        [Browsable(true)]
        public AndroidProgStartEnable AndroidEnable { get; set; }

        [NodeSetting(DisplayName = "Android Program Name", Category = "bOS Client Android", Description="Name of the android program to start.")]
        [Browsable(true)]
        public string AndroidProgramName { get; set; }

        [NodeSetting(DisplayName = "Android Url", Category = "bOS Client Android", Description="Open URL in Android.")]
        [Browsable(true)]
        public string AndroidUrl { get; set; }

        [NodeSetting(DisplayName = "IOS Enable", Category = "bOS Client iOS", Description = "Enable this button on bOS Client for iOS.")]
        [Browsable(true)]
        public bool IOSEnable { get; set; }

        [NodeSetting(DisplayName = "IOS Url", Category = "bOS Client iOS", Description="Open URL in iOS")]
        [Browsable(true)]
        public string IOSUrl { get; set; }

        [NodeSetting(DisplayName = "Browser Enable", Category = "bOS Client Web Browser", Description="Enable this button on web browser.")]
        [Browsable(true)]
        public bool BrowserEnable { get; set; }

        [NodeSetting(DisplayName = "Browser Url", Category = "bOS Client Web Browser", Description="Open URL in web wrowser.")]
        [Browsable(true)]
        public string BrowserUrl { get; set; }

        [NodeSetting(DisplayName = "Image", Category = "Visual Appearance", Description="Image that represents the panel. Image will be displayed on navigation menus.")]
        [Browsable(true)]
        [DefaultValue((string)null)]
        public ImageReference Image { get; set; }

        #endregion

        /// <summary>
        /// The setter discards every value, so the label changes only through OnInit and Translate.
        /// </summary>
        [Browsable(false)]
        public string Text
        {
            get
            { return mText; }
            set 
            { 
            }
        }

        protected override void OnInit()
        {
            base.OnInit();
            // The label starts as the untranslated node name until Translate runs.
            mText = Host.Name;
        }

        public void RegisterTranslations()
        {
            // The node name is registered as a translatable string so that Translate can later
            // look it up.
            Host.RegisterTranslationString(Host.Name);
        }

        /// <summary>
        /// Does nothing while Host is null. Otherwise it replaces the label with the host name's
        /// translation for the given culture.
        /// </summary>
        public void Translate(CultureInfo cultureInfo)
        {
            if (Host != null)
            {
                mText = Host.GetTranslation(Host.Name, cultureInfo);
            }
        }

        /// <summary>
        /// Convert legacy settings: image filepath to image reference
        /// </summary>
        public List<NodeSettingData> ConvertSettings(List<NodeSettingData> input)
        {
            // Only the Image setting is converted. A string path is wrapped in an ImageReference,
            // and values that are already references pass through unchanged.
            foreach (var setting in input)
            {
                if (setting.Name == "Image" && setting.Value is string)
                {
                    setting.Value = new ImageReference((string) setting.Value);
                }
            }

            return input;
        }
    }
}
