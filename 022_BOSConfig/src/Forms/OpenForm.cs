/*
 * Loads a saved configuration from a plain file or a .bosBackup zip archive and shows it in a
 * tree. From there the user can copy the selected node into the open configuration, or upload the
 * whole loaded configuration. Init must be called after construction: it stores the target
 * configuration, panel and current node, then loads and displays the file. Selecting a tree node
 * enables the Add, Merge and Replace buttons, and each of them opens an ImportForm with that node.
 * Upload hands the loaded configuration to a SaveFormStatus dialog and closes this form
 * afterwards.
 */
using BOSCommon.Helpers;
using BOSCommon.Interfaces;
using DorroFen;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace BOSConfig.Forms;

using BOSConfig.Editors.Common.Config.Controls;
using BOSConfig.Editors.Common.Config.Helpers;
using BOSCommon.Data;
using BOSCommon.Node.Common;
using BOSCommon.Node.Attributes;
using BOSConfig.Properties;
using TelvaZo.Helpers;
using UICommon.Editors;
using BOSCommon.Helpers;

public partial class OpenForm : Form {
	ConfigPanel mConfigForm;
	/// <summary>
	/// Configuration read from the file; it is reset to null at the start of each load and stays
	/// null when no configuration stream is found.
	/// </summary>
	public NodeHost NewConfiguration;
	/// <summary>
	/// Open configuration that Add, Merge and Replace write into, and whose ID Upload compares
	/// against.
	/// </summary>
	NodeHost mConfiguration;
	NodeHost mCurrentNode;
	string mPath;

	public OpenForm() {
		InitializeComponent();
		// Restores the saved window bounds; ImportForm_FormClosing stores them again.
		AppDataStorage.ApplyFormBounds(this);
	}

	/// <summary>
	/// The fields are assigned before the load because RestoreConfiguration passes mConfigForm to
	/// NewConfiguration.Init and ShowConfig.
	/// </summary>
	public void Init(string path, ConfigPanel configForm, NodeHost configuration, NodeHost currentNode) {
		mCurrentNode = currentNode;
		mConfiguration = configuration;
		mConfigForm = configForm;
		mPath = path;
		RestoreConfiguration(mPath);
	}

	private void ImportForm_Load(object sender, EventArgs e) {

	}

