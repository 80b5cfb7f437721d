/*
 * Shows one association group as a grid of member node ids and names, with a label showing how
 * full the group is. ShowData must be called first to bind the host node, the owning form and the
 * group id. EditValue then fills the grid and the label. The toolbar buttons send Get, Set and
 * Delete commands through the owning form and never change the grid themselves. The grid changes
 * only when the form calls EditValue again with new data.
 */
using BOSCommon.Node.Common;
using RenriLia.Zwave.Commands.Management.Settings;
using System.ComponentModel;
using UICommon.Editors;


namespace BOSConfig.Editors.Devices.Zwave
{
    public class AssociationGroup : UserControl
    {
        private int mCurrentlyInGroup;
        private int mCapacityOfGroup;
        private int mGroupId;
        /// <summary>
        /// This is the device that owns the group; its Parent supplies the other nodes used for
        /// name lookup and selection.
        /// </summary>
        private NodeHost? mNode;
        private AssociationForm? mForm;

        private IContainer? components = null;
        private DataGridView dataGridView1 = null!;
        private Label lblCapacity = null!;
        private ToolStrip toolStrip2 = null!;
        private ToolStripButtonSvg toolStripButtonGet = null!;
        private ToolStripButtonSvg toolStripButtonSet = null!;
        private ToolStripButtonSvg toolStripButtonDelete = null!;

        public AssociationGroup()
        {
            InitializeComponent();
        }

        public void ShowData(NodeHost node, AssociationForm form, AssociationGroupInfo group)
        {
            mNode = node;
            mForm = form;
            mGroupId = group.ID;
            mCurrentlyInGroup = group.NodeItemList.Count;
            mCapacityOfGroup = group.MaxAssociations;

            lblCapacity.Text = "";
            // This placeholder stays until EditValue writes the real counts.
            lblCapacity.Text = "Devices contained in group: N/A";
        }

        private void btnGetGroupInfo_Click(object? sender, EventArgs e)
        {
            mForm!.CallFunction("GetAssocGroupInfo", new object[] { (byte)mGroupId, false });
        }

        private void btnSet_Click(object? sender, EventArgs e)
        {
            try
            {
                // The picker is filled with the parent's nodes and is given this device's own
                // NodeId.
                using var SelectNodeForm = new SelectNodeForm(false);
                SelectNodeForm.FillListBox(mNode!.Parent!, (byte)mNode!.GetSetting("NodeId")!);
                SelectNodeForm.ShowDialog();

                // A command is sent only when the picker closes with OK.
                if (SelectNodeForm.DialogResult == DialogResult.OK)
                {
                    mForm!.CallFunction("SetAssociation", new object[] { (byte)SelectNodeForm.NodeId, (byte)mGroupId, (byte)SelectNodeForm.Channel, false });
                }
            }
            catch (NullReferenceException nullException)
            {
                mNode!.Exception("[NullException]", nullException);
            }
        }

        private void btnRemove_Click(object? sender, EventArgs e)
        {
            if (dataGridView1.SelectedRows.Count > 0)
            {
                // Cell 0 is the bound "Key" column, which holds a boxed int node id. MultiSelect
                // is off, so at most one row is selected.
                int nodeId = (int)dataGridView1.SelectedRows[0].Cells[0].Value;

                // The channel argument is always 0 here.
                mForm!.CallFunction("RemoveAssociation", new object[] { (byte)nodeId, (byte)mGroupId, (byte)0, false });
            }
        }

