/*
 * Shows the image referenced by a node's Image setting and lets the user replace the node's media
 * file from disk or save it to a file. LoadPanel must run first, because it stores the NodeHost
 * that both toolbar handlers read. Upload and download each open a file dialog using the node
 * type's file filter, stream the file through the host and report any exception in a message box.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using BOSCommon.Node.Common;
using BOSCommon.References;
using BOSConfig.Editors.Common;
using BOSConfig.Editors.Common.Config;
using UICommon.Editors;

namespace BOSConfig.Editors.General.Config
{
    /// <summary>
    /// A panel for showing an image and uploading or downloading its file
    /// </summary>
    public class ImagePanel : UserControl, IConfigPanel
    {
        /// <summary>
        /// Only LoadPanel sets this. If it is still null, the click handlers throw inside their try
        /// blocks and the error ends up in their message box.
        /// </summary>
        private NodeHost Host;
        private IContainer components;
        private Panel panelMain;
        private PictureBox pictureBox1;
        private ToolStrip toolStripFile;
        private ToolStripButtonSvg toolStripButtonExportImgDir;
        private ToolStripButtonSvg toolStripButtonImportImgDir;

        public ImagePanel()
        {
            InitializeComponent();
        }

        public void LoadPanel(NodeHost selectedObject)
        {
            Host = selectedObject;
            ImageReference backgroundImage = (ImageReference)selectedObject.GetSetting("Image");

            // With no Image setting, the picture box keeps whatever background it already had.
            if (backgroundImage != null)
                pictureBox1.BackgroundImage = Host.Config.GetMedia(backgroundImage, -1);
        }

        private void toolStripButtonUpload_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = Host.NodeTypeInfo.FileTypeFilter;

                if ((openFileDialog.ShowDialog() == DialogResult.OK) && !string.IsNullOrEmpty(openFileDialog.FileName))
                {
                    // The tree node is refreshed while the file stream is still open, after
                    // SetMediaFile has been given the stream.
                    using (Stream fileStream = File.OpenRead(openFileDialog.FileName))
                    {
                        Host.SetMediaFile(fileStream);
                        Host.Config.RefreshTreeNode(Host);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Error uploading file. " + ex?.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void toolStripButtonDownload_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = Host.NodeTypeInfo.FileTypeFilter;
                // The suggested file name is the node's name. File.Create below overwrites an
                // existing file of that name.
                saveFileDialog.FileName = Host.Name;

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    using (Stream fileStream = Host.GetMediaFile())
                    {
                        using (Stream destination = File.Create(saveFileDialog.FileName))
                        {
                            fileStream.CopyTo(destination);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Error downloading file." + ex?.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// toolStripButtonExportImgDir is the Download button and toolStripButtonImportImgDir is
        /// the Upload button, as wired to their Click handlers below.
        /// </summary>
        private void InitializeComponent()
        {
            panelMain = new Panel();
            pictureBox1 = new PictureBox();
            toolStripFile = new ToolStrip();
            toolStripButtonExportImgDir = new ToolStripButtonSvg();
            toolStripButtonImportImgDir = new ToolStripButtonSvg();
            panelMain.SuspendLayout();
            ((ISupportInitialize)(pictureBox1)).BeginInit();
            toolStripFile.SuspendLayout();
            SuspendLayout();
            // 
            // panelMain
            // 
            panelMain.Controls.Add(pictureBox1);
            panelMain.Controls.Add(toolStripFile);
            panelMain.Dock = DockStyle.Fill;
            panelMain.Location = new System.Drawing.Point(0, 0);
            panelMain.Name = "panelMain";
            panelMain.Size = new System.Drawing.Size(818, 507);
            panelMain.TabIndex = 0;
            // 
            // pictureBox1
            // 
            pictureBox1.BackColor = System.Drawing.Color.White;
            pictureBox1.BackgroundImageLayout = ImageLayout.Center;
            pictureBox1.Dock = DockStyle.Fill;
            pictureBox1.Location = new System.Drawing.Point(0, 25);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(818, 482);
            pictureBox1.TabIndex = 4;
            pictureBox1.TabStop = false;
            // 
            // toolStripFile
            // 
            toolStripFile.BackColor = System.Drawing.Color.White;
            toolStripFile.GripStyle = ToolStripGripStyle.Hidden;
            toolStripFile.Items.AddRange(new ToolStripItem[] {
                toolStripButtonExportImgDir,
                toolStripButtonImportImgDir});
            toolStripFile.Location = new System.Drawing.Point(0, 0);
            toolStripFile.Name = "toolStripFile";
            toolStripFile.RenderMode = ToolStripRenderMode.System;
            toolStripFile.Size = new System.Drawing.Size(818, 25);
            toolStripFile.TabIndex = 5;
            toolStripFile.Text = "toolStrip2";
            // 
            // toolStripButtonExportImgDir
            // 
            toolStripButtonExportImgDir.ImageSvg = "Download";
            toolStripButtonExportImgDir.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButtonExportImgDir.Name = "toolStripButtonExportImgDir";
            toolStripButtonExportImgDir.Size = new System.Drawing.Size(81, 22);
            toolStripButtonExportImgDir.Text = "Download";
            toolStripButtonExportImgDir.Click += toolStripButtonDownload_Click;
            // 
            // toolStripButtonImportImgDir
            // 
            toolStripButtonImportImgDir.ImageSvg = "Upload";
            toolStripButtonImportImgDir.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButtonImportImgDir.Name = "toolStripButtonImportImgDir";
            toolStripButtonImportImgDir.Size = new System.Drawing.Size(65, 22);
            toolStripButtonImportImgDir.Text = "Upload";
            toolStripButtonImportImgDir.Click += toolStripButtonUpload_Click;
            // 
            // ImagePanel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            BackColor = System.Drawing.SystemColors.Control;
            Controls.Add(panelMain);
            Name = "ImagePanel";
            Size = new System.Drawing.Size(818, 507);
            panelMain.ResumeLayout(false);
            panelMain.PerformLayout();
            ((ISupportInitialize)(pictureBox1)).EndInit();
            toolStripFile.ResumeLayout(false);
            toolStripFile.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
