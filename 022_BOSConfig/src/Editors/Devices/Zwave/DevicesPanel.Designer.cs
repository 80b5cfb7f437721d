using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BOSConfig.Editors.Devices.Zwave
{
    partial class DevicesPanel
    {
        private IContainer components = null;
        private ToolStrip toolStrip1;
        private UICommon.Editors.ToolStripButtonSvg toolStripButtonAdd;
        private UICommon.Editors.ToolStripButtonSvg toolStripButtonRemove;
        private Common.Config.Controls.ToolStripDropDownButtonSvg toolStripDropDownButton1;
        private ToolStripMenuItem learnModeToolStripMenuItem;
        private ToolStripMenuItem controllerChangeToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem softResetToolStripMenuItem;
        private ToolStripMenuItem resetToDefultToolStripMenuItem;
        private DataGridView dataGridView1;
        private UICommon.Editors.ToolStripButtonSvg toolStripButtonDiscovery;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem networkToolStripMenuItem;
        private Panel panel1;
        private Label labelPacket;
        private ToolStripMenuItem isFailedToolStripMenuItem;
        private ToolStripMenuItem removeFailedToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private DataGridViewTextBoxColumn ColumnNodeId;
        private DataGridViewTextBoxColumn ColumnName;
        private DataGridViewTextBoxColumn ColumnType;
        private DataGridViewCheckBoxColumn ColumnListening;
        private DataGridViewTextBoxColumn ColumnStatus;
        private Button button1;
        private Panel panelProcedure;
        private Label labelProcedure;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonDiscovery = new UICommon.Editors.ToolStripButtonSvg();
            this.toolStripButtonAdd = new UICommon.Editors.ToolStripButtonSvg();
            this.toolStripButtonRemove = new UICommon.Editors.ToolStripButtonSvg();
            this.toolStripDropDownButton1 = new BOSConfig.Editors.Common.Config.Controls.ToolStripDropDownButtonSvg();
            this.networkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.isFailedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeFailedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.controllerChangeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.learnModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.softResetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetToDefultToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.ColumnNodeId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnListening = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelPacket = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.panelProcedure = new System.Windows.Forms.Panel();
            this.labelProcedure = new System.Windows.Forms.Label();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panelProcedure.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.White;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonDiscovery,
            this.toolStripButtonAdd,
            this.toolStripButtonRemove,
            this.toolStripDropDownButton1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(614, 27);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonDiscovery
            // 
            this.toolStripButtonDiscovery.ImageSvg = "Refresh";
            this.toolStripButtonDiscovery.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDiscovery.Name = "toolStripButtonDiscovery";
            this.toolStripButtonDiscovery.Size = new System.Drawing.Size(82, 24);
            this.toolStripButtonDiscovery.Text = "Discovery";
            this.toolStripButtonDiscovery.Click += new System.EventHandler(this.toolStripButtonDiscover_Click);
            // 
            // toolStripButtonAdd
            // 
            this.toolStripButtonAdd.ImageSvg = "Add";
            this.toolStripButtonAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAdd.Name = "toolStripButtonAdd";
            this.toolStripButtonAdd.Size = new System.Drawing.Size(79, 24);
            this.toolStripButtonAdd.Text = "Inclusion";
            this.toolStripButtonAdd.Click += new System.EventHandler(this.toolStripButtonAdd_Click);
            // 
            // toolStripButtonRemove
            // 
            this.toolStripButtonRemove.ImageSvg = "Delete";
            this.toolStripButtonRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRemove.Name = "toolStripButtonRemove";
            this.toolStripButtonRemove.Size = new System.Drawing.Size(80, 24);
            this.toolStripButtonRemove.Text = "Exclusion";
            this.toolStripButtonRemove.Click += new System.EventHandler(this.toolStripButtonRemove_Click);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.networkToolStripMenuItem,
            this.toolStripSeparator4,
            this.isFailedToolStripMenuItem,
            this.removeFailedToolStripMenuItem,
            this.toolStripSeparator1,
            this.controllerChangeToolStripMenuItem,
            this.learnModeToolStripMenuItem,
            this.toolStripSeparator3,
            this.softResetToolStripMenuItem,
            this.resetToDefultToolStripMenuItem});
            this.toolStripDropDownButton1.ImageSvg = "Settings";
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(93, 24);
            this.toolStripDropDownButton1.Text = "Controller";
            // 
            // networkToolStripMenuItem
            // 
            this.networkToolStripMenuItem.Name = "networkToolStripMenuItem";
            this.networkToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.networkToolStripMenuItem.Text = "Network Heal";
            this.networkToolStripMenuItem.Click += new System.EventHandler(this.networkToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(168, 6);
            // 
            // isFailedToolStripMenuItem
            // 
            this.isFailedToolStripMenuItem.Name = "isFailedToolStripMenuItem";
            this.isFailedToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.isFailedToolStripMenuItem.Text = "Is Failed";
            this.isFailedToolStripMenuItem.Click += new System.EventHandler(this.isFailedToolStripMenuItem_Click);
            // 
            // removeFailedToolStripMenuItem
            // 
            this.removeFailedToolStripMenuItem.Name = "removeFailedToolStripMenuItem";
            this.removeFailedToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.removeFailedToolStripMenuItem.Text = "Remove Failed";
            this.removeFailedToolStripMenuItem.Click += new System.EventHandler(this.removeFailedToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(168, 6);
            // 
            // controllerChangeToolStripMenuItem
            // 
            this.controllerChangeToolStripMenuItem.Name = "controllerChangeToolStripMenuItem";
            this.controllerChangeToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.controllerChangeToolStripMenuItem.Text = "Controller Change";
            this.controllerChangeToolStripMenuItem.Click += new System.EventHandler(this.controllerChangeToolStripMenuItemSvg_Click);
            // 
            // learnModeToolStripMenuItem
            // 
            this.learnModeToolStripMenuItem.Name = "learnModeToolStripMenuItem";
            this.learnModeToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.learnModeToolStripMenuItem.Text = "Learn Mode";
            this.learnModeToolStripMenuItem.Click += new System.EventHandler(this.learnModeToolStripMenuItemSvg_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(168, 6);
            // 
            // softResetToolStripMenuItem
            // 
            this.softResetToolStripMenuItem.Name = "softResetToolStripMenuItem";
            this.softResetToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.softResetToolStripMenuItem.Text = "Soft Reset";
            this.softResetToolStripMenuItem.Click += new System.EventHandler(this.itemSoftReset_Click);
            // 
            // resetToDefultToolStripMenuItem
            // 
            this.resetToDefultToolStripMenuItem.Name = "resetToDefultToolStripMenuItem";
            this.resetToDefultToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.resetToDefultToolStripMenuItem.Text = "Reset to Default";
            this.resetToDefultToolStripMenuItem.Click += new System.EventHandler(this.itemResetToDefault_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnNodeId,
            this.ColumnName,
            this.ColumnType,
            this.ColumnListening,
            this.ColumnStatus});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnF2;
            this.dataGridView1.Location = new System.Drawing.Point(0, 27);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.ShowCellErrors = false;
            this.dataGridView1.ShowCellToolTips = false;
            this.dataGridView1.ShowEditingIcon = false;
            this.dataGridView1.ShowRowErrors = false;
            this.dataGridView1.Size = new System.Drawing.Size(614, 284);
            this.dataGridView1.TabIndex = 8;
            this.dataGridView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
            // 
            // ColumnNodeId
            // 
            this.ColumnNodeId.DataPropertyName = "Id";
            this.ColumnNodeId.HeaderText = "ID";
            this.ColumnNodeId.Name = "ColumnNodeId";
            this.ColumnNodeId.ReadOnly = true;
            // 
            // ColumnName
            // 
            this.ColumnName.DataPropertyName = "Name";
            this.ColumnName.HeaderText = "Name";
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.ReadOnly = true;
            // 
            // ColumnType
            // 
            this.ColumnType.DataPropertyName = "ClassName";
            this.ColumnType.HeaderText = "Type";
            this.ColumnType.Name = "ColumnType";
            this.ColumnType.ReadOnly = true;
            // 
            // ColumnListening
            // 
            this.ColumnListening.DataPropertyName = "Listening";
            this.ColumnListening.FalseValue = "Sleeping";
            this.ColumnListening.HeaderText = "Listening";
            this.ColumnListening.Name = "ColumnListening";
            this.ColumnListening.ReadOnly = true;
            this.ColumnListening.TrueValue = "Listening";
            // 
            // ColumnStatus
            // 
            this.ColumnStatus.DataPropertyName = "Status";
            this.ColumnStatus.HeaderText = "Status";
            this.ColumnStatus.Name = "ColumnStatus";
            this.ColumnStatus.ReadOnly = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelPacket);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 337);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(614, 26);
            this.panel1.TabIndex = 9;
            // 
            // labelPacket
            // 
            this.labelPacket.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelPacket.Location = new System.Drawing.Point(0, 0);
            this.labelPacket.Name = "labelPacket";
            this.labelPacket.Size = new System.Drawing.Size(614, 26);
            this.labelPacket.TabIndex = 0;
            this.labelPacket.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // button1
            // 
            this.button1.Dock = System.Windows.Forms.DockStyle.Right;
            this.button1.Location = new System.Drawing.Point(539, 0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 26);
            this.button1.TabIndex = 11;
            this.button1.Text = "Stop";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // panelProcedure
            // 
            this.panelProcedure.Controls.Add(this.button1);
            this.panelProcedure.Controls.Add(this.labelProcedure);
            this.panelProcedure.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelProcedure.Location = new System.Drawing.Point(0, 311);
            this.panelProcedure.Name = "panelProcedure";
            this.panelProcedure.Size = new System.Drawing.Size(614, 26);
            this.panelProcedure.TabIndex = 12;
            this.panelProcedure.Visible = false;
            // 
            // labelProcedure
            // 
            this.labelProcedure.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelProcedure.Location = new System.Drawing.Point(0, 0);
            this.labelProcedure.Name = "labelProcedure";
            this.labelProcedure.Size = new System.Drawing.Size(614, 26);
            this.labelProcedure.TabIndex = 12;
            this.labelProcedure.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DevicesPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.panelProcedure);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "DevicesPanel";
            this.Size = new System.Drawing.Size(614, 363);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panelProcedure.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
