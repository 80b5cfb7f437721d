namespace BOSConfig.Editors.Devices.EIB
{
  partial class ETSImportForm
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
      components = new System.ComponentModel.Container();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      contextMenuStripType = new System.Windows.Forms.ContextMenuStrip(components);
      tabControl1 = new BOSConfig.Editors.Common.Config.Controls.TabControlWizard();
      tabPageImport = new System.Windows.Forms.TabPage();
      dgvObjects = new System.Windows.Forms.DataGridView();
      Import = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      DeviceName = new System.Windows.Forms.DataGridViewTextBoxColumn();
      EIBAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
      EIBStatusAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
      EIBDeviceType = new System.Windows.Forms.DataGridViewComboBoxColumn();
      dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      toolStrip = new System.Windows.Forms.ToolStrip();
      toolStripLabelFilter = new System.Windows.Forms.ToolStripLabel();
      toolStripTextBoxSearch = new System.Windows.Forms.ToolStripTextBox();
      toolStripButtonClearSearch = new UICommon.Editors.ToolStripButtonSvg();
      toolStripButtonSvgHelp = new UICommon.Editors.ToolStripButtonSvg();
      label6 = new System.Windows.Forms.Label();
      panel2 = new System.Windows.Forms.Panel();
      checkBox1 = new System.Windows.Forms.CheckBox();
      buttonNextToImporting = new System.Windows.Forms.Button();
      tabPageImporting = new System.Windows.Forms.TabPage();
      labelDevice = new System.Windows.Forms.Label();
      labelImportStatus = new System.Windows.Forms.Label();
      panel3 = new System.Windows.Forms.Panel();
      buttonNextToValues = new System.Windows.Forms.Button();
      tabControl1.SuspendLayout();
      tabPageImport.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)dgvObjects).BeginInit();
      toolStrip.SuspendLayout();
      panel2.SuspendLayout();
      tabPageImporting.SuspendLayout();
      panel3.SuspendLayout();
      SuspendLayout();
      // 
      // contextMenuStripType
      // 
      contextMenuStripType.Name = "contextMenuStripType";
      contextMenuStripType.Size = new System.Drawing.Size(61, 4);
      contextMenuStripType.Opening += contextMenuStrip_Opening;
      contextMenuStripType.ItemClicked += contextMenuStrip_ItemClicked;
      // 
      // tabControl1
      // 
      tabControl1.Controls.Add(tabPageImport);
      tabControl1.Controls.Add(tabPageImporting);
      tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      tabControl1.Location = new System.Drawing.Point(12, 12);
      tabControl1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      tabControl1.Name = "tabControl1";
      tabControl1.SelectedIndex = 0;
      tabControl1.Size = new System.Drawing.Size(900, 560);
      tabControl1.TabIndex = 0;
      // 
      // tabPageImport
      // 
      tabPageImport.BackColor = System.Drawing.SystemColors.Control;
      tabPageImport.Controls.Add(dgvObjects);
      tabPageImport.Controls.Add(toolStrip);
      tabPageImport.Controls.Add(label6);
      tabPageImport.Controls.Add(panel2);
      tabPageImport.Location = new System.Drawing.Point(4, 24);
      tabPageImport.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      tabPageImport.Name = "tabPageImport";
      tabPageImport.Size = new System.Drawing.Size(892, 532);
      tabPageImport.TabIndex = 0;
      tabPageImport.Text = "Import";
      // 
      // dgvObjects
      // 
      dgvObjects.AllowUserToAddRows = false;
      dgvObjects.AllowUserToDeleteRows = false;
      dgvObjects.AllowUserToResizeRows = false;
      dgvObjects.BackgroundColor = System.Drawing.Color.White;
      dgvObjects.BorderStyle = System.Windows.Forms.BorderStyle.None;
      dgvObjects.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
      dgvObjects.ColumnHeadersHeight = 30;
      dgvObjects.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
      dgvObjects.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { Import, DeviceName, EIBAddress, EIBStatusAddress, EIBDeviceType, dataGridViewTextBoxColumn1 });
      dgvObjects.ContextMenuStrip = contextMenuStripType;
      dgvObjects.Dock = System.Windows.Forms.DockStyle.Fill;
      dgvObjects.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
      dgvObjects.EnableHeadersVisualStyles = false;
      dgvObjects.Location = new System.Drawing.Point(0, 52);
      dgvObjects.Margin = new System.Windows.Forms.Padding(12);
      dgvObjects.Name = "dgvObjects";
      dgvObjects.RowHeadersVisible = false;
      dgvObjects.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
      dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.White;
      dgvObjects.RowsDefaultCellStyle = dataGridViewCellStyle1;
      dgvObjects.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      dgvObjects.Size = new System.Drawing.Size(892, 427);
      dgvObjects.TabIndex = 45;
      dgvObjects.CellMouseUp += dgvObjects_CellMouseUp;
      dgvObjects.CellValidating += dgvObjects_CellValidating;
      // 
      // Import
      // 
      Import.HeaderText = "Import";
      Import.Name = "Import";
      Import.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
      Import.Width = 50;
      // 
      // DeviceName
      // 
      DeviceName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      DeviceName.HeaderText = "Path";
      DeviceName.Name = "DeviceName";
      DeviceName.ReadOnly = true;
      // 
      // EIBAddress
      // 
      EIBAddress.HeaderText = "Address";
      EIBAddress.Name = "EIBAddress";
      EIBAddress.ReadOnly = true;
      // 
      // EIBStatusAddress
      // 
      EIBStatusAddress.HeaderText = "Status Address";
      EIBStatusAddress.Name = "EIBStatusAddress";
      // 
      // EIBDeviceType
      // 
      EIBDeviceType.HeaderText = "Type";
      EIBDeviceType.Name = "EIBDeviceType";
      EIBDeviceType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
      EIBDeviceType.Width = 130;
      // 
      // dataGridViewTextBoxColumn1
      // 
      dataGridViewTextBoxColumn1.HeaderText = "Status";
      dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
      dataGridViewTextBoxColumn1.ReadOnly = true;
      dataGridViewTextBoxColumn1.Width = 101;
      // 
      // toolStrip
      // 
      toolStrip.BackColor = System.Drawing.SystemColors.Control;
      toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      toolStrip.ImageScalingSize = new System.Drawing.Size(18, 18);
      toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripLabelFilter, toolStripTextBoxSearch, toolStripButtonClearSearch, toolStripButtonSvgHelp });
      toolStrip.Location = new System.Drawing.Point(0, 26);
      toolStrip.Name = "toolStrip";
      toolStrip.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
      toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
      toolStrip.Size = new System.Drawing.Size(892, 26);
      toolStrip.TabIndex = 98;
      toolStrip.Text = "toolStrip";
      // 
      // toolStripLabelFilter
      // 
      toolStripLabelFilter.Name = "toolStripLabelFilter";
      toolStripLabelFilter.Size = new System.Drawing.Size(33, 22);
      toolStripLabelFilter.Text = "Filter";
      // 
      // toolStripTextBoxSearch
      // 
      toolStripTextBoxSearch.Name = "toolStripTextBoxSearch";
      toolStripTextBoxSearch.Size = new System.Drawing.Size(291, 25);
      toolStripTextBoxSearch.TextChanged += toolStripTextBoxSearch_TextChanged;
      // 
      // toolStripButtonClearSearch
      // 
      toolStripButtonClearSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      toolStripButtonClearSearch.ImageSvg = "Delete";
      toolStripButtonClearSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
      toolStripButtonClearSearch.Name = "toolStripButtonClearSearch";
      toolStripButtonClearSearch.Size = new System.Drawing.Size(23, 22);
      toolStripButtonClearSearch.Text = "Clear";
      toolStripButtonClearSearch.Click += toolStripButtonClearSearch_Click;
      // 
      // toolStripButtonSvgHelp
      // 
      toolStripButtonSvgHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      toolStripButtonSvgHelp.ImageSvg = "Help";
      toolStripButtonSvgHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
      toolStripButtonSvgHelp.Name = "toolStripButtonSvgHelp";
      toolStripButtonSvgHelp.Size = new System.Drawing.Size(23, 22);
      toolStripButtonSvgHelp.Click += toolStripButtonSvgHelp_Click;
      // 
      // label6
      // 
      label6.AutoSize = true;
      label6.Dock = System.Windows.Forms.DockStyle.Top;
      label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
      label6.Location = new System.Drawing.Point(0, 0);
      label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      label6.Name = "label6";
      label6.Padding = new System.Windows.Forms.Padding(0, 0, 0, 6);
      label6.Size = new System.Drawing.Size(55, 26);
      label6.TabIndex = 44;
      label6.Text = "Import";
      // 
      // panel2
      // 
      panel2.Controls.Add(checkBox1);
      panel2.Controls.Add(buttonNextToImporting);
      panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
      panel2.Location = new System.Drawing.Point(0, 479);
      panel2.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      panel2.Name = "panel2";
      panel2.Size = new System.Drawing.Size(892, 53);
      panel2.TabIndex = 42;
      // 
      // checkBox1
      // 
      checkBox1.AutoSize = true;
      checkBox1.Location = new System.Drawing.Point(5, 15);
      checkBox1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      checkBox1.Name = "checkBox1";
      checkBox1.Size = new System.Drawing.Size(74, 19);
      checkBox1.TabIndex = 3;
      checkBox1.Text = "Select All";
      checkBox1.UseVisualStyleBackColor = true;
      // 
      // buttonNextToImporting
      // 
      buttonNextToImporting.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      buttonNextToImporting.Location = new System.Drawing.Point(805, 13);
      buttonNextToImporting.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      buttonNextToImporting.Name = "buttonNextToImporting";
      buttonNextToImporting.Size = new System.Drawing.Size(88, 40);
      buttonNextToImporting.TabIndex = 2;
      buttonNextToImporting.Text = "Next";
      buttonNextToImporting.UseVisualStyleBackColor = true;
      buttonNextToImporting.Click += buttonNextToImporting_Click;
      // 
      // tabPageImporting
      // 
      tabPageImporting.BackColor = System.Drawing.SystemColors.Control;
      tabPageImporting.Controls.Add(labelDevice);
      tabPageImporting.Controls.Add(labelImportStatus);
      tabPageImporting.Controls.Add(panel3);
      tabPageImporting.Location = new System.Drawing.Point(4, 24);
      tabPageImporting.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      tabPageImporting.Name = "tabPageImporting";
      tabPageImporting.Size = new System.Drawing.Size(892, 532);
      tabPageImporting.TabIndex = 1;
      tabPageImporting.Text = "Importing";
      // 
      // labelDevice
      // 
      labelDevice.AutoSize = true;
      labelDevice.Dock = System.Windows.Forms.DockStyle.Top;
      labelDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
      labelDevice.Location = new System.Drawing.Point(0, 0);
      labelDevice.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      labelDevice.Name = "labelDevice";
      labelDevice.Padding = new System.Windows.Forms.Padding(0, 0, 0, 12);
      labelDevice.Size = new System.Drawing.Size(124, 32);
      labelDevice.TabIndex = 45;
      labelDevice.Text = "Importing status";
      // 
      // labelImportStatus
      // 
      labelImportStatus.Dock = System.Windows.Forms.DockStyle.Fill;
      labelImportStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
      labelImportStatus.Location = new System.Drawing.Point(0, 0);
      labelImportStatus.Margin = new System.Windows.Forms.Padding(4, 0, 4, 6);
      labelImportStatus.Name = "labelImportStatus";
      labelImportStatus.Size = new System.Drawing.Size(892, 479);
      labelImportStatus.TabIndex = 47;
      labelImportStatus.Text = "# # # # # # # # # #";
      labelImportStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // panel3
      // 
      panel3.Controls.Add(buttonNextToValues);
      panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
      panel3.Location = new System.Drawing.Point(0, 479);
      panel3.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      panel3.Name = "panel3";
      panel3.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
      panel3.Size = new System.Drawing.Size(892, 53);
      panel3.TabIndex = 46;
      // 
      // buttonNextToValues
      // 
      buttonNextToValues.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      buttonNextToValues.Enabled = false;
      buttonNextToValues.Location = new System.Drawing.Point(805, 13);
      buttonNextToValues.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      buttonNextToValues.Name = "buttonNextToValues";
      buttonNextToValues.Size = new System.Drawing.Size(88, 40);
      buttonNextToValues.TabIndex = 1;
      buttonNextToValues.Text = "Show Values";
      buttonNextToValues.UseVisualStyleBackColor = true;
      buttonNextToValues.Click += buttonNextToValues_Click;
      // 
      // ETSImportForm
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(924, 584);
      Controls.Add(tabControl1);
      FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
      Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "ETSImportForm";
      Padding = new System.Windows.Forms.Padding(12);
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      Text = "Device";
      tabControl1.ResumeLayout(false);
      tabPageImport.ResumeLayout(false);
      tabPageImport.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)dgvObjects).EndInit();
      toolStrip.ResumeLayout(false);
      toolStrip.PerformLayout();
      panel2.ResumeLayout(false);
      panel2.PerformLayout();
      tabPageImporting.ResumeLayout(false);
      tabPageImporting.PerformLayout();
      panel3.ResumeLayout(false);
      ResumeLayout(false);
    }

    private System.Windows.Forms.Button buttonNextToValues;
    private System.Windows.Forms.Panel panel2;
    private BOSConfig.Editors.Common.Config.Controls.TabControlWizard tabControl1;
    private System.Windows.Forms.TabPage tabPageImport;
    private System.Windows.Forms.TabPage tabPageImporting;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Panel panel3;
    private System.Windows.Forms.Button buttonNextToImporting;
    private System.Windows.Forms.Label labelDevice;
    private System.Windows.Forms.Label labelImportStatus;
    private System.Windows.Forms.DataGridView dgvObjects;
    private System.Windows.Forms.ContextMenuStrip contextMenuStripType;
    private System.Windows.Forms.CheckBox checkBox1;
    private System.Windows.Forms.ToolStrip toolStrip;
    private System.Windows.Forms.ToolStripLabel toolStripLabelFilter;
    private System.Windows.Forms.ToolStripTextBox toolStripTextBoxSearch;
    private UICommon.Editors.ToolStripButtonSvg toolStripButtonClearSearch;
    private System.Windows.Forms.DataGridViewCheckBoxColumn Import;
    private System.Windows.Forms.DataGridViewTextBoxColumn DeviceName;
    private System.Windows.Forms.DataGridViewTextBoxColumn EIBAddress;
    private System.Windows.Forms.DataGridViewTextBoxColumn EIBStatusAddress;
    private System.Windows.Forms.DataGridViewComboBoxColumn EIBDeviceType;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    private UICommon.Editors.ToolStripButtonSvg toolStripButtonSvgHelp;
  }
}
