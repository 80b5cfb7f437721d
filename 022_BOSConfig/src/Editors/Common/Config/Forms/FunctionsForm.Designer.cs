using System.Drawing;
using System.Windows.Forms;
using UICommon.Editors;

namespace BOSConfig.Editors.Common.Config.Forms
{
    partial class FunctionsForm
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
            btnOK = new Button();
            labelName = new Label();
            labelAddress = new Label();
            pnlBottom = new Panel();
            pnlTop = new Panel();
            functionsPanel = new FunctionsPanel();
            toolStrip = new ToolStrip();
            toolStripLabelFilter = new ToolStripLabel();
            toolStripTextBoxSearch = new ToolStripTextBox();
            toolStripButtonClearSearch = new ToolStripButtonSvg();
            dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            toolStripButtonHelp = new ToolStripButtonSvg();
            pnlBottom.SuspendLayout();
            pnlTop.SuspendLayout();
            toolStrip.SuspendLayout();
            SuspendLayout();
            // 
            // btnOK
            // 
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.DialogResult = DialogResult.No;
            btnOK.Location = new Point(1051, 10);
            btnOK.Margin = new Padding(4, 3, 4, 3);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(88, 40);
            btnOK.TabIndex = 0;
            btnOK.Text = "Close";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += btnOK_Click;
            // 
            // labelName
            // 
            labelName.AutoSize = true;
            labelName.Location = new Point(113, 32);
            labelName.Margin = new Padding(4, 0, 4, 0);
            labelName.Name = "labelName";
            labelName.Size = new Size(0, 15);
            labelName.TabIndex = 0;
            // 
            // labelAddress
            // 
            labelAddress.AutoSize = true;
            labelAddress.Location = new Point(113, 63);
            labelAddress.Margin = new Padding(4, 0, 4, 0);
            labelAddress.Name = "labelAddress";
            labelAddress.Size = new Size(0, 15);
            labelAddress.TabIndex = 1;
            // 
            // pnlBottom
            // 
            pnlBottom.Controls.Add(btnOK);
            pnlBottom.Dock = DockStyle.Bottom;
            pnlBottom.Location = new Point(12, 566);
            pnlBottom.Margin = new Padding(4, 3, 4, 3);
            pnlBottom.Name = "pnlBottom";
            pnlBottom.Size = new Size(1139, 51);
            pnlBottom.TabIndex = 2;
            // 
            // pnlTop
            // 
            pnlTop.Controls.Add(functionsPanel);
            pnlTop.Dock = DockStyle.Fill;
            pnlTop.Location = new Point(12, 38);
            pnlTop.Margin = new Padding(4, 3, 4, 3);
            pnlTop.Name = "pnlTop";
            pnlTop.Size = new Size(1139, 528);
            pnlTop.TabIndex = 8;
            // 
            // functionsPanel
            // 
            functionsPanel.Dock = DockStyle.Fill;
            functionsPanel.Location = new Point(0, 0);
            functionsPanel.Margin = new Padding(5, 3, 5, 3);
            functionsPanel.Name = "functionsPanel";
            functionsPanel.Size = new Size(1139, 528);
            functionsPanel.TabIndex = 0;
            // 
            // toolStrip
            // 
            toolStrip.BackColor = SystemColors.Control;
            toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip.ImageScalingSize = new Size(18, 18);
            toolStrip.Items.AddRange(new ToolStripItem[] { toolStripLabelFilter, toolStripTextBoxSearch, toolStripButtonClearSearch, toolStripButtonHelp });
            toolStrip.Location = new Point(12, 12);
            toolStrip.Name = "toolStrip";
            toolStrip.Padding = new Padding(0, 0, 0, 1);
            toolStrip.RenderMode = ToolStripRenderMode.System;
            toolStrip.Size = new Size(1139, 26);
            toolStrip.TabIndex = 99;
            toolStrip.Text = "toolStrip";
            // 
            // toolStripLabelFilter
            // 
            toolStripLabelFilter.Name = "toolStripLabelFilter";
            toolStripLabelFilter.Size = new Size(33, 22);
            toolStripLabelFilter.Text = "Filter";
            // 
            // toolStripTextBoxSearch
            // 
            toolStripTextBoxSearch.Name = "toolStripTextBoxSearch";
            toolStripTextBoxSearch.Size = new Size(291, 25);
            toolStripTextBoxSearch.TextChanged += toolStripTextBoxSearch_TextChanged;
            // 
            // toolStripButtonClearSearch
            // 
            toolStripButtonClearSearch.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripButtonClearSearch.ImageSvg = "Delete";
            toolStripButtonClearSearch.ImageTransparentColor = Color.Magenta;
            toolStripButtonClearSearch.Name = "toolStripButtonClearSearch";
            toolStripButtonClearSearch.Size = new Size(23, 22);
            toolStripButtonClearSearch.Text = "Clear";
            toolStripButtonClearSearch.Click += toolStripButtonClearSearch_Click;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewTextBoxColumn1.HeaderText = "Path";
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewTextBoxColumn2.HeaderText = "Value";
            dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // toolStripButtonHelp
            // 
            toolStripButtonHelp.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripButtonHelp.ImageSvg = "Help";
            toolStripButtonHelp.ImageTransparentColor = Color.Magenta;
            toolStripButtonHelp.Name = "toolStripButtonHelp";
            toolStripButtonHelp.Size = new Size(23, 22);
            toolStripButtonHelp.Text = "Help";
            toolStripButtonHelp.Click += toolStripButtonHelp_Click;
            // 
            // FunctionsForm
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnOK;
            ClientSize = new Size(1163, 629);
            Controls.Add(pnlTop);
            Controls.Add(toolStrip);
            Controls.Add(pnlBottom);
            Controls.Add(labelAddress);
            Controls.Add(labelName);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Margin = new Padding(4, 3, 4, 3);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FunctionsForm";
            Padding = new Padding(12);
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Functions";
            FormClosing += FunctionsForm_FormClosing;
            pnlBottom.ResumeLayout(false);
            pnlTop.ResumeLayout(false);
            toolStrip.ResumeLayout(false);
            toolStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelAddress;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.Panel pnlTop;
        private FunctionsPanel functionsPanel;
        private ToolStrip toolStrip;
        private ToolStripLabel toolStripLabelFilter;
        private ToolStripTextBox toolStripTextBoxSearch;
        private ToolStripButtonSvg toolStripButtonClearSearch;
        private ToolStripButtonSvg toolStripButtonHelp;
    }
}
