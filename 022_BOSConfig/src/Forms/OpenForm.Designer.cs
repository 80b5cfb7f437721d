using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BOSConfig.Forms;

using BOSConfig.Editors.Common.Config.Controls;
using UICommon.Editors;

partial class OpenForm {
	private IContainer components;
	private NodeTreeView nodeTreeViewSource;
	private ToolStrip miniToolStrip;
	private ToolStrip toolStripImport;
	private ToolStripButtonSvg toolStripButtonMerge;
	private ToolStripButtonSvg toolStripButtonAdd;
	private ToolStripButtonSvg toolStripButtonReplace;
	private ToolStrip toolStripUpload;
	private ToolStripButtonSvg toolStripButtonUpload;

	protected override void Dispose(bool disposing) {
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent() {
		components = new Container();
		ComponentResourceManager resources = new ComponentResourceManager(typeof(OpenForm));
		nodeTreeViewSource = new NodeTreeView();
		toolStripImport = new ToolStrip();
		toolStripButtonAdd = new ToolStripButtonSvg();
		toolStripButtonMerge = new ToolStripButtonSvg();
		toolStripButtonReplace = new ToolStripButtonSvg();
		miniToolStrip = new ToolStrip();
		toolStripUpload = new ToolStrip();
		toolStripButtonUpload = new ToolStripButtonSvg();
		toolStripImport.SuspendLayout();
		toolStripUpload.SuspendLayout();
		SuspendLayout();
		// 
		// nodeTreeViewSource
		// 
		nodeTreeViewSource.AllowDrop = true;
		nodeTreeViewSource.Dock = DockStyle.Fill;
		nodeTreeViewSource.EnableEdit = false;
		nodeTreeViewSource.HideSelection = false;
		nodeTreeViewSource.ImageIndex = 0;
		nodeTreeViewSource.ItemHeight = 18;
		nodeTreeViewSource.LabelEdit = true;
		nodeTreeViewSource.LicenseError = false;
		nodeTreeViewSource.Local = true;
		nodeTreeViewSource.Location = new Point(10, 60);
		nodeTreeViewSource.Name = "nodeTreeViewSource";
		nodeTreeViewSource.NewUpdates = false;
		nodeTreeViewSource.SelectedImageIndex = 0;
		nodeTreeViewSource.Size = new Size(327, 366);
		nodeTreeViewSource.Sorted = true;
		nodeTreeViewSource.TabIndex = 0;
		nodeTreeViewSource.AfterSelect += new TreeViewEventHandler(treeView1_AfterSelect);
		// 
		// toolStripImport
		// 
		toolStripImport.BackColor = Color.White;
		toolStripImport.GripStyle = ToolStripGripStyle.Hidden;
		toolStripImport.Items.AddRange(new ToolStripItem[] { toolStripButtonAdd, toolStripButtonMerge, toolStripButtonReplace });
		toolStripImport.Location = new Point(10, 35);
		toolStripImport.Name = "toolStripImport";
		toolStripImport.RenderMode = ToolStripRenderMode.System;
		toolStripImport.Size = new Size(327, 25);
		toolStripImport.TabIndex = 61;
		toolStripImport.Text = "toolStrip2";
		// 
		// toolStripButtonAdd
		// 
		toolStripButtonAdd.ImageSvg = "Add";
		toolStripButtonAdd.ImageTransparentColor = Color.Magenta;
		toolStripButtonAdd.Name = "toolStripButtonAdd";
		toolStripButtonAdd.Size = new Size(49, 22);
		toolStripButtonAdd.Text = "Add";
		toolStripButtonAdd.Click += new System.EventHandler(toolStripButtonAdd_Click);
		// 
		// toolStripButtonMerge
		// 
		toolStripButtonMerge.ImageSvg = "Export";
		toolStripButtonMerge.ImageTransparentColor = Color.Magenta;
		toolStripButtonMerge.Name = "toolStripButtonMerge";
		toolStripButtonMerge.Size = new Size(61, 22);
		toolStripButtonMerge.Text = "Merge";
		toolStripButtonMerge.Click += new System.EventHandler(buttonMerge_Click);
		// 
		// toolStripButtonReplace
		// 
		toolStripButtonReplace.ImageSvg = "Copy";
		toolStripButtonReplace.ImageTransparentColor = Color.Magenta;
		toolStripButtonReplace.Name = "toolStripButtonReplace";
		toolStripButtonReplace.Size = new Size(68, 22);
		toolStripButtonReplace.Text = "Replace";
		toolStripButtonReplace.Click += new System.EventHandler(toolStripButtonReplace_Click);
		// 
		// miniToolStrip
		// 
		miniToolStrip.AutoSize = false;
		miniToolStrip.BackColor = Color.White;
		miniToolStrip.CanOverflow = false;
		miniToolStrip.Dock = DockStyle.None;
		miniToolStrip.GripStyle = ToolStripGripStyle.Hidden;
		miniToolStrip.ImageScalingSize = new Size(18, 18);
		miniToolStrip.LayoutStyle = ToolStripLayoutStyle.Flow;
		miniToolStrip.Location = new Point(23, 0);
		miniToolStrip.Name = "miniToolStrip";
		miniToolStrip.RenderMode = ToolStripRenderMode.System;
		miniToolStrip.Size = new Size(1042, 25);
		miniToolStrip.TabIndex = 2;
		// 
		// toolStripUpload
		// 
		toolStripUpload.BackColor = Color.White;
		toolStripUpload.GripStyle = ToolStripGripStyle.Hidden;
		toolStripUpload.Items.AddRange(new ToolStripItem[] { toolStripButtonUpload });
		toolStripUpload.Location = new Point(10, 10);
		toolStripUpload.Name = "toolStripUpload";
		toolStripUpload.RenderMode = ToolStripRenderMode.System;
		toolStripUpload.Size = new Size(327, 25);
		toolStripUpload.TabIndex = 62;
		toolStripUpload.Text = "toolStrip2";
		// 
		// toolStripButtonUpload
		// 
		toolStripButtonUpload.ImageSvg = "Upload";
		toolStripButtonUpload.ImageTransparentColor = Color.Magenta;
		toolStripButtonUpload.Name = "toolStripButtonUpload";
		toolStripButtonUpload.Size = new Size(65, 22);
		toolStripButtonUpload.Text = "Upload";
		toolStripButtonUpload.ToolTipText = "Upload";
		toolStripButtonUpload.Click += new System.EventHandler(toolStripButtonUpload_Click);
		// 
		// OpenForm
		// 
		AutoScaleDimensions = new SizeF(6F, 13F);
		AutoScaleMode = AutoScaleMode.Font;
		BackColor = Color.White;
		ClientSize = new Size(347, 436);
		Controls.Add(nodeTreeViewSource);
		Controls.Add(toolStripImport);
		Controls.Add(toolStripUpload);
		FormBorderStyle = FormBorderStyle.SizableToolWindow;
		Icon = (Icon)resources.GetObject("$this.Icon");
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "OpenForm";
		Padding = new Padding(10);
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		Text = "Import";
		FormClosing += new FormClosingEventHandler(ImportForm_FormClosing);
		Load += new System.EventHandler(ImportForm_Load);
		toolStripImport.ResumeLayout(false);
		toolStripImport.PerformLayout();
		toolStripUpload.ResumeLayout(false);
		toolStripUpload.PerformLayout();
		ResumeLayout(false);
		PerformLayout();
	}
}
