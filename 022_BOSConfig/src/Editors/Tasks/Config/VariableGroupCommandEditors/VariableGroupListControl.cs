/*
 * Shows the values of a variable group setting in a grid and edits that list in place. Each change
 * wraps its edits to the shared VariableGroupParameters in OnBeforeNodeEdited and
 * OnAfterNodeEdited, and the latter sends the whole parameters object back to the host.
 * RefreshList re-reads the setting and rebuilds every row, one per value in list order, with each
 * row's Tag holding the value itself, so a grid row index is used as a list position. RefreshList
 * also clears the selection, so every handler that changes the list re-selects the affected values
 * afterwards. LoadControl has to run before any handler, because it sets mHost and loads the first
 * mGroupParameters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BOSCommon;
using BOSCommon.Interfaces;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.Node.Object;
using BOSCommon.Object;
using RenriLia.Tasks.Common.VariableGroup;
using UICommon.Common;

namespace BOSConfig.Editors.Tasks.Config.VariableGroupCommandEditors
{
    public partial class VariableGroupListControl : BOSConfig.Editors.Common.Config.Interfaces.ConfigControlBase
    {
        /// <summary>
        /// Node whose "GroupParameters" setting is edited here; assigned in LoadControl.
        /// </summary>
        private NodeHost mHost;
        /// <summary>
        /// List being edited, replaced on every RefreshList; handlers change its Values directly
        /// and then push it to the host.
        /// </summary>
        private VariableGroupParameters mGroupParameters;
        /// <summary>
        /// Type given to the constructor; passed to the multiple-add form and, as TypeAsString, to
        /// the single add/edit form.
        /// </summary>
        private readonly Type mType;

        /// <summary>
        /// Static, so the last size of the multiple-add dialog is kept across all instances of this
        /// control; it stays null until that dialog has closed once.
        /// </summary>
        private static Size? mMultipleAddFormSize = null;

        /// <summary>
        /// Returns the Tag of the last row in SelectedRows, or null when nothing is selected;
        /// OnEdit edits this value.
        /// </summary>
        public VariableGroupValue SelectedObject
        {
            get
            {
                if (dgvObjects.SelectedRows.Count > 0)
                {
                    return dgvObjects.SelectedRows[dgvObjects.SelectedRows.Count - 1].Tag as VariableGroupValue;
                }
                return null;
            }
        }

        public List<VariableGroupValue> SelectedObjects
        {
            get
            {
                // Goes through the selected cells rather than SelectedRows, reverses their owning
                // rows and removes duplicates. With FullRowSelect every cell of a row is selected,
                // so Distinct collapses them into one entry per row.
                return dgvObjects.SelectedCells.Cast<DataGridViewCell>().Select(x => x.OwningRow).Reverse().Cast<DataGridViewRow>()
                    .Select(row => (VariableGroupValue) row.Tag).Distinct().ToList();
            }
        }

        /// <summary>
        /// Positions of the selected values in mGroupParameters.Values, sorted ascending; the move
        /// handlers walk this array in ascending order to go up and in descending order to go down.
        /// </summary>
        public int[] SelectedList
        {
            get
            {
                return SelectedObjects.ToList().Select(x => mGroupParameters.Values.IndexOf(x)).OrderBy(x=>x).Select(x=>x).ToArray();
            }
        }

        private string TypeAsString
        {
            get
            {
                // Builds the "FullName, AssemblyName" form of mType, for example "Ns.MyType,
                // MyAssembly", and passes it to VariableGroupAddForm as a one-element list.
                return $"{mType.FullName}, {mType.Assembly.GetName().Name}";
            }
        }

        /// <summary>
        /// Highest selected row index, or -1 when nothing is selected; inserts go after this row.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                if (dgvObjects.SelectedRows.Count > 0)
                {
                    // Uses Max rather than the first entry, because SelectedRows is not ordered by
                    // row index.
                    return dgvObjects.SelectedRows.Cast<DataGridViewRow>().Max(r => r.Index);
                }
                return -1;
            }
        }

        public override void OnAfterNodeEdited()
        {
            // Sends the whole parameters object to the host, not just the changed value, so every
            // edit made since OnBeforeNodeEdited is saved together.
            Host.CallFunction("SetSettingsConfig", mGroupParameters);
        }

        public override bool Docked => true;

        public VariableGroupListControl(Type type)
        {
            mType = type;
            InitializeComponent();
        }

        /// <summary>
        /// Calls the base first, then stores the node and fills the grid, leaving no row selected.
        /// </summary>
        public override void LoadControl(IConfig configuration, NodeHost selectedObject, NodeSettingData value)
        {
            base.LoadControl(configuration, selectedObject, value);
            mHost = selectedObject;
            Enabled = true;
            RefreshList();

            dgvObjects.ClearSelection();
        }

        public void RefreshList()
        {
            // Reads the setting again on every refresh, so after the host has saved, the grid
            // shows the host's current object.
            mGroupParameters = (VariableGroupParameters)mHost.GetSetting("GroupParameters");
            // Unhooked while rows are rebuilt, so that filling the check box cells does not run
            // the handler and write Enabled back as a user edit.
            dgvObjects.CellValueChanged -= dgvObjects_CellValueChanged;
            dgvObjects.Rows.Clear();

            foreach (VariableGroupValue vd in mGroupParameters.Values)
            {
                // A value whose row cannot be built still gets a row holding it, so rows keep
                // matching list positions; the others are still listed.
                int rowCount = dgvObjects.Rows.Count;
                try
                {
                    AddRows(vd);
                }
                catch (Exception)
                {
                    if (dgvObjects.Rows.Count == rowCount)
                    {
                        dgvObjects.Rows[dgvObjects.Rows.Add()].Tag = vd;
                    }
                }
            }
            EnableButtonsAndContextMenuStripItems();
            // Hooked again only after all rows exist and the button state has been updated.
            dgvObjects.CellValueChanged += dgvObjects_CellValueChanged;
            dgvObjects.ClearSelection();
        }
        /// <summary>
        /// Builds the cells in the same order as the designer columns: Enabled check box, image,
        /// display name, template, unit. A different order would put values under the wrong
        /// headers.
        /// </summary>
        private void AddRows(VariableGroupValue vd)
        {
            DataGridViewRow row = new DataGridViewRow { Tag = vd };

            var selectedCell = new DataGridViewCheckBoxCell { Value = vd.Enabled };
            row.Cells.Add(selectedCell);

            var imageCell = new DataGridViewImageCell();
            var sender = vd.GetImage();
            // A non-empty image path is looked up from the main node. If nothing is found, or the
            // path resolves to the main node itself, the image cell gets no value. An empty path
            // gets a 1x1 bitmap instead.
            if (!string.IsNullOrEmpty(sender))
            {
                var n = Host.MainNode.GetNode(sender);
                if (n != null && n != Host.MainNode)
                {
                    imageCell.Value = n.GetIcon(20);
                }
            }
            else
            {
                imageCell.Value = new System.Drawing.Bitmap(1, 1);
            }
            row.Cells.Add(imageCell);

            // Shows the display name followed by the reference's string form in parentheses.
            var displayNameCell = new DataGridViewTextBoxCell { Value = $"{vd.DisplayName} ({vd.Reference})" };
            row.Cells.Add(displayNameCell);

            var nameCell = new DataGridViewTextBoxCell();
            if (vd.ValueTemplate != null)
            {
                nameCell.Value = vd.ValueTemplate;
            }
            row.Cells.Add(nameCell);

            var unitCell = new DataGridViewTextBoxCell { Value = !string.IsNullOrEmpty(vd.Unit) ? vd.Unit : "" };
            row.Cells.Add(unitCell);
            unitCell.ReadOnly = true;

            dgvObjects.Rows.Add(row);
            // The back colour is set after the row has been added to the grid; rows whose
            // reference reports an error are shown in light coral.
            if (vd.Reference.Error == true)
                row.DefaultCellStyle.BackColor = System.Drawing.Color.LightCoral;
        }
        
        private void EnableButtonsAndContextMenuStripItems()
        {
            // Copy, delete and cut need at least one selected value; this runs on every selection
            // change.
            toolStripButtonCopy.Enabled = toolStripButtonDelete.Enabled = toolStripButtonCut.Enabled = SelectedObjects.Count != 0;
            ToolStripMenuItemSvgCopy.Enabled = ToolStripMenuItemSvgDelete.Enabled = ToolStripMenuItemSvgCut.Enabled = SelectedObjects.Count != 0;

            toolStripButtonEdit.Enabled = ToolStripMenuItemSvgEdit.Enabled = SelectedObjects.Count > 0;

            var iData = Clipboard.GetDataObject();
            // Paste is enabled only when the clipboard holds data in the "VariableGroupTaskList"
            // format, the same format OnCopy writes.
            if (iData != null && iData.GetDataPresent("VariableGroupTaskList"))
            {
                toolStripButtonPaste.Enabled = ToolStripMenuItemSvgPaste.Enabled = true;
            }
            else
            {
                toolStripButtonPaste.Enabled = ToolStripMenuItemSvgPaste.Enabled = false;
            }
        }

        /// <summary>
        /// Adds a batch after the last selected row, keeping the batch order, or appends it when no
        /// row is selected; values refused as duplicates are skipped.
        /// </summary>
        private void AddCommands(List<VariableGroupValue> commands)
        {
            int i = 1;
            foreach (VariableGroupValue value in commands)
            {
                if (CheckIfCanBeAdded(value))
                {
                    if (dgvObjects.SelectedRows.Count > 0)
                    {
                        // SelectedIndex stays fixed during the loop, because the grid is not
                        // refreshed until the end, and i advances only for values that are
                        // inserted. Example: with row 2 selected and three values accepted, they
                        // land at 3, 4 and 5.
                        mGroupParameters.Values.Insert(SelectedIndex + i++, value);
                    }
                    else
                    {
                        mGroupParameters.Values.Add(value);
                    }
                }
            }
            
            // Saves once for the whole batch, then rebuilds the grid and selects the added values.
            OnAfterNodeEdited();
            RefreshList();
            SelectItems(commands);
        }

        /// <summary>
        /// Single-value form of AddCommands: inserts right after the highest selected row, or at
        /// the end. It saves, refreshes and selects the value only when it is not a duplicate.
        /// </summary>
        private void AddCommand(VariableGroupValue command)
        {
            if (CheckIfCanBeAdded(command))
            {
                if (dgvObjects.SelectedRows.Count > 0)
                {
                    mGroupParameters.Values.Insert(SelectedIndex + 1, command);
                }
                else
                {
                    mGroupParameters.Values.Add(command);
                }
                OnAfterNodeEdited();
                RefreshList();
                SelectItem(command);
            }
        }

        /// <summary>
        /// A value counts as a duplicate when another entry has the same ObjectName and
        /// PropertyName. The entry given as editedCommand is left out of the comparison. The first
        /// clash shows a warning and returns false.
        /// </summary>
        private bool CheckIfCanBeAdded(VariableGroupValue command, VariableGroupValue editedCommand = null)
        {
            foreach (VariableGroupValue value in mGroupParameters.Values)
            {
                if (editedCommand == null || !editedCommand.Equals(value))
                {
                    if (value.Reference.ObjectName == command.Reference.ObjectName
                        && value.Reference.PropertyName == command.Reference.PropertyName)
                    {
                        MessageBox.Show(this, $"Property {value.Reference.ObjectName}.{value.Reference.PropertyName} already exists.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }
            }
            return true;
        }

        private void OnAdd(object sender, EventArgs e)
        {
            // The final false is passed to the form here and by drag-and-drop, while OnEdit passes
            // true.
            VariableGroupAddForm editor = new VariableGroupAddForm(new List<string>() { TypeAsString }, mHost, false);
            var mCommand = new VariableGroupValue();
            // The new value is set up for this node before the dialog edits it in place; it is
            // added only when the dialog returns OK.
            mCommand.Init(mHost, null);
            editor.Edit(mCommand, Config, Host.MainNode);
            editor.ShowDialog(ParentForm);
            if (editor.DialogResult == DialogResult.OK)
            {
                OnBeforeNodeEdited();
                AddCommand(mCommand);
            }
            editor.Dispose();
        }

        private void OnEdit(object sender, EventArgs e)
        {
            // The dialog changes the selected value object itself, so after OK only saving and
            // redrawing are left to do.
            VariableGroupAddForm editor = new VariableGroupAddForm(new List<string>() { TypeAsString }, mHost, true);
            VariableGroupValue command = SelectedObject;
            editor.Edit(command, Config, Host.MainNode);
            editor.ShowDialog(ParentForm);
            if (editor.DialogResult == DialogResult.OK)
            {
                OnBeforeNodeEdited();
                OnAfterNodeEdited();
                RefreshList();
                SelectItem(command);
            }
            editor.Dispose();
        }

        /// <summary>
        /// Removes every selected value, then selects the row that now sits where the first deleted
        /// row was, or the last row when that position is past the end.
        /// </summary>
        private void OnDelete(object sender, EventArgs e)
        {
            if (SelectedObjects.Count > 0)
            {
                OnBeforeNodeEdited();
                foreach (var cmd in SelectedObjects)
                {
                    mGroupParameters.Values.Remove(cmd);
                }
                // Computed after the removals but before RefreshList, while the grid still shows
                // the old selection. Example: rows 3 to 5 selected gives 3, the row that followed
                // the deleted block.
                int selectedIndex = dgvObjects.SelectedCells.Cast<DataGridViewCell>().Min(c => c.RowIndex);
                OnAfterNodeEdited();
                RefreshList();
                if (dgvObjects.Rows.Count > 0)
                {
                    if (selectedIndex >= 0 && dgvObjects.Rows.Count > selectedIndex)
                    {
                        dgvObjects.Rows[selectedIndex].Selected = true;
                    }
                    else
                    {
                        dgvObjects.Rows[dgvObjects.Rows.Count - 1].Selected = true;
                    }
                }
            }
        }

        private void OnCopy(object sender, EventArgs e)
        {
            try
            {
                IDataObject dataObject = new DataObject();
                var values = new List<VariableGroupValue>();
                foreach (VariableGroupValue value in SelectedObjects)
                {
                    // Clones are placed on the clipboard, so later edits to the listed values do
                    // not change what gets pasted.
                    var copy = (VariableGroupValue)value.Clone();
                    values.Add(copy);
                }
                // Stored under a custom format name with autoConvert false; OnPaste and
                // EnableButtonsAndContextMenuStripItems check for this exact name.
                dataObject.SetData("VariableGroupTaskList", false, values);
                Clipboard.SetDataObject(dataObject);
                EnableButtonsAndContextMenuStripItems();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Error copying data from clipboard. Error message:" + Environment.NewLine + ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void OnPaste(object sender, EventArgs e)
        {            
            try
            {
                var iData = Clipboard.GetDataObject();
                if (iData != null && iData.GetDataPresent("VariableGroupTaskList"))
                {
                    // The pasted values go through AddCommands, so duplicates of values already in
                    // the list are refused there.
                    var values = (List<VariableGroupValue>)iData.GetData("VariableGroupTaskList");
                    OnBeforeNodeEdited();
                    AddCommands(values);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Error copying data from clipboard. Error message:" + Environment.NewLine + ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void OnCut(object sender, EventArgs e)
        {
            // Copy runs before delete, so the clipboard is filled while the selection still
            // exists.
            OnCopy(sender, e);
            OnDelete(sender, e);
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            // Every drag over the control is offered Copy; the data format is checked only on
            // drop.
            e.Effect = DragDropEffects.Copy;
        }

        private void OnDragDrop(object sender, DragEventArgs e)
        {
            // Only tree nodes are accepted. The node's Tag is taken as the NodeHost whose path
            // prefills the new reference's ObjectName, and the editor is opened on that node
            // instead of the main node.
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
            {
                NodeHost n = (NodeHost)((TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode")).Tag;
                VariableGroupAddForm editor = new VariableGroupAddForm(new List<string>() { TypeAsString }, mHost, false);
                var mCommand = new VariableGroupValue() { Reference = new BOSCommon.References.ValueReference() { ObjectName = n.Path } };
                editor.Edit(mCommand, Config, n);
                editor.ShowDialog(ParentForm);
                if (editor.DialogResult == DialogResult.OK)
                {
                    OnBeforeNodeEdited();
                    AddCommand(mCommand);
                }
                editor.Dispose();
            }
        }
        private void dgvObjects_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells report row -1 and are ignored.
            if (e.RowIndex == -1)
            {
                return;
            }
            var row = dgvObjects.Rows[e.RowIndex];
            // Only the Enabled check box column writes back to the value; the other columns are
            // read-only.
            if (e.ColumnIndex == dgvObjects.Columns.IndexOf(Selected))
            {
                OnBeforeNodeEdited();
                ((VariableGroupValue)row.Tag).Enabled = (bool)dgvObjects[e.ColumnIndex, e.RowIndex].Value == true;
                OnAfterNodeEdited();
            }
        }

        private void dgvObjects_SelectionChanged(object sender, EventArgs e)
        {
            EnableButtonsAndContextMenuStripItems();
        }

        private void dgvObjects_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (SelectedObject != null)
                OnEdit(null, null);
        }

        private void enableToolStripMenuItemSvg_Click(object sender, EventArgs e)
        {
            // The handler is unhooked so that setting each cell does not start its own edit cycle;
            // the whole selection is saved as one edit.
            dgvObjects.CellValueChanged -= dgvObjects_CellValueChanged;
            OnBeforeNodeEdited();
            foreach (DataGridViewRow row in dgvObjects.SelectedRows)
            {
                // Both the cell and the value are set, because the grid is not rebuilt afterwards.
                row.Cells[dgvObjects.Columns.IndexOf(Selected)].Value = true;
                ((VariableGroupValue)row.Tag).Enabled = true;
            }
            OnAfterNodeEdited();
            dgvObjects.CellValueChanged += dgvObjects_CellValueChanged;
        }

        private void disableToolStripMenuItemSvg_Click(object sender, EventArgs e)
        {
            // Same as enable, with false: one edit cycle for all selected rows, and the cell and
            // the value are updated together.
            dgvObjects.CellValueChanged -= dgvObjects_CellValueChanged;
            OnBeforeNodeEdited();
            foreach (DataGridViewRow row in dgvObjects.SelectedRows)
            {
                row.Cells[dgvObjects.Columns.IndexOf(Selected)].Value = false;
                ((VariableGroupValue)row.Tag).Enabled = false;
            }
            OnAfterNodeEdited();
            dgvObjects.CellValueChanged += dgvObjects_CellValueChanged;
        }

        private void toolStripButtonUp_Click(object sender, EventArgs e)
        {
            if (SelectedList.Length < 1)
                return;
            var oldSelected = SelectedObjects.ToList();
            OnBeforeNodeEdited();
            // Ascending order means each value moves into a slot its predecessor has already left.
            // Example: selected 1 and 2 become 0 and 1. When the topmost selected value is already
            // at 0, the loop stops before moving anything.
            foreach (var selectedIndex in SelectedList)
            {           
                if (selectedIndex > 0)
                {
                    var temp = mGroupParameters.Values[selectedIndex];
                    mGroupParameters.Values.RemoveAt(selectedIndex);
                    mGroupParameters.Values.Insert(selectedIndex - 1, temp);
                }
                else
                {
                    break;
                }
            }
            OnAfterNodeEdited();
            RefreshList();
            SelectItems(oldSelected);
        }

        private void toolStripButtonDown_Click(object sender, EventArgs e)
        {
            if (SelectedList.Length < 1)
                return;
            var oldSelected = SelectedObjects.ToList();
            OnBeforeNodeEdited();
            // Descending order, so the lowest value never passes another selected one. Example: in
            // four items, selected 1 and 2 become 2 and 3. When the last selected value is already
            // at the end, the loop stops before moving anything.
            foreach (var selectedIndex in SelectedList.Reverse())
            {
                if (selectedIndex < mGroupParameters.Values.Count - 1)
                {
                    var temp = mGroupParameters.Values[selectedIndex];
                    mGroupParameters.Values.RemoveAt(selectedIndex);
                    mGroupParameters.Values.Insert(selectedIndex + 1, temp);
                }
                else
                {
                    break;
                }
            }
            OnAfterNodeEdited();
            RefreshList();
            SelectItems(oldSelected);
        }

        private void SelectItem(VariableGroupValue item)
        {
            foreach (DataGridViewRow row in dgvObjects.Rows)
            {
                // Selects the row holding this value and deselects every other row.
                row.Selected = Equals(row.Tag, item);
            }
        }

        private void SelectItems(List<VariableGroupValue> items)
        {
            foreach (DataGridViewRow row in dgvObjects.Rows)
            {
                // Selects each row whose value is in items; values that are not in the grid are
                // ignored.
                row.Selected = items.Contains((VariableGroupValue)row.Tag);
            }
        }

        private void toolStripButtonAddMultiple_Click(object sender, EventArgs e)
        {
            var commandEditor = new VariableGroupMultipleAddForm(mType);
            if (mMultipleAddFormSize.HasValue)
            {
                commandEditor.Size = mMultipleAddFormSize.Value;
            }
            // The size is stored when the dialog closes and applied before the next dialog is
            // shown.
            commandEditor.FormClosed += (s, args) =>
            {
                mMultipleAddFormSize = commandEditor.Size;
            };
            commandEditor.ShowData(Config, mHost);
            commandEditor.ShowDialog(ParentForm);
            if (commandEditor.DialogResult == DialogResult.OK)
            {
                OnBeforeNodeEdited();
                AddCommands(commandEditor.SelectedValues);
            }
            commandEditor.Dispose();
        }

        private void toolStripButtonTop_Click(object sender, EventArgs e)
        {
            if (SelectedList.Length < 1)
                return;
            var oldSelected = SelectedObjects.ToList();
            int toIndex = 0;
            OnBeforeNodeEdited();
            // Each value is moved to the next free slot from the top, keeping its order. Example:
            // in five items, selected 2 and 4 end up at 0 and 1. When the first selected value is
            // already at 0, nothing moves.
            foreach (var selectedIndex in SelectedList)
            {
                if (selectedIndex > 0)
                {
                    var temp = mGroupParameters.Values[selectedIndex];
                    mGroupParameters.Values.RemoveAt(selectedIndex);
                    mGroupParameters.Values.Insert(toIndex++, temp);
                }
                else
                {
                    break;
                }
            }
            OnAfterNodeEdited();
            RefreshList();
            SelectItems(oldSelected);
        }

        private void toolStripButtonBottom_Click(object sender, EventArgs e)
        {
            if (SelectedList.Length < 1)
                return;
            var oldSelected = SelectedObjects.ToList();
            int toIndex = mGroupParameters.Values.Count - 1;
            OnBeforeNodeEdited();
            // Works from the highest index down, filling slots from the end. Example: in five
            // items, selected 1 and 3 end up at 3 and 4 in their original order. When the last
            // selected value is already last, the loop stops before moving anything.
            foreach (var selectedIndex in SelectedList.Reverse())
            {
                if (selectedIndex < mGroupParameters.Values.Count - 1)
                {
                    var temp = mGroupParameters.Values[selectedIndex];
                    mGroupParameters.Values.RemoveAt(selectedIndex);
                    mGroupParameters.Values.Insert(toIndex--, temp);
                }
                else
                {
                    break;
                }
            }
            OnAfterNodeEdited();
            RefreshList();
            SelectItems(oldSelected);
        }
    }
}