	private void RestoreConfiguration(string fileName) {
		try {
			NewConfiguration = null;
			// Only an exact, case-sensitive .bosBackup extension is read as a zip; any other file
			// is read as a raw configuration stream.
			if (Path.GetExtension(fileName) == ".bosBackup") {
				using (ZipArchive archive = ZipFile.OpenRead(fileName)) {
					// SingleOrDefault yields null when the entry is absent, which leads to the
					// error message below. It throws when the name occurs twice, and the catch
					// reports that as a corrupted file.
					var item = archive.Entries.SingleOrDefault(entry => entry.FullName == "Building/Configuration.bin");
					if (item != null) {
						using (var stream = item.Open()) {
							NewConfiguration = ConfigurationHelper.LoadFromStream(stream, false);
						}
					}
				}
			} else {
				using (var stream = File.OpenRead(fileName)) {
					NewConfiguration = ConfigurationHelper.LoadFromStream(stream, false);
				}
			}

			if (NewConfiguration == null) {
				MessageBox.Show(this, "Error opening configuration.");
				return;
			}
			// Init runs before the media lookup and the display, so FilesHost and the tree work on
			// the initialised configuration.
			NewConfiguration.Init(mConfigForm);

			// Upload is offered only when the loaded root is named Building.
			toolStripUpload.Visible = NewConfiguration.Name == "Building";

			// Copy media resources.
			if (Path.GetExtension(fileName) == ".bosBackup") {
				using (ZipArchive archive = ZipFile.OpenRead(fileName)) {
					// The archive is opened a second time to copy media. Each file entry maps to a
					// FilesHost node by stripping the prefix and turning slashes into backslashes,
					// e.g. Building/Media/img/a.png becomes img\a.png. Directory entries and paths
					// with no matching node are skipped.
					foreach (var item in archive.Entries.Where(entry => entry.FullName.StartsWith("Building/Media/"))) {
						string fileRelPath = item.FullName.Replace("Building/Media/", "");
						if (!item.FullName.EndsWith('/')) {
							var node = NewConfiguration.FilesHost.GetNode(fileRelPath.Replace("/", "\\"));
							if (node != null) {
								using (var stream = item.Open()) {
									node.SetMediaUploadFile(stream);
								}
							}
						}
					}
				}
			}

			ShowConfig();
		} catch (Exception ex) {
			MessageBox.Show(this, "Error opening configuration '" + fileName + "'. Configuration file is corrupted. " + ex.Message + " Stack trace: " + ex.StackTrace, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}

	public void ShowConfig() {
		if (NewConfiguration != null) {
			nodeTreeViewSource.Nodes.Clear();
			nodeTreeViewSource.ShowConfiguration(mConfigForm, NewConfiguration);
		}
	}

	private void treeView1_AfterSelect(object sender, TreeViewEventArgs e) {
		toolStripButtonMerge.Enabled = false;
		toolStripButtonAdd.Enabled = false;
		toolStripButtonReplace.Enabled = false;
		NodeHost treeSelectedNode;

		treeSelectedNode = (NodeHost)nodeTreeViewSource.SelectedNode.Tag;

		// All three buttons stay disabled for a node whose main node is a Building at depth 0 or
		// 1. Deeper nodes and other types enable Merge and Replace, and also Add unless the node
		// sits directly under its GeneralHost.
		if (treeSelectedNode.MainNode.NodeObjectType != "DorroFen.Building, DorroFen" || treeSelectedNode.Depth > 1) {
			if (treeSelectedNode.GeneralHost == null || treeSelectedNode.Parent != treeSelectedNode.GeneralHost) {
				toolStripButtonAdd.Enabled = true;
			}
			toolStripButtonMerge.Enabled = true;
			toolStripButtonReplace.Enabled = true;
		}
	}

	public void HideUnsupportedNodes(TreeNode treeNode, List<string> compatibleTypes) {
		// Children are visited last to first, so removing one does not shift the indices still to
		// visit. They are visited before the parent, so a parent left childless can be removed
		// too. For example, an unsupported folder whose only child is unsupported loses the child
		// and then itself, while one with a supported child stays.
		for (int i = treeNode.Nodes.Count - 1; i >= 0; i--) {
			TreeNode subNode = treeNode.Nodes[i];
			HideUnsupportedNodes(subNode, compatibleTypes);
		}
		if (!compatibleTypes.Contains(((NodeHost)treeNode.Tag).NodeObjectType) && treeNode.Nodes.Count == 0) {
			treeNode.Remove();
		}
	}

	private void toolStripButtonAdd_Click(object sender, EventArgs e) {
		using ImportForm dialog = new();
		dialog.InitAdd((NodeHost)nodeTreeViewSource.SelectedNode.Tag, mConfiguration, mCurrentNode);
		dialog.ShowDialog();
	}

	private void buttonMerge_Click(object sender, EventArgs e) {
		using ImportForm dialog = new();
		dialog.InitMerge((NodeHost)nodeTreeViewSource.SelectedNode.Tag, mConfiguration, mCurrentNode);
		dialog.ShowDialog();
	}

	private void toolStripButtonReplace_Click(object sender, EventArgs e) {
		using ImportForm dialog = new();
		dialog.InitReplace((NodeHost)nodeTreeViewSource.SelectedNode.Tag, mConfiguration, mCurrentNode);
		dialog.ShowDialog();
	}

	private void toolStripButtonUpload_Click(object sender, EventArgs e) {
		//Uploads new building

		var result = MessageBox.Show(this, "Upload will replace the current configuration on server. Are you sure you want to proceed?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
		if (result == DialogResult.No) {
			return;
		}
		// For a configuration from another building, the admin names are gathered and every user's
		// password is set to Pass, both in the settings and on the User object, before the second
		// prompt. Declining that prompt leaves those changes in NewConfiguration.
		if (NewConfiguration.ID != mConfiguration.ID) {
			var admins = "";
			foreach (NodeHost subnode in NewConfiguration.GetSubnodes("DorroFen.User, DorroFen")) {
				string username = "";
				// Username is read in its own pass, so it is known when Privileges is checked
				// whatever the order of the settings.
				foreach (NodeSettingData setting in subnode.NodeObject.NodeSettings) {
					if (setting.Name == "Username") {
						username = (string)setting.Value;
					}
				}
				foreach (NodeSettingData setting in subnode.NodeObject.NodeSettings) {
					if (setting.Name == "Privileges" && (UserType)setting.Value == UserType.Admin) {
						admins += "\"" + username + "\"; ";
					}
				}
				foreach (NodeSettingData setting in subnode.NodeObject.NodeSettings) {
					if (setting.Name == "Password") {
						setting.Value = "Pass";
					}
				}
				((User)subnode.NodeObject).Password = "Pass";
			}
			// Removes the trailing separator, e.g. "a"; "b";  becomes "a"; "b".
			admins = admins.TrimEnd(' ').TrimEnd(';');
			result = MessageBox.Show(this, "You have selected a configuration form a different building. Configuration will be accessible with administrator account(s): " + admins + ". All user passwords will be reset to \"Pass\". Are you sure you want to proceed?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
			if (result == DialogResult.No) {
				return;
			}
		}
		using SaveFormStatus statusForm = new(mConfigForm);
		statusForm.Upload(NewConfiguration);
		statusForm.ShowDialog();
		Close();
	}

	private void ImportForm_FormClosing(object sender, FormClosingEventArgs e) {
		AppDataStorage.SaveFormBounds(this);
	}
}
