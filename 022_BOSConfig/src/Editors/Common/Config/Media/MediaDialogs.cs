using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BOSCommon.Interfaces;
using BOSCommon.Node.Common;
using BOSCommon.References;
using BOSConfig.Editors.Common.Config.Controls;
using BOSConfig.Helpers;

namespace BOSConfig.Editors.Common.Config.Media
{
    /// <summary>Picks an image (ImageSelector in a dialog); a double-click picks at once.</summary>
    public class ImagesEditor : DialogForm
    {
        private readonly ImageSelector mSelector = new ImageSelector { Dock = DockStyle.Fill };

        public ImagesEditor()
        {
            Text = "Images";
            ClientSize = new Size(640, 480);
            Body.Controls.Add(mSelector);
            mSelector.BitmapSelectorDoubleClick += (s, e) => OkButton.PerformClick();
        }

        public ImageReference SelectedItem { get; private set; }

        public void ShowData(IConfig config, ImageReference currentValue, string name) =>
            mSelector.ShowData(config, currentValue ?? new ImageReference(), true, name);

        protected override bool Accept()
        {
            SelectedItem = mSelector.Image;
            return true;
        }
    }

    /// <summary>The sound files of the configuration (Files\Sounds) in a tree; plays none, picks one by its path below Sounds.</summary>
    public class SoundSelector : UserControl
    {
        public delegate void BitmapSelectorDoubleClickDelegate(object sender, MouseEventArgs e);

        public event BitmapSelectorDoubleClickDelegate BitmapSelectorDoubleClick;

        private readonly NodeTreeView mTree = new NodeTreeView { Dock = DockStyle.Fill, HideSelection = false };
        private NodeHost mSounds;
        private string mSelectedItem;

        public SoundSelector()
        {
            Controls.Add(mTree);
            mTree.AfterSelect += (s, e) =>
            {
                if (e.Node.Tag is NodeHost host && host.GetNodeCount() == 0 && mSounds != null && host != mSounds)
                    mSelectedItem = host.Path.Substring(mSounds.Path.Length + 1);
            };
            mTree.NodeMouseDoubleClick += (s, e) => BitmapSelectorDoubleClick?.Invoke(this, e);
        }

        /// <summary>The chosen sound's path below the sounds folder, or null.</summary>
        public string SelectedItem
        {
            get => mSelectedItem;
            set
            {
                mSelectedItem = value;
                if (mSounds != null && !string.IsNullOrEmpty(value)) mTree.SelectPath(mSounds.Path + "\\" + value);
            }
        }

        public void ShowData(string currentValue, bool onForm, IConfig config)
        {
            mSounds = config.Configuration.FilesHost?.GetNode("Sounds");
            if (mSounds == null) return;
            mTree.ShowConfigurationSubNodes(config, mSounds);
            SelectedItem = currentValue;
        }
    }
}
