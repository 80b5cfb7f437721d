/*
 * Fills a grid with the editable settings of every subnode of a host and writes edits back to
 * those nodes. ShowNodeSettings stores the host, clears the grid, has AddRows build one row per
 * shown setting, then sorts by path. Each row's Tag holds its NodeSettingData, which CellChanged
 * and the context menu read back. Every value change, whether typed or applied through Set Value,
 * goes through CellChanged, which validates against the stored host before anything is saved.
 */
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSConfig.Editors.Common.Config.Helpers;
using BOSConfig.Validators;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace BOSConfig.Editors.Common.Config.Forms
{
    public partial class SettingPanel : UserControl, ISettingsPanel
    {
        /// <summary>
        /// Set by ShowNodeSettings and passed to every validator call in CellChanged, so settings
        /// must be shown before any edit arrives.
        /// </summary>
        private NodeHost mNodeHost;

        public SettingPanel()
        {
            InitializeComponent();

            // Rows are built by hand in AddRows rather than bound to a data source.
            dgvObjects.AutoGenerateColumns = false;
        }

        public void ShowNodeSettings(NodeHost host, string filter)
        {
            mNodeHost = host;

            // Clearing first keeps repeated calls, such as with a new search text, from stacking
            // duplicate rows.
            dgvObjects.Rows.Clear();

            AddRows(mNodeHost.GetSubnodes(), filter);

            dgvObjects.Sort(dgvObjects.Columns[dgvObjects.Columns.IndexOf(Path)], ListSortDirection.Ascending);
        }

        private void AddRows(List<NodeHost> nodeHostList, string filterString)
        {
            #region ... search filtering ...

            // Build filter(s)...
            BOSCommon.Log.Filters.SearchFilter searchFilter = null;
            // A null, empty or whitespace search text leaves searchFilter null, so every setting
            // passes the search step.
            if (!string.IsNullOrWhiteSpace(filterString))
            {
                searchFilter = new BOSCommon.Log.Filters.SearchFilter();
                // These names must match the column names given to SearchFilterColumnDetails in
                // the loop below.
                searchFilter.SetSearchCriteria(filterString, new List<string> { "path", "category", "name", "value" });
            }
            #endregion

            foreach (var nodeHost in nodeHostList)
            {
                if (nodeHost.NodeObject.NodeSettings.Count == 0)
                    continue;

                // Only the first setting's LastChange is checked; if its year is before the
                // current one, the whole settings list is replaced by the one read from Config for
                // this path.
                if (nodeHost.NodeObject.NodeSettings[0].LastChange.Year < DateTime.Now.Year)
                {
                    var n_node = nodeHost.Config.GetNodeObject(nodeHost.Path) as NodeBase;
                    if (n_node != null)
                    {
                        foreach (var setting in n_node.NodeSettings)
                        {
                            var c_node = (setting.Object as NodeBase);
                            if (c_node != null)
                            {
                                // Reloaded setting objects get the live node's host, which
                                // CellChanged later uses for SetSetting and PropertyChanged.
                                c_node.Host = nodeHost.NodeObject.Host;
                            }
                        }
                        nodeHost.NodeObject.NodeSettings = n_node.NodeSettings;
                    }
                }

                foreach (var nodeSetting in nodeHost.NodeObject.NodeSettings)
                {
                    #region ... search filtering ...

                    if (searchFilter != null)
                    {
                        var filterColumns = new List<BOSCommon.Log.Common.SearchFilterColumnDetails>
                        {
                            new BOSCommon.Log.Common.SearchFilterColumnDetails("path", nodeHost.Path),
                            new BOSCommon.Log.Common.SearchFilterColumnDetails("category", nodeSetting.Category),
                            new BOSCommon.Log.Common.SearchFilterColumnDetails("name", nodeSetting.DisplayName)
                        };
                        // A null value adds no value column, so the filter can match only on path,
                        // category and name.
                        string settingValue = nodeSetting.Value != null ? nodeSetting.Value.ToString() : null;
                        if (settingValue != null)
                            filterColumns.Add(new BOSCommon.Log.Common.SearchFilterColumnDetails("value", settingValue));

                        if (!searchFilter.FilterMatch(filterColumns))
                            continue;
                    }
                    #endregion

                    // Hidden and read-only settings are never listed, whatever the search text.
                    if (nodeSetting.Hidden || nodeSetting.ReadOnly)
                        continue;

                    // A conditional setting is shown only while its sibling setting named
                    // FilterPropertyName has the same string value; e.g. FilterPropertyValue
                    // "True" with a sibling value of false gives "False", so the row is skipped.
                    // If no sibling has that name, the setting is shown.
                    if (nodeSetting.FilterPropertyName != null && nodeSetting.FilterPropertyValue != null)
                    {
                        var filterProperty = nodeHost.NodeObject.NodeSettings.FirstOrDefault(x => x.Name == nodeSetting.FilterPropertyName);
                        if (filterProperty != null && filterProperty.Value?.ToString() != nodeSetting.FilterPropertyValue.ToString())
                            continue;
                    }

                    var valueString = nodeSetting.Value != null ? nodeSetting.Value.ToString() : null;
                    // Values whose text contains "..." or "->" get no row.
                    if (valueString != null && (valueString.Contains("...") || valueString.Contains("->")))
                        continue;

                    var row = new DataGridViewRow();
                    // CellChanged and the context menu get the setting back from this Tag.
                    row.Tag = nodeSetting;

                    // Set HostObject...
                    var value = nodeSetting.Value as BOSCommon.Node.Object.HostObject;
                    // A host is filled in only when missing, so an existing one is never
                    // overwritten.
                    if (value != null && value.Host == null)
                    {
                        value.Host = nodeHost.NodeObject.Host;
                    }

                    // Cells are added in the grid's column order of Path, Category, Name, Value.
                    var pathCell = new DataGridViewTextBoxCell();
                    pathCell.Value = nodeHost.Path;
                    row.Cells.Add(pathCell);

                    pathCell.ReadOnly = true;

                    var categoryCell = new DataGridViewTextBoxCell();
                    categoryCell.Value = nodeSetting.Category;
                    row.Cells.Add(categoryCell);

                    categoryCell.ReadOnly = true;


                    var nameCell = new DataGridViewTextBoxCell();
                    nameCell.Value = nodeSetting.DisplayName;
                    row.Cells.Add(nameCell);

                    nameCell.ReadOnly = true;


                    // The value cell gets the panel and the node's host.
                    var valueCell = new GenericCell(this, nodeHost.NodeObject.Host);
                    valueCell.Value = nodeSetting.Value;
                    row.Cells.Add(valueCell);

                    dgvObjects.Rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Reads the edited cell, lets the validator accept or rewrite the value, then stores it in
        /// the setting data and pushes it to the owning node's host. A rejected value puts the
        /// setting's stored value back into the cell and saves nothing. Rows whose Tag is not
        /// NodeSettingData are ignored.
        /// </summary>
        public void CellChanged(int columnIndex, int rowIndex)
        {
            var value = dgvObjects[columnIndex, rowIndex].Value;

            var settingsInfo = dgvObjects.Rows[rowIndex].Tag as NodeSettingData;

            if (settingsInfo == null)
                return;

            if (!ValidatorHelper.Validate(settingsInfo.Validator, mNodeHost, ref value))
            {
                dgvObjects[columnIndex, rowIndex].Value = settingsInfo.Value;
                return;
            }

            // A reference comparison on object, so the cell is rewritten whenever the validator
            // handed back a different instance.
            if (dgvObjects[columnIndex, rowIndex].Value != value)
            {
                dgvObjects[columnIndex, rowIndex].Value = value;
            }

            settingsInfo.SetValue(value);

            var node = settingsInfo.Object as NodeBase;

            // If the setting's Object is not a NodeBase, the value lives only in the setting data
            // and no host is told.
            node?.Host.SetSetting(settingsInfo.Name, value, false);

            if (node == null)
                return;

            node.Host.PropertyChanged(settingsInfo.Name, value);
        }

        private void dgvObjects_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Commits each change as it is made rather than when the cell loses focus, so
            // CellChanged sees it at once.
            dgvObjects.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            e.Cancel = false;

            // The menu is rebuilt on every opening; with no selected rows it stays empty.
            contextMenuStripType.Items.Clear();

            if (dgvObjects.SelectedRows.Count > 0)
            {
                var nodeSettingData = dgvObjects.SelectedRows[0].Tag as NodeSettingData;

                bool allowSetValue = true;

                var type = nodeSettingData.Type;

                // Set Value is enabled only if every selected row has the same Type as the first;
                // e.g. two int rows and one bool row disable it.
                foreach (DataGridViewRow row in dgvObjects.SelectedRows)
                {
                    var rowType = (row.Tag as NodeSettingData).Type;
                    if (type != rowType)
                        allowSetValue = false;
                }

                var setValue =
                    new UICommon.Controls.ToolStripMenuItemSvg
                    {
                        Text = "Set Value",
                        Tag = nodeSettingData,
                        Enabled = allowSetValue
                    };
                contextMenuStripType.Items.Add(setValue);
            }
        }

        private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            var item = e.ClickedItem;

            // Items are matched by their text, so this must equal the text given in the Opening
            // handler.
            if (item.Text == "Set Value")
            {
                SetValue((NodeSettingData)item.Tag);
            }
        }

        public void SetFocus()
        {
            dgvObjects.Select();
        }

        private void dgvObjects_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Cancelling stops the grid's default error dialog for a value a cell cannot format or
            // parse.
            e.Cancel = true;
        }

        private void SetValue(NodeSettingData sv)
        {
            // A HostObject value without a host borrows the host of the setting's owning object
            // before the dialog shows it.
            var value = sv.Value as BOSCommon.Node.Object.HostObject;
            if (value != null && value.Host == null)
            {
                var owner = sv.Object as BOSCommon.Node.Object.HostObject;
                if (owner != null)
                {
                    value.Host = owner.Host;
                }
            }

            var setValueForm = new SetValueForm();

            setValueForm.ShowValue(sv.Value);

            setValueForm.ShowDialog();

            // On OK each selected row is written and validated separately through CellChanged, so
            // a row that fails reverts alone.
            if (setValueForm.DialogResult == DialogResult.OK)
            {
                foreach (DataGridViewRow r in dgvObjects.SelectedRows)
                {
                    r.Cells[dgvObjects.Columns.IndexOf(Value)].Value = setValueForm.Value;
                    CellChanged(dgvObjects.Columns.IndexOf(Value), r.Index);
                }

            }

            setValueForm.Dispose();
        }

        private void dgvObjects_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            // A null on either side, or two values of the same type, falls back to the grid's
            // default compare; only mixed types, e.g. 5 and "abc", are compared as the strings "5"
            // and "abc".
            if (e.CellValue1 == null || e.CellValue2 == null)
                return;

            // Fall back to normal string compare when types are different
            if (e.CellValue1.GetType() == e.CellValue2.GetType())
                return;

            e.SortResult = string.Compare(e.CellValue1.ToString(), e.CellValue2.ToString());
            e.Handled = true;
        }
    }
}
