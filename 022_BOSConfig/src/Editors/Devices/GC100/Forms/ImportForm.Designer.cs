namespace BOSConfig.Editors.Devices.GC100.Forms
{
    partial class ImportForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxBrands = new System.Windows.Forms.ComboBox();
            this.labelTypes = new System.Windows.Forms.Label();
            this.comboBoxTypes = new System.Windows.Forms.ComboBox();
            this.labelModels = new System.Windows.Forms.Label();
            this.comboBoxModels = new System.Windows.Forms.ComboBox();
            this.labelFunctions = new System.Windows.Forms.Label();
            this.comboBoxFunctions = new System.Windows.Forms.ComboBox();
            this.labelIrCode = new System.Windows.Forms.Label();
            this.buttonAll = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonSingle = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.textBoxCode = new System.Windows.Forms.TextBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(46, 15);
            this.label1.TabIndex = 2;
            this.label1.Text = "Brands:";
            // 
            // comboBoxBrands
            // 
            this.comboBoxBrands.Dock = System.Windows.Forms.DockStyle.Top;
            this.comboBoxBrands.Enabled = false;
            this.comboBoxBrands.FormattingEnabled = true;
            this.comboBoxBrands.Location = new System.Drawing.Point(12, 27);
            this.comboBoxBrands.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.comboBoxBrands.Name = "comboBoxBrands";
            this.comboBoxBrands.Size = new System.Drawing.Size(378, 23);
            this.comboBoxBrands.TabIndex = 12;
            this.comboBoxBrands.DropDown += new System.EventHandler(this.buttonGetBrands_Click);
            this.comboBoxBrands.SelectedIndexChanged += new System.EventHandler(this.listBoxBrands_SelectedIndexChanged);
            // 
            // labelTypes
            // 
            this.labelTypes.AutoSize = true;
            this.labelTypes.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelTypes.Location = new System.Drawing.Point(12, 50);
            this.labelTypes.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelTypes.Name = "labelTypes";
            this.labelTypes.Size = new System.Drawing.Size(39, 15);
            this.labelTypes.TabIndex = 4;
            this.labelTypes.Text = "Types:";
            // 
            // comboBoxTypes
            // 
            this.comboBoxTypes.Dock = System.Windows.Forms.DockStyle.Top;
            this.comboBoxTypes.Enabled = false;
            this.comboBoxTypes.FormattingEnabled = true;
            this.comboBoxTypes.Location = new System.Drawing.Point(12, 65);
            this.comboBoxTypes.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.comboBoxTypes.Name = "comboBoxTypes";
            this.comboBoxTypes.Size = new System.Drawing.Size(378, 23);
            this.comboBoxTypes.TabIndex = 13;
            this.comboBoxTypes.SelectedIndexChanged += new System.EventHandler(this.listBoxTypes_SelectedIndexChanged);
            // 
            // labelModels
            // 
            this.labelModels.AutoSize = true;
            this.labelModels.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelModels.Location = new System.Drawing.Point(12, 88);
            this.labelModels.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelModels.Name = "labelModels";
            this.labelModels.Size = new System.Drawing.Size(49, 15);
            this.labelModels.TabIndex = 6;
            this.labelModels.Text = "Models:";
            // 
            // comboBoxModels
            // 
            this.comboBoxModels.Dock = System.Windows.Forms.DockStyle.Top;
            this.comboBoxModels.Enabled = false;
            this.comboBoxModels.FormattingEnabled = true;
            this.comboBoxModels.Location = new System.Drawing.Point(12, 103);
            this.comboBoxModels.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.comboBoxModels.Name = "comboBoxModels";
            this.comboBoxModels.Size = new System.Drawing.Size(378, 23);
            this.comboBoxModels.TabIndex = 14;
            this.comboBoxModels.SelectedIndexChanged += new System.EventHandler(this.listBoxModels2_SelectedIndexChanged);
            // 
            // labelFunctions
            // 
            this.labelFunctions.AutoSize = true;
            this.labelFunctions.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelFunctions.Location = new System.Drawing.Point(12, 126);
            this.labelFunctions.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelFunctions.Name = "labelFunctions";
            this.labelFunctions.Size = new System.Drawing.Size(62, 15);
            this.labelFunctions.TabIndex = 7;
            this.labelFunctions.Text = "Functions:";
            // 
            // comboBoxFunctions
            // 
            this.comboBoxFunctions.Dock = System.Windows.Forms.DockStyle.Top;
            this.comboBoxFunctions.Enabled = false;
            this.comboBoxFunctions.FormattingEnabled = true;
            this.comboBoxFunctions.Location = new System.Drawing.Point(12, 141);
            this.comboBoxFunctions.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.comboBoxFunctions.Name = "comboBoxFunctions";
            this.comboBoxFunctions.Size = new System.Drawing.Size(378, 23);
            this.comboBoxFunctions.TabIndex = 15;
            this.comboBoxFunctions.SelectedIndexChanged += new System.EventHandler(this.listFunctions_SelectedIndexChanged);
            // 
            // labelIrCode
            // 
            this.labelIrCode.AutoSize = true;
            this.labelIrCode.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelIrCode.Location = new System.Drawing.Point(12, 164);
            this.labelIrCode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelIrCode.Name = "labelIrCode";
            this.labelIrCode.Size = new System.Drawing.Size(51, 15);
            this.labelIrCode.TabIndex = 10;
            this.labelIrCode.Text = "IR Code:";
            // 
            // buttonAll
            // 
            this.buttonAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonAll.Enabled = false;
            this.buttonAll.Location = new System.Drawing.Point(100, 12);
            this.buttonAll.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonAll.Name = "buttonAll";
            this.buttonAll.Size = new System.Drawing.Size(93, 40);
            this.buttonAll.TabIndex = 0;
            this.buttonAll.Text = "Import All";
            this.buttonAll.UseVisualStyleBackColor = true;
            this.buttonAll.Click += new System.EventHandler(this.buttonAll_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(285, 12);
            this.buttonClose.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(93, 40);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonSingle
            // 
            this.buttonSingle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonSingle.Enabled = false;
            this.buttonSingle.Location = new System.Drawing.Point(0, 12);
            this.buttonSingle.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonSingle.Name = "buttonSingle";
            this.buttonSingle.Size = new System.Drawing.Size(93, 40);
            this.buttonSingle.TabIndex = 2;
            this.buttonSingle.Text = "Import";
            this.buttonSingle.UseVisualStyleBackColor = true;
            this.buttonSingle.Click += new System.EventHandler(this.buttonSingle_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonSingle);
            this.panel1.Controls.Add(this.buttonClose);
            this.panel1.Controls.Add(this.buttonAll);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(12, 396);
            this.panel1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(378, 52);
            this.panel1.TabIndex = 16;
            // 
            // textBoxCode
            // 
            this.textBoxCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxCode.Enabled = false;
            this.textBoxCode.Location = new System.Drawing.Point(12, 179);
            this.textBoxCode.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.textBoxCode.Multiline = true;
            this.textBoxCode.Name = "textBoxCode";
            this.textBoxCode.Size = new System.Drawing.Size(378, 217);
            this.textBoxCode.TabIndex = 9;
            // 
            // ImportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(402, 460);
            this.Controls.Add(this.textBoxCode);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labelIrCode);
            this.Controls.Add(this.comboBoxFunctions);
            this.Controls.Add(this.labelFunctions);
            this.Controls.Add(this.comboBoxModels);
            this.Controls.Add(this.labelModels);
            this.Controls.Add(this.comboBoxTypes);
            this.Controls.Add(this.labelTypes);
            this.Controls.Add(this.comboBoxBrands);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportForm";
            this.Padding = new System.Windows.Forms.Padding(12);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "IR Code Database";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxBrands;
        private System.Windows.Forms.Label labelTypes;
        private System.Windows.Forms.ComboBox comboBoxTypes;
        private System.Windows.Forms.Label labelModels;
        private System.Windows.Forms.ComboBox comboBoxModels;
        private System.Windows.Forms.Label labelFunctions;
        private System.Windows.Forms.ComboBox comboBoxFunctions;
        private System.Windows.Forms.Label labelIrCode;
        private System.Windows.Forms.Button buttonAll;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonSingle;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox textBoxCode;
    }
}
