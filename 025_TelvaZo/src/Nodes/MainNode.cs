/*
 * Holds a visualization theme's root settings: title, menu, form, frame, button and label colors,
 * an unlock PIN and a lock timeout. OnCreate fills defaults on a new node, and OnInit falls back
 * to the host name when no title is stored. The three node functions pass a sound, a panel or a
 * text to every usage whose host object is a DorroFen.User, and skip all other usages. ResetStyle
 * runs the base reset first and then repeats it on each PanelBase found beneath this node.
 */
using BOSCommon;
using BOSCommon.Client.Actions;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Object;
using BOSCommon.References;
using DorroFen;
using System;
using System.Runtime.Serialization;
using BOSCommon.Drawing;
using BOSCommon.References.Common;
using BOSCommon.Data;
using BOSCommon.Node.Common;
using BOSCommon.ValueTypes;
using BOSCommon.Node;

namespace TelvaZo.Nodes
{
    [Serializable()]
    [NodeInfo(DisplayName = "Theme", Icon = "MainNode.svg", Info = "Home panel of a visualization theme.",
    Parents="DorroFen.Themes, DorroFen", ConfigPanel = "Theme.Config.ThemeEditorWeb", Controls = "TelvaZo.Controls.PanelLink, TelvaZo", 
    Catergory = "Themes", NodeIcon = true, Movable = true,UnsortedNode = true)]
    public class MainNode : PanelBase, IMainNode
    {
        /// <summary>
        /// Backing field for Title; the setter also copies each value into Text.
        /// </summary>
        private string mTitle;
        /// <summary>
        /// Backing field for LockTimeout; it only ever holds a value of at least 1 once it goes
        /// through the property setter.
        /// </summary>
        private int mLockTimeout = 60;
        #region NodeBase Overrides

        /// <summary>
        /// Packs the channels into one integer with red in the lowest byte, green in the next and
        /// blue in the third; alpha is not used. With channels in 0–255 each one gets its own byte,
        /// e.g. R=1, G=2, B=3 gives 1 + 512 + 196608 = 197121.
        /// </summary>
        public static int ColorToColorref(Color clr)
        {
            return (clr.R + (clr.G << 8) + (clr.B << 16));
        }

        public MainNode() : base()
        {

        }

        /// <summary>
        /// Deserialization constructor: the base class restores the stored state, so no defaults
        /// are set here.
        /// </summary>
        public MainNode(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {

        }

        /// <summary>
        /// Runs for a newly created node and sets the default image and each theme color from a
        /// named color string.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            Image = new ImageReference(@"Common\" + "Home.svg");

            MenuColor = new Color("Menu");
            LeftMenuColor = new Color("Menu Button");
            SelectedTextColor = new Color("Menu Selection");

            FormsColor=new Color("Form");
            FormsButtonColor = new Color("Form Button");  
            FormsLabelColor = new Color("Form Label");

            FrameColor = new Color("Frame");

            ButtonColor = new Color("Button");
            LabelColor = new Color("Label");

            UnlockPIN="1234";

            // Goes through the property so the minimum clamp is applied.
            LockTimeout = 60;
        }

        #endregion
        [NodeSetting(DisplayName = "Title", Category = "\t\t\t\t\t\t\t\t\tTheme", Description = "Title of the theme.", Translate = true)]
        public string Title
        {
            get
            {
                return mTitle;
            }
            set
            {
                // Text is kept equal to the title, so changing the title also changes the node's
                // displayed text.
                mTitle = value;
                Text = mTitle;
            }
        }

        [NodeSetting(DisplayName = "Menu Color", Category = "\t\t\t\t\t\t\t\t\tTheme", Description = "Color of system menu.")]
        public Color MenuColor
        {
            get;
            set;
        }

        [NodeSetting(DisplayName = "Menu Button Color", Category = "\t\t\t\t\t\t\t\t\tTheme", Description = "Color of menu buttons.")]
        public Color LeftMenuColor
        {
            get;
            set;
        }

        [NodeSetting(DisplayName = "Forms Color", Category = "\t\t\t\t\t\t\t\t\tTheme", Description = "Color of pop up forms.")]
        public Color FormsColor
        {
            get;
            set;
        }

