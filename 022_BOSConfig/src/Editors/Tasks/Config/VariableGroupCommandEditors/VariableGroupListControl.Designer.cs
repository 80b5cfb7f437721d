namespace BOSConfig.Editors.Tasks.Config.VariableGroupCommandEditors
{
    partial class VariableGroupListControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddMultiple = new UICommon.Editors.ToolStripButtonSvg();
            this.toolStripButtonDelete = new UICommon.Editors.ToolStripButtonSvg();
            this.toolStripButtonEdit = new UICommon.Editors.ToolStripButtonSvg();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCopy = new UICommon.Editors.ToolStripButtonSvg();
            this.toolStripButtonPaste = new UICommon.Editors.ToolStripButtonSvg();
            this.toolStripButtonCut = new UICommon.Editors.ToolStripButtonSvg();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonTop = new UICommon.Editors.ToolStripButtonSvg();
            this.toolStripButtonUp = new UICommon.Editors.ToolStripButtonSvg();
            this.toolStripButton = new UICommon.Editors.ToolStripButtonSvg();
            this.toolStripButtonBottom = new UICommon.Editors.ToolStripButtonSvg();
            this.contextMenuStripRightClick = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemSvgAdd = new UICommon.Controls.ToolStripMenuItemSvg();
            this.ToolStripMenuItemSvgDelete = new UICommon.Controls.ToolStripMenuItemSvg();
            this.ToolStripMenuItemSvgEdit = new UICommon.Controls.ToolStripMenuItemSvg();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemSvgCopy = new UICommon.Controls.ToolStripMenuItemSvg();
            this.ToolStripMenuItemSvgPaste = new UICommon.Controls.ToolStripMenuItemSvg();
            this.ToolStripMenuItemSvgCut = new UICommon.Controls.ToolStripMenuItemSvg();
            this.ToolStripMenuItemSvg2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemSvgTop = new UICommon.Controls.ToolStripMenuItemSvg();
            this.ToolStripMenuItemSvgUp = new UICommon.Controls.ToolStripMenuItemSvg();
            this.ToolStripMenuItemSvgDown = new UICommon.Controls.ToolStripMenuItemSvg();
            this.toolStripMenuItemSvgBottom = new UICommon.Controls.ToolStripMenuItemSvg();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.enableToolStripMenuItemSvg = new UICommon.Controls.ToolStripMenuItemSvg();
            this.disableToolStripMenuItemSvg = new UICommon.Controls.ToolStripMenuItemSvg();
            this.dgvObjects = new System.Windows.Forms.DataGridView();
            this.Selected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Image = new System.Windows.Forms.DataGridViewImageColumn();
            this.DisplayName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Template = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Unit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip1.SuspendLayout();
            this.contextMenuStripRightClick.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvObjects)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddMultiple,
            this.toolStripButtonDelete,
            this.toolStripButtonEdit,
            this.toolStripSeparator2,
            this.toolStripButtonCopy,
            this.toolStripButtonPaste,
            this.toolStripButtonCut,
            this.toolStripSeparator5,
            this.toolStripButtonTop,
            this.toolStripButtonUp,
            this.toolStripButton,
            this.toolStripButtonBottom});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(663, 25);
            this.toolStrip1.TabIndex = 6;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonAddMultiple
            // 
            this.toolStripButtonAddMultiple.ImageSvg = "Add";
            this.toolStripButtonAddMultiple.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddMultiple.Name = "toolStripButtonAddMultiple";
            this.toolStripButtonAddMultiple.Size = new System.Drawing.Size(49, 22);
            this.toolStripButtonAddMultiple.Text = "Add";
            this.toolStripButtonAddMultiple.Click += new System.EventHandler(this.toolStripButtonAddMultiple_Click);
            // 
            // toolStripButtonDelete
            // 
            this.toolStripButtonDelete.ImageSvg = "Delete";
            this.toolStripButtonDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDelete.Name = "toolStripButtonDelete";
            this.toolStripButtonDelete.Size = new System.Drawing.Size(60, 22);
            this.toolStripButtonDelete.Text = "Delete";
            this.toolStripButtonDelete.Click += new System.EventHandler(this.OnDelete);
            // 
            // toolStripButtonEdit
            // 
            this.toolStripButtonEdit.ImageSvg = "Edit";
            this.toolStripButtonEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonEdit.Name = "toolStripButtonEdit";
            this.toolStripButtonEdit.Size = new System.Drawing.Size(47, 22);
            this.toolStripButtonEdit.Text = "Edit";
            this.toolStripButtonEdit.Click += new System.EventHandler(this.OnEdit);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonCopy
            // 
            this.toolStripButtonCopy.ImageSvg = "Copy";
            this.toolStripButtonCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Size = new System.Drawing.Size(55, 22);
            this.toolStripButtonCopy.Text = "Copy";
            this.toolStripButtonCopy.Click += new System.EventHandler(this.OnCopy);
            // 
            // toolStripButtonPaste
            // 
            this.toolStripButtonPaste.ImageSvg = "Paste";
            this.toolStripButtonPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPaste.Name = "toolStripButtonPaste";
            this.toolStripButtonPaste.Size = new System.Drawing.Size(55, 22);
            this.toolStripButtonPaste.Text = "Paste";
            this.toolStripButtonPaste.Click += new System.EventHandler(this.OnPaste);
            // 
            // toolStripButtonCut
            // 
            this.toolStripButtonCut.ImageSvg = "Cut";
            this.toolStripButtonCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCut.Name = "toolStripButtonCut";
            this.toolStripButtonCut.Size = new System.Drawing.Size(46, 22);
            this.toolStripButtonCut.Text = "Cut";
            this.toolStripButtonCut.Click += new System.EventHandler(this.OnCut);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonTop
            // 
            this.toolStripButtonTop.ImageSvg = "Top";
            this.toolStripButtonTop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonTop.Name = "toolStripButtonTop";
            this.toolStripButtonTop.Size = new System.Drawing.Size(46, 22);
            this.toolStripButtonTop.Text = "Top";
            this.toolStripButtonTop.Click += new System.EventHandler(this.toolStripButtonTop_Click);
            // 
            // toolStripButtonUp
            // 
            this.toolStripButtonUp.ImageSvg = "Up";
            this.toolStripButtonUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUp.Name = "toolStripButtonUp";
            this.toolStripButtonUp.Size = new System.Drawing.Size(42, 22);
            this.toolStripButtonUp.Text = "Up";
            this.toolStripButtonUp.Click += new System.EventHandler(this.toolStripButtonUp_Click);
            // 
            // toolStripButton
            // 
            this.toolStripButton.ImageSvg = "Down";
            this.toolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton.Name = "toolStripButton";
            this.toolStripButton.Size = new System.Drawing.Size(58, 22);
            this.toolStripButton.Text = "Down";
            this.toolStripButton.Click += new System.EventHandler(this.toolStripButtonDown_Click);
            // 
            // toolStripButtonBottom
            // 
            this.toolStripButtonBottom.ImageSvg = "Bottom";
            this.toolStripButtonBottom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonBottom.Name = "toolStripButtonBottom";
            this.toolStripButtonBottom.Size = new System.Drawing.Size(67, 22);
            this.toolStripButtonBottom.Text = "Bottom";
            this.toolStripButtonBottom.Click += new System.EventHandler(this.toolStripButtonBottom_Click);
            // 
            // contextMenuStripRightClick
            // 
            this.contextMenuStripRightClick.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemSvgAdd,
            this.ToolStripMenuItemSvgDelete,
            this.ToolStripMenuItemSvgEdit,
            this.toolStripSeparator1,
            this.ToolStripMenuItemSvgCopy,
            this.ToolStripMenuItemSvgPaste,
            this.ToolStripMenuItemSvgCut,
            this.ToolStripMenuItemSvg2,
            this.toolStripMenuItemSvgTop,
            this.ToolStripMenuItemSvgUp,
            this.ToolStripMenuItemSvgDown,
            this.toolStripMenuItemSvgBottom,
            this.toolStripSeparator3,
            this.enableToolStripMenuItemSvg,
            this.disableToolStripMenuItemSvg});
            this.contextMenuStripRightClick.Name = "contextMenuStrip1";
            this.contextMenuStripRightClick.Size = new System.Drawing.Size(212, 308);
            // 
            // ToolStripMenuItemSvgAdd
            // 
            this.ToolStripMenuItemSvgAdd.ImageSvg = null;
            this.ToolStripMenuItemSvgAdd.Name = "ToolStripMenuItemSvgAdd";
            this.ToolStripMenuItemSvgAdd.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.A)));
            this.ToolStripMenuItemSvgAdd.Size = new System.Drawing.Size(211, 22);
            this.ToolStripMenuItemSvgAdd.Text = "Add";
            this.ToolStripMenuItemSvgAdd.Click += new System.EventHandler(this.OnAdd);
            // 
            // ToolStripMenuItemSvgDelete
            // 
            this.ToolStripMenuItemSvgDelete.ImageSvg = null;
            this.ToolStripMenuItemSvgDelete.Name = "ToolStripMenuItemSvgDelete";
            this.ToolStripMenuItemSvgDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.ToolStripMenuItemSvgDelete.Size = new System.Drawing.Size(211, 22);
            this.ToolStripMenuItemSvgDelete.Text = "Delete";
            this.ToolStripMenuItemSvgDelete.Click += new System.EventHandler(this.OnDelete);
            // 
            // ToolStripMenuItemSvgEdit
            // 
            this.ToolStripMenuItemSvgEdit.ImageSvg = null;
            this.ToolStripMenuItemSvgEdit.Name = "ToolStripMenuItemSvgEdit";
            this.ToolStripMenuItemSvgEdit.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.ToolStripMenuItemSvgEdit.Size = new System.Drawing.Size(211, 22);
            this.ToolStripMenuItemSvgEdit.Text = "Edit";
            this.ToolStripMenuItemSvgEdit.Click += new System.EventHandler(this.OnEdit);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(208, 6);
            // 
            // ToolStripMenuItemSvgCopy
            // 
            this.ToolStripMenuItemSvgCopy.ImageSvg = null;
            this.ToolStripMenuItemSvgCopy.Name = "ToolStripMenuItemSvgCopy";
            this.ToolStripMenuItemSvgCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.ToolStripMenuItemSvgCopy.Size = new System.Drawing.Size(211, 22);
            this.ToolStripMenuItemSvgCopy.Text = "Copy";
            this.ToolStripMenuItemSvgCopy.Click += new System.EventHandler(this.OnCopy);
            // 
            // ToolStripMenuItemSvgPaste
            // 
            this.ToolStripMenuItemSvgPaste.ImageSvg = null;
            this.ToolStripMenuItemSvgPaste.Name = "ToolStripMenuItemSvgPaste";
            this.ToolStripMenuItemSvgPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.ToolStripMenuItemSvgPaste.Size = new System.Drawing.Size(211, 22);
            this.ToolStripMenuItemSvgPaste.Text = "Paste";
            this.ToolStripMenuItemSvgPaste.Click += new System.EventHandler(this.OnPaste);
            // 
            // ToolStripMenuItemSvgCut
            // 
            this.ToolStripMenuItemSvgCut.ImageSvg = null;
            this.ToolStripMenuItemSvgCut.Name = "ToolStripMenuItemSvgCut";
            this.ToolStripMenuItemSvgCut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.ToolStripMenuItemSvgCut.Size = new System.Drawing.Size(211, 22);
            this.ToolStripMenuItemSvgCut.Text = "Cut";
            this.ToolStripMenuItemSvgCut.Click += new System.EventHandler(this.OnCut);
            // 
            // ToolStripMenuItemSvg2
            // 
            this.ToolStripMenuItemSvg2.Name = "ToolStripMenuItemSvg2";
            this.ToolStripMenuItemSvg2.Size = new System.Drawing.Size(208, 6);
            // 
            // toolStripMenuItemSvgTop
            // 
            this.toolStripMenuItemSvgTop.ImageSvg = "";
            this.toolStripMenuItemSvgTop.Name = "toolStripMenuItemSvgTop";
            this.toolStripMenuItemSvgTop.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.Up)));
            this.toolStripMenuItemSvgTop.Size = new System.Drawing.Size(211, 22);
            this.toolStripMenuItemSvgTop.Text = "Top";
            this.toolStripMenuItemSvgTop.Click += new System.EventHandler(this.toolStripButtonTop_Click);
            // 
            // ToolStripMenuItemSvgUp
            // 
            this.ToolStripMenuItemSvgUp.ImageSvg = "";
            this.ToolStripMenuItemSvgUp.Name = "ToolStripMenuItemSvgUp";
            this.ToolStripMenuItemSvgUp.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Up)));
            this.ToolStripMenuItemSvgUp.Size = new System.Drawing.Size(211, 22);
            this.ToolStripMenuItemSvgUp.Text = "Up";
            this.ToolStripMenuItemSvgUp.Click += new System.EventHandler(this.toolStripButtonUp_Click);
            // 
            // ToolStripMenuItemSvgDown
            // 
            this.ToolStripMenuItemSvgDown.ImageSvg = "";
            this.ToolStripMenuItemSvgDown.Name = "ToolStripMenuItemSvgDown";
            this.ToolStripMenuItemSvgDown.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Down)));
            this.ToolStripMenuItemSvgDown.Size = new System.Drawing.Size(211, 22);
            this.ToolStripMenuItemSvgDown.Text = "Down";
            this.ToolStripMenuItemSvgDown.Click += new System.EventHandler(this.toolStripButtonDown_Click);
            // 
            // toolStripMenuItemSvgBottom
            // 
            this.toolStripMenuItemSvgBottom.ImageSvg = "";
            this.toolStripMenuItemSvgBottom.Name = "toolStripMenuItemSvgBottom";
            this.toolStripMenuItemSvgBottom.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.Down)));
            this.toolStripMenuItemSvgBottom.Size = new System.Drawing.Size(211, 22);
            this.toolStripMenuItemSvgBottom.Text = "Bottom";
            this.toolStripMenuItemSvgBottom.Click += new System.EventHandler(this.toolStripButtonBottom_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(208, 6);
            // 
            // enableToolStripMenuItemSvg
            // 
            this.enableToolStripMenuItemSvg.ImageSvg = null;
            this.enableToolStripMenuItemSvg.Name = "enableToolStripMenuItemSvg";
            this.enableToolStripMenuItemSvg.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.enableToolStripMenuItemSvg.Size = new System.Drawing.Size(211, 22);
            this.enableToolStripMenuItemSvg.Text = "Enable";
            this.enableToolStripMenuItemSvg.Click += new System.EventHandler(this.enableToolStripMenuItemSvg_Click);
            // 
            // disableToolStripMenuItemSvg
            // 
            this.disableToolStripMenuItemSvg.ImageSvg = null;
            this.disableToolStripMenuItemSvg.Name = "disableToolStripMenuItemSvg";
            this.disableToolStripMenuItemSvg.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.disableToolStripMenuItemSvg.Size = new System.Drawing.Size(211, 22);
            this.disableToolStripMenuItemSvg.Text = "Disable";
            this.disableToolStripMenuItemSvg.Click += new System.EventHandler(this.disableToolStripMenuItemSvg_Click);
            // 
            // dgvObjects
            // 
            this.dgvObjects.AllowUserToAddRows = false;
            this.dgvObjects.AllowUserToDeleteRows = false;
            this.dgvObjects.AllowUserToResizeRows = false;
            this.dgvObjects.BackgroundColor = System.Drawing.Color.White;
            this.dgvObjects.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvObjects.ColumnHeadersHeight = 25;
            this.dgvObjects.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvObjects.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Selected,
            this.Image,
            this.DisplayName,
            this.Template,
            this.Unit});
            this.dgvObjects.ContextMenuStrip = this.contextMenuStripRightClick;
            this.dgvObjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvObjects.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvObjects.EnableHeadersVisualStyles = false;
            this.dgvObjects.Location = new System.Drawing.Point(0, 25);
            this.dgvObjects.Margin = new System.Windows.Forms.Padding(10);
            this.dgvObjects.Name = "dgvObjects";
            this.dgvObjects.RowHeadersVisible = false;
            this.dgvObjects.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.White;
            this.dgvObjects.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvObjects.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvObjects.Size = new System.Drawing.Size(663, 397);
            this.dgvObjects.TabIndex = 106;
            this.dgvObjects.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvObjects_CellDoubleClick);
            this.dgvObjects.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvObjects_CellValueChanged);
            this.dgvObjects.SelectionChanged += new System.EventHandler(this.dgvObjects_SelectionChanged);
            // 
            // Selected
            // 
            this.Selected.HeaderText = "Enabled";
            this.Selected.Name = "Selected";
            this.Selected.Width = 50;
            // 
            // Image
            // 
            this.Image.HeaderText = "Image";
            this.Image.Name = "Image";
            this.Image.ReadOnly = true;
            this.Image.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Image.Width = 50;
            // 
            // DisplayName
            // 
            this.DisplayName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.DisplayName.HeaderText = "Display Name";
            this.DisplayName.Name = "DisplayName";
            this.DisplayName.ReadOnly = true;
            // 
            // Template
            // 
            this.Template.HeaderText = "Template";
            this.Template.Name = "Template";
            this.Template.ReadOnly = true;
            this.Template.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // Unit
            // 
            this.Unit.HeaderText = "Unit";
            this.Unit.Name = "Unit";
            this.Unit.ReadOnly = true;
            // 
            // VariableGroupListControl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.dgvObjects);
            this.Controls.Add(this.toolStrip1);
            this.Name = "VariableGroupListControl";
            this.Size = new System.Drawing.Size(663, 422);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.OnDragOver);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contextMenuStripRightClick.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvObjects)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private UICommon.Editors.ToolStripButtonSvg toolStripButtonDelete;
        private UICommon.Editors.ToolStripButtonSvg toolStripButtonEdit;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private UICommon.Editors.ToolStripButtonSvg toolStripButtonCopy;
        private UICommon.Editors.ToolStripButtonSvg toolStripButtonPaste;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private UICommon.Editors.ToolStripButtonSvg toolStripButtonCut;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripRightClick;
        private UICommon.Controls.ToolStripMenuItemSvg ToolStripMenuItemSvgAdd;
        private UICommon.Controls.ToolStripMenuItemSvg ToolStripMenuItemSvgEdit;
        private UICommon.Controls.ToolStripMenuItemSvg ToolStripMenuItemSvgDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private UICommon.Controls.ToolStripMenuItemSvg ToolStripMenuItemSvgCopy;
        private UICommon.Controls.ToolStripMenuItemSvg ToolStripMenuItemSvgPaste;
        private UICommon.Controls.ToolStripMenuItemSvg ToolStripMenuItemSvgCut;
        private System.Windows.Forms.DataGridView dgvObjects;
        private System.Windows.Forms.DataGridViewTextBoxColumn ValueName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Selected;
        private System.Windows.Forms.DataGridViewImageColumn Image;
        private System.Windows.Forms.DataGridViewTextBoxColumn DisplayName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Template;
        private System.Windows.Forms.DataGridViewTextBoxColumn Unit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private UICommon.Controls.ToolStripMenuItemSvg enableToolStripMenuItemSvg;
        private UICommon.Controls.ToolStripMenuItemSvg disableToolStripMenuItemSvg;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private UICommon.Editors.ToolStripButtonSvg toolStripButtonUp;
        private UICommon.Editors.ToolStripButtonSvg toolStripButton;
        private System.Windows.Forms.ToolStripSeparator ToolStripMenuItemSvg2;
        private UICommon.Controls.ToolStripMenuItemSvg ToolStripMenuItemSvgUp;
        private UICommon.Controls.ToolStripMenuItemSvg ToolStripMenuItemSvgDown;
        private UICommon.Editors.ToolStripButtonSvg toolStripButtonAddMultiple;
        private UICommon.Editors.ToolStripButtonSvg toolStripButtonTop;
        private UICommon.Editors.ToolStripButtonSvg toolStripButtonBottom;
        private UICommon.Controls.ToolStripMenuItemSvg toolStripMenuItemSvgTop;
        private UICommon.Controls.ToolStripMenuItemSvg toolStripMenuItemSvgBottom;
    }
}
