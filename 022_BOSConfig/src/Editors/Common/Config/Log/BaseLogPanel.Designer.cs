namespace BOSConfig.Editors.Common.Config.Log
{
    partial class BaseLogPanel
    {
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle rowsCellStyle =
                new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridViewEvents = new System.Windows.Forms.DataGridView();
            this.contextMenuStrip1 =
                new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem =
                new UICommon.Controls.ToolStripMenuItemSvg();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonUpdate =
                new UICommon.Editors.ToolStripButtonSvg();
            this.toolStripSeparator2 =
                new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonSvgExport =
                new UICommon.Editors.ToolStripButtonSvg();
            this.toolStripButtonClear =
                new UICommon.Editors.ToolStripButtonSvg();
            this.dataGridViewTextBoxColumn1 =
                new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 =
                new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 =
                new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 =
                new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripDateTimePicker1 = new ToolStripDateTimePicker();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxSearch =
                new System.Windows.Forms.ToolStripTextBox();
            this.toolStripButtonClearSearch =
                new UICommon.Editors.ToolStripButtonSvg();
            this.toolStripButtonSearchHelp =
                new UICommon.Editors.ToolStripButtonSvg();
            this.toolStripSeparator1 =
                new System.Windows.Forms.ToolStripSeparator();
            ((System.ComponentModel.ISupportInitialize)
                (this.dataGridViewEvents)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            //
            // dataGridViewEvents
            //
            this.dataGridViewEvents.AllowUserToAddRows = false;
            this.dataGridViewEvents.AllowUserToDeleteRows = false;
            this.dataGridViewEvents.AllowUserToResizeRows = false;
            this.dataGridViewEvents.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewEvents.BorderStyle =
                System.Windows.Forms.BorderStyle.None;
            this.dataGridViewEvents.ColumnHeadersHeight = 25;
            this.dataGridViewEvents.ColumnHeadersHeightSizeMode =
                System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewEvents.ContextMenuStrip = this.contextMenuStrip1;
            this.dataGridViewEvents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewEvents.EditMode =
                System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridViewEvents.EnableHeadersVisualStyles = false;
            this.dataGridViewEvents.Location = new System.Drawing.Point(0, 50);
            this.dataGridViewEvents.Margin = new System.Windows.Forms.Padding(0);
            this.dataGridViewEvents.Name = "dataGridViewEvents";
            this.dataGridViewEvents.RowHeadersVisible = false;
            this.dataGridViewEvents.RowHeadersWidth = 15;
            this.dataGridViewEvents.RowHeadersWidthSizeMode =
                System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            rowsCellStyle.SelectionBackColor =
                System.Drawing.SystemColors.Highlight;
            rowsCellStyle.SelectionForeColor = System.Drawing.Color.White;
            this.dataGridViewEvents.RowsDefaultCellStyle = rowsCellStyle;
            this.dataGridViewEvents.RowTemplate.Resizable =
                System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewEvents.SelectionMode =
                System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewEvents.Size = new System.Drawing.Size(636, 381);
            this.dataGridViewEvents.TabIndex = 17;
            this.dataGridViewEvents.Scroll +=
                new System.Windows.Forms.ScrollEventHandler(
                    this.dataGridViewEvents_Scroll);
            //
            // contextMenuStrip1
            //
            this.contextMenuStrip1.Items.AddRange(
                new System.Windows.Forms.ToolStripItem[] {
                this.copyToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(145, 26);
            //
            // copyToolStripMenuItem
            //
            this.copyToolStripMenuItem.ImageSvg = null;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys =
                System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C;
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click +=
                new System.EventHandler(this.copyToolStripMenuItemSvg_Click);
            //
            // toolStrip1
            //
            this.toolStrip1.BackColor = System.Drawing.Color.White;
            this.toolStrip1.GripStyle =
                System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(18, 18);
            this.toolStrip1.Items.AddRange(
                new System.Windows.Forms.ToolStripItem[] {
                this.toolStripButtonUpdate,
                this.toolStripSeparator2,
                this.toolStripButtonSvgExport,
                this.toolStripSeparator1,
                this.toolStripButtonClear});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode =
                System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(636, 25);
            this.toolStrip1.TabIndex = 96;
            this.toolStrip1.Text = "toolStrip1";
            //
            // toolStripButtonUpdate
            //
            this.toolStripButtonUpdate.ImageSvg = "Refresh";
            this.toolStripButtonUpdate.ImageTransparentColor =
                System.Drawing.Color.Magenta;
            this.toolStripButtonUpdate.Name = "toolStripButtonUpdate";
            this.toolStripButtonUpdate.Size = new System.Drawing.Size(68, 22);
            this.toolStripButtonUpdate.Text = "Refresh";
            this.toolStripButtonUpdate.Click +=
                new System.EventHandler(this.toolStripButtonUpdate_Click);
            //
            // toolStripSeparator2
            //
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            //
            // toolStripButtonSvgExport
            //
            this.toolStripButtonSvgExport.ImageSvg = "Export";
            this.toolStripButtonSvgExport.ImageTransparentColor =
                System.Drawing.Color.Magenta;
            this.toolStripButtonSvgExport.Name = "toolStripButtonSvgExport";
            this.toolStripButtonSvgExport.Size = new System.Drawing.Size(63, 22);
            this.toolStripButtonSvgExport.Text = "Export";
            this.toolStripButtonSvgExport.Click +=
                new System.EventHandler(this.toolStripButtonSvgExport_Click);
            //
            // toolStripButtonClear
            //
            this.toolStripButtonClear.ImageSvg = "Delete";
            this.toolStripButtonClear.ImageTransparentColor =
                System.Drawing.Color.Magenta;
            this.toolStripButtonClear.Name = "toolStripButtonClear";
            this.toolStripButtonClear.Size = new System.Drawing.Size(56, 22);
            this.toolStripButtonClear.Text = "Clear";
            this.toolStripButtonClear.Click +=
                new System.EventHandler(this.toolStripButtonClear_Click);
            //
            // dataGridViewTextBoxColumn1
            //
            this.dataGridViewTextBoxColumn1.HeaderText = "Time";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            //
            // dataGridViewTextBoxColumn2
            //
            this.dataGridViewTextBoxColumn2.HeaderText = "Type";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.Visible = false;
            //
            // dataGridViewTextBoxColumn3
            //
            this.dataGridViewTextBoxColumn3.HeaderText = "Device";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.Width = 200;
            //
            // dataGridViewTextBoxColumn4
            //
            this.dataGridViewTextBoxColumn4.AutoSizeMode =
                System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn4.HeaderText = "Message";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            //
            // toolStrip2
            //
            this.toolStrip2.BackColor = System.Drawing.Color.White;
            this.toolStrip2.GripStyle =
                System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.ImageScalingSize = new System.Drawing.Size(18, 18);
            this.toolStrip2.Items.AddRange(
                new System.Windows.Forms.ToolStripItem[] {
                this.toolStripDateTimePicker1,
                this.toolStripLabel2,
                this.toolStripTextBoxSearch,
                this.toolStripButtonClearSearch,
                this.toolStripButtonSearchHelp});
            this.toolStrip2.Location = new System.Drawing.Point(0, 25);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.RenderMode =
                System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip2.Size = new System.Drawing.Size(636, 25);
            this.toolStrip2.TabIndex = 97;
            this.toolStrip2.Text = "toolStrip2";
            //
            // toolStripDateTimePicker1
            //
            this.toolStripDateTimePicker1.Name = "toolStripDateTimePicker1";
            this.toolStripDateTimePicker1.Size = new System.Drawing.Size(180, 22);
            this.toolStripDateTimePicker1.Text = "toolStripDateTimePicker1";
            //
            // toolStripLabel2
            //
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(33, 22);
            this.toolStripLabel2.Text = "Filter";
            //
            // toolStripTextBoxSearch
            //
            this.toolStripTextBoxSearch.Name = "toolStripTextBoxSearch";
            this.toolStripTextBoxSearch.Size = new System.Drawing.Size(180, 25);
            this.toolStripTextBoxSearch.TextChanged +=
                new System.EventHandler(this.toolStripTextBox1_TextChanged);
            //
            // toolStripButtonClearSearch
            //
            this.toolStripButtonClearSearch.DisplayStyle =
                System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonClearSearch.ImageSvg = "Delete";
            this.toolStripButtonClearSearch.ImageTransparentColor =
                System.Drawing.Color.Magenta;
            this.toolStripButtonClearSearch.Name = "toolStripButtonClearSearch";
            this.toolStripButtonClearSearch.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonClearSearch.Text = "Clear";
            this.toolStripButtonClearSearch.Click +=
                new System.EventHandler(this.toolStripButtonClearSearch_Click);
            //
            // toolStripButtonSearchHelp
            //
            this.toolStripButtonSearchHelp.DisplayStyle =
                System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSearchHelp.ImageSvg = "Help";
            this.toolStripButtonSearchHelp.ImageTransparentColor =
                System.Drawing.Color.Magenta;
            this.toolStripButtonSearchHelp.Name = "toolStripButtonSearchHelp";
            this.toolStripButtonSearchHelp.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonSearchHelp.Text = "Search Help";
            this.toolStripButtonSearchHelp.Click +=
                new System.EventHandler(this.toolStripButtonSearchHelp_Click);
            //
            // toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            //
            // BaseLogPanel
            //
            this.Controls.Add(this.dataGridViewEvents);
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.toolStrip1);
            this.Name = "BaseLogPanel";
            this.Size = new System.Drawing.Size(636, 431);
            ((System.ComponentModel.ISupportInitialize)
                (this.dataGridViewEvents)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.DataGridView dataGridViewEvents;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private UICommon.Editors.ToolStripButtonSvg toolStripButtonClear;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private UICommon.Controls.ToolStripMenuItemSvg copyToolStripMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private UICommon.Editors.ToolStripButtonSvg toolStripButtonSvgExport;
        private UICommon.Editors.ToolStripButtonSvg toolStripButtonUpdate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxSearch;
        private ToolStripDateTimePicker toolStripDateTimePicker1;
        private UICommon.Editors.ToolStripButtonSvg toolStripButtonClearSearch;
        private UICommon.Editors.ToolStripButtonSvg toolStripButtonSearchHelp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    }
}
