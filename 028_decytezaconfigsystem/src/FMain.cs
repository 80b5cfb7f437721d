/*
 * Drives the system window: a tree selects which of five panels is shown, and four list views
 * mirror what the add-on managers hold. The constructor builds the controls and gives each list
 * its own comparer and the shared column-click handler. It then translates the texts, builds the
 * tree and fills the lists from AddonManager. Import handlers pass the chosen files to a manager
 * and feed the returned state flags through UpdateLists and UpdateList, which add, refresh or
 * report each add-on. Delete handlers go through RemoveAddon, which drops a row only after its
 * manager confirms the deletion. Every list edit detaches the item sorter and is wrapped in
 * BeginUpdate/EndUpdate.
 */
namespace de.cyteza.config_system
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Windows.Forms;

	using de.cyteza.config_lib;
	using de.cyteza.config_lib.Addons;
	using de.cyteza.config_lib.Core.Extension;
	using System.Collections;

	/// <summary>
	/// システムウィンドウです。
	/// </summary>
	public partial class FMain : Form
	{
		#region コンストラクタ

		/// <summary>
		/// 新しいインスタンスを初期化します。
		/// </summary>
		public FMain()
		{
			// InitializeComponent has to run first because it creates the controls and wires
			// AfterSelect, which InitTree relies on so that selecting the start node already shows
			// its panel.
			this.InitializeComponent();
			this.AdditionalComponentInitialization();

			CTranslate.Lng.TranslateForm(this, "system");

			this.Text += " " + Program.ProjectInfo.InfoVersion;

			// The tree is built before the lists are filled, so the chosen panel is already
			// visible while its list is still empty; Init then fills all four lists.
			this.InitTree();
			this.Init();
		}

		#endregion コンストラクタ

		/// <summary>
		/// 追加コンポーネントの初期化イベントです。
		/// </summary>
		private void AdditionalComponentInitialization()
		{
			//ListViewの並び替えを実行する
			this.lvPlugins.ListViewItemSorter = new ListViewAddonComparer();
			// Each list gets its own comparer instance, so every list keeps its own sort column
			// and direction.
			this.lvTpl.ListViewItemSorter = new ListViewAddonComparer();
			this.lvImages.ListViewItemSorter = new ListViewAddonComparer();
			this.lvAddins.ListViewItemSorter = new ListViewAddonComparer();

			//ListViewのカラムクリックイベントを追加する
			this.lvPlugins.ColumnClick += new ColumnClickEventHandler(this.OnColumnClick);
			// All four lists share one handler, which finds the clicked list through the event
			// sender.
			this.lvTpl.ColumnClick += new ColumnClickEventHandler(this.OnColumnClick);
			this.lvImages.ColumnClick += new ColumnClickEventHandler(this.OnColumnClick);
			this.lvAddins.ColumnClick += new ColumnClickEventHandler(this.OnColumnClick);
		}

		/// <summary>
		/// ツリーを初期化します。
		/// </summary>
		public void InitTree()
		{
			//ノード：ルート
			var root = new TreeNode(CTranslate.Lng.Translate("#system.root"));
			// The Tag integers are the panel ids that ShowPanel reads: 0 root, 1 plugins, 2
			// templates, 3 menu images, 4 add-ins. They do not follow the order of the nodes in
			// the tree.
			root.Tag = 0;

			//ノード：コントローラ・プラグイン
			var plugins = root.Nodes.Add(CTranslate.Lng.Translate("#system.plugintpl"));
			plugins.Tag = 1;

			//ノード：アドインパッケージ
			var addins = root.Nodes.Add(CTranslate.Lng.Translate("#addins"));
			addins.Tag = 4;

			//ノード：デバイステンプレート
			var tpls = root.Nodes.Add(CTranslate.Lng.Translate("#system.devicetpl"));
			tpls.Tag = 2;

			//ノード：メニュー画像
			var menuimg = root.Nodes.Add(CTranslate.Lng.Translate("#system.menuimg"));
			menuimg.Tag = 3;

			root.Expand();

			// The root joins the TreeView only after its children exist, and the start selection
			// below is made only after that, since SelectedNode has to point at a node that is in
			// the tree.
			this.tvMain.Nodes.Add(root);

			#region InitSelection

			// CConfig.SystemStartNode picks the first node: "HST" templates, "HSP" plugins, "HSM"
			// menu images, "ADN" add-ins. Any other value selects nothing here and is handled by
			// the fallback below. Each assignment raises AfterSelect, which shows the matching
			// panel.
			switch (CConfig.SystemStartNode)
			{
				case "HST":
					if (this.tvMain.SelectedNode != tpls)
						this.tvMain.SelectedNode = tpls;
					break;

				case "HSP":
					if (this.tvMain.SelectedNode != plugins)
						this.tvMain.SelectedNode = plugins;
					break;

				case "HSM":
					if (this.tvMain.SelectedNode != menuimg)
						this.tvMain.SelectedNode = menuimg;
					break;

				case "ADN":
					if (this.tvMain.SelectedNode != addins)
						this.tvMain.SelectedNode = addins;
					break;

				default:
					break;
			}

			// Reached with SelectedNode still null when the start code is unknown, so the root
			// node and its panel are shown.
			if (this.tvMain.SelectedNode == null)
				this.tvMain.SelectedNode = root;

			#endregion InitSelection
		}

		/// <summary>
		/// 各一覧をプラグインマネージャの情報で初期化します。
		/// </summary>
		public void Init()
		{
			//プラグイン一覧を初期化する
			AddonManager.PlugIns.Init(CConfig.PluginPath, AddonType.PlugIn);
			// Each manager is reloaded from its configured folder before any list is refilled, so
			// the lists show exactly what was just loaded.
			AddonManager.Templates.Init(CConfig.TemplatePath, AddonType.Template);
			AddonManager.Symbols.Init(CConfig.ClientPath, AddonType.Symbols);

			//プラグイン一覧
			this.lvPlugins.BeginUpdate();
			try
			{
				this.lvPlugins.Items.Clear();
				// Plugins and add-ins come from the same PlugIns.Items list: entries with no
				// Package go to lvPlugins here, and entries with a Package go to lvAddins in the
				// second loop.
				for (int i = 0; i < AddonManager.PlugIns.Items.Count; i++)
				{
					Addon item = AddonManager.PlugIns.Items[i];
					if (item.Package == null)
					{
						this.AddAddon(this.lvPlugins, item);
					}
				}
				// The header icon is set after filling, so it shows the comparer's current column
				// and direction.
				this.InitSortIcon(this.lvPlugins);
			}
			finally
			{
				this.lvPlugins.EndUpdate();
			}

			//アドイン一覧
			this.lvAddins.BeginUpdate();
			try
			{
				this.lvAddins.Items.Clear();
				for (int i = 0; i < AddonManager.PlugIns.Items.Count; i++)
				{
					Addon item = AddonManager.PlugIns.Items[i];
					if (item.Package != null)
					{
						this.AddAddon(this.lvAddins, item);
					}
				}
				this.InitSortIcon(this.lvAddins);
			}
			finally
			{
				this.lvAddins.EndUpdate();
			}

			//テンプレート一覧
			this.lvTpl.BeginUpdate();
			try
			{
				this.lvTpl.Items.Clear();
				for (int i = 0; i < AddonManager.Templates.Items.Count; i++)
				{
					Addon item = AddonManager.Templates.Items[i];
					this.AddAddon(this.lvTpl, item);
				}
				this.InitSortIcon(this.lvTpl);
			}
			finally
			{
				this.lvTpl.EndUpdate();
			}

			//シンボル一覧
			this.lvImages.BeginUpdate();
			try
			{
				this.lvImages.Items.Clear();
				for (int i = 0; i < AddonManager.Symbols.Items.Count; i++)
				{
					Addon item = AddonManager.Symbols.Items[i];
					this.AddAddon(this.lvImages, item);
				}
				this.InitSortIcon(this.lvImages);
			}
			finally
			{
				this.lvImages.EndUpdate();
			}
		}

		/// <summary>
		/// 現在のソートの状態をヘッダに反映します。
		/// </summary>
		/// <param name="listView">The ListView.</param>
		private void InitSortIcon(ListView listView)
		{
			// A list whose sorter is not a ListViewAddonComparer gets no sort icon.
			ListViewAddonComparer comparer = listView.ListViewItemSorter as ListViewAddonComparer;
			if (comparer != null)
			{
				listView.SetSortIcon(comparer.Column, comparer.Reverse ? SortOrder.Descending : SortOrder.Ascending);
			}
		}

		#region イベント

		/// <summary>
		/// 最初のメニュークリック時の処理を行います。
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="args">イベントデータ</param>
		private void tvMain_AfterSelect(object sender, TreeViewEventArgs args)
		{
			int id = 0;
			if (args.Node != null && args.Node.Tag != null)
			{
				// InitTree stores the Tags as int. A node with no Tag, or no node at all, falls
				// back to id 0 and shows the root panel.
				id = (int)args.Node.Tag;
			}
			ShowPanel(id);
		}

		/// <summary>
		/// Addonを新規追加します。並び順を考慮して挿入位置を選定します。
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="addon">追加するAddon</param>
		private void AddAddon(ListView sender, Addon addon)
		{
			// The sorter is saved and removed while the row is built, then put back in finally
			// even if building the row throws, so the list keeps its sort settings.
			var backup = sender.ListViewItemSorter;
			try
			{
				sender.BeginUpdate();
				sender.ListViewItemSorter = null;

				// The columns are filled in the order of the designer's headers: name, version,
				// manufacturer, contact, internal ID. The Addon itself goes into Tag, which
				// RefreshAddon, RemoveAddon and the menu-image selection handler read later.
				ListViewItem lvi = sender.Items.Add(addon.Name);
				lvi.SubItems.Add(addon.VersionInfo);
				lvi.SubItems.Add(addon.Manufacturer);
				lvi.SubItems.Add(addon.Contact);
				lvi.SubItems.Add(addon.InternalID);
				lvi.Tag = addon;
			}
			finally
			{
				sender.ListViewItemSorter = backup;
				sender.EndUpdate();
			}
		}

		/// <summary>
		/// Addonを再構築します。並び順を考慮して挿入位置を選定します。
		/// </summary>
		/// <param name="sender">送信者。</param>
		/// <param name="addon">リフレッシュするAddon。</param>
		private void RefreshAddon(ListView sender, Addon addon)
		{
			var backup = sender.ListViewItemSorter;
			try
			{
				sender.BeginUpdate();
				sender.ListViewItemSorter = null;

				for (int i = 0; i < sender.Items.Count; i++)
				{
					ListViewItem lvi = sender.Items[i];
					// Rows are matched by the InternalID of the Addon in their Tag. Only the first
					// matching row is updated, and its Tag keeps the old Addon object; if no row
					// matches, nothing changes.
					if ((lvi.Tag as Addon).InternalID.Equals(addon.InternalID) && lvi.SubItems.Count >= 3)
					{
						lvi.Text = addon.Name;
						lvi.SubItems[1].Text = addon.VersionInfo;
						lvi.SubItems[2].Text = addon.Manufacturer;
						lvi.SubItems[3].Text = addon.Contact;
						lvi.SubItems[ListViewAddonComparer.AddonIDColumn].Text = addon.InternalID;
						return;
					}
				}
			}
			finally
			{
				sender.ListViewItemSorter = backup;
				sender.EndUpdate();
			}
		}

		/// <summary>
		/// Addonマネージャーから、該当リストから選択中のアドオンを削除します。
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="manager">で移行するマネージャー</param>
		private void RemoveAddon(ListView sender, AddonManager manager)
		{
			// With nothing selected, the method returns without touching the cursor, the sorter or
			// the list.
			if (sender.SelectedItems.Count > 0)
			{
				Cursor old = this.Cursor;
				IComparer backup = sender.ListViewItemSorter;
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					sender.BeginUpdate();

					sender.ListViewItemSorter = null;

					//物理削除に成功したやつは無効化
					for (int i = 0; i < sender.SelectedItems.Count; i++)
					{
						ListViewItem lvi = sender.SelectedItems[i];
						if (lvi.Tag != null && lvi.Tag is Addon)
						{
							// The manager decides for each add-on: a cleared Tag marks a row whose
							// deletion succeeded, while a row where Delete returned false keeps
							// its Tag and stays in the list.
							if (manager.Delete((Addon)lvi.Tag))
							{
								lvi.Tag = null;
							}
						}
					}

					//無効化したやつは削除
					List<ListViewItem> tmps = new List<ListViewItem>();
					for (int i = 0; i < sender.SelectedItems.Count; i++)
					{
						if (sender.SelectedItems[i].Tag == null)
						{
							tmps.Add(sender.SelectedItems[i]);
						}
					}
					for (int i = 0; i < tmps.Count; i++)
					{
						sender.Items.Remove(tmps[i]);
					}
					tmps.Clear();
				}
				finally
				{
					sender.ListViewItemSorter = backup;
					sender.EndUpdate();
					// The wait cursor set through Cursor.Current is replaced by the form's own
					// cursor captured at the start.
					Cursor.Current = old;
				}
			}
		}

		/// <summary>
		/// AddonManagerからAddonListを更新します。
		/// </summary>
		/// <param name="addons">中身のListにAddon、値として、[0]:IsExists, [1]:IsMatch, [2]:HasError をもったKey:Valuesを期待する</param>
		private void UpdateLists(IDictionary<Addon, bool[]> addons)
		{
			foreach (KeyValuePair<Addon, bool[]> pair in addons)
			{
				// The match is on the exact runtime type, not on inheritance, so an add-on whose
				// type derives from one of these matches no branch and is skipped.
				var type = pair.Key.GetType();
				if (type == typeof(AddonProxy))
				{
					this.UpdateList(null, pair.Key, pair.Value);
				}
				else if (type == typeof(PluginPackage))
				{
					this.UpdateList(this.lvPlugins, pair.Key, pair.Value);
				}
				else if (type == typeof(CDeviceTemplate))
				{
					this.UpdateList(this.lvTpl, pair.Key, pair.Value);
				}
				else if (type == typeof(SymbolsPackage))
				{
					this.UpdateList(this.lvImages, pair.Key, pair.Value);
				}
			}
		}

		/// <summary>
		/// リストアイテムを更新します。
		/// </summary>
		/// <param name="sender">更新先リスト</param>
		/// <param name="addon">対象のAddon</param>
		/// <param name="state">更新状態</param>
		private void UpdateList(ListView sender, Addon addon, bool[] state)
		{
			// The order of the checks matters. An error is reported and nothing else happens; a
			// non-existing add-on is added; an existing one with a matching internal ID refreshes
			// its row; an existing one whose ID differs changes nothing. Example:
			// {false,false,false} adds a row, {true,true,false} refreshes it, {true,false,true}
			// only shows the error.
			bool isExists = state[0];   //新規の場合、True
			bool isMatch = state[1];    //内部IDが一致する場合、True
			bool hasError = state[2];   //読み込みエラーがある場合、True

			#region if statement

			//エラーが出たものは警告
			if (hasError)
			{
				this.DisplayError(addon);
				return;
			}

			//新規の場合
			if (!isExists)
			{
				this.AddAddon(sender, addon);
				return;
			}

			//内部IDが一致する場合
			if (isMatch)
			{
				this.RefreshAddon(sender, addon);
				return;
			}

			#endregion if statement
		}

		/// <summary>
		/// 読み込みエラーが発生した場合のメッセージを表示します。
		/// </summary>
		private void DisplayError(Addon addon)
		{
			//同じアドオン名を所持していて、かつ内部IDが異なる場合、エラーを表示します
			string caption = CTranslate.Lng.Translate("#system.wincaption");
			// The message is the translated import error, a line break, then the file path in
			// double quotes, e.g. the error text, newline, "C:\pkg\a.hsp".
			string message = string.Format("{1}{0}\"{2}\"", Environment.NewLine, CTranslate.Lng.Translate("#error.plugins.import"), addon.FilePath);

			// The message is written to the error log before the modal box is shown, so it is
			// logged even while the box is still open.
			CLog.Error.LogFile(message);
			MessageBox.Show(this, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}

		/// <summary>
		/// 指定したIDの画面パネルを表示します。
		/// </summary>
		/// <param name="id">IDまたはNull。</param>
		private void ShowPanel(int id)
		{
			// Exactly one panel is visible for ids 0 to 4; any other id hides all of them.
			this.pnRoot.Visible = (id == 0);
			this.pnPlugins.Visible = (id == 1);
			this.pnTpl.Visible = (id == 2);
			this.pnMenuImg.Visible = (id == 3);
			this.pnAddins.Visible = (id == 4);

			// After a panel switch all delete buttons start disabled, and only a selection change
			// in a list enables its button again.
			this.btnDeletePlugin.Enabled = false;
			this.btnDeleteAddin.Enabled = false;
			this.btnDeleteTpl.Enabled = false;
			this.btnMenuImgDelete.Enabled = false;
		}

		/// <summary>
		/// プラグイン一覧のアイテム選択時での処理を行います。
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="args">イベントデータ</param>
		private void lvPlugins_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs args)
		{
			// The button follows the item whose selection just changed: selecting an item enables
			// it, and deselecting any item disables it.
			this.btnDeletePlugin.Enabled = args.IsSelected;
		}

		/// <summary>
		/// アドイン一覧のアイテム選択時での処理を行います。
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="args">イベントデータ</param>
		private void lvAddins_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs args)
		{
			this.btnDeleteAddin.Enabled = args.IsSelected;
		}

		/// <summary>
		/// テンプレート一覧のアイテム選択時での処理を行います。
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="args">イベントデータ</param>
		private void lvTpl_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs args)
		{
			this.btnDeleteTpl.Enabled = args.IsSelected;
		}

		/// <summary>
		/// メニュー画像のアイテム選択時での処理を行います。
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="args">イベントデータ</param>
		private void lvMenuImages_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs args)
		{
			var v = args.IsSelected;

			if (v)
			{
				Addon addon = args.Item.Tag as Addon;
				if (addon != null)
				{
					// A menu-image entry can be deleted only when its InternalID matches
					// Addon.PackageIDRegex; a selected item with no Addon in its Tag keeps the
					// plain selection state.
					v = Addon.PackageIDRegex.IsMatch(addon.InternalID);
				}
			}

			this.btnMenuImgDelete.Enabled = v;

		}

		/// <summary>
		/// [ImportPackage]ボタン押下時の処理を行います。
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="args">イベントデータ</param>
		private void OnImportContainer(object sender, EventArgs args)
		{
			// The filter holds a single entry, "<translated label>|*.hsb". The import handlers all
			// share ofdPlugin, so each one sets the filter again on every call.
			this.ofdPlugin.Filter = CTranslate.Lng.Translate("#system.bundle") + "|*" + @".hsb";
			this.ofdPlugin.DefaultExt = "*" + @".hsb";
			this.ofdPlugin.Multiselect = true;

			if (this.ofdPlugin.ShowDialog() == DialogResult.OK)
			{
				string s = string.Empty;
				var fnames = this.ofdPlugin.FileNames;
				if ((fnames != null) && (fnames.Length > 0))
				{
					Cursor old = this.Cursor;
					try
					{
						Cursor.Current = Cursors.WaitCursor;
						// Files are imported and shown one at a time. An exception stops the
						// remaining files, and finally still restores the cursor.
						for (int i = 0; i < fnames.Length; i++)
						{
							s = fnames[i];
							// ImportContainer returns a dictionary of add-ons with their state
							// flags, and UpdateLists sends each one to the list that matches its
							// type.
							var ret = AddonManager.Containers.ImportContainer(s);
							this.UpdateLists(ret);
						}
					}
					finally
					{
						Cursor.Current = old;
					}
				}
			}
		}

		/// <summary>
		/// [ImportPackage]ボタン押下時の処理を行います。
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="args">イベントデータ</param>
		private void OnImportSymbols(object sender, EventArgs args)
		{
			this.ofdPlugin.Filter = CTranslate.Lng.Translate("#system.menuimg") + "|*" + @".hsm";
			this.ofdPlugin.DefaultExt = "*" + @".hsm";
			this.ofdPlugin.Multiselect = true;

			if (this.ofdPlugin.ShowDialog() == DialogResult.OK)
			{
				string s = string.Empty;
				var fnames = this.ofdPlugin.FileNames;
				if ((fnames != null) && (fnames.Length > 0))
				{
					Cursor old = this.Cursor;
					try
					{
						Cursor.Current = Cursors.WaitCursor;
						for (int i = 0; i < fnames.Length; i++)
						{
							s = fnames[i];
							bool[] infos = null;
							// ImportPackage returns one add-on and fills its flags [exists, match,
							// error] through the out parameter, which go straight to UpdateList
							// for the menu-image list.
							Addon addon = AddonManager.Symbols.ImportPackage(s, out infos);
							if (addon != null) this.UpdateList(lvImages, addon, infos);
						}
					}
					finally
					{
						Cursor.Current = old;
					}
				}
			}
		}

		/// <summary>
		/// メニュー画像削除ボタン押下時の処理を行います。
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="args">イベントデータ</param>
		private void OnDeleteSymbols(object sender, EventArgs args)
		{
			this.RemoveAddon(this.lvImages, AddonManager.Symbols);
		}

		/// <summary>
		/// [ImportPackage]ボタン押下時の処理を行います。
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="args">イベントデータ</param>
		private void OnImportPlugins(object sender, EventArgs args)
		{
			// Two patterns joined by ";" let one filter entry show both .hsp and .hxw files.
			this.ofdPlugin.Filter = CTranslate.Lng.Translate("#qplugin.tpl") + "|*" + @".hsp" + ";*" + @".hxw";
			this.ofdPlugin.DefaultExt = "*" + @".hsp";
			this.ofdPlugin.Multiselect = true;

			if (this.ofdPlugin.ShowDialog() == DialogResult.OK)
			{
				string s = string.Empty;
				var fnames = this.ofdPlugin.FileNames;
				if ((fnames != null) && (fnames.Length > 0))
				{
					Cursor old = this.Cursor;
					try
					{
						Cursor.Current = Cursors.WaitCursor;
						for (int i = 0; i < fnames.Length; i++)
						{
							s = fnames[i];
							bool[] infos = null;
							Addon addon = AddonManager.PlugIns.ImportPackage(s, out infos);
							if (addon != null) this.UpdateList(lvPlugins, addon, infos);
						}
					}
					finally
					{
						Cursor.Current = old;
					}
				}
			}
		}

		/// <summary>
		/// [DeletePlugin]ボタン押下時の処理を行います。
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="args">イベントデータ</param>
		private void OnDeletePlugins(object sender, EventArgs args)
		{
			this.RemoveAddon(this.lvPlugins, AddonManager.PlugIns);
		}

		/// <summary>
		/// [ImportPackage]ボタン押下時の処理を行います。
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="args">イベントデータ</param>
		private void OnImportTemplates(object sender, EventArgs args)
		{
			this.ofdPlugin.Filter = CTranslate.Lng.Translate("#qtpl.name") + "|*" + @".hst";
			this.ofdPlugin.DefaultExt = "*" + @".hst";
			this.ofdPlugin.Multiselect = true;

			if (this.ofdPlugin.ShowDialog() == DialogResult.OK)
			{
				string s = string.Empty;
				var fnames = this.ofdPlugin.FileNames;
				if ((fnames != null) && (fnames.Length > 0))
				{
					Cursor old = this.Cursor;
					try
					{
						Cursor.Current = Cursors.WaitCursor;
						for (int i = 0; i < fnames.Length; i++)
						{
							s = fnames[i];
							bool[] state = null;
							// The returned dictionary goes through UpdateLists, so one template
							// file can update several lists, depending on the type of each add-on
							// it yields.
							var ret = AddonManager.Templates.ImportTemplate(s, out state);
							this.UpdateLists(ret);
						}
					}
					finally
					{
						Cursor.Current = old;
					}
				}
			}
		}

		/// <summary>
		/// [DeleteTemplate]ボタン押下時の処理を行います。
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="args">イベントデータ</param>
		private void OnDeleteTemplates(object sender, EventArgs args)
		{
			this.RemoveAddon(this.lvTpl, AddonManager.Templates);
		}

		/// <summary>
		/// なんらかのListView上でカラムヘッダがクリックされた時のイベント
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="args">イベントデータ</param>
		private void OnColumnClick(object sender, ColumnClickEventArgs args)
		{
			ListView list = sender as ListView;
			if(list != null)
			{
				ListViewAddonComparer listViewItemSorter = list.ListViewItemSorter as ListViewAddonComparer;
				if (listViewItemSorter != null)
				{
					try
					{
						// The clicked column index is handed to the comparer, and the icon is
						// drawn from its Reverse flag as read after that assignment; Sort then
						// reorders the rows with the comparer.
						listViewItemSorter.Column = args.Column;
						list.SetSortIcon(listViewItemSorter.Column, listViewItemSorter.Reverse ? SortOrder.Descending : SortOrder.Ascending);

						list.BeginUpdate();
						list.Sort();
					}
					finally
					{
						list.EndUpdate();
					}
				}
			}
		}

		/// <summary>
		/// [Close]ボタン押下時の処理を行います。
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="args">イベントデータ</param>
		private void btnClose_Click(object sender, EventArgs args)
		{
			// Close raises FormClosed, which removes the temporary folder.
			this.Close();
		}

		private void FMain_FormClosed(object sender, FormClosedEventArgs args)
		{
			// The "quadconfig" folder under the user's temp path is deleted with everything in it.
			// If it does not exist nothing happens, and a file still in use makes Directory.Delete
			// throw.
			string path = Path.Combine(Path.GetTempPath(), "quadconfig");
			if (Directory.Exists(path))
			{
				Directory.Delete(path, true);
			}
		}

		#endregion イベント
	}
}
