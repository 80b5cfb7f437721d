using System.Windows.Forms;
using BOSConfig.Properties;
using UICommon.Editors;

namespace BOSConfig.Editors.General.Settings
{
    public partial class SecurityManagerForm : System.Windows.Forms.Form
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStripEditingTools = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonSvg1 = new ToolStripButtonSvg();
            this.toolStripButtonSvgAdd = new ToolStripButtonSvg();
            this.toolStripButtonSvgRemove = new ToolStripButtonSvg();
            this.dataGridViewDb = new System.Windows.Forms.DataGridView();
            this.enableBlocking = new System.Windows.Forms.CheckBox();
            this.toolStripEditingTools.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDb)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStripEditingTools
            // 
            this.toolStripEditingTools.BackColor = System.Drawing.Color.White;
            this.toolStripEditingTools.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripEditingTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonSvg1,
            this.toolStripButtonSvgAdd,
            this.toolStripButtonSvgRemove});
            this.toolStripEditingTools.Location = new System.Drawing.Point(0, 0);
            this.toolStripEditingTools.Name = "toolStripEditingTools";
            this.toolStripEditingTools.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripEditingTools.Size = new System.Drawing.Size(508, 25);
            this.toolStripEditingTools.TabIndex = 0;
            this.toolStripEditingTools.Text = "toolStrip1";
            this.toolStripEditingTools.Resize += new System.EventHandler(this.toolStripEditingTools_Resize);
            // 
            // toolStripButtonSvg1
            // 
            this.toolStripButtonSvg1.ImageSvg = "Refresh";
            this.toolStripButtonSvg1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSvg1.Name = "toolStripButtonSvg1";
            this.toolStripButtonSvg1.Size = new System.Drawing.Size(66, 22);
            this.toolStripButtonSvg1.Text = "Refresh";
            this.toolStripButtonSvg1.Click += new System.EventHandler(this.toolStripButtonSvg1_Click);
            // 
            // toolStripButtonSvgAdd
            // 
            this.toolStripButtonSvgAdd.ImageSvg = "Add";
            this.toolStripButtonSvgAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSvgAdd.Name = "toolStripButtonSvgAdd";
            this.toolStripButtonSvgAdd.Size = new System.Drawing.Size(49, 22);
            this.toolStripButtonSvgAdd.Text = "Add";
            this.toolStripButtonSvgAdd.Click += new System.EventHandler(this.toolStripButtonSvgAdd_Click);
            // 
            // toolStripButtonSvgRemove
            // 
            this.toolStripButtonSvgRemove.ImageSvg = "Delete";
            this.toolStripButtonSvgRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSvgRemove.Name = "toolStripButtonSvgRemove";
            this.toolStripButtonSvgRemove.Size = new System.Drawing.Size(70, 22);
            this.toolStripButtonSvgRemove.Text = "Remove";
            this.toolStripButtonSvgRemove.Click += new System.EventHandler(this.toolStripButtonSvgRemove_Click);
            // 
            // dataGridViewDb
            // 
            this.dataGridViewDb.AllowUserToAddRows = false;
            this.dataGridViewDb.AllowUserToDeleteRows = false;
            this.dataGridViewDb.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewDb.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewDb.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewDb.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewDb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewDb.Location = new System.Drawing.Point(0, 25);
            this.dataGridViewDb.Margin = new System.Windows.Forms.Padding(10);
            this.dataGridViewDb.Name = "dataGridViewDb";
            this.dataGridViewDb.ReadOnly = true;
            this.dataGridViewDb.RowHeadersVisible = false;
            this.dataGridViewDb.RowTemplate.Height = 25;
            this.dataGridViewDb.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewDb.Size = new System.Drawing.Size(508, 287);
            this.dataGridViewDb.TabIndex = 1;
            // 
            // enableBlocking
            // 
            this.enableBlocking.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.enableBlocking.BackColor = System.Drawing.SystemColors.Window;
            this.enableBlocking.Location = new System.Drawing.Point(395, 3);
            this.enableBlocking.Name = "enableBlocking";
            this.enableBlocking.Size = new System.Drawing.Size(110, 19);
            this.enableBlocking.TabIndex = 4;
            this.enableBlocking.Text = "Enable blocking";
            this.enableBlocking.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.enableBlocking.UseVisualStyleBackColor = false;
            this.enableBlocking.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // SecurityManagerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(508, 312);
            this.Controls.Add(this.enableBlocking);
            this.Controls.Add(this.dataGridViewDb);
            this.Controls.Add(this.toolStripEditingTools);
            this.Name = "SecurityManagerForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Blacklist Manager";
            this.toolStripEditingTools.ResumeLayout(false);
            this.toolStripEditingTools.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDb)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private ToolStrip toolStripEditingTools;
        private ToolStripButtonSvg toolStripButtonSvgRemove;
        private DataGridView dataGridViewDb;
        private ToolStripButtonSvg toolStripButtonSvg1;
        private ToolStripButtonSvg toolStripButtonSvgAdd;
        private CheckBox enableBlocking;
    }
}