        /// <summary>
        /// Each member's node id is matched against the NodeId setting of the parent's nodes. Ids
        /// with no match are shown as "Unknown".
        /// </summary>
        public void EditValue(AssociationGroupInfo? ai)
        {
            var nodeIdDictionary = new Dictionary<int, string>();

            //Need to use the Parent NodeHost otherwise it will point to this device with this group
            foreach (var item in ai!.NodeItemList)
            {
                bool found = false;
                foreach (var nodeHost in mNode!.Parent!.GetNodes())
                {
                    if (item.NodeId == (byte)nodeHost.GetSetting("NodeId")!)
                    {
                        // This check keeps a repeated matched id to a single row.
                        if (!nodeIdDictionary.ContainsKey(item.NodeId))
                            nodeIdDictionary.Add(item.NodeId, nodeHost.Name!);

                        found = true;
                        break;
                    }
                }
                if (found == false)
                {
                    nodeIdDictionary[item.NodeId] = "Unknown";
                }
            }

            // The anonymous type's Key and Value properties make the grid generate columns named
            // "Key" and "Value", which the next lines relabel. Rows are sorted by id, so members 5
            // and 2 appear as 2 then 5.
            dataGridView1.DataSource = nodeIdDictionary.OrderBy(d => d.Key).Select(d => new
                {
                    d.Key, // => field Key
                    d.Value // => field Value
                }).ToList();

            dataGridView1.Columns["Key"]!.HeaderText = "Node Id";
            dataGridView1.Columns["Value"]!.HeaderText = "Name";

            // This count includes repeated ids, so it can exceed the number of grid rows. For
            // example, 2 members and a maximum of 5 give "Devices contained in group 1: 2/5".
            mCurrentlyInGroup = ai.NodeItemList.Count;
            mCapacityOfGroup = ai.MaxAssociations;

            lblCapacity.Text = "Devices contained in group " + mGroupId + ": " + mCurrentlyInGroup + "/" + mCapacityOfGroup;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            dataGridView1 = new DataGridView();
            lblCapacity = new Label();
            toolStrip2 = new ToolStrip();
            toolStripButtonGet = new ToolStripButtonSvg();
            toolStripButtonSet = new ToolStripButtonSvg();
            toolStripButtonDelete = new ToolStripButtonSvg();
            ((ISupportInitialize)dataGridView1).BeginInit();
            toolStrip2.SuspendLayout();
            SuspendLayout();
            // 
            // dataGridView1
            // 
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.AllowUserToOrderColumns = true;
            dataGridView1.AllowUserToResizeColumns = false;
            dataGridView1.AllowUserToResizeRows = false;
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dataGridView1.BackgroundColor = Color.White;
            dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView1.Dock = DockStyle.Fill;
            dataGridView1.Location = new Point(0, 25);
            dataGridView1.MultiSelect = false;
            dataGridView1.Name = "dataGridView1";
            dataGridView1.RowHeadersVisible = false;
            dataGridView1.ScrollBars = ScrollBars.None;
            dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridView1.Size = new Size(394, 258);
            dataGridView1.TabIndex = 43;
            // 
            // lblCapacity
            // 
            lblCapacity.AutoSize = true;
            lblCapacity.Dock = DockStyle.Bottom;
            lblCapacity.Location = new Point(0, 283);
            lblCapacity.Name = "lblCapacity";
            lblCapacity.Size = new Size(58, 13);
            lblCapacity.TabIndex = 42;
            lblCapacity.Text = "lblCapacity";
            // 
            // toolStrip2
            // 
            toolStrip2.BackColor = Color.White;
            toolStrip2.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip2.Items.AddRange(new ToolStripItem[] { toolStripButtonGet, toolStripButtonSet, toolStripButtonDelete });
            toolStrip2.Location = new Point(0, 0);
            toolStrip2.Name = "toolStrip2";
            toolStrip2.RenderMode = ToolStripRenderMode.System;
            toolStrip2.Size = new Size(394, 25);
            toolStrip2.TabIndex = 44;
            toolStrip2.Text = "toolStrip2";
            // 
            // toolStripButtonGet
            // 
            toolStripButtonGet.ImageSvg = "Download";
            toolStripButtonGet.ImageTransparentColor = Color.Magenta;
            toolStripButtonGet.Name = "toolStripButtonGet";
            toolStripButtonGet.Size = new Size(45, 22);
            toolStripButtonGet.Text = "Get";
            toolStripButtonGet.Click += btnGetGroupInfo_Click;
            // 
            // toolStripButtonSet
            // 
            toolStripButtonSet.ImageSvg = "Upload";
            toolStripButtonSet.ImageTransparentColor = Color.Magenta;
            toolStripButtonSet.Name = "toolStripButtonSet";
            toolStripButtonSet.Size = new Size(43, 22);
            toolStripButtonSet.Text = "Set";
            toolStripButtonSet.Click += btnSet_Click;
            // 
            // toolStripButtonDelete
            // 
            toolStripButtonDelete.ImageSvg = "Delete";
            toolStripButtonDelete.ImageTransparentColor = Color.Magenta;
            toolStripButtonDelete.Name = "toolStripButtonDelete";
            toolStripButtonDelete.Size = new Size(60, 22);
            toolStripButtonDelete.Text = "Delete";
            toolStripButtonDelete.Click += btnRemove_Click;
            // 
            // AssociationGroup
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(dataGridView1);
            Controls.Add(toolStrip2);
            Controls.Add(lblCapacity);
            Margin = new Padding(2);
            Name = "AssociationGroup";
            Size = new Size(394, 296);
            ((ISupportInitialize)dataGridView1).EndInit();
            toolStrip2.ResumeLayout(false);
            toolStrip2.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
