/*
 * Fills a grid with one row per node value and sends the user's edits back to the node that owns
 * each value. Each row keeps its NodeValueData in Tag. ShowNodeValues or ShowCustomValues must run
 * first: they set Host, build rows through AddRows and attach the CellValueChanged handler that
 * later edits depend on. Template, image, unit, value and reset actions apply to every row that
 * has a selected cell. After each change, UpdateValueData reads the node's stored settings back
 * into the row's data and cells. Writes made by code detach CellValueChanged around the write, so
 * they are not sent back to the node as user edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BOSCommon.Log.Filters;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.Services.Params;
using UICommon.Controls;

namespace BOSConfig.Editors.Common.Config.Forms;

public partial class ValueSettingPanel : UserControl
    {
        /// <summary>
        /// The node whose values are shown. Template lists, image lookups through MainNode and
        /// Config writes all go through it.
        /// </summary>
        public NodeHost Host;

        public ValueSettingPanel()
        {
            InitializeComponent();
            // Rows are built by hand against the designer's seven columns, so AddRows must add
            // cells in the order Path, Name, Type, Template, Image, Unit, Value.
            dgvObjects.AutoGenerateColumns = false;
        }

        /// <summary>
        /// Matches rows on the value name alone, so rows from different nodes that share the name
        /// all receive the new value.
        /// </summary>
        public void RefreshValues(string propertyName, object value)
        {
            foreach (DataGridViewRow row in dgvObjects.Rows)
            {
                var vd = (NodeValueData)row.Tag;
                if (propertyName == vd.Name)
                {
                    // Detached so this write is not passed on to Host.Config.SetValue as if the
                    // user had typed it.
                    dgvObjects.CellValueChanged -= dgvObjects_CellValueChanged;
                    // An exception from the assignment is caught, so the handler is still
                    // reattached and the loop goes on to the next row.
                    try
                    {
                        row.Cells[dgvObjects.Columns.IndexOf(Value)].Value = value;
                    }
                    catch (Exception )
                    {  }
                    dgvObjects.CellValueChanged += dgvObjects_CellValueChanged;
                }
            }
        }


        /// <summary>
        /// True when only the host's own values are listed, that is, when all was false; in that
        /// mode the Path column is hidden.
        /// </summary>
        public bool mFilter;
        /// <summary>
        /// Clears the grid and rebuilds it from one of two sources. With all set, every subnode
        /// value is looked up on its live node, filtered, and given the stored settings from the
        /// list entry. Without all, the host's own values are added as returned, after their Host
        /// is set.
        /// </summary>
        public void ShowNodeValues(NodeHost host, bool all, string filterString = null)
        {
            dgvObjects.Rows.Clear();
            mFilter = !all;

            Host = host;
            if (all)
            {
                // A null, empty or whitespace-only filterString means no filtering at all.
                SearchFilter filter = null;
                if (!string.IsNullOrWhiteSpace(filterString))
                {
                    filter = new SearchFilter();
                    // The field names listed here must match the names of the
                    // SearchFilterColumnDetails built below, or criteria for those fields find
                    // nothing.
                    filter.SetSearchCriteria(filterString, new List<string>() { "path", "name", "template", "unit", "type", "value" });
                }

                var sublist = host.GetSubnodeListWithValues();
                foreach (var nv in sublist)
                {
                    foreach (var vi in nv.Values)
                    {
                        var nh = host.Config.Configuration.GetNode(nv.Path);
                        // Values whose node has no NodeObject, or whose data the node does not
                        // return, are skipped.
                        var vd = nh.NodeObject?.GetValueData(vi.Name);
                        if (vd == null)
                            continue;

                        // The filter reads vd before the list entry's Value, Template, Unit and
                        // Image are copied onto it, so it matches the live node's data.
                        if (filter != null)
                        {
                            // Apply filter

                            var searchFilterColumns = new List<BOSCommon.Log.Common.SearchFilterColumnDetails>()
                            {
                                new BOSCommon.Log.Common.SearchFilterColumnDetails("path", vd.Host.Path),
                                new BOSCommon.Log.Common.SearchFilterColumnDetails("name", vd.DisplayName),
                                new BOSCommon.Log.Common.SearchFilterColumnDetails("template", vd.Template),
                                new BOSCommon.Log.Common.SearchFilterColumnDetails("unit", vd.UnitDescription),
                            };
                            // The type is the declared ValueType name, otherwise the runtime type
                            // of the current value; when both are null, no type field is offered
                            // to the filter.
                            if (vd.ValueType != null)
                                searchFilterColumns.Add(new BOSCommon.Log.Common.SearchFilterColumnDetails("type", vd.ValueType.Name));
                            else if (vd.Value != null)
                                searchFilterColumns.Add(new BOSCommon.Log.Common.SearchFilterColumnDetails("type", vd.Value.GetType().Name));
                            // A null value adds no value field, so a value criterion cannot match
                            // that row.
                            var value = vd.Value?.ToString();
                            if (value != null)
                                searchFilterColumns.Add(new BOSCommon.Log.Common.SearchFilterColumnDetails("value", value));

                            if (!filter.FilterMatch(searchFilterColumns))
                                continue;
                        }

                        // Copies the stored settings from the list entry onto the live data before
                        // the row is built, so the row shows what is stored.
                        vd.Value = vi.Value;
                        vd.Template = vi.Template;
                        vd.Unit = vi.Unit;
                        vd.Image = vi.Image;
                        vi.Host = nh;

                        AddRows(vd);
                    }

                }
            }
            else
            {
                var extended = host.GetNodeValues();
                foreach (var entry in extended)
                    foreach (var vd in entry.Values)
                    {
                        // AddRows reads vd.Host.Path, so Host has to be assigned first.
                        vd.Host = host.Config.Configuration.GetNode(entry.Path);
                        AddRows(vd);
                    }
            }
            dgvObjects.AutoGenerateColumns = false;
            // Attached only after all rows exist, so filling the cells sends nothing back to the
            // node.
            dgvObjects.CellValueChanged -= dgvObjects_CellValueChanged;
            dgvObjects.CellValueChanged += dgvObjects_CellValueChanged;

            // Sorting by Path also runs dgvObjects_SortCompare, which handles cells whose values
            // are of mixed types.
            dgvObjects.Sort(dgvObjects.Columns[dgvObjects.Columns.IndexOf(Path)], ListSortDirection.Ascending);
            if (mFilter)
            {
                // In single-node mode every row shares one path, so that column is hidden and Name
                // takes the spare width.
                Path.Visible = false;
                NameValue.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
        }

        /// <summary>
        /// Adds only values that have a Template, without clearing existing rows or changing
        /// mFilter. Each entry must already have Host set, because AddRows reads vd.Host.Path.
        /// </summary>
        public void ShowCustomValues(NodeHost host, List<NodeValueData> customValues)
        {
            Host = host;
            foreach (NodeValueData vd in customValues)
            {
                if (vd.Template != null)
                {
                    AddRows(vd);
                }
            }
            dgvObjects.CellValueChanged -= dgvObjects_CellValueChanged;
            dgvObjects.CellValueChanged += dgvObjects_CellValueChanged;
        }

        /// <summary>
        /// The row's Tag holds vd, and every handler casts it back. Path, Name and Unit are
        /// read-only text cells.
        /// </summary>
        private void AddRows(NodeValueData vd)
        {
            var row = new DataGridViewRow
            {
                Tag = vd
            };

            var cellName = new DataGridViewTextBoxCell
            {
                Value = vd.Host.Path
            };
            row.Cells.Add(cellName);
            cellName.ReadOnly = true;

            var cellDisplay = new DataGridViewTextBoxCell
            {
                Value = vd.DisplayName
            };
            row.Cells.Add(cellDisplay);
            cellDisplay.ReadOnly = true;

            var cellType = new DataGridViewTextBoxCell();
            // For example, a value of 3.5 with no ValueType shows "Double". With neither a type
            // nor a value, the cell stays empty.
            if (vd.ValueType != null)
                cellType.Value = vd.ValueType.Name;
            else if (vd.Value != null)
                cellType.Value = vd.Value.GetType().Name;
            row.Cells.Add(cellType);
            cellName.ReadOnly = true;

            if (vd.Template != null)
            {
                // The combo lists the sorted names from GetTemplateList. When the list is empty, a
                // plain text cell is used, so UpdateTemplates only changes rows that have a combo.
                var list = vd.GetTemplateList(Host).OrderBy(x => x).ToList();
                if (list.Count > 0)
                {
                    var cell = new DataGridViewComboBoxCell
                    {
                        DataSource = list,
                        Value = vd.Template  // Set this after DataSource has been assigned
                    };
                    row.Cells.Add(cell);
                }
                else
                {
                    row.Cells.Add(new DataGridViewTextBoxCell());
                }
            }
            else
            {
                row.Cells.Add(new DataGridViewTextBoxCell());
            }

            var cellImage = new DataGridViewImageCell();
            // A non-empty image path that resolves to a node other than MainNode shows its
            // 20-pixel icon and stores the path in the cell's Tag, which dgvObjects_CellClick
            // passes to the image editor. No image gets a 1x1 bitmap placeholder. A path that does
            // not resolve leaves the cell with no value and a null Tag.
            var image = vd.GetImage();
            if (!string.IsNullOrEmpty(image))
            {
                var nI = Host.MainNode.GetNode(image);
                // A lookup that returns MainNode itself is treated the same as no image.
                if (nI != null && nI != Host.MainNode)
                {
                    cellImage.Value = nI.GetIcon(20);
                    cellImage.Tag = image;
                }
            }
            else
            {
                cellImage.Value = new Bitmap(1, 1);
            }

            row.Cells.Add(cellImage);

            var cellUnit = new DataGridViewTextBoxCell
            {
                Value = vd.UnitDescription
            };
            row.Cells.Add(cellUnit);
            cellUnit.ReadOnly = true;

            var genericCell = new Helpers.GenericCell
            {
                Value = vd.Value,
            };
            row.Cells.Add(genericCell);
            // Helpers.GenericCell holds the raw value; whether it can be edited follows
            // vd.ReadOnly.
            genericCell.ReadOnly = vd.ReadOnly;

            dgvObjects.Rows.Add(row);
        }

        /// <summary>
        /// Template edits go through SetTemplate. Value edits are written straight to the node
        /// through Host.Config.SetValue. Edits in other columns are ignored.
        /// </summary>
        private void dgvObjects_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewRow row = dgvObjects.Rows[e.RowIndex];
            var p = (NodeValueData)row.Tag;
            if (e.ColumnIndex == dgvObjects.Columns.IndexOf(Template))
            {
                var template = (string)dgvObjects[e.ColumnIndex, e.RowIndex].Value;
                // A cleared combo gives null. It is turned into an empty string, written back with
                // the handler detached, so SetTemplate always gets a string.
                if (template == null)
                {
                    template = "";

                    dgvObjects.CellValueChanged -= dgvObjects_CellValueChanged;
                    try
                    {
                        dgvObjects[e.ColumnIndex, e.RowIndex].Value = template;
                    }
                    catch (Exception )
                    {  }
                    dgvObjects.CellValueChanged += dgvObjects_CellValueChanged;
                }
                if (!string.IsNullOrEmpty(template))
                {
                    SetTemplate(row, template);
                }
                else
                {
                    SetTemplate(row, template);
                }
            }

            if (e.ColumnIndex == dgvObjects.Columns.IndexOf(Value))
            {
                var v = dgvObjects[e.ColumnIndex, e.RowIndex].Value;

                var vd = (NodeValueData)dgvObjects.Rows[e.RowIndex].Tag;
                Host.Config.SetValue(vd.Host, vd.Name, v);
            }
        }

        /// <summary>
        /// Committing as soon as the cell turns dirty makes combo choices and value edits raise
        /// CellValueChanged at once, instead of when the cell loses focus.
        /// </summary>
        private void dgvObjects_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            dgvObjects.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// Rebuilds the menu every time it opens. With no selected cells, the menu has no items.
        /// </summary>
        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            e.Cancel = false;
            contextMenuStripType.Items.Clear();
            var hs = GetSelectedRows();
            if (hs.Count > 0)
            {
                // HashSet enumeration has no set order, so clipv is one of the selected rows, not
                // necessarily the first one clicked. It supplies the template list, image and
                // initial value.
                var clipv = (NodeValueData)hs.First().Tag;

                // One Type that differs from clipv's disables Templates, Unit and Value. For
                // example, an Int32 value selected together with a Boolean value leaves only Image
                // and Reset enabled.
                var allSame = true;
                var type = clipv.Type;
                foreach (var clipir in hs)
                {
                    var v = (NodeValueData)clipir.Tag;
                    if (type != v.Type)
                    {
                        allSame = false;
                    }
                }

                var templateItem = new ToolStripMenuItemSvg { Text = @"Templates" };
                contextMenuStripType.Items.Add(templateItem);

                // The Tag carries clipv's image, which the image editor opens with.
                var imageItem = new ToolStripMenuItemSvg { Text = @"Image", Tag = clipv.Image };
                contextMenuStripType.Items.Add(imageItem);

                if (allSame)  // All need to be of same type
                {
                    // Each name is stored in its item's Tag for Item_Click. Clicks inside this
                    // dropdown do not reach contextMenuStrip_ItemClicked.
                    foreach (var name in clipv.GetTemplateList(Host))
                    {
                        var itm = templateItem.DropDownItems.Add(name);
                        itm.Tag = name;
                        itm.Click += Item_Click;
                    }
                }
                else
                {   // Template not allowed when different types
                    templateItem.Enabled = false;
                }

                var unitItem = new ToolStripMenuItemSvg { Text = @"Unit", Tag = clipv, Enabled = allSame };
                contextMenuStripType.Items.Add(unitItem);

                var valueItem = new ToolStripMenuItemSvg { Text = @"Value", Tag = clipv, Enabled = allSame};
                contextMenuStripType.Items.Add(valueItem);

                var separator = new ToolStripSeparator();
                contextMenuStripType.Items.Add(separator);

                var revertItem = new ToolStripMenuItemSvg { Text = @"Reset", Tag = clipv, Enabled = true };
                contextMenuStripType.Items.Add(revertItem);
            }
        }

        /// <summary>
        /// Applies the clicked template name to every row that has a selected cell.
        /// </summary>
        private void Item_Click(object sender, EventArgs e)
        {
            if ((((ToolStripItem)sender).Tag) is string tag)
            {
                var itm = tag;
                var hs = GetSelectedRows();
                foreach (DataGridViewRow dgr in hs)
                {
                    if (!string.IsNullOrEmpty(itm))
                    {
                        SetTemplate(dgr, itm);
                    }
                    else
                    {
                        SetTemplate(dgr, itm);
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the action by the item's Text, so these strings must match the ones set in
        /// contextMenuStrip_Opening.
        /// </summary>
        private void contextMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            var menuitem = e.ClickedItem;
            if (menuitem.Text == @"Image")
            {
                // When the Tag is not a string, the editor opens with an empty ImageReference.
                var name = menuitem.Tag as string;
                if (name != null)
                {
                    var ir = new BOSCommon.References.ImageReference(name);
                    SetImage(ir);
                }
                else
                {
                    SetImage(new BOSCommon.References.ImageReference());
                }
            }

            if (menuitem.Text == @"Unit")
            {
                // The unit dialog is shown for one selected row, and EditValue then copies its
                // units to all selected rows.
                EditValue(GetSelectedRows().First());
            }

            if (menuitem.Text == @"Value")
            {
                SetValue((NodeValueData)menuitem.Tag);
            }

            if (menuitem.Text == @"Reset")
            {
                ResetValue();
            }
        }

        /// <summary>
        /// Stores the template on the node, reloads the row from the node, and then sets the combo
        /// without raising CellValueChanged again.
        /// </summary>
        private void SetTemplate(DataGridViewRow row, string itm)
        {
            var vd = (NodeValueData)row.Tag;

            vd.Host.SetValueSetting(vd.Name, "Template", itm);
            UpdateValueData(row);

            UpdateTemplates(row, itm);
        }

        /// <summary>
        /// Only an OK result with a selected item changes anything. The chosen ObjectName is stored
        /// as the Image setting of every selected row's value.
        /// </summary>
        private void SetImage(BOSCommon.References.ImageReference ir)
        {
            var dialog = new Media.ImagesEditor();
            dialog.ShowData(Host.Config, ir, null);
            dialog.ShowDialog();
            if (dialog.DialogResult == DialogResult.OK && dialog.SelectedItem != null)
            {
                foreach (DataGridViewRow row in GetSelectedRows())
                {
                    var vd = (NodeValueData)row.Tag;
                    vd.Host.SetValueSetting(vd.Name, "Image", dialog.SelectedItem.ObjectName);
                    UpdateValueData(row);
                }
            }
        }

        /// <summary>
        /// Fetches fresh data with GetValueData and copies it field by field onto the row's
        /// existing object, so Tag and the context menu items keep the same instance. Only the
        /// Image and Unit cells are redrawn; the Value cell is left alone.
        /// </summary>
        private NodeValueData UpdateValueData(DataGridViewRow row)
        {
            var p = (NodeValueData)row.Tag;
            var valueData = p.Host.GetValueData(p.Name);
            p.Value = valueData.Value;
            p.Template = valueData.Template;
            p.Image = valueData.Image;
            p.TextTrue = valueData.TextTrue;
            p.TextFalse = valueData.TextFalse;
            p.Unit = valueData.Unit;
            p.DecimalPlaces = valueData.DecimalPlaces;
            p.Descriptions = valueData.Descriptions;
            p.MaxValue = valueData.MaxValue;
            p.MinValue = valueData.MinValue;

            var imageCell = (DataGridViewImageCell)row.Cells[dgvObjects.Columns.IndexOf(Image)];
            var nI = Host.MainNode.GetNode(p.GetImage());
            imageCell.Value = nI == null || nI == Host.MainNode ? new Bitmap(1, 1) : nI.GetIcon(20);

            var unitCell = (DataGridViewTextBoxCell)row.Cells[dgvObjects.Columns.IndexOf(Unit)];
            unitCell.Value = p.UnitDescription;

            return p;
        }

        /// <summary>
        /// Opens ValueDataEditor on the row's data and then reloads that row from its node. The
        /// reloaded descriptions, decimal places, limits, true and false texts and unit are then
        /// written to every selected row through SetValueUnits.
        /// </summary>
        private void EditValue(DataGridViewRow ir)
        {
            var dialog = new ValueDataEditor();
            dialog.ShowData((NodeValueData)ir.Tag);
            dialog.ShowDialog();
            var v = UpdateValueData(ir);
            foreach (DataGridViewRow row in GetSelectedRows())
            {
                var vd = (NodeValueData)row.Tag;
                SetValueUnitsParams p = new SetValueUnitsParams { objectName = vd.Host.Path, valueName = vd.Name, Descriptions = v.Descriptions, DecimalPlaces = v.DecimalPlaces, MaxValue = v.MaxValue, MinValue = v.MinValue, TextFalse = v.TextFalse, TextTrue = v.TextTrue, Unit = v.Unit };
                vd.Host.SetValueUnits(v.Name, p);
                UpdateValueData(row);
            }
        }

        /// <summary>
        /// Rows that have a text cell in the Template column, because they had no template list,
        /// are left unchanged.
        /// </summary>
        private void UpdateTemplates(DataGridViewRow row, string name)
        {
            dgvObjects.CellValueChanged -= dgvObjects_CellValueChanged;
            var template = dgvObjects.Columns.IndexOf(Template);
            var cell = row.Cells[template] as DataGridViewComboBoxCell;
            if (cell != null)
            {
                cell.Value = name;
            }
            dgvObjects.CellValueChanged += dgvObjects_CellValueChanged;
        }

        /// <summary>
        /// Only the rows are removed; Host and the CellValueChanged handler stay as they were.
        /// </summary>
        public void Clear()
        {
            dgvObjects.Rows.Clear();
        }

        public void SetFocus()
        {
            dgvObjects.Select();
        }

        private void dgvObjects_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A click on a column header has row index -1 and opens nothing.
            if (e.RowIndex == -1)
            {
                return;
            }

            if (e.ColumnIndex == dgvObjects.Columns.IndexOf(Image))
            {
                // The Tag holds the path that AddRows stored, or null when the row had no
                // resolvable image.
                var imageTag = (string)dgvObjects.Rows[e.RowIndex].Cells[dgvObjects.Columns.IndexOf(Image)].Tag;
                SetImage(new BOSCommon.References.ImageReference(imageTag));
            }

            if (e.ColumnIndex == dgvObjects.Columns.IndexOf(Unit))
            {
                EditValue(dgvObjects.Rows[e.RowIndex]);
            }
        }

        /// <summary>
        /// Handling this event keeps the grid from showing its default error dialog; Cancel is set
        /// for every error.
        /// </summary>
        private void dgvObjects_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// The value is written into each selected row's Value cell while the handler is attached.
        /// Each write therefore raises CellValueChanged, which passes it on to
        /// Host.Config.SetValue.
        /// </summary>
        private void SetValue(NodeValueData sv)
        {
            var cbDialog = new SetValueForm();
            cbDialog.ShowValue(sv.Value);
            cbDialog.ShowDialog();
            if (cbDialog.DialogResult == DialogResult.OK)
            {
                foreach (DataGridViewRow row in GetSelectedRows())
                {
                    row.Cells[dgvObjects.Columns.IndexOf(Value)].Value = cbDialog.Value;
                }
            }
        }

        /// <summary>
        /// Sends a Reset setting to each selected row's node, reloads the row, and then shows the
        /// node's TemplatePath in its combo.
        /// </summary>
        private void ResetValue()
        {
            foreach (DataGridViewRow row in GetSelectedRows())
            {
                var p = (NodeValueData)row.Tag;
                p.Host.SetValueSetting(p.Name, "Reset", true);
                var v = UpdateValueData(row);

                UpdateTemplates(row, v.TemplatePath);
            }
        }

        /// <summary>
        /// The grid selects cells, not rows, so rows are collected through a set. For example, two
        /// selected cells in one row and one selected cell in another give two rows.
        /// </summary>
        private HashSet<DataGridViewRow> GetSelectedRows()
        {
            var hs = new HashSet<DataGridViewRow>();
            foreach (DataGridViewCell cell in dgvObjects.SelectedCells)
            {
                hs.Add(dgvObjects.Rows[cell.RowIndex]);
            }

            return hs;
        }

        /// <summary>
        /// When either value is null, or both are of the same type, the event is left unhandled and
        /// the grid compares them itself. Mixed types are compared as strings, so the number 10
        /// sorts before the string "9".
        /// </summary>
        private void dgvObjects_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            if (e.CellValue1 == null || e.CellValue2 == null)
                return;

            if (e.CellValue1.GetType() == e.CellValue2.GetType())
                return;

            e.SortResult = string.Compare(e.CellValue1.ToString(), e.CellValue2.ToString());
            e.Handled = true;
        }
    }