        [NodeSetting(DisplayName = "Forms Button Color", Category = "\t\t\t\t\t\t\t\t\tTheme", Description = "Color of buttons on pop up forms.")]
        public Color FormsButtonColor
        {
            get;
            set;
        }

        [NodeSetting(DisplayName = "Forms Label Color", Category = "\t\t\t\t\t\t\t\t\tTheme", Description = "Color of labels on pop up forms.")]
        public Color FormsLabelColor
        {
            get;
            set;
        }

        [NodeSetting(DisplayName = "Frame Color", Category = "\t\t\t\t\t\t\t\t\tTheme", Description = "Color of system frames.")]
        public Color FrameColor
        {
            get;
            set;
        }

        [NodeSetting(DisplayName = "Button Color", Category = "\t\t\t\t\t\t\t\t\tTheme", Description = "Color of system frames.")]
        public Color ButtonColor
        {
            get;
            set;
        }

        [NodeSetting(DisplayName = "Label Color", Category = "\t\t\t\t\t\t\t\t\tTheme", Description = "Color of system frames.")]
        public Color LabelColor
        {
            get;
            set;
        }

        [NodeSetting(DisplayName = "Selected Text Color", Category = "\t\t\t\t\t\t\t\t\tTheme", Description = "Text color of the selected items.")]
        public Color SelectedTextColor
        {
            get;
            set;
        }

        [NodeSetting(DisplayName = "Unlock PIN", Category = "\t\t\t\t\t\t\t\tSecurity Settings", Description = "PIN code for locking the access to the theme panels.")]
        public string UnlockPIN
        {
            get;
            set;
        }

        [NodeSetting(DisplayName = "Lock timeout", Category = "\t\t\t\t\t\t\t\tSecurity Settings", Description = "Timeout for re-locking the unlocked panel.")]
        public int LockTimeout
        {
            get
            {
                return mLockTimeout;
            }
            set
            {
                // Stores the value first and then clamps it, e.g. 0 or -5 is saved as 1 while 30
                // stays 30.
                mLockTimeout = value;
                if (mLockTimeout < 1) // set a min value of 1 second
                    mLockTimeout = 1;
            }
        }
        #region NodeBase Overrides

        protected override void OnInit()
        {
            // A null or empty title is replaced by the host's name before base initialization; the
            // setter updates Text at the same time.
            if (string.IsNullOrEmpty(Title))
            {
                Title = Host.Name;
            }
          
            base.OnInit();
        }

        /// <summary>
        /// Sets the displayed text back to the title, not to the host name.
        /// </summary>
        public override void Rename()
        {
            Text = Title;
        }
        #endregion

        [NodeFunction(DisplayName = "Play Sound")]
        public void PlaySound(PlaySound sound)
        {
            // When the node has no usages nothing is sent; a usage that is not a User is skipped
            // without error.
            foreach (var usage in Host.Usages)
            {
                if (usage.Host.NodeObject is DorroFen.User user)
                {
                    user.PlaySound(sound);
                }
            }
        }

        /// <summary>
        /// Same routing as PlaySound: the panel reference goes to each User among the usages.
        /// </summary>
        [NodeFunction(DisplayName = "Show Panel")]
        public void ShowPanel(ThemePanelReference panel)
        {
            foreach (var usage in Host.Usages)
            {
                if (usage.Host.NodeObject is DorroFen.User user)
                {
                    user.ShowPanel(panel);
                }
            }
        }

        /// <summary>
        /// Same routing as PlaySound: the text goes to each User among the usages.
        /// </summary>
        [NodeFunction(DisplayName = "Speak Text")]
        public void SpeakText(CMString text)
        {
            foreach (var usage in Host.Usages)
            {
                if (usage.Host.NodeObject is DorroFen.User user)
                {
                    user.SpeakText(text);
                }
            }
        }

        public override void ResetStyle()
        {
            // Resets this node's own style first, then every PanelBase subobject in the loop
            // below.
            base.ResetStyle();

            //we need to reset children here
            foreach (var panel in Host.GetSubobjects<PanelBase>())
            {
                panel.ResetStyle();
            }
        }

        /// <summary>
        /// Adds nothing to the base reload.
        /// </summary>
        public override void ReloadPanel()
        {
            base.ReloadPanel();
        }
    }
}
