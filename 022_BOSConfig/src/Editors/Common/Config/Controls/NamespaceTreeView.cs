/*
 * Builds and paints a tree of object types that starts from the building type. Each node's Tag
 * holds the NodeTypeInfo that NamespaceBrowser returns for its type, and its children are the
 * sub-object types it may contain, added recursively. Panel node types also get every control type
 * as a ControlTypeInfo leaf. Types flagged as in development are left out unless development mode
 * is on. ShowConfiguration must run first: it stores the config that supplies icons and only
 * switches to owner drawing once the tree is built. Double-clicks are passed on through an event,
 * and SelectNodeWithType finds a node by its type string.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BOSCommon;
using BOSCommon.Helpers.Namespace;
using BOSCommon.Interfaces;
using BOSCommon.NameSpace;
using BOSConfig.Editors.Common.Config.Helpers;

namespace BOSConfig.Editors.Common.Config.Controls;

public class NamespaceTreeView : TreeView
{
    private System.Windows.Forms.ImageList mImageList1;
    private IContainer components;

    /// <summary>
    /// Raised with the tree's own sender and arguments whenever a node is double-clicked.
    /// </summary>
    public event EventHandler<TreeNodeMouseClickEventArgs> OnDeviceTreeviewDoubleClicked;

    public bool EnableEdit { get; set; }

    /// <summary>
    /// Set by ShowConfiguration and read while the tree is built to filter out in-development
    /// types.
    /// </summary>
    private bool mInDevelopment;

    /// <summary>
    /// Supplies icons during painting; it stays null until ShowConfiguration is called.
    /// </summary>
    private IConfig mConfig;

    public NamespaceTreeView()
    {
        InitializeComponent();

        NodeMouseDoubleClick += DeviceTreeView_DoubleClick;
    }

    private void DeviceTreeView_DoubleClick(object sender, TreeNodeMouseClickEventArgs e)
    {
        OnDeviceTreeviewDoubleClicked?.Invoke(sender, e);
    }

    protected override void OnDrawNode(DrawTreeNodeEventArgs e)
    {
        try
        {
            // Skip invisible nodes
            if (!e.Node.IsVisible)
                return;

            // A node with no font or colour of its own falls back to the tree's font and colour.
            Font nodeFont = e.Node.NodeFont ?? e.Node.TreeView.Font;
            Color fore = e.Node.ForeColor;

            if (fore == Color.Empty)
                fore = e.Node.TreeView.ForeColor;

            // WordBreak lets long text wrap inside the node bounds.
            TextFormatFlags flags = TextFormatFlags.WordBreak | TextFormatFlags.VerticalCenter;

            if (e.Node == e.Node.TreeView.SelectedNode)
            {
                fore = SystemColors.HighlightText;
                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
                TextRenderer.DrawText(e.Graphics, e.Node.Text, nodeFont, e.Bounds, fore, flags);
            }
            else
            {
                e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);
                TextRenderer.DrawText(e.Graphics, e.Node.Text, nodeFont, e.Bounds, fore, flags);
            }

            // A failure while fetching or drawing an icon is swallowed here, so the text already
            // drawn stays.
            try
            {
                Image image = null;
                if (e.Node.Tag is NodeTypeInfo nodeTypeInfo)
                {
                    // Icons are requested at row height so they fit the square drawn next to the
                    // text.
                    image = mConfig.GetIcon(nodeTypeInfo.Icon, e.Bounds.Height);
                }
                if (e.Node.Tag is ControlTypeInfo controlTypeInfo)
                {
                    image = mConfig.GetIcon(controlTypeInfo.Icon, e.Bounds.Height);
                }

                // The icon square is as wide as the row is high and sits just left of the text
                // with a 1-pixel gap; with Left 40 and Height 18 it covers x 21 to 38. It is
                // cleared first so the default image-list picture does not show through.
                e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds.Left - e.Bounds.Height - 1, e.Bounds.Top, e.Bounds.Height, e.Bounds.Height);
                if (image != null)
                {
                    e.Graphics.DrawImage(image, e.Bounds.Left - e.Bounds.Height - 1, e.Bounds.Top, e.Bounds.Height, e.Bounds.Height);
                }
            }
            catch (Exception)
            {
            }
        }
        catch (Exception)
        {
        }
    }

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(NamespaceTreeView));
        mImageList1 = new System.Windows.Forms.ImageList(components);
        SuspendLayout();

        // 
        // mImageList1
        // 
        mImageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mImageList1.ImageStream")));
        mImageList1.TransparentColor = System.Drawing.Color.Transparent;
        mImageList1.Images.SetKeyName(0, "Blank.png");

        AllowDrop = true;
        HideSelection = false;
        ImageIndex = 0;
        ImageList = mImageList1;
        ItemHeight = 18;
        LineColor = Color.Black;
        SelectedImageIndex = 0;

        ResumeLayout(false);
    }

    public void ShowConfiguration(IConfig nb, bool inDevelopment)
    {
        mInDevelopment = inDevelopment;
        mConfig = nb;

        // The sorter is set before Sorted is turned on, so nodes are ordered by NamespaceSorter as
        // they are added.
        TreeViewNodeSorter = new NamespaceSorter();
        Sorted = true;

        Nodes.Clear();

        TreeNode root = new TreeNode();
        // The root is built from an assembly-qualified type name in the form "type, assembly".
        ConstructTreeFromDeviceHolder("DorroFen.Building, DorroFen", root);
        Nodes.Add(root);
        Nodes[0].Expand();
        // Owner drawing starts only here, once mConfig is set and all nodes have tags.
        DrawMode = TreeViewDrawMode.OwnerDrawAll;
    }

    public void ConstructTreeFromDeviceHolder(string type, TreeNode parentNode)
    {
        NodeTypeInfo nodeTypeInfo = NamespaceBrowser.GetNodeTypeInfo(type);
        // The Tag's Type is what SelectNodeWithType later compares against.
        parentNode.Tag = nodeTypeInfo;
        parentNode.Text = nodeTypeInfo.DisplayName;

        var items = NamespaceBrowser.GetAvailableSubObjectsWithFirstType(type);

        foreach (var idesc in items)
        {
            // A child is skipped only when development mode is off and the child is flagged in
            // development; both sides of the single & are always evaluated.
            if (!(mInDevelopment == false & idesc.InDevelopment)) // add not in development ios, "not" operation
            {
                TreeNode node = new TreeNode();
                parentNode.Nodes.Add(node);
                // Each child is filled by the same method, so the tree depth follows how types
                // contain one another.
                ConstructTreeFromDeviceHolder(idesc.Type, node);
            }
        }

        // A substring match, so any type whose name contains "PanelNode" gets the control leaves.
        if (nodeTypeInfo.Type.Contains("PanelNode"))
        {
            foreach (var cdesc in NamespaceBrowser.Controls)
            {
                if (!(mInDevelopment == false & cdesc.InDevelopment)) // add not in development ios, "not" operation
                {
                    // Control nodes are leaves: their tag and text are set directly, with no
                    // further recursion.
                    TreeNode node = new TreeNode() { Tag = cdesc, Text = cdesc.DisplayName };
                    parentNode.Nodes.Add(node);
                }
            }
        }
    }


    public void SelectNodeWithType(string type)
    {
        // Cleared first, so when no node matches, nothing is left selected.
        SelectedNode = null;
        foreach (TreeNode node in Nodes)
        {
            // First level nodes
            if (((NodeTypeInfo)node.Tag).Type == type)
            {
                SelectedNode = node;
                SelectedNode.Expand();
                return;
            }

            // Each root's subtree is searched after the root itself has been checked.
            SelectSubNodeWithObject(node, type);
            if (SelectedNode != null)
                return;
        }
    }

    public void SelectSubNodeWithObject(TreeNode node, string type)
    {
        foreach (TreeNode subNode in node.Nodes)
        {
            // Node types and control types are both matched on their Type string, searching depth
            // first.
            if (subNode.Tag is NodeTypeInfo info && info.Type == type)
            {
                SelectedNode = subNode;
                SelectedNode.Expand();
                return;
            }
            
            if (subNode.Tag is ControlTypeInfo cInfo && cInfo.Type == type)
            {
                SelectedNode = subNode;
                SelectedNode.Expand();
                return;
            }

            SelectSubNodeWithObject(subNode, type);
            if (SelectedNode != null && (SelectedNode.Tag is NodeTypeInfo sInfo && sInfo.Type == type || SelectedNode.Tag is ControlTypeInfo sCInfo && sCInfo.Type == type))
                return;
        }
    }
}
