namespace de.cyteza.config_system
{
	partial class FMain
	{
		/// <summary>
		/// 必要なデザイナー変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナーで生成されたコード

		/// <summary>
		/// デザイナー サポートに必要なメソッドです。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMain));
			this.btnImportPlugin = new System.Windows.Forms.Button();
			this.btnDeletePlugin = new System.Windows.Forms.Button();
			this.tvMain = new System.Windows.Forms.TreeView();
			this.pnPlugins = new System.Windows.Forms.Panel();
			this.lvPlugins = new System.Windows.Forms.ListView();
			this.colPluginName = new System.Windows.Forms.ColumnHeader();
			this.colPluginVersion = new System.Windows.Forms.ColumnHeader();
			this.colPluginCompany = new System.Windows.Forms.ColumnHeader();
			this.colPluginContact = new System.Windows.Forms.ColumnHeader();
			this.colPluginID = new System.Windows.Forms.ColumnHeader();
			this.pnAddins = new System.Windows.Forms.Panel();
			this.lvAddins = new System.Windows.Forms.ListView();
			this.colAddinName = new System.Windows.Forms.ColumnHeader();
			this.colAddinVersion = new System.Windows.Forms.ColumnHeader();
			this.colAddinCompany = new System.Windows.Forms.ColumnHeader();
			this.colAddinContact = new System.Windows.Forms.ColumnHeader();
			this.colAddinID = new System.Windows.Forms.ColumnHeader();
			this.btnImportAddin = new System.Windows.Forms.Button();
			this.btnDeleteAddin = new System.Windows.Forms.Button();
			this.pnRoot = new System.Windows.Forms.Panel();
			this.lblRoot = new System.Windows.Forms.Label();
			this.ofdPlugin = new System.Windows.Forms.OpenFileDialog();
			this.pnTpl = new System.Windows.Forms.Panel();
			this.lvTpl = new System.Windows.Forms.ListView();
			this.colTplName = new System.Windows.Forms.ColumnHeader();
			this.colTplVersion = new System.Windows.Forms.ColumnHeader();
			this.colTplCompany = new System.Windows.Forms.ColumnHeader();
			this.colTplContact = new System.Windows.Forms.ColumnHeader();
			this.colTplID = new System.Windows.Forms.ColumnHeader();
			this.btnDeleteTpl = new System.Windows.Forms.Button();
			this.btnImportTpl = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.pnMenuImg = new System.Windows.Forms.Panel();
			this.lvImages = new System.Windows.Forms.ListView();
			this.colImgName = new System.Windows.Forms.ColumnHeader();
			this.colImgVersion = new System.Windows.Forms.ColumnHeader();
			this.colImgCompany = new System.Windows.Forms.ColumnHeader();
			this.colImgContact = new System.Windows.Forms.ColumnHeader();
			this.colImgID = new System.Windows.Forms.ColumnHeader();
			this.btnMenuImgDelete = new System.Windows.Forms.Button();
			this.btnMenuImgAdd = new System.Windows.Forms.Button();
			this.lblImportContainer = new System.Windows.Forms.Label();
			this.btnImportContainer = new System.Windows.Forms.Button();
			this.lblMenuImg = new System.Windows.Forms.Label();
			this.pnPlugins.SuspendLayout();
			this.pnAddins.SuspendLayout();
			this.pnRoot.SuspendLayout();
			this.pnTpl.SuspendLayout();
			this.pnMenuImg.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnImportPlugin
			// 
			this.btnImportPlugin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnImportPlugin.Location = new System.Drawing.Point(0, 294);
			this.btnImportPlugin.Name = "btnImportPlugin";
			this.btnImportPlugin.Size = new System.Drawing.Size(75, 23);
			this.btnImportPlugin.TabIndex = 1;
			this.btnImportPlugin.Text = "btnImportPlugin";
			this.btnImportPlugin.UseVisualStyleBackColor = true;
			this.btnImportPlugin.Click += new System.EventHandler(this.OnImportPlugins);
			// 
			// btnDeletePlugin
			// 
			this.btnDeletePlugin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnDeletePlugin.Location = new System.Drawing.Point(80, 294);
			this.btnDeletePlugin.Name = "btnDeletePlugin";
			this.btnDeletePlugin.Size = new System.Drawing.Size(75, 23);
			this.btnDeletePlugin.TabIndex = 2;
			this.btnDeletePlugin.Text = "btnDeletePlugin";
			this.btnDeletePlugin.UseVisualStyleBackColor = true;
			this.btnDeletePlugin.Click += new System.EventHandler(this.OnDeletePlugins);
			// 
			// tvMain
			// 
			this.tvMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
			this.tvMain.HideSelection = false;
			this.tvMain.Location = new System.Drawing.Point(8, 8);
			this.tvMain.Name = "tvMain";
			this.tvMain.Size = new System.Drawing.Size(168, 317);
			this.tvMain.TabIndex = 1;
			this.tvMain.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvMain_AfterSelect);
			// 
			// pnPlugins
			// 
			this.pnPlugins.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.pnPlugins.Controls.Add(this.lvPlugins);
			this.pnPlugins.Controls.Add(this.btnDeletePlugin);
			this.pnPlugins.Controls.Add(this.btnImportPlugin);
			this.pnPlugins.Location = new System.Drawing.Point(184, 8);
			this.pnPlugins.Name = "pnPlugins";
			this.pnPlugins.Size = new System.Drawing.Size(539, 317);
			this.pnPlugins.TabIndex = 3;
			this.pnPlugins.Visible = false;
			// 
			// lvPlugins
			// 
			this.lvPlugins.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lvPlugins.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colPluginName,
			this.colPluginVersion,
			this.colPluginCompany,
			this.colPluginContact,
			this.colPluginID});
			this.lvPlugins.FullRowSelect = true;
			this.lvPlugins.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
			this.lvPlugins.Location = new System.Drawing.Point(0, 0);
			this.lvPlugins.Name = "lvPlugins";
			this.lvPlugins.Size = new System.Drawing.Size(539, 285);
			this.lvPlugins.TabIndex = 3;
			this.lvPlugins.UseCompatibleStateImageBehavior = false;
			this.lvPlugins.View = System.Windows.Forms.View.Details;
			this.lvPlugins.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvPlugins_ItemSelectionChanged);
			// 
			// colPluginName
			// 
			this.colPluginName.Text = "colPluginName";
			this.colPluginName.Width = 120;
			// 
			// colPluginVersion
			// 
			this.colPluginVersion.Text = "colPluginVersion";
			this.colPluginVersion.Width = 100;
			// 
			// colPluginCompany
			// 
			this.colPluginCompany.Text = "colPluginCompany";
			this.colPluginCompany.Width = 100;
			// 
			// colPluginContact
			// 
			this.colPluginContact.Text = "colPluginContact";
			this.colPluginContact.Width = 90;
			// 
			// colPluginID
			// 
			this.colPluginID.Text = "colPluginID";
			this.colPluginID.Width = 80;
			// 
			// pnAddins
			// 
			this.pnAddins.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.pnAddins.Controls.Add(this.lvAddins);
			this.pnAddins.Controls.Add(this.btnDeleteAddin);
			this.pnAddins.Controls.Add(this.btnImportAddin);
			this.pnAddins.Location = new System.Drawing.Point(184, 8);
			this.pnAddins.Name = "pnAddins";
			this.pnAddins.Size = new System.Drawing.Size(539, 317);
			this.pnAddins.TabIndex = 3;
			this.pnAddins.Visible = false;
			// 
			// lvAddins
			// 
			this.lvAddins.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lvAddins.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colAddinName,
			this.colAddinVersion,
			this.colAddinCompany,
			this.colAddinContact,
			this.colAddinID});
			this.lvAddins.FullRowSelect = true;
			this.lvAddins.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
			this.lvAddins.Location = new System.Drawing.Point(0, 0);
			this.lvAddins.Name = "lvAddins";
			this.lvAddins.Size = new System.Drawing.Size(539, 285);
			this.lvAddins.TabIndex = 3;
			this.lvAddins.UseCompatibleStateImageBehavior = false;
			this.lvAddins.View = System.Windows.Forms.View.Details;
			this.lvAddins.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvAddins_ItemSelectionChanged);
			// 
			// colAddinName
			// 
			this.colAddinName.Text = "colPluginName";
			this.colAddinName.Width = 120;
			// 
			// colAddinVersion
			// 
			this.colAddinVersion.Text = "colPluginVersion";
			this.colAddinVersion.Width = 100;
			// 
			// colAddinCompany
			// 
			this.colAddinCompany.Text = "colPluginCompany";
			this.colAddinCompany.Width = 100;
			// 
			// colAddinContact
			// 
			this.colAddinContact.Text = "colPluginContact";
			this.colAddinContact.Width = 90;
			// 
			// colAddinID
			// 
			this.colAddinID.Text = "colPluginID";
			this.colAddinID.Width = 80;
			// 
			// btnImportAddin
			// 
			this.btnImportAddin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnImportAddin.Location = new System.Drawing.Point(0, 294);
			this.btnImportAddin.Name = "btnImportAddin";
			this.btnImportAddin.Size = new System.Drawing.Size(75, 23);
			this.btnImportAddin.TabIndex = 1;
			this.btnImportAddin.Text = "btnImportPlugin";
			this.btnImportAddin.UseVisualStyleBackColor = true;
			this.btnImportAddin.Click += new System.EventHandler(this.OnImportPlugins);
			// 
			// btnDeleteAddin
			// 
			this.btnDeleteAddin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnDeleteAddin.Location = new System.Drawing.Point(80, 294);
			this.btnDeleteAddin.Name = "btnDeleteAddin";
			this.btnDeleteAddin.Size = new System.Drawing.Size(75, 23);
			this.btnDeleteAddin.TabIndex = 2;
			this.btnDeleteAddin.Text = "btnDeletePlugin";
			this.btnDeleteAddin.UseVisualStyleBackColor = true;
			this.btnDeleteAddin.Click += new System.EventHandler(this.OnDeletePlugins);
			// 
			// pnRoot
			// 
			this.pnRoot.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.pnRoot.Controls.Add(this.lblRoot);
			this.pnRoot.Controls.Add(this.lblImportContainer);
			this.pnRoot.Controls.Add(this.btnImportContainer);
			this.pnRoot.Location = new System.Drawing.Point(184, 8);
			this.pnRoot.Name = "pnRoot";
			this.pnRoot.Size = new System.Drawing.Size(539, 317);
			this.pnRoot.TabIndex = 4;
			this.pnRoot.Visible = false;
			// 
			// lblRoot
			// 
			this.lblRoot.AutoSize = true;
			this.lblRoot.Location = new System.Drawing.Point(0, 0);
			this.lblRoot.Name = "lblRoot";
			this.lblRoot.Size = new System.Drawing.Size(40, 13);
			this.lblRoot.TabIndex = 0;
			this.lblRoot.Text = "lblRoot";
			// 
			// ofdPlugin
			// 
			this.ofdPlugin.DefaultExt = "*.zip";
			this.ofdPlugin.Filter = "*.zip|*.zip";
			// 
			// pnTpl
			// 
			this.pnTpl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.pnTpl.Controls.Add(this.lvTpl);
			this.pnTpl.Controls.Add(this.btnDeleteTpl);
			this.pnTpl.Controls.Add(this.btnImportTpl);
			this.pnTpl.Location = new System.Drawing.Point(184, 8);
			this.pnTpl.Name = "pnTpl";
			this.pnTpl.Size = new System.Drawing.Size(539, 317);
			this.pnTpl.TabIndex = 4;
			this.pnTpl.Visible = false;
			// 
			// lvTpl
			// 
			this.lvTpl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lvTpl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colTplName,
			this.colTplVersion,
			this.colTplCompany,
			this.colTplContact,
			this.colTplID});
			this.lvTpl.FullRowSelect = true;
			this.lvTpl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
			this.lvTpl.Location = new System.Drawing.Point(0, 0);
			this.lvTpl.Name = "lvTpl";
			this.lvTpl.Size = new System.Drawing.Size(539, 285);
			this.lvTpl.TabIndex = 6;
			this.lvTpl.UseCompatibleStateImageBehavior = false;
			this.lvTpl.View = System.Windows.Forms.View.Details;
			this.lvTpl.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvTpl_ItemSelectionChanged);
			// 
			// colTplName
			// 
			this.colTplName.Text = "colTplName";
			this.colTplName.Width = 120;
			// 
			// colTplVersion
			// 
			this.colTplVersion.Text = "colTplVersion";
			this.colTplVersion.Width = 100;
			// 
			// colTplCompany
			// 
			this.colTplCompany.Text = "colTplCompany";
			this.colTplCompany.Width = 100;
			// 
			// colTplContact
			// 
			this.colTplContact.Text = "colTplContact";
			this.colTplContact.Width = 90;
			// 
			// colTplID
			// 
			this.colTplID.Text = "colTplID";
			this.colTplID.Width = 80;
			// 
			// btnDeleteTpl
			// 
			this.btnDeleteTpl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnDeleteTpl.Location = new System.Drawing.Point(80, 294);
			this.btnDeleteTpl.Name = "btnDeleteTpl";
			this.btnDeleteTpl.Size = new System.Drawing.Size(75, 23);
			this.btnDeleteTpl.TabIndex = 5;
			this.btnDeleteTpl.Text = "btnDeleteTpl";
			this.btnDeleteTpl.UseVisualStyleBackColor = true;
			this.btnDeleteTpl.Click += new System.EventHandler(this.OnDeleteTemplates);
			// 
			// btnImportTpl
			// 
			this.btnImportTpl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnImportTpl.Location = new System.Drawing.Point(0, 294);
			this.btnImportTpl.Name = "btnImportTpl";
			this.btnImportTpl.Size = new System.Drawing.Size(75, 23);
			this.btnImportTpl.TabIndex = 4;
			this.btnImportTpl.Text = "btnImportTpl";
			this.btnImportTpl.UseVisualStyleBackColor = true;
			this.btnImportTpl.Click += new System.EventHandler(this.OnImportTemplates);
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.Location = new System.Drawing.Point(643, 336);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(80, 23);
			this.btnClose.TabIndex = 5;
			this.btnClose.Text = "btnClose";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// pnMenuImg
			// 
			this.pnMenuImg.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.pnMenuImg.Controls.Add(this.lvImages);
			this.pnMenuImg.Controls.Add(this.btnMenuImgDelete);
			this.pnMenuImg.Controls.Add(this.btnMenuImgAdd);
			this.pnMenuImg.Controls.Add(this.lblMenuImg);
			this.pnMenuImg.Location = new System.Drawing.Point(184, 8);
			this.pnMenuImg.Name = "pnMenuImg";
			this.pnMenuImg.Size = new System.Drawing.Size(539, 317);
			this.pnMenuImg.TabIndex = 6;
			this.pnMenuImg.Visible = false;
			// 
			// lvImages
			// 
			this.lvImages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lvImages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colImgName,
			this.colImgVersion,
			this.colImgCompany,
			this.colImgContact,
			this.colImgID});
			this.lvImages.FullRowSelect = true;
			this.lvImages.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
			this.lvImages.Location = new System.Drawing.Point(0, 0);
			this.lvImages.Name = "lvMenuImages";
			this.lvImages.Size = new System.Drawing.Size(539, 285);
			this.lvImages.TabIndex = 7;
			this.lvImages.UseCompatibleStateImageBehavior = false;
			this.lvImages.View = System.Windows.Forms.View.Details;
			this.lvImages.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvMenuImages_ItemSelectionChanged);
			// 
			// colImgName
			// 
			this.colImgName.Text = "colImgName";
			this.colImgName.Width = 120;
			// 
			// colImgVersion
			// 
			this.colImgVersion.Text = "colImgVersion";
			this.colImgVersion.Width = 100;
			// 
			// colImgCompany
			// 
			this.colImgCompany.Text = "colImgCompany";
			this.colImgCompany.Width = 100;
			// 
			// colImgContact
			// 
			this.colImgContact.Text = "colImgContact";
			this.colImgContact.Width = 90;
			// 
			// colImgID
			// 
			this.colImgID.Text = "colImgID";
			this.colImgID.Width = 80;
			// 
			// btnMenuImgDelete
			// 
			this.btnMenuImgDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnMenuImgDelete.Location = new System.Drawing.Point(80, 294);
			this.btnMenuImgDelete.Name = "btnMenuImgDelete";
			this.btnMenuImgDelete.Size = new System.Drawing.Size(75, 23);
			this.btnMenuImgDelete.TabIndex = 7;
			this.btnMenuImgDelete.Text = "btnMenuImgDelete";
			this.btnMenuImgDelete.UseVisualStyleBackColor = true;
			this.btnMenuImgDelete.Click += new System.EventHandler(this.OnDeleteSymbols);
			// 
			// btnMenuImgAdd
			// 
			this.btnMenuImgAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnMenuImgAdd.Location = new System.Drawing.Point(0, 294);
			this.btnMenuImgAdd.Name = "btnMenuImgAdd";
			this.btnMenuImgAdd.Size = new System.Drawing.Size(75, 23);
			this.btnMenuImgAdd.TabIndex = 6;
			this.btnMenuImgAdd.Text = "btnMenuImgAdd";
			this.btnMenuImgAdd.UseVisualStyleBackColor = true;
			this.btnMenuImgAdd.Click += new System.EventHandler(this.OnImportSymbols);
			// 
			// lblImportContainer
			// 
			this.lblImportContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblImportContainer.AutoSize = true;
			this.lblImportContainer.Location = new System.Drawing.Point(0, 276);
			this.lblImportContainer.Name = "bundle";
			this.lblImportContainer.Size = new System.Drawing.Size(40, 13);
			this.lblImportContainer.TabIndex = 1;
			this.lblImportContainer.Text = "Bundle";
			// 
			// btnImportContainer
			// 
			this.btnImportContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnImportContainer.Location = new System.Drawing.Point(0, 294);
			this.btnImportContainer.Name = "btnImportPlugin";
			this.btnImportContainer.Size = new System.Drawing.Size(75, 23);
			this.btnImportContainer.TabIndex = 6;
			this.btnImportContainer.Text = "btnImportPlugin";
			this.btnImportContainer.UseVisualStyleBackColor = true;
			this.btnImportContainer.Click += new System.EventHandler(this.OnImportContainer);
			// 
			// lblMenuImg
			// 
			this.lblMenuImg.AutoSize = true;
			this.lblMenuImg.Location = new System.Drawing.Point(0, 0);
			this.lblMenuImg.Name = "lblMenuImg";
			this.lblMenuImg.Size = new System.Drawing.Size(61, 13);
			this.lblMenuImg.TabIndex = 0;
			this.lblMenuImg.Text = "lblMenuImg";
			// 
			// FMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(732, 366);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.tvMain);
			this.Controls.Add(this.pnMenuImg);
			this.Controls.Add(this.pnRoot);
			this.Controls.Add(this.pnPlugins);
			this.Controls.Add(this.pnAddins);
			this.Controls.Add(this.pnTpl);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(720, 350);
			this.Name = "FMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "FSystem";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FMain_FormClosed);
			this.pnPlugins.ResumeLayout(false);
			this.pnAddins.ResumeLayout(false);
			this.pnRoot.ResumeLayout(false);
			this.pnRoot.PerformLayout();
			this.pnTpl.ResumeLayout(false);
			this.pnMenuImg.ResumeLayout(false);
			this.pnMenuImg.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Button btnDeletePlugin;
		private System.Windows.Forms.Button btnImportPlugin;
		private System.Windows.Forms.TreeView tvMain;
		private System.Windows.Forms.Panel pnPlugins;
		private System.Windows.Forms.ListView lvPlugins;
		private System.Windows.Forms.OpenFileDialog ofdPlugin;
		private System.Windows.Forms.ColumnHeader colPluginName;
		private System.Windows.Forms.ColumnHeader colPluginVersion;
		private System.Windows.Forms.ColumnHeader colPluginID;
		private System.Windows.Forms.Panel pnAddins;
		private System.Windows.Forms.ListView lvAddins;
		private System.Windows.Forms.ColumnHeader colAddinName;
		private System.Windows.Forms.ColumnHeader colAddinVersion;
		private System.Windows.Forms.ColumnHeader colAddinID;
		private System.Windows.Forms.ColumnHeader colAddinCompany;
		private System.Windows.Forms.ColumnHeader colAddinContact;
		private System.Windows.Forms.Button btnDeleteAddin;
		private System.Windows.Forms.Button btnImportAddin;
		private System.Windows.Forms.Panel pnRoot;
		private System.Windows.Forms.Panel pnTpl;
		private System.Windows.Forms.ListView lvTpl;
		private System.Windows.Forms.ColumnHeader colTplName;
		private System.Windows.Forms.ColumnHeader colTplVersion;
		private System.Windows.Forms.ColumnHeader colTplID;
		private System.Windows.Forms.Button btnDeleteTpl;
		private System.Windows.Forms.Button btnImportTpl;
		private System.Windows.Forms.Label lblRoot;
		private System.Windows.Forms.ColumnHeader colTplCompany;
		private System.Windows.Forms.ColumnHeader colTplContact;
		private System.Windows.Forms.ColumnHeader colPluginCompany;
		private System.Windows.Forms.ColumnHeader colPluginContact;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Panel pnMenuImg;
		private System.Windows.Forms.Label lblMenuImg;
		private System.Windows.Forms.Button btnMenuImgAdd;
		private System.Windows.Forms.Button btnMenuImgDelete;
		private System.Windows.Forms.ListView lvImages;
		private System.Windows.Forms.ColumnHeader colImgName;
		private System.Windows.Forms.ColumnHeader colImgVersion;
		private System.Windows.Forms.ColumnHeader colImgCompany;
		private System.Windows.Forms.ColumnHeader colImgContact;
		private System.Windows.Forms.ColumnHeader colImgID;
		private System.Windows.Forms.Button btnImportContainer;
		private System.Windows.Forms.Label lblImportContainer;
	}
}
