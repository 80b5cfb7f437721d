namespace BOSConfig.Editors.Common.Config.Media;

partial class ImageSelector
{
    private System.ComponentModel.IContainer components;
    private PictureBox pictureBoxReference;
    private SplitContainer splitContainer2;
    private BOSConfig.Editors.Common.Config.Controls.NodeTreeView imageTreeView1;
    private ToolStrip toolStrip1;
    private UICommon.Editors.ToolStripButtonSvg toolStripButtonLoad;
    private BOSConfig.Editors.Common.Config.Controls.TabControlWizard tabControlWizard1;
    private TabPage tabPageLibrary;
    private TabPage tabPageFile;
    private PictureBox pictureBoxInternal;
    private TabPage tabPage3;
    private Panel panel1;
    private ComboBox comboBoxType;
    private Label label1;
    private ToolStrip toolStrip2;
    private UICommon.Editors.ToolStripButtonSvg toolStripButtonAdd;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        splitContainer2 = new SplitContainer();
        imageTreeView1 = new BOSConfig.Editors.Common.Config.Controls.NodeTreeView();
        pictureBoxReference = new PictureBox();
        toolStrip1 = new ToolStrip();
        toolStripButtonLoad = new UICommon.Editors.ToolStripButtonSvg();
        tabControlWizard1 = new BOSConfig.Editors.Common.Config.Controls.TabControlWizard();
        tabPageLibrary = new TabPage();
        toolStrip2 = new ToolStrip();
        toolStripButtonAdd = new UICommon.Editors.ToolStripButtonSvg();
        tabPageFile = new TabPage();
        pictureBoxInternal = new PictureBox();
        tabPage3 = new TabPage();
        panel1 = new Panel();
        comboBoxType = new ComboBox();
        label1 = new Label();
        ((System.ComponentModel.ISupportInitialize)splitContainer2).BeginInit();
        splitContainer2.Panel1.SuspendLayout();
        splitContainer2.Panel2.SuspendLayout();
        splitContainer2.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)pictureBoxReference).BeginInit();
        toolStrip1.SuspendLayout();
        tabControlWizard1.SuspendLayout();
        tabPageLibrary.SuspendLayout();
        toolStrip2.SuspendLayout();
        tabPageFile.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)pictureBoxInternal).BeginInit();
        panel1.SuspendLayout();
        SuspendLayout();
        // 
        // splitContainer2
        // 
        splitContainer2.Dock = DockStyle.Fill;
        splitContainer2.Location = new Point(0, 25);
        splitContainer2.Margin = new Padding(4, 3, 4, 3);
        splitContainer2.Name = "splitContainer2";
        splitContainer2.Panel1.Controls.Add(imageTreeView1);
        splitContainer2.Panel2.Controls.Add(pictureBoxReference);
        splitContainer2.Size = new Size(806, 449);
        splitContainer2.SplitterDistance = 346;
        splitContainer2.SplitterWidth = 5;
        splitContainer2.TabIndex = 0;
        // 
        // imageTreeView1
        // 
        imageTreeView1.AllowDrop = true;
        imageTreeView1.Dock = DockStyle.Fill;
        imageTreeView1.DrawMode = TreeViewDrawMode.OwnerDrawText;
        imageTreeView1.EnableEdit = true;
        imageTreeView1.HideSelection = false;
        imageTreeView1.ImageIndex = 0;
        imageTreeView1.ItemHeight = 18;
        imageTreeView1.LicenseError = false;
        imageTreeView1.Local = false;
        imageTreeView1.Location = new Point(0, 0);
        imageTreeView1.Margin = new Padding(4, 3, 4, 3);
        imageTreeView1.Name = "imageTreeView1";
        imageTreeView1.NewUpdates = false;
        imageTreeView1.SelectedImageIndex = 0;
        imageTreeView1.Size = new Size(346, 449);
        imageTreeView1.TabIndex = 2;
        imageTreeView1.AfterSelect += imageTreeView1_AfterSelect;
        imageTreeView1.MouseDoubleClick += listBox1_MouseDoubleClick;
        // 
        // pictureBoxReference
        // 
        pictureBoxReference.BackColor = Color.White;
        pictureBoxReference.BackgroundImageLayout = ImageLayout.Center;
        pictureBoxReference.Dock = DockStyle.Fill;
        pictureBoxReference.Location = new Point(0, 0);
        pictureBoxReference.Margin = new Padding(4, 3, 4, 3);
        pictureBoxReference.Name = "pictureBoxReference";
        pictureBoxReference.Size = new Size(455, 449);
        pictureBoxReference.TabIndex = 3;
        pictureBoxReference.TabStop = false;
        // 
        // toolStrip1
        // 
        toolStrip1.BackColor = Color.White;
        toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
        toolStrip1.Items.AddRange(new ToolStripItem[] { toolStripButtonLoad });
        toolStrip1.Location = new Point(0, 0);
        toolStrip1.Name = "toolStrip1";
        toolStrip1.RenderMode = ToolStripRenderMode.System;
        toolStrip1.Size = new Size(806, 25);
        toolStrip1.TabIndex = 1;
        toolStrip1.Text = "toolStrip1";
        // 
        // toolStripButtonLoad
        // 
        toolStripButtonLoad.ImageSvg = "Add";
        toolStripButtonLoad.ImageTransparentColor = Color.Magenta;
        toolStripButtonLoad.Name = "toolStripButtonLoad";
        toolStripButtonLoad.Size = new Size(53, 22);
        toolStripButtonLoad.Text = "Load";
        toolStripButtonLoad.Click += toolStripButtonLoad_Click;
        // 
        // tabControlWizard1
        // 
        tabControlWizard1.Controls.Add(tabPageLibrary);
        tabControlWizard1.Controls.Add(tabPageFile);
        tabControlWizard1.Controls.Add(tabPage3);
        tabControlWizard1.Dock = DockStyle.Fill;
        tabControlWizard1.Location = new Point(0, 44);
        tabControlWizard1.Margin = new Padding(4, 3, 4, 3);
        tabControlWizard1.Name = "tabControlWizard1";
        tabControlWizard1.SelectedIndex = 0;
        tabControlWizard1.Size = new Size(814, 502);
        tabControlWizard1.TabIndex = 3;
        // 
        // tabPageLibrary
        // 
        tabPageLibrary.Controls.Add(splitContainer2);
        tabPageLibrary.Controls.Add(toolStrip2);
        tabPageLibrary.Location = new Point(4, 24);
        tabPageLibrary.Margin = new Padding(4, 3, 4, 3);
        tabPageLibrary.Name = "tabPageLibrary";
        tabPageLibrary.Size = new Size(806, 474);
        tabPageLibrary.TabIndex = 0;
        tabPageLibrary.Text = "Reference";
        tabPageLibrary.UseVisualStyleBackColor = true;
        // 
        // toolStrip2
        // 
        toolStrip2.BackColor = Color.White;
        toolStrip2.GripStyle = ToolStripGripStyle.Hidden;
        toolStrip2.Items.AddRange(new ToolStripItem[] { toolStripButtonAdd });
        toolStrip2.Location = new Point(0, 0);
        toolStrip2.Name = "toolStrip2";
        toolStrip2.RenderMode = ToolStripRenderMode.System;
        toolStrip2.Size = new Size(806, 25);
        toolStrip2.TabIndex = 2;
        toolStrip2.Text = "toolStrip2";
        // 
        // toolStripButtonAdd
        // 
        toolStripButtonAdd.ImageSvg = "Add";
        toolStripButtonAdd.ImageTransparentColor = Color.Magenta;
        toolStripButtonAdd.Name = "toolStripButtonAdd";
        toolStripButtonAdd.Size = new Size(49, 22);
        toolStripButtonAdd.Text = "Add";
        toolStripButtonAdd.Click += toolStripButtonAdd_Click;
        // 
        // tabPageFile
        // 
        tabPageFile.Controls.Add(pictureBoxInternal);
        tabPageFile.Controls.Add(toolStrip1);
        tabPageFile.Location = new Point(4, 24);
        tabPageFile.Margin = new Padding(4, 3, 4, 3);
        tabPageFile.Name = "tabPageFile";
        tabPageFile.Size = new Size(806, 473);
        tabPageFile.TabIndex = 1;
        tabPageFile.Text = "Internal";
        tabPageFile.UseVisualStyleBackColor = true;
        // 
        // pictureBoxInternal
        // 
        pictureBoxInternal.BackColor = Color.White;
        pictureBoxInternal.BackgroundImageLayout = ImageLayout.Zoom;
        pictureBoxInternal.Dock = DockStyle.Fill;
        pictureBoxInternal.Location = new Point(0, 25);
        pictureBoxInternal.Margin = new Padding(4, 3, 4, 3);
        pictureBoxInternal.Name = "pictureBoxInternal";
        pictureBoxInternal.Size = new Size(806, 448);
        pictureBoxInternal.TabIndex = 4;
        pictureBoxInternal.TabStop = false;
        // 
        // tabPage3
        // 
        tabPage3.Location = new Point(4, 24);
        tabPage3.Margin = new Padding(4, 3, 4, 3);
        tabPage3.Name = "tabPage3";
        tabPage3.Size = new Size(806, 473);
        tabPage3.TabIndex = 2;
        tabPage3.Text = "Webcam";
        tabPage3.UseVisualStyleBackColor = true;
        // 
        // panel1
        // 
        panel1.AutoSize = true;
        panel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        panel1.Controls.Add(comboBoxType);
        panel1.Controls.Add(label1);
        panel1.Dock = DockStyle.Top;
        panel1.Location = new Point(0, 0);
        panel1.Margin = new Padding(4, 3, 4, 3);
        panel1.Name = "panel1";
        panel1.Padding = new Padding(0, 0, 0, 6);
        panel1.Size = new Size(814, 44);
        panel1.TabIndex = 4;
        // 
        // comboBoxType
        // 
        comboBoxType.Dock = DockStyle.Top;
        comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
        comboBoxType.FormattingEnabled = true;
        comboBoxType.Items.AddRange(new object[] { "Library", "File" });
        comboBoxType.Location = new Point(0, 15);
        comboBoxType.Margin = new Padding(4, 3, 4, 3);
        comboBoxType.Name = "comboBoxType";
        comboBoxType.Size = new Size(814, 23);
        comboBoxType.TabIndex = 0;
        // 
        // label1
        // 
        label1.AutoSize = true;
        label1.Dock = DockStyle.Top;
        label1.Location = new Point(0, 0);
        label1.Margin = new Padding(4, 0, 4, 0);
        label1.Name = "label1";
        label1.Size = new Size(46, 15);
        label1.TabIndex = 1;
        label1.Text = "Source:";
        // 
        // ImageSelector
        // 
        AutoScaleDimensions = new SizeF(7F, 15F);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(tabControlWizard1);
        Controls.Add(panel1);
        Margin = new Padding(4, 3, 4, 3);
        Name = "ImageSelector";
        Size = new Size(814, 546);
        splitContainer2.Panel1.ResumeLayout(false);
        splitContainer2.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)splitContainer2).EndInit();
        splitContainer2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)pictureBoxReference).EndInit();
        toolStrip1.ResumeLayout(false);
        toolStrip1.PerformLayout();
        tabControlWizard1.ResumeLayout(false);
        tabPageLibrary.ResumeLayout(false);
        tabPageLibrary.PerformLayout();
        toolStrip2.ResumeLayout(false);
        toolStrip2.PerformLayout();
        tabPageFile.ResumeLayout(false);
        tabPageFile.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)pictureBoxInternal).EndInit();
        panel1.ResumeLayout(false);
        panel1.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }
}
