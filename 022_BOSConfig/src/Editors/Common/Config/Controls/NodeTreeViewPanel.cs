/*
 * Shows a tree below a tool strip in a one-column, two-row table. The strip has four icon buttons
 * and a search box. The buttons expand or collapse the whole tree, or only the nodes found
 * selected by walking every level. Each keystroke in the search box restarts a 500 ms timer, so
 * the search runs only once typing pauses. The tick clears all highlights, collects every node
 * whose text contains the typed text ignoring case, reveals and colours those matches, and selects
 * the first one. Resizing the panel stretches the search box across the strip beyond the buttons.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using UICommon.Editors;

namespace BOSConfig.Editors.Common.Config.Controls
{
	public class NodeTreeViewPanel : TableLayoutPanel
	{
		public NodeTreeView TreeView;
		private ToolStrip mToolStrip;
		private ToolStripButtonSvg mExpandAllButton;
		private ToolStripButtonSvg mCollapseAllButton;
		private ToolStripButtonSvg mExpandSelectedButton;
		private ToolStripButtonSvg mCollapseSelectedButton;
		private ToolStripTextBox mSearchTextBox;
		private Timer mSearchTimer;

		/// <summary>
		/// Starting width of the search box, kept until the first resize sets it from the panel
		/// width.
		/// </summary>
		private const int MinSearchBoxWidth = 50;

		public NodeTreeViewPanel()
		{
			InitializeComponents();
			SizeChanged += Table_SizeChanged;
		}

		private void InitializeComponents()
		{
			// HideSelection is off so the selected match stays highlighted while focus is in the
			// search box.
			TreeView = new NodeTreeView
			{
				Dock              = DockStyle.Fill,
				EnableEdit        = false,
				HideSelection     = false,
				ImageIndex        = 0,
				ItemHeight        = 18,
				LicenseError      = false,
				Local             = false,
			};

			mToolStrip = new ToolStrip
			{
				Dock              = DockStyle.Top,
				GripStyle         = ToolStripGripStyle.Hidden,
				BackColor         = Color.White,
				RenderMode        = ToolStripRenderMode.System,
			};

			mExpandAllButton      = CreateToolStripButton("ExpandAll",   "Expand all",     ExpandAllNodes);
			mCollapseAllButton    = CreateToolStripButton("CollapseAll", "Collapse all",   CollapseAllNodes);
			mExpandSelectedButton = CreateToolStripButton("Expand",      "Expand",         ExpandSelectedNodes);
			mCollapseSelectedButton = CreateToolStripButton("Collapse",  "Collapse",       CollapseSelectedNodes);

			// AutoSize is off so the widths set here and in Table_SizeChanged take effect.
			mSearchTextBox = new ToolStripTextBox
			{
				BorderStyle       = BorderStyle.None,
				Padding           = new Padding(3, 0, 3, 0),
				AutoSize          = false,
				Width             = MinSearchBoxWidth
			};
			mSearchTextBox.TextChanged += SearchTextChanged;
			mSearchTextBox.BackColor  = Color.WhiteSmoke;

			mToolStrip.Items.Add(mExpandAllButton);
			mToolStrip.Items.Add(mCollapseAllButton);
			mToolStrip.Items.Add(mExpandSelectedButton);
			mToolStrip.Items.Add(mCollapseSelectedButton);
			mToolStrip.Items.Add(mSearchTextBox);

			ColumnCount = 1;
			RowCount = 2;
			Dock = DockStyle.Fill;
			// The tree goes in row 1 and the strip in row 0, so the strip sits above the tree.
			Controls.Add(TreeView, 0, 1);
			Controls.Add(mToolStrip, 0, 0);

			mSearchTimer = new Timer
			{
				Interval = 500
			};
			mSearchTimer.Tick += SearchTimerTick;
		}

		private ToolStripButtonSvg CreateToolStripButton(string image, string text, EventHandler clickHandler)
		{
			var button = new ToolStripButtonSvg
			{
				DisplayStyle      = ToolStripItemDisplayStyle.Image,
				ImageSvg          = image,
				Text              = text,
			};
			button.Click += clickHandler;

			return button;
		}

		private void ExpandAllNodes(object sender, EventArgs e)
		{
			TreeView.ExpandAll();
			if (TreeView.Nodes.Count == 0)
				return;
			// Selecting the first root brings the top of the tree into view.
			TreeView.SelectedNode = TreeView.Nodes[0];
		}

		private void CollapseAllNodes(object sender, EventArgs e)
		{
			TreeView.CollapseAll();
			if (TreeView.Nodes.Count == 0)
				return;
			TreeView.SelectedNode = TreeView.Nodes[0];
			// After collapsing everything, the first root is opened again so its children stay
			// visible.
			TreeView.SelectedNode.Expand();
		}

		private void ExpandSelectedNodes(object sender, EventArgs e)
		{
			foreach (var node in SelectedNodes())
				node.ExpandAll();
		}

		private void CollapseSelectedNodes(object sender, EventArgs e)
		{
			foreach (var node in SelectedNodes())
				node.Collapse();
		}

		private IEnumerable<TreeNode> SelectedNodes()
		{
			foreach (var res in SelectedNodesRecursive(TreeView.Nodes))
				yield return res;
		}

		/// <summary>
		/// Depth-first and pre-order, so a parent is yielded before any of its descendants.
		/// </summary>
		private IEnumerable<TreeNode> SelectedNodesRecursive(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.IsSelected)
					yield return node;

				foreach (var res in SelectedNodesRecursive(node.Nodes))
					yield return res;
			}
		}

		private void SearchTextChanged(object sender, EventArgs e)
		{
			// Restarting the timer pushes the search back on every keystroke, so typing "fan"
			// quickly runs one search, 500 ms after the "n".
			mSearchTimer.Stop();
			mSearchTimer.Start();
		}

		private void SearchTimerTick(object sender, EventArgs e)
		{
			// Stopping makes each pause run the search once instead of repeating every 500 ms.
			mSearchTimer.Stop();

			ResetNodeColors(TreeView.Nodes);

			string searchText = mSearchTextBox.Text.ToLower();

			List<TreeNode> resultNodes = new List<TreeNode>();
			SearchAndExpandTreeNodes(TreeView.Nodes, searchText, resultNodes);

			// An empty string is contained in every text, so all nodes were collected, but the
			// empty box only clears highlights.
			if (string.IsNullOrEmpty(searchText))
				return;

			for (int i = 0; i < resultNodes.Count; i++)
			{
				TreeNode node = resultNodes[i];
				// The first match in pre-order is selected, which scrolls it into view.
				if (i == 0)
				{
					TreeView.SelectedNode = node;
				}
				node.BackColor = Color.FromArgb(255, 250, 197, 28);
			}

			TreeView.Invalidate();
		}

		private void SearchAndExpandTreeNodes(TreeNodeCollection nodes, string searchText,
			ICollection<TreeNode> resultNodes)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Text.Contains(searchText, StringComparison.OrdinalIgnoreCase))
				{
					resultNodes.Add(node);
					// Guards against an empty search expanding every node's ancestors, which would
					// open the whole tree.
					if (!string.IsNullOrEmpty(searchText))
					{
						ExpandParents(node);
					}
				}

				if (node.Nodes.Count > 0)
				{
					SearchAndExpandTreeNodes(node.Nodes, searchText, resultNodes);
				}
			}
		}

		private void ExpandParents(TreeNode node)
		{
			// Climbs to the root, expanding each ancestor so the match becomes visible.
			for (TreeNode parent = node.Parent; parent != null; parent = parent.Parent)
			{
				parent.Expand();
			}
		}

		private void ResetNodeColors(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				node.BackColor = SystemColors.Window;
				if (node.Nodes.Count > 0)
				{
					ResetNodeColors(node.Nodes);
				}
			}
		}

		private void Table_SizeChanged(object sender, EventArgs e)
		{
			const int buttonSpacing = 5;

			// The expand-all button's width is used for all four buttons; for example, a 300 px
			// panel with 23 px buttons gives 300 - 92 - 5 = 203 px.
			mSearchTextBox.Width = Width - 4 * mExpandAllButton.Width - buttonSpacing;
		}
	}
}
