/*
 * Lets the user pick an image either from the configuration's image library tree or from an
 * uploaded JPG or PNG file, and keeps the result in the public Image reference. ShowData must be
 * called first: it stores the config, resolves the library host node, fills the tree and sets the
 * source combo box, then calls RefreshView. RefreshView chooses the library tab or the
 * internal-file tab from Image.IsInternal. Selecting a leaf in the tree replaces Image with a
 * library reference. Loading a file builds an internal reference and uploads the file through the
 * config.
 */
using BOSCommon.Interfaces;
using BOSCommon.Node.Common;
using BOSCommon.References;

namespace BOSConfig.Editors.Common.Config.Media;

/// <summary>
/// Image selector control.
/// </summary>
public partial class ImageSelector : UserControl
{
    /// <summary>
    /// Library root node looked up in ShowData under General\Files\Images; the tree view is filled
    /// from it.
    /// </summary>
    public NodeHost mImagesHost;
    IConfig mConfig;

    /// <summary>
    /// Selected image reference.
    /// </summary>
    public ImageReference Image { get; set; }

    /// <summary>
    /// Selected image path.
    /// </summary>
    string mPath { get; set; }

    /// <summary>
    /// Selected image name.
    /// </summary>
    string mName { get; set; }

    /// <summary>
    /// Double click event handler delegate.
    /// </summary>
    public delegate void BitmapSelectorDoubleClickDelegate(object sender, MouseEventArgs e);

    /// <summary>
    /// Double click event handler.
    /// </summary>
    public event BitmapSelectorDoubleClickDelegate BitmapSelectorDoubleClick;

    /// <summary>
    /// Constructor.
    /// </summary>
    public ImageSelector()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Show data of the selected image.
    /// </summary>
    /// <param name="config"></param>
    /// <param name="currentValue"></param>
    /// <param name="onForm"></param>
    public void ShowData(IConfig config, ImageReference currentValue, bool onForm, string name)
    {
        this.mConfig = config;

        Image = currentValue;
        // With no host path, mPath becomes an empty string, and a later file load uses that empty
        // string as the ObjectName and upload path.
        if (Image.HostPath != null)
        {
            mPath = Image.HostPath;
        }
        else
        {
            mPath = "";
        }
        mName = name;
        mImagesHost = mConfig.Configuration.GetNode(@"General\Files\Images");

        imageTreeView1.ShowConfiguration(mConfig, mImagesHost);
        imageTreeView1.EnableEditMode();
        comboBoxType.SelectedIndex = 0;
        // The source combo shows File (index 1) only when a name is passed and the current image
        // is internal; otherwise it stays on Library.
        if (!string.IsNullOrEmpty(name) && Image.IsInternal)
        {
            comboBoxType.SelectedIndex = 1;
        }
        // The handler is attached only after SelectedIndex has been set, so the assignments above
        // do not fire it or change Image.
        comboBoxType.SelectedIndexChanged += comboBoxType_SelectedIndexChanged;

        RefreshView();
    }

    /// <summary>
    /// Refresh the view.
    /// </summary>
    public void RefreshView()
    {
        toolStrip1.Visible = true;
        // Internal images switch to the "Internal" tab and load their preview from the config;
        // library images switch to the "Reference" tab and select the tree node matching
        // ObjectName.
        if (Image.IsInternal)
        {
            tabControlWizard1.SelectedIndex = tabControlWizard1.TabPages.IndexOf(tabPageFile);
            pictureBoxInternal.BackgroundImage = mConfig.GetMedia(Image, -1);
        }
        else
        {
            tabControlWizard1.SelectedIndex = tabControlWizard1.TabPages.IndexOf(tabPageLibrary);
            imageTreeView1.SelectPath(Image.ObjectName);
        }
    }

    /// <summary>
    /// Image selection changed.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void imageTreeView1_AfterSelect(object sender, TreeViewEventArgs e)
    {
        if (imageTreeView1.SelectedNode != null)
        {
            // Only leaf nodes count as images; selecting a folder node clears the preview and
            // leaves Image unchanged.
            if (imageTreeView1.SelectedNode.Nodes.Count == 0)
            {
                string path = imageTreeView1.SelectedNode.FullPath;
                // Removes the tree's root segment from the full path, e.g. "Images\Icons\Lamp"
                // becomes "Icons\Lamp", which is then used as the library reference.
                path = path.Replace(@"Images\", "");
                Image = new ImageReference(path);
                pictureBoxReference.BackgroundImage = mConfig.GetMedia(Image, -1);
            }
            else
            {
                pictureBoxReference.BackgroundImage = null;
            }
        }
    }

    /// <summary>
    /// Double click on an image selection.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void listBox1_MouseDoubleClick(object sender, MouseEventArgs e)
    {
        // The double-click event is raised only for a leaf node and only when something has
        // subscribed to it.
        if (imageTreeView1.SelectedNode != null)
        {
            if (imageTreeView1.SelectedNode.Nodes.Count == 0)
            {
                if (BitmapSelectorDoubleClick != null)
                {
                    BitmapSelectorDoubleClick.Invoke(this, e);
                }
            }
        }
    }

    /// <summary>
    /// Load a file and OK the selection.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private async void toolStripButtonLoad_Click(object sender, EventArgs e)
    {
        OpenFileDialog fileDlg = new OpenFileDialog();
        fileDlg.Filter = "Image files (*.jpg, *.jpeg, *.png) | *.jpg; *.jpeg; *.png";
        fileDlg.Title = "Please select an image file.";

        if (fileDlg.ShowDialog() == DialogResult.OK)
        {
            Stream input = fileDlg.OpenFile();

            try
            {
                // The new reference is built before the upload, so Image is already replaced even
                // if SetDataFile throws.
                Image = new ImageReference();
                Image.ObjectName = mPath;
                Image.InternalImageName = Path.GetFileName(fileDlg.FileName);
                // The file is uploaded under mPath with only its file name, without the directory;
                // RefreshView runs only after the upload completes.
                await mConfig.SetDataFile(mPath, input, Path.GetFileName(fileDlg.FileName));

                RefreshView();
            }
            finally
            {
                // The stream is closed whether or not the upload succeeds.
                if (input != null)
                {
                    input.Close();
                }
            }
        }
    }

    /// <summary>
    /// Clear assigned image.
    /// </summary>
    public void ClearReference()
    {
        // Clears both names on the existing reference without calling RefreshView, so the view is
        // not updated.
        Image.ObjectName = "";
        Image.InternalImageName = "";
    }

    /// <summary>
    /// Type of image was changed.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Index 0 is Library and clears InternalImageName; index 1 is File and sets the
        // placeholder "New". RefreshView then picks the tab from Image.IsInternal.
        if (comboBoxType.SelectedIndex == 0)
        {
            Image.InternalImageName = null;
        }
        else
        {
            Image.InternalImageName = "New";
        }
        RefreshView();
    }

    /// <summary>
    /// Refresh subnodes after new node created.
    /// </summary>
    /// <param name="nh"></param>
    public void RefreshSubNodes(NodeHost nh)
    {
        imageTreeView1.RefreshSubNodes(nh);
    }

    private void toolStripButtonAdd_Click(object sender, EventArgs e)
    {
        imageTreeView1.AddNode();
    }
}
