/*
 * Shows the network's nodes in a grid and keeps it current from change notifications, while
 * toolbar and menu clicks send commands to the host node. LoadControl must run first: it stores
 * Host, which every other method uses, restores the procedure banner, fills the grid and registers
 * the panel. PropertyChanged handles properties of the host itself (node list, procedure name and
 * status, status text) and otherwise patches one node in mNodes and its grid row. Every command
 * except Stop first checks the host's Connected value.
 */
using BOSCommon.Interfaces;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSConfig.Editors.Common.Config.Interfaces;
using RenriLia.Zwave.Common;
using System.Linq;

namespace BOSConfig.Editors.Devices.Zwave
{
    public partial class DevicesPanel : ConfigControlBase, ISubnodeManager
    {
        public DevicesPanel()
        {
            InitializeComponent();
        }

        public override bool Docked => true;
        public NodeHost Host { get; private set; }
        /// <summary>
        /// MultiSelect is off, so there is at most one selected row. This is null when no row is
        /// selected, and the handlers that use it then do nothing.
        /// </summary>
        public BasicNodeInfo SelectedItem => dataGridView1.SelectedRows.Count < 1 ? null : (BasicNodeInfo)dataGridView1.SelectedRows[0].DataBoundItem;

        public override void LoadControl(IConfig configuration, NodeHost selectedObject, NodeSettingData value)
        {
            base.LoadControl(configuration, selectedObject, value);

            Host = selectedObject;
            // The name must be set before the status, because the status text is prefixed with the
            // stored procedure name.
            SetProcedure((string)Host.GetValue("Procedure"));
            SetProcedureStatus((string)Host.GetValue("ProcedureStatus"));

            GetAllData();

            // Registration comes last, after Host and mNodes are set, because PropertyChanged
            // relies on both.
            selectedObject.Config.RegisterSubnodeManager(this);
        }

        public void GetAllData()
        {
            try
            {
                mNodes = (System.Collections.Generic.List<BasicNodeInfo>)Host.CallFunction("GetNodeInfos", null);
                // With auto-generation off, only the designer's five columns appear, each bound to
                // a property through DataPropertyName.
                dataGridView1.AutoGenerateColumns = false;
                dataGridView1.DataSource = mNodes;
                labelPacket.Text = (string)Host.GetSetting("StatusString");
            }
            catch (System.Exception ex)
            {
                // A failure is logged through the host instead of being thrown, and the grid keeps
                // its previous data source.
                Host.CallFunction("WriteDebug", BOSCommon.Log.Data.DebugLogSourceType.Error, ex.ToString());
            }
        }

        public void PropertyChanged(string objectName, string propertyName, object value)
        {
            // A null value is ignored for every property, so no field can be cleared through this
            // path.
            if (value == null) return;

            if (objectName == Host.Path)
            {
                if (propertyName == "DiscoveredNodes")
                {
                    mNodes = (System.Collections.Generic.List<BasicNodeInfo>)value;
                    // The incoming list is sorted by Id before binding, so Ids 5, 2, 9 show as 2,
                    // 5, 9. It also replaces mNodes, so later per-node updates find these new
                    // objects.
                    mNodes = mNodes.OrderBy(x => x.Id).ToList();
                    dataGridView1.DataSource = mNodes;
                    return;
                }
                else if (propertyName == "Procedure")
                {
                    SetProcedure((string)value);
                    return;
                }
                else if (propertyName == "ProcedureStatus")
                {
                    SetProcedureStatus((string)value);
                    return;
                }
                else if (propertyName == "StatusString")
                {
                    labelPacket.Text = (string)value;
                    return;
                }
            }

            // Nodes are matched by Path. Host-level properties not handled above also reach this
            // point, and an unknown path is dropped silently.
            var item = mNodes?.FirstOrDefault(x => x.Path == objectName);
            if (item == null) return;

            switch (propertyName)
            {
                case "Status":
                    item.Status = (NodeStatus)value;
                    break;
                case "ClassName":
                    item.ClassName = (string)value;
                    break;
                case "Listening":
                    item.Listening = (bool)value;
                    break;
            }

            // Besides changing the bound object, the matching row's three cells are written
            // directly and the grid is repainted. The row is found by object reference, not by
            // Path.
            foreach (System.Windows.Forms.DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.DataBoundItem is BasicNodeInfo info && info == item)
                {
                    row.Cells["ColumnType"].Value = info.ClassName;
                    row.Cells["ColumnListening"].Value = info.Listening;
                    row.Cells["ColumnStatus"].Value = info.Status;
                }
            }
            dataGridView1.Refresh();
        }

