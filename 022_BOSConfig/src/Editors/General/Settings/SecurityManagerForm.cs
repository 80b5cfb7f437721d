/*
 * Shows the server's failed-login block list in a read-only grid and lets the user toggle
 * blocking, reload, add an address or remove selected entries. Every read and write goes through
 * mBuildingHost by function or setting name. After each change the grid is cleared and refilled
 * from the host, so it mirrors the server rather than local edits. The constructor builds the
 * columns before any row is added, because SetRow looks cells up by column name.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;
using BOSCommon.Security.Data;
using BOSConfig.Properties;
using BOSConfig.UI.Dialogs;

namespace BOSConfig.Editors.General.Settings
{
public partial class SecurityManagerForm : Form
{
    private readonly BOSCommon.Node.Common.NodeHost mBuildingHost;

    public SecurityManagerForm(BOSCommon.Node.Common.NodeHost buildingHost)
    {
        this.mBuildingHost = buildingHost;

        InitializeComponent();

        GenerateColumns();
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        LoadData();
    }

        void LoadData()
        {
            // Setting Checked raises CheckedChanged whenever the value differs from the current
            // one, which writes the same value straight back to the host.
            this.mDataSourceList = (List<BruteForceLog>)mBuildingHost.CallFunction("GetSecurityLogs");

            this.enableBlocking.Checked = (bool)mBuildingHost.GetSetting("BlocklistEnabled");

            RefreshDataGrid();
        }

    /// <summary>
    /// Appends rows without clearing the grid, so callers must clear it first, as RefreshView does;
    /// on first load the grid is already empty.
    /// </summary>
    void RefreshDataGrid()
    {
        foreach (var log in mDataSourceList)
        {
            int index = dataGridViewDb.Rows.Add();
            SetRow(log, dataGridViewDb.Rows[index]);
        }
    }

    private List<BruteForceLog> mDataSourceList = new List<BruteForceLog>();


    public void GenerateColumns()
	{
		var time = new DataGridViewTextBoxColumn()
		{
			HeaderText = "Time",
			Name = "Time",
			Width = 150,
			SortMode = DataGridViewColumnSortMode.NotSortable
		};
		var ip = new DataGridViewTextBoxColumn()
		{
			HeaderText = "IPv4",
			Name = "IPv4",
			AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
			SortMode = DataGridViewColumnSortMode.NotSortable
		};
		
		this.dataGridViewDb.Columns.AddRange(time, ip);
	}

	/// <summary>
	/// The log is stored in the row's Tag, which GetSelectedTags later reads back to find the
	/// entries to remove.
	/// </summary>
	public void SetRow(BruteForceLog log, DataGridViewRow theRow)
    {
        var ip = new IPAddress(log.Address);

        theRow.Tag = log;

        theRow.Cells["Time"].Value = log.DateTime;
        // MapToIPv4 shows an IPv4-mapped IPv6 address in dotted IPv4 form in this column.
        theRow.Cells["IPv4"].Value = ip.MapToIPv4();
    }

    /// <summary>
    /// Skips rows whose Tag is not a BruteForceLog, and returns an empty list when nothing is
    /// selected.
    /// </summary>
    List<BruteForceLog> GetSelectedTags()
    {
        var toGet = new List<BruteForceLog>();
        foreach (var o in this.dataGridViewDb.SelectedRows)
        {
            if (o is DataGridViewRow row && row.Tag is BruteForceLog log)
            {
                toGet.Add(log);
            }
        }

        return toGet;
    }


    private void RefreshView()
    {
        this.dataGridViewDb.Rows.Clear();

        LoadData();
    }

    private void toolStripButtonSvgRemove_Click(object sender, EventArgs e)
    {
        if (dataGridViewDb.SelectedRows.Count > 0)
        {
            string text = "IP";
            // One row gives "IP" and two or more give "IPs".
            if (dataGridViewDb.SelectedRows.Count > 1)
            {
                text += "s";
            }
            var result =MessageBox.Show("Are you sure you want to remove the selected " + text + " from list?", "Alert", MessageBoxButtons.OKCancel);
            var logsToDelete = GetSelectedTags();
            if (result == DialogResult.OK)
            {
                mBuildingHost.CallFunction("DeleteSecurityLogs", logsToDelete);
            }

            // The grid is reloaded even when the user cancels.
            RefreshView();
        }
        else
        {
            MessageBox.Show("No row has been selected.", "Info");
        }
    }

    private void toolStripButtonSvg1_Click(object sender, EventArgs e)
    {
        RefreshView();
    }

    private void toolStripButtonSvgAdd_Click(object sender, EventArgs e)
    {
        using (AddSecurityLog form = new AddSecurityLog())
        {
            if (form.ShowDialog() == DialogResult.OK)
            {
                var blackListLog = new BruteForceLog(IPAddress.Parse(form.BlacklistIPAddress));
                mDataSourceList = (List<BruteForceLog>)mBuildingHost.CallFunction("AddSecurityLog", blackListLog);
                RefreshView();
            }
        }
    }

    private void checkBox1_CheckedChanged(object sender, EventArgs e)
    {
        mBuildingHost.SetSetting("BlocklistEnabled", this.enableBlocking.Checked);
    }

    private void toolStripEditingTools_Resize(object sender, EventArgs e)
    {
       var toolStrip = sender as ToolStrip;
        if (toolStrip != null)
        {
            // Keeps the checkbox flush with the strip's right edge; for example, a 508 wide strip
            // and a 110 wide box give x = 398.
            var width = toolStrip.Size.Width-this.enableBlocking.Size.Width;
            this.enableBlocking.Location = new System.Drawing.Point(width, this.enableBlocking.Location.Y);
        }
    }
}
}
