/*
 * Shows the data-logger history of one node in a grid, with a layout chosen by whether the host's
 * NodeObjectType contains "Analog". AddColumns builds the columns once Host is set. DownloadData
 * asks the host for "GetLogData" with the current filter, casts the result to the matching item
 * list and passes it to ShowData2, which adds one row per item and fills it through SetRow2.
 * ClearLog has the host delete all data and then reloads. All three repeat the same "Analog" test,
 * so the columns, casts and cell names must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime;
using System.Windows.Forms;
using BOSCommon;
using BOSCommon.Log.Common;
using BOSCommon.Node.Common;
using BOSCommon.Security;
using RenriLia.Tasks.Common.DataLogger;
using UICommon.Editors;

namespace BOSConfig.Editors.Tasks.Config.DataLoggerEditors
{
    public class LogPanel : BOSConfig.Editors.Common.Config.Log.BaseLogPanel
    {

        private UICommon.Editors.ToolStripButtonSvg toolStripButtonRecord;
        private UICommon.Editors.ToolStripButtonSvg toolStripButtonDebug;
        private ToolStrip toolStrip3;
        bool mMonitor;
        bool mDebug;


        public NodeHost Host;


        public LogPanel(CultureInfo userCulture) : 
            base(userCulture)  { }


        public override bool EnableSearch { get { return false; } }

        
        /// <summary>
        /// Left empty; the columns come from AddColumns instead, which reads Host and so can only
        /// run after Host is assigned.
        /// </summary>
        public override void GenerateColumns()
        {

        }

        public void AddColumns()
        {

            DataGridViewTextBoxColumn sTimeColumn = new DataGridViewTextBoxColumn
            {
                HeaderText = "Time",
                Name = "Time",
                Width = 150,
            };
         
            DataGridViewTextBoxColumn value = new DataGridViewTextBoxColumn
            {
                HeaderText = "Value",
                Name = "Value",
                AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
            };

            // Analog nodes get only Time and Value. Any other type is treated as a counter and
            // gets Time, Delta, Total and Value, in that order.
            if (this.Host.NodeObjectType.Contains("Analog"))
            {
                this.Grid.Columns.AddRange(new DataGridViewColumn[]
                {
                    sTimeColumn,
                    value,
                });
            }
            else
            {
                DataGridViewTextBoxColumn delta = new DataGridViewTextBoxColumn
                {
                    HeaderText = "Delta",
                    Name = "Delta",
                    Width = 150
                };
                DataGridViewTextBoxColumn total = new DataGridViewTextBoxColumn
                {
                    HeaderText = "Total",
                    Name = "Total",
                    Width = 150
                };
                this.Grid.Columns.AddRange(new DataGridViewColumn[]
                {
                    sTimeColumn,delta,total,value
                });
            }
        }


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
           
        }

       public override void DownloadData()
        {
            List<LogDataBase> logData = new List<LogDataBase>();
            // Both branches make the same call and differ only in the cast. A result of any other
            // list type throws InvalidCastException.
            if (this.Host.NodeObjectType.Contains("Analog"))
            {
                var res =  this.Host.CallFunction("GetLogData", this.CurrentFilter);
                logData = ((List<AnalogLogItem>)res).Select(x => (LogDataBase)x).ToList(); 
            }
            else
            {
                var res = this.Host.CallFunction("GetLogData", this.CurrentFilter);
                logData = ((List<CounterLogItem>)res).Select(x => (LogDataBase)x).ToList();
            }
            
          
            // Each item becomes its own row in the grid.
            this.ShowData2(logData);
        }

        public override void ClearLog()
        {


            // The host deletes the stored log before GetData(true) refreshes, so the reload shows
            // the emptied log.
            this.Host.CallFunction("DeleteAllData");
          
            this.GetData(true);

        }





        public void ShowData2(List<LogDataBase> list)
        {
            foreach (var item in list)
            {
                // Rows.Add() returns the index of the new empty row, which SetRow2 then fills.
                int index = this.Grid.Rows.Add();
                SetRow2(item, this.dataGridViewEvents.Rows[index]);
            }
        }

        public void SetRow2(LogDataBase data, DataGridViewRow theRow)
        {
            // Each row's Tag holds the item itself. The cells written here must match the columns
            // AddColumns created for the same node type.
            if (this.Host.NodeObjectType.Contains("Analog"))
            {
                var item = (AnalogLogItem)data;
                theRow.Tag = item;
                theRow.Cells["Time"].Value = item.Time;
                theRow.Cells["Value"].Value = item.Value;
            }
            else
            {
                var item = (CounterLogItem)data;
                theRow.Tag = item;
                theRow.Cells["Time"].Value = item.Time;
                theRow.Cells["Value"].Value = item.Value;
                theRow.Cells["Delta"].Value = item.Delta;
                theRow.Cells["Total"].Value = item.Total;
            }
            
        }


    }
}