        private void toolStripButtonDiscover_Click(object sender, System.EventArgs e)
        {
            StartProcedure("Discovery");
        }

        private void toolStripButtonAdd_Click(object sender, System.EventArgs e)
        {
            StartProcedure("Inclusion");
        }

        private void dataGridView1_CellDoubleClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            if (SelectedItem != null)
                Host.Config.SelectNode(SelectedItem.Path);
        }

        private void toolStripButtonRemove_Click(object sender, System.EventArgs e)
        {
            StartProcedure("Exclusion");
        }

        private void learnModeToolStripMenuItemSvg_Click(object sender, System.EventArgs e)
        {
            if (!CheckConnection()) return;
            Host.CallFunction("LearnMode");
        }

        private void controllerChangeToolStripMenuItemSvg_Click(object sender, System.EventArgs e)
        {
            StartProcedure("Controller Change");
        }

        private void itemSoftReset_Click(object sender, System.EventArgs e)
        {
            if (!CheckConnection()) return;
            Host.CallFunction("SoftReset");
        }

        private void itemResetToDefault_Click(object sender, System.EventArgs e)
        {
            if (!CheckConnection()) return;

            // The factory reset runs only on OK. Cancel or closing the box leaves the controller
            // untouched.
            if (System.Windows.Forms.MessageBox.Show("This will erase all saved nodes and network settings from the controller. Do you want to continue?", "Reset to factory defaults", System.Windows.Forms.MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
            {
                Host.CallFunction("HardReset");
            }
        }

        private void networkToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            StartProcedure("Network Heal");
        }

        public void StartProcedure(string name)
        {
            if (!CheckConnection()) return;
            // The name goes to the host unchanged. The banner appears only when the host later
            // reports a Procedure value.
            Host.CallFunction("StartProcedure", name);
        }

        private void isFailedToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (!CheckConnection()) return;
            if (SelectedItem != null)
                Host.CallFunction("IsFailed", SelectedItem.Id);
        }

        private void removeFailedToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (!CheckConnection()) return;
            if (SelectedItem != null)
                Host.CallFunction("RemoveFailed", SelectedItem.Id);
        }

        private void SetProcedure(string value)
        {
            mProcedureName = value;
            // A null or empty name hides the banner and Stop button, and any other name shows
            // them.
            panelProcedure.Visible = !string.IsNullOrEmpty(value);
        }

        private void SetProcedureStatus(string value)
        {
            // With the name "Discovery" and the status "Running", this shows "Discovery: Running".
            // With no name stored, it shows ": Running".
            labelProcedure.Text = mProcedureName + ": " + value;
        }

        private System.Collections.Generic.List<BasicNodeInfo> mNodes;
        private string mProcedureName;

        private bool CheckConnection()
        {
            // Connected is unboxed to bool. When it is false, the user is told and the caller
            // aborts its command.
            if (!(bool)Host.GetValue("Connected"))
            {
                System.Windows.Forms.MessageBox.Show("Device not connected.", "Device not connected", System.Windows.Forms.MessageBoxButtons.OK);
                return false;
            }
            else return true;
        }

        private void buttonStop_Click(object sender, System.EventArgs e)
        {
            Host.CallFunction("StopProcedure", null);
        }
    }
}
