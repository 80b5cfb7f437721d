/*
 * Shows a hierarchy of NodeHost objects as a WinForms tree, owner-draws each node with an icon,
 * colour swatch or media image plus error and notification badges, and, once EnableEditMode has
 * been called, lets the user add, rename, copy, paste, cut, delete, reorder and drag nodes through
 * a context menu and its shortcut keys. A tree is built by ShowConfiguration,
 * ShowConfigurationSubNodes, ShowConfigurationClone or UpdateDevicesStyle; these set Config and
 * the root host and switch on owner drawing, so one of them must run before drawing or menu
 * commands rely on Config. Structural edits (add, paste, delete, move, drop) change the NodeHost
 * model first, then call RefreshSubNodes to rebuild the affected branch from the model and
 * SelectPath to reselect the node by its path, so TreeNode objects are rebuilt rather than
 * patched. OnAfterSelect recomputes which commands are allowed for the selected node, and
 * GoBack/GoFwd replay a selection history kept in an UndoBuffer.
 */
using BOSCommon;
using BOSCommon.Config.Helpers;
using BOSCommon.Data;
using BOSCommon.Drawing;
using BOSCommon.Helpers;
using BOSCommon.Helpers.Namespace;
using BOSCommon.Interfaces;
using BOSCommon.Log.Undo;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.References.Common;
using BOSConfig.Editors.Common.Config.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using static System.Windows.Forms.TreeView;

namespace BOSConfig.Editors.Common.Config.Controls
{
    /// <summary>
    /// TreeView whose TreeNode.Tag values are NodeHost objects; nearly every method casts Tag to
    /// NodeHost, so any node added from outside must carry a NodeHost in its Tag.
    /// </summary>
    public class NodeTreeView : TreeView
    {
        #region Fields

        /// <summary>
        /// Lock object for the four Move methods; being static, it is shared by every NodeTreeView
        /// instance, so moves in different trees are serialized against one another too.
        /// </summary>
        private static readonly object _nodesAreBeingMoved = new object ();

        /// <summary>
        /// Filter that TreeNodeContainsCompatibleType consults; it is set only by
        /// UpdateDevicesStyle, so the filtering there depends on that assignment happening before
        /// HideUnsupportedNodes runs.
        /// </summary>
        private ShowFilter mShowTaskInputProperties;
        /// <summary>
        /// Set by GoBack and GoFwd just before they change the selection; the next
        /// RefreshNavigation call sees it, skips recording that jump as a new history entry, and
        /// clears it.
        /// </summary>
        private bool mNavigating;
        /// <summary>
        /// Selection history: RefreshNavigation pushes entries with Do, GoBack walks it with Undo
        /// and GoFwd with Redo.
        /// </summary>
        private UndoBuffer mNavigation;
        /// <summary>
        /// Depth limit for ConstructTreeFromDeviceHolderLoop; zero or a negative value means no
        /// limit, otherwise nodes at this Level get their text and tag but no children.
        /// </summary>
        public int MaxDepth;

        #endregion Fields

        #region Events

        /// <summary>
        /// Native SendMessage, used by DragScroll to scroll the tree while an item is dragged near
        /// its top or bottom edge.
        /// </summary>
        [DllImport ("user32.dll")]
        private static extern int SendMessage (IntPtr hWnd, int wMsg, int wParam, int lParam);

        /// <summary>
        /// Raised from NodeMouseDoubleClick with the original sender and event arguments passed
        /// through unchanged.
        /// </summary>
        public event EventHandler <TreeNodeMouseClickEventArgs> OnDeviceTreeviewDoubleClicked;

        public event NodeDeletedEventHandler NodeDeleted;

        public delegate void NodeDeletedEventHandler (object sender);

        #endregion Events

        #region Properties

        /// <summary>
        /// Rename permission for the selected node, recomputed in OnAfterSelect and checked both by
        /// RenameNode and again in OnAfterLabelEdit.
        /// </summary>
        private bool EditEnabled;
        /// <summary>
        /// The public permission flags below are recomputed by OnAfterSelect for the selected node
        /// and mirrored into the matching context menu items' Enabled state.
        /// </summary>
        public bool AddEnabled;
        public bool PasteEnabled;
        public bool DeleteEnabled;
        public bool MoveEnabled;
        /// <summary>
        /// Root host of the displayed tree; DeleteNode reads its UsersHost to check that an enabled
        /// administrator would remain.
        /// </summary>
        private NodeHost mConfiguration;

        private ContextMenuStrip toolStripRightClickTree;
        private UICommon.Controls.ToolStripMenuItemSvg toolStripMenuAdd;
        private UICommon.Controls.ToolStripMenuItemSvg toolStripMenuDelete;
        private UICommon.Controls.ToolStripMenuItemSvg toolStripMenuRename;
        private ToolStripSeparator toolStripSeparator6;
        private UICommon.Controls.ToolStripMenuItemSvg toolStripMenuCopy;
        private UICommon.Controls.ToolStripMenuItemSvg toolStripMenuPaste;
        private UICommon.Controls.ToolStripMenuItemSvg toolStripMenuCut;
        private UICommon.Controls.ToolStripMenuItemSvg toolStripMenuMoveTop;
        private UICommon.Controls.ToolStripMenuItemSvg toolStripMenuMoveUp;
        private UICommon.Controls.ToolStripMenuItemSvg toolStripMenuMoveDown;
        private UICommon.Controls.ToolStripMenuItemSvg toolStripMenuMoveBottom;
        private ToolStripSeparator toolStripSeparator1;
        private ImageList imageList1;
        private System.ComponentModel.IContainer components;
        private UICommon.Controls.ToolStripMenuItemSvg toolStripMenuItemEditValues;
        private UICommon.Controls.ToolStripMenuItemSvg toolStripMenuItemEditSettings;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private UICommon.Controls.ToolStripMenuItemSvg toolStripMenuItemExport;
        private UICommon.Controls.ToolStripMenuItemSvg toolStripMenuItemImport;
        private ToolStripSeparator toolStripSeparator4;
        private UICommon.Controls.ToolStripMenuItemSvg toolStripMenuItemUndo;
        private UICommon.Controls.ToolStripMenuItemSvg toolStripMenuItemRedo;
        private ToolStripSeparator toolStripSeparator5;
        private UICommon.Controls.ToolStripMenuItemSvg toolStripMenuItemSvgHelp;
        private UICommon.Controls.ToolStripMenuItemSvg toolStripMenuItemFunctions;
        private IConfig Config { get; set; }
        /// <summary>
        /// Set by EnableEditMode; ShowConfiguration copies it into LabelEdit, and OnDrawNode draws
        /// the red error badges only while it is true.
        /// </summary>
        public bool EnableEdit { get; set; }
        /// <summary>
        /// When this or NewUpdates is true, OnDrawNode puts a yellow notification badge on nodes of
        /// the building object type.
        /// </summary>
        public bool LicenseError { get; set; }
        public bool NewUpdates { get; set; }

        public bool Local { get; set; }

