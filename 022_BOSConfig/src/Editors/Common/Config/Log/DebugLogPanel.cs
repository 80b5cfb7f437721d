/*
 * Log panel for the debug log table. It shows Time, Path, Type, Name and Value columns, and
 * filters rows by matching search text against type, path, name and value. OnLoadData reads the
 * current debug status from the configuration through CallFunction into both mDebug and the Record
 * button. Clicking the button flips that state and sends it back with SetDebugStatus.
 */
using System;
using System.Collections.Generic;
using BOSCommon.Log.Common;
using BOSCommon.Log.Data;
using BOSCommon.Log.Filters;

namespace BOSConfig.Editors.Common.Config.Log
{
    public partial class DebugLogPanel
    {
        bool mMonitor;
        bool mDebug;

        #region Log functions

        public override string TableName => DebugLog.TableName;

        public DebugLogPanel(System.Globalization.CultureInfo userCulture) : base(userCulture)
        {
        }

        public override void OnLoadData()
        {
            toolStrip3.SendToBack();
            // The handler is detached before the status is read and attached again afterwards, so
            // repeated OnLoadData calls leave exactly one subscription. Removing a handler that is
            // not attached is harmless.
            toolStripButtonDebug.Click -= toolStripButtonDebug_Click;

            // The result is unboxed directly, so a null or non-bool return from GetDebugStatus
            // throws here.
            mDebug = toolStripButtonDebug.Checked = (bool)Config.Configuration.CallFunction("GetDebugStatus", null);

            toolStripButtonDebug.Click += toolStripButtonDebug_Click;
        }

        public override bool EnableSearch => true;

        public override void GenerateColumns()
        {
            // Each column's Name is the key SetRow uses to address its cell.
            var time = new System.Windows.Forms.DataGridViewTextBoxColumn { HeaderText = "Time", Name = "Time", Width = 150, SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable, };
            var path = new System.Windows.Forms.DataGridViewTextBoxColumn { HeaderText = "Path", Name = "Path", Width = 150, SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable, };
            var type = new System.Windows.Forms.DataGridViewTextBoxColumn { HeaderText = "Type", Name = "Type", Width = 100, SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable, };
            var name = new System.Windows.Forms.DataGridViewTextBoxColumn { HeaderText = "Name", Name = "Name", Width = 150, SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable, };
            var value = new System.Windows.Forms.DataGridViewTextBoxColumn { HeaderText = "Value", Name = "Value", AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill, SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable, };

            Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { time, path, type, name, value });
        }

        public override void SetRow(LogDataCommon data, System.Windows.Forms.DataGridViewRow theRow)
        {
            // A hard cast: data that is not a DebugLog throws here, unlike CheckFilter, which lets
            // such data through.
            var thisData = (DebugLog)data;

            theRow.Tag = thisData;

            theRow.Cells["Time"].Value = thisData.Time;
            theRow.Cells["Type"].Value = thisData.SourceType;
            theRow.Cells["Path"].Value = thisData.Path;
            theRow.Cells["Name"].Value = thisData.Name;
            theRow.Cells["Value"].Value = thisData.Value;
        }

        public override bool CheckFilter(LogDataCommon data, string searchString)
        {
            var filter = new SearchFilter();

            // The field names listed here are the ones the search text may target.
            filter.SetSearchCriteria(searchString, new List<string> { "type", "path", "name", "value" });

            // Data of any other log type passes the filter rather than being hidden.
            if (data is not DebugLog debugLog)
            {
                return true;
            }

            var columnDetails = new List<SearchFilterColumnDetails>
            {
                new("type", debugLog.SourceType.ToString()),
                new("path", debugLog.Path),
                new("name", debugLog.Name),
                new("value", debugLog.Value)
            };

            return filter.FilterMatch(columnDetails);
        }

        #endregion

        #region Common

        private void toolStripButtonDebug_Click(object sender, EventArgs e)
        {
            // The new state comes from flipping mDebug, not from the button's Checked value, and
            // is stored in both places.
            mDebug = toolStripButtonDebug.Checked = !mDebug;
            Config.Configuration.CallFunction("SetDebugStatus", toolStripButtonDebug.Checked);
        }

        #endregion
    }
}