        /// <summary>
        /// Builds the designer controls, starts an empty navigation history, and turns on buffered
        /// painting; editing handlers are attached later by EnableEditMode.
        /// </summary>
        public NodeTreeView ()
        {
            InitializeComponent ();
            NodeMouseDoubleClick += DeviceTreeView_DoubleClick;
            mNavigation = new UndoBuffer ();

            // Double buffering together with AllPaintingInWmPaint paints each frame off-screen in
            // a single pass, which reduces flicker from the owner-drawn nodes and badges.
            DoubleBuffered = true;

            SetStyle (ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle (ControlStyles.AllPaintingInWmPaint, true);
            UpdateStyles ();
        }

        /// <summary>
        /// Forwards the tree's NodeMouseDoubleClick to OnDeviceTreeviewDoubleClicked; when nobody
        /// has subscribed, the double click is ignored.
        /// </summary>
        private void DeviceTreeView_DoubleClick (object sender, TreeNodeMouseClickEventArgs e)
        {
            if (this.OnDeviceTreeviewDoubleClicked != null)
            {
                this.OnDeviceTreeviewDoubleClicked (sender, e);
            }
        }

        /// <summary>
        /// Scroll if outside the treeview boundaries
        /// </summary>
        private void DragScroll (object sender, DragEventArgs e)
        {
            // Cursor.Position is in screen coordinates, so it is converted to client coordinates
            // before being compared with the control's Height.
            Point point = PointToClient (Cursor.Position);
            // A 20-pixel band at each edge triggers scrolling: with Height 300, a cursor at Y 285
            // (285 + 20 > 300) sends wParam 1, a cursor at Y 10 sends wParam 0, and anything in
            // between sends nothing.
            if ((point.Y + 20) > Height)
            {
                SendMessage (Handle, 277, 1, 0);
            }
            else if (point.Y < 20)
            {
                SendMessage (Handle, 277, 0, 0);
            }
        }

        /// <summary>
        /// Owner draws the label area of each node (DrawMode is switched to OwnerDrawText by the
        /// Show* methods), then paints into the square of side Bounds.Height just left of the
        /// label, where the tree draws the node image, and finally overlays badges; any exception
        /// is swallowed so one bad node cannot break painting of the rest.
        /// </summary>
        protected override void OnDrawNode (DrawTreeNodeEventArgs e)
        {
            try
            {
                // Nodes inside a collapsed parent are skipped, so collapsed branches cost no
                // drawing.
                if (e.Node.IsVisible)
                {
                    // The node's own font and fore colour win; Color.Empty means the node has no
                    // colour of its own, so the tree's colour is used.
                    Font font = e.Node.NodeFont ?? e.Node.TreeView!.Font;
                    Color color = e.Node.ForeColor;
                    if (color == Color.Empty)
                    {
                        color = e.Node.TreeView.ForeColor;
                    }

                    // WordBreak lets a long label wrap inside e.Bounds instead of being cut at the
                    // edge.
                    TextFormatFlags textFormat = TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak;
                    string? text = e.Node.Text;


                    // The selected node always gets the system highlight background and text
                    // colour, overriding any custom back colour the node has.
                    if (e.Node == e.Node.TreeView.SelectedNode)
                    {
                        color = SystemColors.HighlightText;

                        e.Graphics.FillRectangle (SystemBrushes.Highlight, e.Bounds);
                        TextRenderer.DrawText (e.Graphics, text, font, e.Bounds, color, textFormat);

                    }
                    else
                    {
                        // Only this exact ARGB back colour is painted; any other node BackColor is
                        // replaced by the window background, so a node's back colour shows only
                        // when it equals this value.
                        if (e.Node.BackColor == Color.FromArgb (255, 250, 197, 28))
                            using (var backBrush = new SolidBrush (Color.FromArgb (255, 250, 197, 28)))
                                e.Graphics.FillRectangle (backBrush, e.Bounds);
                        else
                            e.Graphics.FillRectangle (SystemBrushes.Window, e.Bounds);

                        TextRenderer.DrawText (e.Graphics, text, font, e.Bounds, color, textFormat);
                    }

                    // Clears the image square first, so the colour swatch, media image or icon
                    // drawn below does not overlap what was there before; with Bounds.Left 40 and
                    // Height 18 the square spans X 21 to 38.
                    e.Graphics.FillRectangle (SystemBrushes.Window, e.Bounds.Left - e.Bounds.Height - 1, e.Bounds.Top, e.Bounds.Height, e.Bounds.Height);

                    if (e.Node.Tag is NodeHost configNode)
                    {
                        // Nodes of the system colour template type show their colour as a filled
                        // square instead of an icon; if GetColor returns null the square is left
                        // blank.
                        if (configNode.NodeObjectType == "DorroFen.Template.SystemColor, DorroFen")
                        {
                            var nodeColour = configNode.GetColor ();

                            if (nodeColour != null)
                            {
                                Color colour = nodeColour.ToWindowsColor ();
                                using var colourBrush = new SolidBrush (colour);
                                e.Graphics.FillRectangle (colourBrush, e.Bounds.Left - e.Bounds.Height - 1, e.Bounds.Top, e.Bounds.Height, e.Bounds.Height);
                            }
                        }
                        else if (configNode.MediaFile != null)
                        {
                            // Nodes carrying a media file show a thumbnail built by Config at the
                            // row height, which requires Config to have been set by one of the
                            // Show* methods.
                            Image image = Config.GetImageFromArray (configNode.MediaFile, configNode.Name, e.Bounds.Height);

                            e.Graphics.DrawImage (image, e.Bounds.Left - e.Bounds.Height - 1, e.Bounds.Top, e.Bounds.Height, e.Bounds.Height);

                        }
                        else
                        {
                            // Remaining nodes use the icon their host returns for the row height;
                            // no icon leaves the square blank.
                            Image? image = configNode.GetIcon (e.Bounds.Height);

                            if (image != null)
                            {
                                e.Graphics.DrawImage (image, e.Bounds.Left - e.Bounds.Height - 1, e.Bounds.Top, e.Bounds.Height, e.Bounds.Height);
                            }
                        }

                        // The notification badge is drawn over the image square, so it hides part
                        // of the icon on building nodes.
                        if (LicenseError || NewUpdates)
                        {
                            if (configNode.NodeObjectType == "DorroFen.Building, DorroFen")
                            {
                                DrawNotificationCircle (e);
                            }
                        }

                        if (this.EnableEdit)
                        {
                            if (configNode.GetErrorNotificationCount () > 0)
                            {
                                // A node with errors shows the badge only while collapsed, or
                                // while its own references are in error; an expanded node whose
                                // errors lie in its children relies on those children showing
                                // their own badges.
                                if (e.Node.IsExpanded == false || configNode.ReferencesInError.Count > 0)
                                {
                                    // The badge circle is inset 6 pixels from the row height and
                                    // starts 3 pixels left of the image square; with Left 40, Top
                                    // 0 and Height 18 it is a 12 by 12 circle at (19, 6).
                                    Rectangle ErrorRectangle = new Rectangle (e.Bounds.Left - e.Bounds.Height - 3, e.Bounds.Top + 6, e.Bounds.Height - 6, e.Bounds.Height - 6);
                                    using var errorBrush = new SolidBrush (Color.Red);
                                    using var errorFont = new Font ("Arial", 8);
                                    e.Graphics.FillEllipse (errorBrush, ErrorRectangle);
                                    TextFormatFlags format = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
                                    using StringFormat stringFormat = new StringFormat ();
                                    stringFormat.Alignment = StringAlignment.Center;

                                    // The text rectangle is moved 2 pixels right of the circle
                                    // before the mark is centred in it, so with the example above
                                    // the mark is centred in X 21 to 33.
                                    ErrorRectangle.X = ErrorRectangle.Left + 2;
                                    TextRenderer.DrawText (e.Graphics, "!", errorFont, ErrorRectangle, Color.White, format);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Draws a yellow circle with a black mark at the same position and size as the red error
        /// badge in OnDrawNode, so if both apply on one node the error badge is drawn over the
        /// notification badge.
        /// </summary>
        private void DrawNotificationCircle (DrawTreeNodeEventArgs e)
        {
            Rectangle ErrorRectangle = new Rectangle (e.Bounds.Left - e.Bounds.Height - 3, e.Bounds.Top + 6, e.Bounds.Height - 6, e.Bounds.Height - 6);
            using var notificationBrush = new SolidBrush (Color.Yellow);
            using var notificationFont = new Font ("Arial", 8);
            e.Graphics.FillEllipse (notificationBrush, ErrorRectangle);
            TextFormatFlags format = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
            using StringFormat stringFormat = new StringFormat ();
            stringFormat.Alignment = StringAlignment.Center;

            ErrorRectangle.X = ErrorRectangle.Left + 2;
            TextRenderer.DrawText (e.Graphics, "!", notificationFont, ErrorRectangle, Color.Black, format);
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Designer-style setup: creates the context menu with its items, separators and shortcut
        /// keys, loads the image list from resources, and sets the tree's own properties; the menu
        /// is built here but attached only by EnableEditMode.
        /// </summary>
        private void InitializeComponent ()
        {
            components = new Container ();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (NodeTreeView));
            toolStripRightClickTree = new ContextMenuStrip (components);
            toolStripMenuAdd = new UICommon.Controls.ToolStripMenuItemSvg ();
            toolStripMenuDelete = new UICommon.Controls.ToolStripMenuItemSvg ();
            toolStripMenuRename = new UICommon.Controls.ToolStripMenuItemSvg ();
            toolStripSeparator1 = new ToolStripSeparator ();
            toolStripMenuCopy = new UICommon.Controls.ToolStripMenuItemSvg ();
            toolStripMenuPaste = new UICommon.Controls.ToolStripMenuItemSvg ();
            toolStripMenuCut = new UICommon.Controls.ToolStripMenuItemSvg ();
            toolStripSeparator6 = new ToolStripSeparator ();
            toolStripMenuMoveTop = new UICommon.Controls.ToolStripMenuItemSvg ();
            toolStripMenuMoveUp = new UICommon.Controls.ToolStripMenuItemSvg ();
            toolStripMenuMoveDown = new UICommon.Controls.ToolStripMenuItemSvg ();
            toolStripMenuMoveBottom = new UICommon.Controls.ToolStripMenuItemSvg ();
            toolStripSeparator4 = new ToolStripSeparator ();
            toolStripMenuItemUndo = new UICommon.Controls.ToolStripMenuItemSvg ();
            toolStripMenuItemRedo = new UICommon.Controls.ToolStripMenuItemSvg ();
            toolStripSeparator2 = new ToolStripSeparator ();
            toolStripMenuItemExport = new UICommon.Controls.ToolStripMenuItemSvg ();
            toolStripMenuItemImport = new UICommon.Controls.ToolStripMenuItemSvg ();
            toolStripSeparator3 = new ToolStripSeparator ();
            toolStripMenuItemEditValues = new UICommon.Controls.ToolStripMenuItemSvg ();
            toolStripMenuItemEditSettings = new UICommon.Controls.ToolStripMenuItemSvg ();
            toolStripMenuItemFunctions = new UICommon.Controls.ToolStripMenuItemSvg ();
            toolStripSeparator5 = new ToolStripSeparator ();
            toolStripMenuItemSvgHelp = new UICommon.Controls.ToolStripMenuItemSvg ();
            imageList1 = new ImageList (components);
            // Layout is suspended while items are configured and resumed at the end, so the menu
            // lays itself out once.
            toolStripRightClickTree.SuspendLayout ();
            SuspendLayout ();
            // 
            // toolStripRightClickTree
            // 
            toolStripRightClickTree.ImageScalingSize = new Size (24, 24);
            // The order of this array is the order in which items and separators appear in the
            // context menu.
            toolStripRightClickTree.Items.AddRange (new ToolStripItem[] { toolStripMenuAdd, toolStripMenuDelete, toolStripMenuRename, toolStripSeparator1, toolStripMenuCopy, toolStripMenuPaste, toolStripMenuCut, toolStripSeparator6, toolStripMenuMoveTop, toolStripMenuMoveUp, toolStripMenuMoveDown, toolStripMenuMoveBottom, toolStripSeparator4, toolStripMenuItemUndo, toolStripMenuItemRedo, toolStripSeparator2, toolStripMenuItemExport, toolStripMenuItemImport, toolStripSeparator3, toolStripMenuItemEditSettings, toolStripMenuItemEditValues, toolStripMenuItemFunctions, toolStripSeparator5, toolStripMenuItemSvgHelp });
            toolStripRightClickTree.Name = "contextMenuStrip1";
            toolStripRightClickTree.Size = new Size (268, 550);
            toolStripRightClickTree.Text = "Cut";
            // 
            // toolStripMenuAdd
            // 
            toolStripMenuAdd.ImageSvg = "Add";
            toolStripMenuAdd.Name = "toolStripMenuAdd";
            // Shortcut keys of a context menu item are handled only while the menu is attached as
            // ContextMenuStrip and the item is enabled, so these shortcuts follow the same
            // enabling as the menu entries.
            toolStripMenuAdd.ShortcutKeys = Keys.Control | Keys.A;
            toolStripMenuAdd.Size = new Size (267, 30);
            toolStripMenuAdd.Text = "Add";
            toolStripMenuAdd.Click += toolStripButtonAddDevice_Click;
            // 
            // toolStripMenuDelete
            // 
            toolStripMenuDelete.ImageSvg = "Delete";
            toolStripMenuDelete.Name = "toolStripMenuDelete";
            toolStripMenuDelete.ShortcutKeys = Keys.Delete;
            toolStripMenuDelete.Size = new Size (267, 30);
            toolStripMenuDelete.Text = "Delete";
            toolStripMenuDelete.Click += toolStripButtonDeleteDevice_Click;
            // 
            // toolStripMenuRename
            // 
            toolStripMenuRename.ImageSvg = "Edit";
            toolStripMenuRename.Name = "toolStripMenuRename";
            toolStripMenuRename.ShortcutKeys = Keys.F2;
            toolStripMenuRename.Size = new Size (267, 30);
            toolStripMenuRename.Text = "Rename";
            toolStripMenuRename.Click += toolStripButtonRenameDevice_Click;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size (264, 6);
            // 
            // toolStripMenuCopy
            // 
            toolStripMenuCopy.ImageSvg = "Copy";
            toolStripMenuCopy.Name = "toolStripMenuCopy";
            toolStripMenuCopy.ShortcutKeys = Keys.Control | Keys.C;
            toolStripMenuCopy.Size = new Size (267, 30);
            toolStripMenuCopy.Text = "Copy";
            toolStripMenuCopy.Click += toolStripButtonCopyDevice_Click;
            // 
            // toolStripMenuPaste
            // 
            toolStripMenuPaste.ImageSvg = "Paste";
            toolStripMenuPaste.Name = "toolStripMenuPaste";
            toolStripMenuPaste.ShortcutKeys = Keys.Control | Keys.V;
            toolStripMenuPaste.Size = new Size (267, 30);
            toolStripMenuPaste.Text = "Paste";
            toolStripMenuPaste.Click += toolStripButtonPasteDevice_Click;
            // 
            // toolStripMenuCut
            // 
            toolStripMenuCut.ImageSvg = "Cut";
            toolStripMenuCut.Name = "toolStripMenuCut";
            toolStripMenuCut.ShortcutKeys = Keys.Control | Keys.X;
            toolStripMenuCut.Size = new Size (267, 30);
            toolStripMenuCut.Text = "Cut";
            toolStripMenuCut.Click += toolStripButtonCutDevice_Click;
            // 
            // toolStripSeparator6
            // 
            toolStripSeparator6.Name = "toolStripSeparator6";
            toolStripSeparator6.Size = new Size (264, 6);
            // 
            // toolStripMenuMoveTop
            // 
            toolStripMenuMoveTop.ImageSvg = "Top";
            toolStripMenuMoveTop.Name = "toolStripMenuMoveTop";
            toolStripMenuMoveTop.ShortcutKeys = Keys.Control | Keys.Shift | Keys.Up;
            toolStripMenuMoveTop.Size = new Size (267, 30);
            toolStripMenuMoveTop.Text = "Move To Top";
            toolStripMenuMoveTop.Click += toolStripMenuMoveTop_Click;
            // 
            // toolStripMenuMoveUp
            // 
            toolStripMenuMoveUp.ImageSvg = "Up";
            toolStripMenuMoveUp.Name = "toolStripMenuMoveUp";
            toolStripMenuMoveUp.ShortcutKeys = Keys.Control | Keys.Up;
            toolStripMenuMoveUp.Size = new Size (267, 30);
            toolStripMenuMoveUp.Text = "Move Up";
            toolStripMenuMoveUp.Click += toolStripMenuMoveUp_Click;
            // 
            // toolStripMenuMoveDown
            // 
            toolStripMenuMoveDown.ImageSvg = "Down";
            toolStripMenuMoveDown.Name = "toolStripMenuMoveDown";
            toolStripMenuMoveDown.ShortcutKeys = Keys.Control | Keys.Down;
            toolStripMenuMoveDown.Size = new Size (267, 30);
            toolStripMenuMoveDown.Text = "Move Down";
            toolStripMenuMoveDown.Click += toolStripMenuMoveDown_Click;
            // 
            // toolStripMenuMoveBottom
            // 
            toolStripMenuMoveBottom.ImageSvg = "Bottom";
            toolStripMenuMoveBottom.Name = "toolStripMenuMoveBottom";
            toolStripMenuMoveBottom.ShortcutKeys = Keys.Control | Keys.Shift | Keys.Down;
            toolStripMenuMoveBottom.Size = new Size (267, 30);
            toolStripMenuMoveBottom.Text = "Move To Bottom";
            toolStripMenuMoveBottom.Click += toolStripMenuMoveBottom_Click;
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new Size (264, 6);
            // 
            // toolStripMenuItemUndo
            // 
            toolStripMenuItemUndo.ImageSvg = "Undo";
            toolStripMenuItemUndo.Name = "toolStripMenuItemUndo";
            toolStripMenuItemUndo.ShortcutKeys = Keys.Control | Keys.Z;
            toolStripMenuItemUndo.Size = new Size (267, 30);
            toolStripMenuItemUndo.Text = "Undo";
            toolStripMenuItemUndo.Click += toolStripButtonUndo_Click;
            // 
            // toolStripMenuItemRedo
            // 
            toolStripMenuItemRedo.ImageSvg = "Redo";
            toolStripMenuItemRedo.Name = "toolStripMenuItemRedo";
            toolStripMenuItemRedo.ShortcutKeys = Keys.Control | Keys.Y;
            toolStripMenuItemRedo.Size = new Size (267, 30);
            toolStripMenuItemRedo.Text = "Redo";
            toolStripMenuItemRedo.Click += toolStripButtonRedo_Click;
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size (264, 6);
            // 
            // toolStripMenuItemExport
            // 
            toolStripMenuItemExport.ImageSvg = "Export";
            toolStripMenuItemExport.Name = "toolStripMenuItemExport";
            toolStripMenuItemExport.ShortcutKeys = Keys.Control | Keys.E;
            toolStripMenuItemExport.Size = new Size (267, 30);
            toolStripMenuItemExport.Text = "Export";
            toolStripMenuItemExport.Click += toolStripMenuItemExport_Click;
            // 
            // toolStripMenuItemImport
            // 
            toolStripMenuItemImport.ImageSvg = "Import";
            toolStripMenuItemImport.Name = "toolStripMenuItemImport";
            toolStripMenuItemImport.ShortcutKeys = Keys.Control | Keys.I;
            toolStripMenuItemImport.Size = new Size (267, 30);
            toolStripMenuItemImport.Text = "Import";
            toolStripMenuItemImport.Click += toolStripMenuItemImport_Click;
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new Size (264, 6);
            // 
            // toolStripMenuItemEditValues
            // 
            toolStripMenuItemEditValues.ImageSvg = "More";
            toolStripMenuItemEditValues.Name = "toolStripMenuItemEditValues";
            toolStripMenuItemEditValues.ShortcutKeys = Keys.F3;
            toolStripMenuItemEditValues.Size = new Size (267, 30);
            toolStripMenuItemEditValues.Text = "Values";
            toolStripMenuItemEditValues.Click += toolStripButtonEditValues_Click;
            // 
            // toolStripMenuItemEditSettings
            // 
            toolStripMenuItemEditSettings.ImageSvg = "ListButtons";
            toolStripMenuItemEditSettings.Name = "toolStripMenuItemEditSettings";
            toolStripMenuItemEditSettings.ShortcutKeys = Keys.F4;
            toolStripMenuItemEditSettings.Size = new Size (267, 30);
            toolStripMenuItemEditSettings.Text = "Settings";
            toolStripMenuItemEditSettings.Click += toolStripMenuItemEditSettings_Click;
            // 
            // toolStripMenuItemFunctions
            // 
            toolStripMenuItemFunctions.ImageSvg = "Function";
            toolStripMenuItemFunctions.Name = "toolStripMenuItemFunctions";
            toolStripMenuItemFunctions.ShortcutKeys = Keys.F5;
            toolStripMenuItemFunctions.Size = new Size (267, 30);
            toolStripMenuItemFunctions.Text = "Functions";
            toolStripMenuItemFunctions.Click += toolStripMenuItemFunctions_Click;
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Name = "toolStripSeparator5";
            toolStripSeparator5.Size = new Size (264, 6);
            // 
            // toolStripMenuItemSvgHelp
            // 
            toolStripMenuItemSvgHelp.ImageSvg = "Help";
            toolStripMenuItemSvgHelp.Name = "toolStripMenuItemSvgHelp";
            toolStripMenuItemSvgHelp.ShortcutKeys = Keys.F1;
            toolStripMenuItemSvgHelp.Size = new Size (267, 30);
            toolStripMenuItemSvgHelp.Text = "Help";
            toolStripMenuItemSvgHelp.Click += toolStripButtonHelp_Click;
            // 
            // imageList1
            // 
            imageList1.ColorDepth = ColorDepth.Depth8Bit;
            // The image list is filled from the serialized resource stream; the node image index 0
            // refers to its first image, named Blank.png below.
            imageList1.ImageStream = (ImageListStreamer) resources.GetObject ("imageList1.ImageStream");
            imageList1.TransparentColor = Color.Transparent;
            imageList1.Images.SetKeyName (0, "Blank.png");
            // 
            // NodeTreeView
            // 
            AllowDrop = true;
            // Keeps the selected node highlighted when the tree loses focus, for example while a
            // dialog opened from the menu is shown.
            HideSelection = false;
            ImageIndex = 0;
            ImageList = imageList1;
            ItemHeight = 18;
            LineColor = Color.Black;
            SelectedImageIndex = 0;
            // These two handlers are attached in every mode, so selection always recomputes the
            // permission flags and a right click always selects the node under the mouse.
            AfterSelect += OnAfterSelect;
            NodeMouseClick += treeViewDevices_NodeMouseClick;
            toolStripRightClickTree.ResumeLayout (false);
            ResumeLayout (false);
        }

        /// <summary>
        /// Turns on editing: attaches the context menu and the rename and drag-drop handlers.
        /// Handlers are added rather than replaced, so each call subscribes them again. Call it
        /// before ShowConfiguration, which copies EnableEdit into LabelEdit.
        /// </summary>
        public void EnableEditMode ()
        {
            EnableEdit = true;
            ContextMenuStrip = toolStripRightClickTree;
            AfterLabelEdit += OnAfterLabelEdit;
            ItemDrag += OnItemDrag;
            DragDrop += OnDragDrop;
            DragEnter += OnDragEnter;
            DragOver += OnDragOver;
        }

        /// <summary>
        /// Display the configuration in the treeview
        /// </summary>
        /// <param name="configuration">configuration</param>
        public void ShowConfiguration (IConfig config, NodeHost configuration)
        {
            // Any exception while building the tree is swallowed, so a failure leaves whatever
            // nodes were added before it and the drawing mode as it was.
            try
            {
                mConfiguration = configuration;
                Config = config;
                // Inline label editing follows EnableEdit; the rename rules are then enforced in
                // OnAfterLabelEdit.
                LabelEdit = EnableEdit;
                Nodes.Clear ();
                if (mConfiguration != null)
                {
                    // A null base node makes ConstructTreeFromDeviceHolder create a new root and
                    // add it as the single top-level node, which Nodes[0] below refers to.
                    ConstructTreeFromDeviceHolder (mConfiguration, null);
                }
                Nodes [0].Expand ();
                DrawMode = TreeViewDrawMode.OwnerDrawText;
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Fills this tree with copies of the top-level nodes (and, through TreeNode.Clone, their
        /// subtrees) taken from the tree that config.GetConfigNodes returns, instead of rebuilding
        /// from the NodeHost model; that result must be a NodeTreeView or the cast throws.
        /// </summary>
        public void ShowConfigurationClone (IConfig config)
        {
            mConfiguration = config.Configuration;
            Config = config;
            // Sorting is turned off so the copied nodes keep the order of the source tree.
            Sorted = false;

            Nodes.Clear ();

            var szTree = (NodeTreeView) config.GetConfigNodes ();
            // Copies go into an array first and are added with one AddRange call rather than one
            // Add per node.
            var t = new TreeNode [szTree.Nodes.Count];
            for (int i = 0; i < szTree.Nodes.Count; i++)
            {
                t [i] = (TreeNode) szTree.Nodes [i].Clone ();
            }
            Nodes.AddRange (t);
            DrawMode = TreeViewDrawMode.OwnerDrawText;
        }

        /// <summary>
        /// Shows a filtered copy of the configuration tree for choosing a target: copies the nodes
        /// from config.GetConfigNodes, prunes branches with nothing matching the filter and
        /// compatibleTypes, and selects the node named by pRef.
        /// </summary>
        public void UpdateDevicesStyle (IConfig config, NodeHost host, ReferenceBase pRef, ShowFilter showTaskInputProperties, List <string> compatibleTypes)
        {
            mConfiguration = config.Configuration;
            Config = config;
            // Must be stored before HideUnsupportedNodes runs, since
            // TreeNodeContainsCompatibleType reads this field for every visited node.
            mShowTaskInputProperties = showTaskInputProperties;
            Sorted = false;

            Nodes.Clear ();

            foreach (TreeNode t in ((NodeTreeView) config.GetConfigNodes ()).Nodes)
            {
                Nodes.Add ((TreeNode) t.Clone ());
            }

            if (Nodes.Count > 0)
            {
                // Pruning starts at the first top-level node only; other top-level nodes, if any,
                // are left unfiltered.
                HideUnsupportedNodes (Nodes [0], compatibleTypes);
            }
            DrawMode = TreeViewDrawMode.OwnerDrawText;
            SelectPath (pRef);
        }

        /// <summary>
        /// Post-order pruning: children are handled first, so a parent is judged after its
        /// unsupported children have been removed. A node is removed only when it matches nothing
        /// and has no remaining children, so a folder stays whenever any descendant is kept. For
        /// example, a folder holding an incompatible leaf X and a compatible leaf Y loses X, keeps
        /// Y, and therefore stays itself.
        /// </summary>
        private void HideUnsupportedNodes (TreeNode treeNode, List <string> compatibleTypes)
        {
            // Children are visited from last to first because Remove shifts the indices of later
            // siblings; walking forward would skip the sibling after each removed node.
            for (int i = treeNode.Nodes.Count - 1; i >= 0; i--)
            {
                var childNode = treeNode.Nodes [i];
                HideUnsupportedNodes (childNode, compatibleTypes);
            }

            if (TreeNodeContainsCompatibleType ((NodeHost) treeNode.Tag, compatibleTypes) == false && treeNode.Nodes.Count == 0)
            {
                treeNode.Remove ();
            }
        }

        /// <summary>
        /// Removes every node whose full path ends with a Control, Button or Icon segment, together
        /// with its whole subtree, whether or not it has children; the same reverse walk keeps
        /// indices valid during removal.
        /// </summary>
        public void HideControlStyles (TreeNode treeNode)
        {
            for (int i = treeNode.Nodes.Count - 1; i >= 0; i--)
            {
                var childNode = treeNode.Nodes [i];
                HideControlStyles (childNode);
            }

            // FullPath joins node texts with the tree's PathSeparator, which is a backslash by
            // default, so a top-level node without a backslash in its text never matches.
            if (treeNode.FullPath.EndsWith ("\\Control") || treeNode.FullPath.EndsWith ("\\Button") || treeNode.FullPath.EndsWith ("\\Icon"))
            {
                treeNode.Remove ();
            }
        }

        /// <summary>
        /// Same post-order pruning as HideUnsupportedNodes, but a node counts as supported only
        /// when its own NodeObjectType string is one of compatibleTypes, without looking at its
        /// properties or functions.
        /// </summary>
        public void HideUnsupportedTypes (TreeNode treeNode, List <string> compatibleTypes)
        {
            for (int i = treeNode.Nodes.Count - 1; i >= 0; i--)
            {
                var childNode = treeNode.Nodes [i];
                HideUnsupportedTypes (childNode, compatibleTypes);
            }

            if (compatibleTypes.Contains (((NodeHost) treeNode.Tag).NodeObjectType) == false && treeNode.Nodes.Count == 0)
            {
                treeNode.Remove ();
            }
        }

        /// <summary>
        /// Resolves a backslash-separated object name below the first top-level node; a null
        /// ObjectName or an empty tree leaves the selection unchanged.
        /// </summary>
        public void SelectPath (ReferenceBase path)
        {
            if (path.ObjectName != null && Nodes.Count > 0)
            {
                SelectedNode = FindNextNode (Nodes [0], path.ObjectName.Split ('\\'), 0);
            }
        }

        /// <summary>
        /// Walks one path segment per level among the children of dhMain and returns the deepest
        /// node reached. For "A\\B": level 0 matches child A, which is not the last segment, so the
        /// search recurses into A at level 1 and there matches and selects B. If a segment has no
        /// matching child, dhMain (the last matched node, or the root) is returned, so a partly
        /// wrong path selects the closest ancestor. The root's own text is never compared with a
        /// segment.
        /// </summary>
        private TreeNode FindNextNode (TreeNode dhMain, string [] pathStrings, int level)
        {
            foreach (TreeNode treeNode in dhMain.Nodes)
            {
                if (treeNode.Text == pathStrings [level])
                {
                    if (level == (pathStrings.Length - 1) && treeNode.Text == pathStrings [level])
                    {
                        SelectedNode = treeNode;
                        return treeNode;
                    }

                    level++;
                    return FindNextNode (treeNode, pathStrings, level);
                }
            }

            return dhMain;
        }

        /// <summary>
        /// create treenodes from
        /// </summary>
        /// <param name="dh"></param>
        /// <param name="baseNode"></param>
        public void TreeNodeFromDeviceHolder (NodeHost dh, TreeNode? baseNode)
        {
            if (baseNode == null)
            {
                baseNode = new TreeNode ();
                Nodes.Add (baseNode);
            }
            baseNode.ImageIndex = 0;
            baseNode.Text = dh.Name;
            baseNode.Tag = dh;

            baseNode.Nodes.Clear ();

            foreach (NodeHost dhin in dh.GetNodes ())
            {
                var tn = new TreeNode
                {
                    ImageIndex = 0,
                    Text = dhin.Name,
                    Tag = dhin
                };
                baseNode.Nodes.Add (tn);
                TreeNodeFromDeviceHolder (dhin, tn);
            }
        }

        /// <summary>
        /// Decides whether a node type offers something that the current filter asks for, based on
        /// the type's task functions and its task readable, writable or read-write properties for
        /// compatibleTypes. All lists are computed before the filter is checked. Any filter value
        /// not handled below returns false, which makes HideUnsupportedNodes remove every leaf.
        /// </summary>
        public bool TreeNodeContainsCompatibleType (NodeHost cmoh, List <string> compatibleTypes)
        {
            var nodeTypeInfo = NamespaceBrowser.GetNodeTypeInfo (cmoh.NodeObjectType);
            var taskFunctions = nodeTypeInfo.GetTaskFunctions ();

            var taskReadProperties = nodeTypeInfo.GetTaskReadableProperties (compatibleTypes);
            var taskWriteProperties = nodeTypeInfo.GetTaskWritableProperties (compatibleTypes);
            var taskReadWriteProperties = nodeTypeInfo.GetTaskReadableAndWritableProperties (compatibleTypes);

            if (mShowTaskInputProperties == ShowFilter.ShowFunctions)
            {
                if (taskFunctions.Count > 0)
                {
                    return true;
                }
            }
            else if (mShowTaskInputProperties == ShowFilter.ShowInputProperties)
            {
                if (taskReadProperties.Count > 0)
                {
                    return true;
                }
            }
            else if (mShowTaskInputProperties == ShowFilter.ShowOutputProperties)
            {
                if (taskWriteProperties.Count > 0)
                {
                    return true;
                }
            }
            else if (mShowTaskInputProperties == ShowFilter.ShowReadWriteProperties)
            {
                if (taskReadWriteProperties.Count > 0)
                {
                    return true;
                }
            }

            else if (mShowTaskInputProperties == ShowFilter.ShowFunctionsAndOutputProperties)
            {
                if (taskWriteProperties.Count > 0)
                {
                    return true;
                }
                else if (taskFunctions.Count > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same as ShowConfiguration but rooted at subHost, without the exception guard and without
        /// setting LabelEdit.
        /// </summary>
        public void ShowConfigurationSubNodes (IConfig config, NodeHost subHost)
        {
            mConfiguration = subHost;
            Config = config;
            Nodes.Clear ();
            if (mConfiguration != null)
            {
                ConstructTreeFromDeviceHolder (mConfiguration, null);
            }
            Nodes [0].Expand ();
            DrawMode = TreeViewDrawMode.OwnerDrawText;
        }

        /// <summary>
        /// Three cases: a null baseNode builds a fresh detached root and then adds it as a
        /// top-level node; a baseNode with a parent is removed and replaced by a freshly built
        /// node, which is appended at the end of that parent's children rather than at its old
        /// position; a top-level baseNode is filled in place.
        /// </summary>
        public void ConstructTreeFromDeviceHolder (NodeHost dh, TreeNode? baseNode)
        {
            if (baseNode == null)
            {
                baseNode = new TreeNode ();
                baseNode.ImageIndex = 0;

                // The detached root is built before it is added, so its descendants' Level values
                // count from it and MaxDepth applies relative to this root.
                ConstructTreeFromDeviceHolderLoop (dh, baseNode);
                Nodes.Add (baseNode);
            }
            else if (baseNode != null && baseNode.Parent != null)
            {
                var parentNode = baseNode.Parent;
                baseNode.Parent.Nodes.Remove (baseNode);

                baseNode = new TreeNode ();
                baseNode.ImageIndex = 0;

                ConstructTreeFromDeviceHolderLoop (dh, baseNode);
                parentNode.Nodes.Add (baseNode);
            }
            else
            {
                ConstructTreeFromDeviceHolderLoop (dh, baseNode);
            }
        }

        /// <summary>
        /// Sets text and tag of baseNode and recursively adds a child TreeNode for each sub-host.
        /// With MaxDepth 2, a node at Level 2 gets its text and tag but no children. Each child is
        /// attached before the recursive call, so its Level is already correct when the depth check
        /// runs.
        /// </summary>
        private void ConstructTreeFromDeviceHolderLoop (NodeHost dh, TreeNode baseNode)
        {
            TreeNode t = baseNode;
            t.Text = dh.Name;

            t.Tag = dh;
            if (MaxDepth > 0)
            {
                if (t.Level == MaxDepth)
                {
                    return;
                }
            }

            foreach (NodeHost dhin in dh.GetNodes ())
            {
                var tn = new TreeNode
                {
                    ImageIndex = 0,
                    Text = dhin.Name,
                    Tag = dhin
                };
                baseNode.Nodes.Add (tn);

                ConstructTreeFromDeviceHolderLoop (dhin, tn);
            }
        }

        /// <summary>
        /// Rebuilds one branch after a model change: finds the TreeNode whose host path equals
        /// host.Path, clears its children and rebuilds them from the model. If no node matches,
        /// nothing changes. BeginUpdate/EndUpdate keep the tree from repainting in the middle of
        /// the rebuild.
        /// </summary>
        public void RefreshSubNodes (NodeHost host)
        {
            BeginUpdate ();
            var node = GetNodeWithPath (host.Path);
            if (node != null)
            {
                node.Nodes.Clear ();
                ConstructTreeFromDeviceHolderLoop (host, node);
            }
            EndUpdate ();
        }

        /// <summary>
        /// Steps back in the selection history; mNavigating is set first so that the selection this
        /// causes is not recorded again as a new step.
        /// </summary>
        public void GoBack ()
        {
            if (mNavigation.CanUndo)
            {
                var data = (NavigationData) mNavigation.Undo ();
                if (data != null)
                {
                    mNavigating = true;
                    SelectPath (data.PreviousPath);
                }
            }
        }

        public void GoFwd ()
        {
            if (mNavigation.CanRedo)
            {
                var data = (NavigationData) mNavigation.Redo ();
                if (data != null)
                {
                    mNavigating = true;
                    SelectPath (data.CurrentPath);
                }
            }
        }

        /// <summary>
        /// Records a history step from currentNode's path to the selected node's path unless the
        /// last selection came from GoBack or GoFwd, then clears that flag in every case and
        /// returns the buffer so the caller can query CanUndo and CanRedo. A non-null currentNode
        /// requires a selected node whose Tag is a NodeHost.
        /// </summary>
        public UndoBuffer RefreshNavigation (NodeHost? currentNode)
        {
            if (mNavigating == false)
            {
                if (currentNode != null)
                {
                    var data = new NavigationData (currentNode.Path, ((NodeHost) SelectedNode.Tag).Path);
                    mNavigation.Do (data);
                }
            }
            mNavigating = false;
            return mNavigation;
        }

        /// <summary>
        /// Validates an inline rename and applies it through NodeHost.Rename. CancelEdit is set to
        /// true first, so every early return rejects the new label and the node keeps its old text;
        /// it becomes false only after Rename succeeds.
        /// </summary>
        private void OnAfterLabelEdit (object sender, NodeLabelEditEventArgs e)
        {
            e.CancelEdit = true;

            // A null Label means the edit ended without a change, so there is nothing to validate.
            if (e.Label == null)
            {
                return;
            }

            string newName = e.Label;

            if (newName == string.Empty || ConfigurationValidators.CheckIfObjectContainsIllegalChars (newName))
            {
                ShowError ("Name cannot be empty and cannot contain character '\\' or '~'.");
                return;
            }

            // EditEnabled is checked here as well as in RenameNode because a label edit can also
            // start by clicking a selected node while LabelEdit is on.
            if (!EditEnabled)
            {
                ShowError ("This object can not be renamed!");
                return;
            }

            var dh = ((NodeHost) SelectedNode.Tag);
            var parent = ((NodeHost) SelectedNode.Parent.Tag);

            if (parent != null)
            {
                if (ConfigurationValidators.CheckIfObjectAlreadyExists (parent, newName))
                {
                    ShowError ("Node with same name already exists.");
                    return;
                }

                // Image and sound file nodes keep their extension: renaming "logo.png" to
                // "logo.jpg" is refused because the two extensions differ, while "banner.png" is
                // accepted.
                if (dh.NodeObjectType.Contains ("ImageFile") || dh.NodeObjectType.Contains ("SoundFile"))
                {
                    if (Path.GetExtension (dh.Name) != Path.GetExtension (newName))
                    {
                        ShowError ("File extensions can not be changed.");
                        return;
                    }
                }

                if (dh.Rename (newName))
                {
                    // The node text is set from the label directly, without rebuilding the branch,
                    // since a rename does not change the tree's structure.
                    SelectedNode.Text = e.Label;
                    e.CancelEdit = false;
                }
                else
                {
                    e.CancelEdit = true;
                }
            }
        }

        /// <summary>
        /// Compares the first top-level node's path with the given path, and otherwise returns
        /// whatever SearchNodeWithObjectPath finds below it; with no nodes it returns null.
        /// </summary>
        public TreeNode? GetNodeWithPath (string path)
        {
            foreach (TreeNode node in Nodes)
            {
                if (((NodeHost) node.Tag).Path == path)
                {
                    return node;
                }
                return SearchNodeWithObjectPath (node, path);
            }
            return null;
        }

        /// <summary>
        /// Selects the node whose host path equals path, searching below the first top-level node.
        /// When nothing matches, the first top-level node is selected instead, which also covers
        /// selecting the root by its own path.
        /// </summary>
        public void SelectPath (string path)
        {
            if (Nodes.Count == 0)
            {
                return;
            }
            var wantedNode = SearchNodeWithObjectPath (Nodes [0], path);

            if (wantedNode != null)
            {
                // Clearing the selection first makes the assignment below a real change, so the
                // selection handlers such as OnAfterSelect run again even when the node was
                // already selected.
                if (SelectedNode == wantedNode)
                {
                    SelectedNode = null;
                }
                SelectedNode = wantedNode;
            }
            else if (Nodes.Count > 0)
            {
                SelectedNode = Nodes [0];
            }
        }

        /// <summary>
        /// Depth-first pre-order search of node's descendants (not node itself), returning the
        /// first one whose host path equals path, or null.
        /// </summary>
        private TreeNode? SearchNodeWithObjectPath (TreeNode node, string path)
        {
            foreach (TreeNode t in node.Nodes)
            {
                if (((NodeHost) t.Tag).Path == path)
                {
                    return t;
                }
                var findInTree = SearchNodeWithObjectPath (t, path);
                if (findInTree != null)
                {
                    return findInTree;
                }
            }
            return null;
        }

        /// <summary>
        /// Opens the add dialog modally for the selected node as parent; the dialog receives this
        /// tree and the development-mode flag and presumably calls back into AddSubnode.
        /// </summary>
        public void AddNode ()
        {
            var parent = ((NodeHost) SelectedNode.Tag);

            var form = new AddNodeForm (Development.InDevelopment, this, parent);
            form.ShowDialog (this);
        }

        /// <summary>
        /// Adds a new sub-node under host through the model; when image is a non-empty file path
        /// the file is opened and stored as the new node's media file. On success the parent's
        /// branch is rebuilt and the new node selected; a null result from the model returns false
        /// without touching the tree.
        /// </summary>
        public bool AddSubnode (NodeHost host, string name, NodeBase node, string image)
        {
            var dh = host.AddSubnode (name, node);
            if (dh != null)
            {
                if (!string.IsNullOrEmpty (image))
                {
                    using (var sr = File.OpenRead (image))
                    {
                        dh.SetMediaFile (sr);
                    }
                }
                RefreshSubNodes (dh.Parent);
                SelectPath (dh.Path);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Renames newHost to deviceName before inserting it under mHost at index i, then rebuilds
        /// the parent's branch and selects the copy; returns false if the model rejected the
        /// insert.
        /// </summary>
        public bool AddSubnodeCopy (NodeHost mHost, BOSCommon.Node.Common.NodeHost newHost, string deviceName, int i)
        {
            newHost.Name = deviceName;

            NodeHost dh = mHost.AddSubnodeCopy (newHost, i);
            if (dh != null)
            {
                RefreshSubNodes (dh.Parent);
                SelectPath (dh.Path);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies a node to the clipboard
        /// </summary>
        public void CopyNode ()
        {
            try
            {
                if (SelectedNode == null || !(SelectedNode.Tag is NodeHost))
                {
                    return;
                }

                var selectedHost = (NodeHost) SelectedNode.Tag;
                var data = new DataObject ();
                var cmohCopy = Config.GetNodeCopy (selectedHost.Path);

                cmohCopy.InitConfig (selectedHost.Parent);

                cmohCopy.DownloadMediaFile (cmohCopy.Path);
                // The format name "CMTreeNode" must match the one read by PasteNode and
                // OnAfterSelect; autoConvert false stores the object only under that exact format.
                data.SetData ("CMTreeNode", false, cmohCopy);
                Clipboard.SetDataObject (data);
            }
            catch (System.Exception excep)
            {
                ShowError ("Error copying data from clipboard. Error message:" + Environment.NewLine + excep.Message);
            }
        }

        /// <summary>
        /// Paste a node
        /// </summary>
        public void PasteNode ()
        {
            try
            {
                if (SelectedNode == null || !(SelectedNode.Tag is NodeHost))
                {
                    return;
                }

                var selectedHost = (NodeHost) SelectedNode.Tag;
                var data = Clipboard.GetDataObject ();
                if (data != null && data.GetDataPresent ("CMTreeNode"))
                {
                    var cmohCopy = (NodeHost) data.GetData ("CMTreeNode");
                    cmohCopy.Init (Config);

                    ImportNodeAdd (cmohCopy, selectedHost);
                }
            }
            catch (System.Exception exc)
            {
                ShowError ("Error pasting data from clipboard." + Environment.NewLine + exc.Message);
            }
        }

        /// <summary>
        /// Adds a node to this node
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        public void ImportNodeAdd (NodeHost source, NodeHost target)
        {
            if (NamespaceBrowser.CheckObjectCompatibility (source, target) == false)
            {
                ShowError ("Node '" + source.Path +
                    "' cannot be added below '" + target.Path + "'.");
                return;
            }

            source.Name = ConfigurationValidators.GetUniqueName (target, source.Name);
            var dh = target.AddSubnodeCopy (source, -1);
            if (dh != null)
            {
                RefreshSubNodes (dh.Parent);
                SelectPath (dh.Path);
            }
        }

        /// <summary>
        /// Delete a device
        /// </summary>
        public void DeleteNode ()
        {
            if (!DeleteEnabled)
            {
                return;
            }

            // The top-level node has no parent and is never deleted here.
            if (SelectedNode?.Parent == null || !(SelectedNode.Tag is NodeHost))
            {
                return;
            }

            if (SelectedNode.Parent.Tag is NodeHost)
            {
                var configNode = (NodeHost) SelectedNode.Tag;
                var nodeToBeDeleted = configNode;

                if (nodeToBeDeleted.NodeObjectType == "DorroFen.User, DorroFen" && !AdministratorExistsEnabledValidator (mConfiguration.UsersHost, nodeToBeDeleted))
                {
                    ShowError ("The only user with Administrator privileges can not be deleted.");
                    return;
                }

                // FindExternalUsages returns descriptions of objects that refer to this node; they
                // are joined one per line into the warning dialog's details.
                var txt = Config.FindExternalUsages (nodeToBeDeleted.Path);
                if (txt.Count > 0)
                {
                    string m = string.Empty;
                    foreach (var mm in txt)
                    {
                        m += mm + Environment.NewLine;
                    }

                    var messageForm = new AdvancedMessageBox (CMMsgBoxStyle.Warning, "Are you sure you want to delete this object? This object is linked with other objects. If you delete it the following objects will be affected:", "", m, MessageBoxIcon.Warning);
                    var result = messageForm.ShowDialog (this);
                    if (result == DialogResult.Yes)
                    {
                        DeleteNode (SelectedNode, configNode);
                    }
                }
                else
                {
                    DeleteNode (SelectedNode, configNode);
                }
            }
        }

        /// <summary>
        /// Picks which node to select after deletion before removing anything, since the siblings
        /// can no longer be read afterwards: the next sibling, else the previous one, else the
        /// parent. With three siblings, deleting index 0 or 2 selects index 1; deleting an only
        /// child selects the parent. Only when holder.Remove succeeds is the parent's branch
        /// rebuilt and that path selected.
        /// </summary>
        public void DeleteNode (TreeNode selectedNode, NodeHost holder)
        {
            string nextSelectedNode = "";

            TreeNode nodeToBeDeleted = selectedNode;
            int c = nodeToBeDeleted.Parent.Nodes.Count;
            int i = nodeToBeDeleted.Parent.Nodes.IndexOf (nodeToBeDeleted);
            if (i < (c - 1))
            {
                nextSelectedNode = ((NodeHost) nodeToBeDeleted.Parent.Nodes [i + 1].Tag).Path;
            }
            else if (i > 0)
            {
                nextSelectedNode = ((NodeHost) nodeToBeDeleted.Parent.Nodes [i - 1].Tag).Path;
            }
            else
            {
                nextSelectedNode = holder.Parent.Path;
            }

            if (holder.Remove ())
            {
                RefreshSubNodes (holder.Parent);
                SelectPath (nextSelectedNode);
            }
        }

        /// <summary>
        /// Rename selected node
        /// </summary>
        public void RenameNode ()
        {
            if (EditEnabled)
            {
                SelectedNode?.BeginEdit ();
            }
        }

        /// <summary>
        /// Move a node up in the tree
        /// </summary>
        public void MoveNodeUp ()
        {
            lock (_nodesAreBeingMoved)
            {
                if (SelectedNode?.Tag is NodeHost dh)
                {
                    var index = dh.Parent.GetIndexOf (dh);
                    if (index > 0)
                    {
                        if (dh.Move (dh.Parent.Path, index - 1))
                        {
                            RefreshSubNodes (dh.Parent);
                            SelectPath (dh.Path);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Move a node down in the tree
        /// </summary>
        public void MoveNodeDown ()
        {
            lock (_nodesAreBeingMoved)
            {
                if (SelectedNode?.Tag is NodeHost dh)
                {
                    var index = dh.Parent.GetIndexOf (dh);
                    // Stops at the last child: with 5 children, index 4 is not less than 4, so
                    // nothing moves.
                    if (index < (dh.Parent.GetNodeCount () - 1))
                    {
                        if (dh.Move (dh.Parent.Path, index + 1))
                        {
                            RefreshSubNodes (dh.Parent);
                            SelectPath (dh.Path);
                        }
                    }
                }
            }
        }

        public void MoveNodeToTop ()
        {
            lock (_nodesAreBeingMoved)
            {
                if (SelectedNode?.Tag is NodeHost dh)
                {
                    if (dh.Move (dh.Parent.Path, 0))
                    {
                        RefreshSubNodes (dh.Parent);
                        SelectPath (dh.Path);
                    }
                }
            }
        }

        public void MoveNodeToBottom ()
        {
            lock (_nodesAreBeingMoved)
            {
                if (SelectedNode?.Tag is NodeHost dh)
                {
                    // The last index is the child count minus one, so with 5 children the node
                    // moves to index 4.
                    if (dh.Move (dh.Parent.Path, dh.Parent.GetNodeCount () - 1))
                    {
                        RefreshSubNodes (dh.Parent);
                        SelectPath (dh.Path);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when nothing is selected or the selected node's Tag is not a NodeHost.
        /// </summary>
        public NodeHost? GetSelectedObject ()
        {
            return SelectedNode?.Tag as NodeHost;
        }

        /// <summary>
        /// Returns true if any user other than component, excluding the remote support user type,
        /// has Administrator privileges and is enabled. DeleteNode refuses to delete a user when
        /// this is false, so the last enabled administrator cannot be removed while a disabled or
        /// remote support administrator does not count.
        /// </summary>
        private static bool AdministratorExistsEnabledValidator (NodeHost users, NodeHost component)
        {
            foreach (NodeHost dh in users.GetNodes ())
            {
                if (dh.NodeObjectType != "DorroFen.UserRemoteSupport, DorroFen"
                    && dh != component
                    && (UserType) dh.GetSetting ("Privileges") == UserType.Administrator
                    && (bool) dh.GetSetting ("Enabled") == true)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion Methods

        #region eventhandlers

        /// <summary>
        /// A right click selects the node under the mouse, so the context menu acts on that node
        /// and OnAfterSelect has already set the menu items' Enabled state for it.
        /// </summary>
        private void treeViewDevices_NodeMouseClick (object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                SelectedNode = e.Node;
            }
        }

        /// <summary>
        /// While a label is being edited, command keys are not processed by the tree, so keys such
        /// as Delete, F2 or Ctrl+C reach the edit box instead of firing the matching context menu
        /// shortcuts.
        /// </summary>
        protected override bool ProcessCmdKey (ref Message msg, Keys keyData)
        {
            if (SelectedNode != null && SelectedNode.IsEditing)
            {
                return false;
            }
            return base.ProcessCmdKey (ref msg, keyData);
        }

        #endregion eventhandlers

        /// <summary>
        /// Recomputes every permission flag and menu item state for the new selection; the
        /// clipboard and the rest are in separate try blocks so a clipboard failure leaves Paste
        /// disabled but still updates the other items.
        /// </summary>
        private void OnAfterSelect (object sender, TreeViewEventArgs e)
        {
            BeginUpdate ();

            // Add is allowed when the namespace rules let objects be added under the selected
            // node's type.
            AddEnabled = NamespaceBrowser.CheckIfObjectCanBeAddedToTree (((NodeHost) SelectedNode.Tag));
            PasteEnabled = false;

            try
            {
                var data = Clipboard.GetDataObject ();
                if (data != null && data.GetDataPresent ("CMTreeNode"))
                {
                    var dragObj = (NodeHost) data.GetData ("CMTreeNode");
                    // Paste is enabled only when the clipboard object may be placed under the
                    // selected node by the same compatibility check that ImportNodeAdd uses.
                    PasteEnabled = NamespaceBrowser.CheckObjectCompatibility (dragObj, (NodeHost) SelectedNode.Tag);
                }
            }
            catch (Exception) { }

            try
            {
                var dh = ((NodeHost) SelectedNode.Tag);

                // System nodes can never be renamed, deleted or moved, whatever their type
                // information allows.
                bool isNotSystemNode = !IsSystemNode (dh);

                EditEnabled = !dh.NodeTypeInfo.PreventRename && isNotSystemNode;
                DeleteEnabled = !dh.NodeTypeInfo.PreventDelete && isNotSystemNode;
                MoveEnabled = false;

                if (dh.Parent != null)
                {
                    // The top-level node cannot move; other nodes may move unless they are system
                    // nodes, files directly under the images or sounds folders, or entries under
                    // the templates folder.
                    MoveEnabled = isNotSystemNode && !IsImageNode (dh) && !IsTemplatesSubNode (dh);
                }

                toolStripMenuAdd.Enabled = AddEnabled;
                toolStripMenuPaste.Enabled = PasteEnabled;
                toolStripMenuDelete.Enabled = DeleteEnabled;
                // Copy and Cut follow the Delete permission, so a node that cannot be deleted
                // cannot be copied from the menu either.
                toolStripMenuCopy.Enabled = DeleteEnabled;
                toolStripMenuCut.Enabled = DeleteEnabled;
                toolStripMenuRename.Enabled = EditEnabled;
                toolStripMenuMoveTop.Enabled = MoveEnabled;
                toolStripMenuMoveUp.Enabled = MoveEnabled;
                toolStripMenuMoveDown.Enabled = MoveEnabled;
                toolStripMenuMoveBottom.Enabled = MoveEnabled;
                toolStripMenuItemEditValues.Enabled = true;
                toolStripMenuItemEditSettings.Enabled = true;
            }
            catch (Exception exc)
            {
                Console.WriteLine (exc);
            }

            EndUpdate ();
        }

        /// <summary>
        /// A node is a system node when its type information says so, or when its path is exactly
        /// one of these fixed folders; their children are not matched here.
        /// </summary>
        private static bool IsSystemNode (NodeHost nodeHost)
        {
            if (nodeHost.NodeTypeInfo?.SystemNode == true) return true;

            var path = nodeHost.Path;

            return path == "General\\Files\\Images"
                || path == "General\\Files\\Sounds"
                || path == "Areas";
        }

        /// <summary>
        /// The trailing backslash matches only entries inside the images and sounds folders, not
        /// the folders themselves, which IsSystemNode covers.
        /// </summary>
        private bool IsImageNode (NodeHost nodeHost)
        {
            return nodeHost.Path.StartsWith ("General\\Files\\Images\\")
                    || nodeHost.Path.StartsWith ("General\\Files\\Sounds\\");
        }

        private bool IsTemplatesSubNode (NodeHost nodeHost)
        {
            return nodeHost.Path.StartsWith ("General\\Templates\\");
        }

        #region Toolbar

        private void toolStripButtonAddDevice_Click (object sender, EventArgs e)
        {
            if (SelectedNode == null || !(SelectedNode.Tag is NodeHost))
            {
                return;
            }
            AddNode ();
        }

        private void toolStripButtonCopyDevice_Click (object sender, EventArgs e)
        {
            CopyNode ();
        }

        private void toolStripButtonRenameDevice_Click (object sender, EventArgs e)
        {
            RenameNode ();
        }

        private void toolStripButtonPasteDevice_Click (object sender, EventArgs e)
        {
            PasteNode ();
        }

        private void toolStripButtonDeleteDevice_Click (object sender, EventArgs e)
        {
            DeleteNode ();
        }

        /// <summary>
        /// Cut is a copy followed by a delete; DeleteNode runs its own checks and may ask for
        /// confirmation, so the clipboard can end up holding a copy of a node that was not deleted.
        /// </summary>
        private void toolStripButtonCutDevice_Click (object sender, EventArgs e)
        {
            CopyNode ();
            DeleteNode ();
        }

        private void toolStripMenuMoveUp_Click (object sender, EventArgs e)
        {
            MoveNodeUp ();
        }

        private void toolStripMenuMoveDown_Click (object sender, EventArgs e)
        {
            MoveNodeDown ();
        }

        private void toolStripMenuMoveTop_Click (object sender, EventArgs e)
        {
            MoveNodeToTop ();
        }

        private void toolStripMenuMoveBottom_Click (object sender, EventArgs e)
        {
            MoveNodeToBottom ();
        }

        /// <summary>
        /// These handlers pass the selected node's host to Config, which opens the matching editor;
        /// they expect a selected node whose Tag is a NodeHost.
        /// </summary>
        private void toolStripButtonEditValues_Click (object sender, EventArgs e)
        {
            Config.ShowValueSettings ((NodeHost) SelectedNode.Tag);
        }

        private void toolStripMenuItemEditSettings_Click (object sender, EventArgs e)
        {
            Config.ShowSettings ((NodeHost) SelectedNode.Tag);
        }

        private void toolStripMenuItemFunctions_Click (object sender, EventArgs e)
        {
            Config.ShowFunctions ((NodeHost) SelectedNode.Tag);
        }

        private void toolStripMenuItemImport_Click (object sender, EventArgs e)
        {
            Config.ImportNode ();
        }

        private void toolStripMenuItemExport_Click (object sender, EventArgs e)
        {
            Config.ExportNode ();
        }

        private void toolStripButtonUndo_Click (object sender, EventArgs e)
        {
            Config.Undo ();
        }

        private void toolStripButtonRedo_Click (object sender, EventArgs e)
        {
            Config.Redo ();
        }

        private void toolStripButtonHelp_Click (object sender, EventArgs e)
        {
            Config.ShowHelp (((NodeHost) SelectedNode.Tag).NodeObjectType);
        }

        #endregion Toolbar

        #region Drag and drop

        private void OnDragEnter (object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Starts a drag with the TreeNode itself as the data, which OnDragDrop reads back by the
        /// TreeNode type's full name.
        /// </summary>
        private void OnItemDrag (object sender, ItemDragEventArgs e)
        {
            // we must set this helper so we can compare trees after the drop event
            NodeTreeViewHelper.DraggedObject = e.Item;

            DoDragDrop (e.Item, DragDropEffects.Move | DragDropEffects.Copy | DragDropEffects.Scroll);
        }

        /// <summary>
        /// Moves the dragged node under the node it is dropped on. System nodes, image or sound
        /// files and drops onto the node itself are ignored; incompatible types and name clashes
        /// show an error. Exceptions are written to the console rather than shown.
        /// </summary>
        private void OnDragDrop (object sender, DragEventArgs e)
        {
            try
            {
                if (e?.Data == null)
                {
                    return;
                }
                if (e.Data.GetDataPresent ("System.Windows.Forms.TreeNode", false))
                {
                    // Drop coordinates arrive in screen space and are converted to client
                    // coordinates before hit testing.
                    var pt = ((TreeView) sender).PointToClient (new Point (e.X, e.Y));

                    TreeNode targetNode = ((TreeView) sender).GetNodeAt (pt);
                    TreeNode draggedNode = (TreeNode) e.Data.GetData ("System.Windows.Forms.TreeNode");
                    NodeHost targetNodeHost = ((NodeHost) targetNode.Tag);
                    NodeHost draggedNodeHost = ((NodeHost) draggedNode.Tag);

                    if(!IsSystemNode (draggedNodeHost) && !IsImageNode(draggedNodeHost) && (targetNodeHost != draggedNodeHost))
                    {
                        if (NamespaceBrowser.CheckObjectCompatibility (draggedNodeHost, targetNodeHost) == false)
                        {
                            ShowError ("Node '" + draggedNodeHost.Path +
                                "' cannot be added below '" + targetNodeHost.Path + "'.");
                            return;
                        }

                        if (ConfigurationValidators.CheckIfObjectAlreadyExists (targetNodeHost, draggedNodeHost.Name))
                        {
                            ShowError ("Node with same name already exists.");
                            return;
                        }

                        // The old parent is saved before Move, because afterwards
                        // draggedNodeHost.Parent points to the new parent and both branches have
                        // to be rebuilt.
                        var oldParenteNodeHost = draggedNodeHost.Parent;

                        // Index -1 is passed as the position under the new parent, the same value
                        // ImportNodeAdd uses when adding a copy.
                        if (draggedNodeHost.Move (targetNodeHost.Path, -1))
                        {
                            RefreshSubNodes (oldParenteNodeHost);
                            RefreshSubNodes (draggedNodeHost.Parent);
                            SelectPath (draggedNodeHost.Path);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Console.WriteLine (exc);
            }
        }

        /// <summary>
        /// Runs repeatedly while dragging over the tree: it sets the drop effect and scrolls when
        /// the cursor is within 20 pixels of the top or bottom edge.
        /// </summary>
        private void OnDragOver (object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;

            DragScroll (sender, e);
        }

        #endregion Drag and drop

        #region misc

        /// <summary>
        /// Shows a modal warning owned by this control with an empty caption; every validation
        /// message in this class goes through here.
        /// </summary>
        private void ShowError (string message)
        {
            MessageBox.Show (this, message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        #endregion misc
    }
}
