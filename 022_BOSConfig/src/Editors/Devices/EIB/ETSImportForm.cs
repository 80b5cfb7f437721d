/*
 * Shows imported group-address objects in a grid, lets the user filter, edit and select them, and
 * then writes the selected ones into the node tree. Each grid row keeps its ImportObject in Tag,
 * so cell edits, context-menu actions and the select-all box change the shared objects even while
 * a filter hides other rows. ShowData rebuilds the rows from mEIBObjects.
 * dgvObjects_CellValueChanged keeps each object's Import, status address and type in step with its
 * cells. ImportNodes builds folders and data points in a temporary host and merges that host into
 * mHost once, after which the Show Values button closes the dialog with OK.
 */
using System.Data;
using BOSCommon;
using BOSCommon.Node.Common;
using BOSCommon.Object.Namespace;
using BOSConfig.Editors.Common.Config.Forms;
using BOSConfig.Editors.Common.Config.Helpers;
using BOSConfig.Editors.Devices.BACnet;
using BOSConfig.Editors.Devices.Zwave;
using RenriLia.EIB;
using RenriLia.EIB.Common;
using RenriLia.EIB.Config.Import;
using RenriLia.EIB.Driver.Common;
using RenriLia.Zwave;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace BOSConfig.Editors.Devices.EIB
{
  public partial class ETSImportForm : Form
  {
    /// <summary>
    /// Target tree: it is used to mark rows whose Path\DeviceName already exists, to validate
    /// status addresses, and to receive the merged import.
    /// </summary>
    readonly NodeHost mHost;

    /// <summary>
    /// Holds the caller's list itself, not a copy, so ImportNodes removing entries also changes the
    /// caller's list.
    /// </summary>
    readonly List<ImportObject> mEIBObjects;
    /// <summary>
    /// Replaced on every keystroke in the search box; cancelling the previous source is what drops
    /// a search that is still waiting.
    /// </summary>
    private CancellationTokenSource mSearchCancellationToken;

    /// <summary>
    /// With FullRowSelect every cell of a row is selected, so each row appears once per cell until
    /// Distinct runs; OrderBy puts the rows in grid order, which paste and copy depend on.
    /// </summary>
    public List<DataGridViewRow> SelectedRows => dgvObjects.SelectedCells.Cast<DataGridViewCell>().Select(x => x.OwningRow).OrderBy(x => x.Index).Distinct().ToList();
    /// <summary>
    /// Same row order as SelectedRows, mapped to the ImportObject stored in each row's Tag.
    /// </summary>
    public List<ImportObject> SelectedObjects => dgvObjects.SelectedCells.Cast<DataGridViewCell>().Select(x => x.OwningRow).OrderBy(x => x.Index).Select(row => (ImportObject)row.Tag).Distinct().ToList();

    public ETSImportForm(NodeHost nodehost, List<ImportObject> objects)
    {
      mHost = nodehost;
      mEIBObjects = objects;
      InitializeComponent();
      dgvObjects.AutoGenerateColumns = false;

      // Restores the window bounds that the close and OK buttons save through SaveFormBounds.
      AppDataStorage.ApplyFormBounds(this);

      // With a null list the grid stays empty and neither the edit handler nor the select-all
      // state is set up.
      if (mEIBObjects != null)
      {
        ShowData();
        dgvObjects.CellValueChanged += dgvObjects_CellValueChanged;
        // Runs only here, so the select-all box reflects the Import flags at opening and is not
        // refreshed after later edits.
        SetGeneralCheckBox();
      }
    }

    /// <summary>
    /// A null filter shows every object; any other text, including an empty one, goes through
    /// SearchFilter. Column terms must all match their field, case-insensitively on the field side.
    /// Terms without a column are joined with spaces into one phrase that must occur in at least
    /// one of the four fields.
    /// </summary>
    void ShowData(string filterString = null)
    {
      dgvObjects.Rows.Clear();
      List<ImportObject> filteredObject = new List<ImportObject>();

      // Here filteredObject becomes the same list instance as mEIBObjects; the AddRange below is
      // reached only on the filter branch.
      if (filterString == null)
        filteredObject = mEIBObjects;
      else
      {
        BOSCommon.Log.Filters.SearchFilter filter = null;
        filter = new BOSCommon.Log.Filters.SearchFilter();
        filter.SetSearchCriteria(filterString, new List<string>() { "path", "devicename", "address", "statusaddress" });

        List<string> pathSearchQueryList = filter.ColumnFilters
                  .Where(x => x.ColumnName == "path")
                  .Select(x => x.ColumnValue).ToList();

        List<string> deviceNameSearchQueryList = filter.ColumnFilters
                  .Where(x => x.ColumnName == "devicename")
                  .Select(x => x.ColumnValue).ToList();

        List<string> eibAddressSearchQueryList = filter.ColumnFilters
                  .Where(x => x.ColumnName == "address")
                  .Select(x => x.ColumnValue).ToList();

        List<string> eibStatusAddressSearchQueryList = filter.ColumnFilters
                  .Where(x => x.ColumnName == "statusaddress")
                  .Select(x => x.ColumnValue).ToList();

        string emptySearchQuery = string.Join(" ", filter.ColumnFilters
                  .Where(x => x.ColumnName == string.Empty)
                  .Select(x => x.ColumnValue));

        List<ImportObject> emptyFilteredObject = mEIBObjects
          .Where(x => pathSearchQueryList.All(searchQuery => (x.Path ?? "").ToLower().Contains(searchQuery)))
          .Where(x => deviceNameSearchQueryList.All(searchQuery => (x.DeviceName ?? "").ToLower().Contains(searchQuery)))
          .Where(x => eibAddressSearchQueryList.All(searchQuery => (x.EIBAddress ?? "").ToLower().Contains(searchQuery)))
          .Where(x => eibStatusAddressSearchQueryList.All(searchQuery => (x.EIBStatusAddress ?? "").ToLower().Contains(searchQuery)))
          .Where(x => (
              ((x.Path ?? "").ToLower().Contains(emptySearchQuery)) ||
              ((x.DeviceName ?? "").ToLower().Contains(emptySearchQuery)) ||
              ((x.EIBAddress ?? "").ToLower().Contains(emptySearchQuery)) ||
              ((x.EIBStatusAddress ?? "").ToLower().Contains(emptySearchQuery))
          )).ToList();

        filteredObject.AddRange(emptyFilteredObject);
        filteredObject = filteredObject.Distinct().ToList();
      }

      foreach (ImportObject eibobject in filteredObject)
      {
        // Tag is the only link back from a row to its object; every handler casts it back to
        // ImportObject.
        var row = new DataGridViewRow { Tag = eibobject };

        DataGridViewCheckBoxCell importcell = new DataGridViewCheckBoxCell() { Value = eibobject.Import };
        row.Cells.Add(importcell);

        // This display text doubles as the lookup key in mHost below, so an existing node at
        // Path\DeviceName starts as "already exists" with Import cleared.
        var objectnamecell = new DataGridViewTextBoxCell() { Value = eibobject.Path + "\\" + eibobject.DeviceName };
        row.Cells.Add(objectnamecell);
        objectnamecell.ReadOnly = true;

        var eibAddressCell = new DataGridViewTextBoxCell() { Value = eibobject.EIBAddress };
        row.Cells.Add(eibAddressCell);
        eibAddressCell.ReadOnly = true;

        DataGridViewTextBoxCell statusaddresscell = new DataGridViewTextBoxCell() { Value = eibobject.EIBStatusAddress };
        row.Cells.Add(statusaddresscell);
        statusaddresscell.ReadOnly = false;

        DataGridViewTextBoxCell statuscell = new DataGridViewTextBoxCell() { Value = "NEW" };

        var node = mHost.GetNode((string)objectnamecell.Value);
        if (node != null)
        {
          statuscell.Value = "already exists";
          importcell.Value = false;
          eibobject.Import = false;
        }

        // A read-only text cell is used only for a CYTEZA enum type that is defined and was never
        // flagged UndefinedDeviceType. Otherwise the row gets a combo box of the enum's names, so
        // a type the user picked by hand stays editable after a refilter.
        if ((eibobject.EIBDeviceEnumType == typeof(CytezaDataPointTypes)) && eibobject.EIBDeviceType != CytezaDataPointTypes.Undefined && eibobject.UndefinedDeviceType == false)
        {
          var typecell = new DataGridViewTextBoxCell() { Value = eibobject.EIBDeviceType.ToString() };
          row.Cells.Add(typecell);
          typecell.ReadOnly = true;
        }
        else
        {
          var cell = new DataGridViewComboBoxCell() { DataSource = Enum.GetNames(eibobject.EIBDeviceEnumType), Value = eibobject.EIBDeviceType.ToString() };

          // An Undefined type colours the row red (unless it already exists) and locks the import
          // box off until a real type is chosen in the type column.
          if ((string)cell.Value == Enum.GetName(typeof(CytezaDataPointTypes), CytezaDataPointTypes.Undefined))
          {
            if ((string)statuscell.Value != "already exists") row.DefaultCellStyle.BackColor = Color.FromArgb(255, 153, 153);
            importcell.ReadOnly = true;
            importcell.Value = false;
            eibobject.Import = false;
          }
          row.Cells.Add(cell);
        }
        // Cells are added in grid column order: Import, Path, Address, Status Address, Type,
        // Status. The index constants in the handlers rely on this order.
        row.Cells.Add(statuscell);
        dgvObjects.Rows.Add(row);
      }
    }

    /// <summary>
    /// Mirrors a committed cell edit into the row's ImportObject. Writes to these cells from code
    /// (select-all, context menu) also come through here, so the row state stays in step either
    /// way.
    /// </summary>
    private void dgvObjects_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
      const int ColumnIndexImport = 0;
      const int ColumnIndexAddress = 3;
      const int ColumnIndexEIBDevice = 4;
      const int ColumnIndexStatus = 5;

      int row = e.RowIndex;
      int col = e.ColumnIndex;

      // Column 1 (Path) and column 2 (Address) are read-only and need no syncing.
      if (col != ColumnIndexImport && col != ColumnIndexAddress && col != ColumnIndexEIBDevice && col != ColumnIndexStatus) return;

      DataGridViewRow targetrow = dgvObjects.Rows[row];
      var dataForGrid = (ImportObject)targetrow.Tag;

      switch (col)
      {
        case ColumnIndexImport:
          {
            var value = (bool)dgvObjects[e.ColumnIndex, e.RowIndex].Value;
            dataForGrid.Import = value;
            // Checking an existing node turns its status into "overwrite", and unchecking it turns
            // it back, so the Status column shows whether ImportNodes will replace it.
            if ((string)targetrow.Cells[ColumnIndexStatus].Value == "already exists" & value == true)
              targetrow.Cells[ColumnIndexStatus].Value = "overwrite";
            else if ((string)targetrow.Cells[ColumnIndexStatus].Value == "overwrite" & value == false)
              targetrow.Cells[ColumnIndexStatus].Value = "already exists";
            break;
          }
        case ColumnIndexAddress:
          {
            var value = (string)dgvObjects[e.ColumnIndex, e.RowIndex].Value;

            dataForGrid.EIBStatusAddress = value;

            // Entering a status address on a row with a defined type also selects the row for
            // import.
            var deviceType = (CytezaDataPointTypes)Enum.Parse(typeof(CytezaDataPointTypes), dgvObjects[ColumnIndexEIBDevice, e.RowIndex].Value.ToString());
            if (deviceType != CytezaDataPointTypes.Undefined)
            {
              targetrow.Cells["Import"].Value = true;
              dataForGrid.Import = true;
            }
            break;
          }
        case ColumnIndexEIBDevice:
          {
            // The old type is read before it is overwritten. Once a row has been Undefined it is
            // flagged, so ShowData keeps a combo box for it instead of a read-only text cell.
            if (dataForGrid.EIBDeviceType == CytezaDataPointTypes.Undefined)
            {
              dataForGrid.UndefinedDeviceType = true;
            }
            CytezaDataPointTypes value = (CytezaDataPointTypes)Enum.Parse(typeof(CytezaDataPointTypes), dgvObjects[e.ColumnIndex, e.RowIndex].Value.ToString());
            dataForGrid.EIBDeviceType = value;
            // A defined type unlocks and checks Import and clears the red colour; switching back
            // to Undefined restores the locked, unchecked state set in ShowData.
            if (value != CytezaDataPointTypes.Undefined)
            {
              targetrow.DefaultCellStyle.BackColor = Color.White;
              targetrow.Cells["Import"].Value = true;
              targetrow.Cells["Import"].ReadOnly = false;
              dataForGrid.Import = true;
            }
            else
            {
              if ((string)targetrow.Cells[ColumnIndexStatus].Value != "already exists") targetrow.DefaultCellStyle.BackColor = Color.FromArgb(255, 153, 153);
              targetrow.Cells["Import"].Value = false;
              targetrow.Cells["Import"].ReadOnly = true;
              dataForGrid.Import = false;
            }
            break;
          }
        default: break;
      }
    }

    /// <summary>
    /// The handler is detached while the state is set so that this update does not run the
    /// select-all loops. Example: 3 of 10 objects marked gives Indeterminate, 0 gives Unchecked and
    /// 10 gives Checked.
    /// </summary>
    private void SetGeneralCheckBox()
    {
      checkBox1.CheckStateChanged -= checkBoxSelectAll_CheckStateChanged;
      var c = CountSelected();
      if (c == 0)
        checkBox1.CheckState = CheckState.Unchecked;
      else if ((c > 0) && (c < dgvObjects.RowCount))
        checkBox1.CheckState = CheckState.Indeterminate;
      else if (c == dgvObjects.RowCount)
        checkBox1.CheckState = CheckState.Checked;

      checkBox1.CheckStateChanged += checkBoxSelectAll_CheckStateChanged;
    }

    private void checkBoxSelectAll_CheckStateChanged(object sender, EventArgs e)
    {
      // Only rows in the current grid, which may be filtered, are touched, and rows whose type is
      // Undefined are never checked.
      if (checkBox1.CheckState == CheckState.Checked)
      {
        for (int i = 0; i < dgvObjects.RowCount; i++)
        {
          if ((string)dgvObjects[4, i].Value != Enum.GetName(typeof(CytezaDataPointTypes), CytezaDataPointTypes.Undefined))
          {
            ((ImportObject)dgvObjects.Rows[i].Tag).Import = true;
            dgvObjects[0, i].Value = true;
          }
        }
      }
      else if (checkBox1.CheckState == CheckState.Unchecked)
      {
        for (int i = 0; i < dgvObjects.RowCount; i++)
        {
          ((ImportObject)dgvObjects.Rows[i].Tag).Import = false;
          dgvObjects[0, i].Value = false;
        }
      }
      else if (checkBox1.CheckState == CheckState.Indeterminate)
      {
        for (int i = 0; i < dgvObjects.RowCount; i++)
        {
          ((ImportObject)dgvObjects.Rows[i].Tag).Import = false;
          dgvObjects[0, i].Value = false;
        }
      }
    }

    /// <summary>
    /// Counts over all objects, not only the visible rows, so the result can exceed the row count
    /// while a filter is active.
    /// </summary>
    public int CountSelected()
    {
      var count = 0;
      for (int i = 0; i < mEIBObjects.Count; i++)
      {
        if (mEIBObjects[i].Import) count++;
      }
      return count;
    }

    /// <summary>
    /// Switches to the Importing page before ImportNodes so the status label there is the one
    /// visible during the import.
    /// </summary>
    private void buttonNextToImporting_Click(object sender, EventArgs e)
    {
      tabControl1.SelectedIndex = tabControl1.TabPages.IndexOf(tabPageImporting);

      ImportNodes();
    }

    private void buttonNextToValues_Click(object sender, EventArgs e)
    {
      AppDataStorage.SaveFormBounds(this);

      DialogResult = DialogResult.OK;
      Close();
    }

    private void buttonClose_Click(object sender, EventArgs e)
    {
      AppDataStorage.SaveFormBounds(this);

      Close();
    }

    /// <summary>
    /// Rebuilds the menu each time it opens. Paste appears only after a copy, and type names are
    /// added only when every selected object has the same enum type and the same current type.
    /// Different enum types return early, leaving only the base items.
    /// </summary>
    private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
    {
      e.Cancel = false;
      contextMenuStripType.Items.Clear();

      if (SelectedObjects.Count > 0)
      {
        contextMenuStripType.Items.Add("Copy Addresses");

        if (CopyAddresses.Count > 0)
        {
          contextMenuStripType.Items.Add("Paste To Status Addresses");
        }

        contextMenuStripType.Items.Add("Set Status Addresses");
        contextMenuStripType.Items.Add(new ToolStripSeparator());

        contextMenuStripType.Items.Add("Import");
        contextMenuStripType.Items.Add("Skip");

        var firstObject = SelectedObjects[0];
        foreach (var selectedObject in SelectedObjects)
        {
          if (selectedObject.EIBDeviceEnumType != firstObject.EIBDeviceEnumType) return;
        }

        var same = true;
        var compareValue = firstObject.EIBDeviceType;

        foreach (var selectedObject in SelectedObjects)
        {
          var inputValue = selectedObject.EIBDeviceType;
          if (compareValue != inputValue)
          {
            same = false;
          }
        }

        var names = Enum.GetNames(firstObject.EIBDeviceEnumType);
        if (same == true)
        {
          contextMenuStripType.Items.Add(new ToolStripSeparator());
          foreach (var name in names)
          {
            // The Tag marks these items as type choices; contextMenuStrip_ItemClicked tests for a
            // string Tag to tell them apart from the fixed commands.
            contextMenuStripType.Items.Add(name).Tag = name;
          }
        }
      }
    }

    List<string> CopyAddresses = new List<string>();
    /// <summary>
    /// Copy and paste return before the per-row loop. Set Status Addresses first computes one
    /// signed increment and then applies it to every selected row. Cell writes here go through
    /// dgvObjects_CellValueChanged, which updates the objects' status address, Import and type.
    /// </summary>
    private void contextMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
      var clickedItem = e.ClickedItem;
      var groupAddressIncrement = 0;

      if (clickedItem.Text == "Copy Addresses")
      {
        CopyAddresses.Clear();
        foreach (var row in SelectedRows)
        {
          // Column 2 is the read-only group address, collected in grid order.
          CopyAddresses.Add((string)row.Cells[2].Value);
        }
        return;
      }
      else if (clickedItem.Text == "Paste To Status Addresses")
      {
        if (SelectedRows.Count > 0)
        {
          var firstRow = SelectedRows[0];
          // Pastes onto consecutive grid rows starting at the first selected row, whatever the
          // selection size. For example, three copied addresses pasted at row 10 fill rows 10, 11
          // and 12, and any rows past the end of the grid are dropped.
          for (int i = 0; i < CopyAddresses.Count; i++)
          {
            if (dgvObjects.Rows.Count > firstRow.Index + i)
            {
              var rowItem = dgvObjects.Rows[firstRow.Index + i];
              var groupAddress = CopyAddresses[i];
              ((ImportObject)rowItem.Tag).EIBStatusAddress = groupAddress;
              rowItem.Cells[3].Value = groupAddress;
            }
          }
        }
        return;
      }
      else if (clickedItem.Text == "Set Status Addresses")
      {
        Editors.Common.Config.Forms.SetValueForm dlg = new Editors.Common.Config.Forms.SetValueForm();
        dlg.ShowValue("+0/0/1");

        if (dlg.ShowDialog() == DialogResult.OK)
        {
          try
          {
            groupAddressIncrement = AddressHelper.StringToGroup((string)dlg.Value);

            // An increment of 65535 or more is treated as none. A leading '-' in the first segment
            // makes the increment negative, since StringToGroup's result is negated only here.
            if (groupAddressIncrement >= 65535) { groupAddressIncrement = 0; }
            if (groupAddressIncrement > 0 && ((string)dlg.Value).Split('/')[0].Contains('-'))
            {
              groupAddressIncrement *= -1;
            }
          }
          catch
          {
            // An input that StringToGroup rejects gives an increment of zero, so no row is
            // changed.
            groupAddressIncrement = 0;
          }
        }
      }

      foreach (var dataRow in SelectedRows)
      {
        var data = (ImportObject)dataRow.Tag;

        if (clickedItem.Text == "Import" && (string)dataRow.Cells[4].Value != Enum.GetName(typeof(CytezaDataPointTypes), CytezaDataPointTypes.Undefined))
        {
          data.Import = true;
          dataRow.Cells[0].Value = true;
        }
        else if (clickedItem.Text == "Skip")
        {
          data.Import = false;
          dataRow.Cells[0].Value = false;
        }
        else if (clickedItem.Text == "Set Status Addresses" && groupAddressIncrement != 0)
        {
          var groupAddress = AddressHelper.StringToGroup((string)dataRow.Cells[2].Value) + groupAddressIncrement;
          // The sum must stay within 1..65535 before the cast to ushort, so the value never wraps.
          // For example, an increment of 1 on a row whose address converts to 2050 gives 2051,
          // shown in three-level form.
          if (groupAddress <= 65535 && groupAddress > 0)
          {
            var statusAddressString = AddressHelper.GroupToString(GroupAddressesType.Level3, (ushort)groupAddress);
            dataRow.Cells[3].Value = statusAddressString;

            // An object whose own main address is the new status address is taken out of the
            // import. SingleOrDefault throws if more than one object has that address.
            var targetData = mEIBObjects.SingleOrDefault(x => x.EIBAddress == statusAddressString);
            if (targetData != null)
            {
              targetData.Import = false;
            }

            // Clearing the matching visible row's checkbox also clears that object's Import
            // through the edit handler.
            var row = GetRowByGroupAddress(statusAddressString);
            if (row != null)
            {
              row.Cells[0].Value = false;
            }
          }
        }

        if (clickedItem.Tag is string)
        {
          // Parsed as CytezaDataPointTypes; writing cell 4 then triggers the type-column logic that
          // unlocks or locks Import.
          var deviceType = (CytezaDataPointTypes)Enum.Parse(typeof(CytezaDataPointTypes), clickedItem.Text.ToString());
          if (data.EIBDeviceType == CytezaDataPointTypes.Undefined) data.UndefinedDeviceType = true;
          data.EIBDeviceType = deviceType;
          dataRow.Cells[4].Value = deviceType.ToString();
        }
      }
    }

    /// <summary>
    /// DoEvents lets the status label repaint before the work. Nodes are built in a temporary host
    /// and merged into mHost with a single ImportNode call, and the tree node is refreshed after
    /// that.
    /// </summary>
    public void ImportNodes()
    {
      var tempHost = new NodeHost(mHost.Name, new CYTEZA());

      labelImportStatus.Text = "Importing selected nodes ...";
      Application.DoEvents();

      Predicate<ImportObject> undefinedDataPointType =
          p => p.EIBDeviceType == CytezaDataPointTypes.Undefined && p.Import == true;

      // Objects still marked for import with an Undefined type are removed from the shared list
      // whenever the error message is not empty.
      if (ETSImport.GetErrorMessageForDevices(mEIBObjects, undefinedDataPointType) != string.Empty)
      {
        mEIBObjects.RemoveAll(undefinedDataPointType);
      }

      foreach (var eibObject in mEIBObjects)
      {
        if (eibObject.Import == false) continue;

        var currentHost = tempHost;
        // Each backslash-separated segment reuses an existing folder or inserts a CYTEZAFolder, so
        // objects with the same path share one folder chain.
        if (!string.IsNullOrEmpty(eibObject.Path))
          foreach (var path in eibObject.Path.Split('\\'))
          {
            var iterateToCheck = currentHost.GetNode(path);
            currentHost = iterateToCheck == null ? currentHost.InsertNodeObject(path, new CYTEZAFolder()) : iterateToCheck;
          }

        // The DPT class is looked up by the type's enum name in the RenriLia.EIB assembly.
        // Type.GetType returns null when no such class exists, and then no data point is inserted.
        var type = Type.GetType($"RenriLia.EIB.DPT.{eibObject.EIBDeviceType}, RenriLia.EIB");
        var deviceName = eibObject.DeviceName;

        if (type != null)
        {
          var dataPoint = (EIBDataPoint)Reflector.CreateInstance(type);
          dataPoint.Address = eibObject.EIBAddress;
          dataPoint.StatusAddress = eibObject.EIBStatusAddress;
          dataPoint.SetValueType(eibObject.DataType);

          // Uses the name InsertNodeObject actually gave the node for the removal below.
          deviceName = currentHost.InsertNodeObject(eibObject.DeviceName, dataPoint).Name;
        }

        // Any node already at this path in mHost is removed before the merge, which is how an
        // "overwrite" row replaces it.
        mHost.GetNode(eibObject.Path + "\\" + deviceName)?.Remove();
      }

      var importedNode = mHost.ImportNode(tempHost);
      importedNode.Config.RefreshTreeNode(importedNode);
      // CountSelected runs after the removal above, so dropped Undefined objects are not counted.
      labelImportStatus.Text = "Imported " + CountSelected() + " devices.";
      buttonNextToValues.Enabled = true;
      Application.DoEvents();
    }

    private void dgvObjects_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
    {
      // Only the Status Address column is checked; cancelling keeps the cell in edit mode until
      // the value passes the validator.
      if (!dgvObjects.Columns[e.ColumnIndex].HeaderText.Equals("Status Address")) return;

      var validator = new Validators.EIB.StatusAddressValidator();

      if (!validator.Validate(mHost, e.FormattedValue.ToString()))
      {
        dgvObjects.Rows[e.RowIndex].ErrorText = validator.Message;
        e.Cancel = true;

        MessageBox.Show(validator.Message, "Status address error", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    private void dgvObjects_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
    {
      if (e.ColumnIndex == 0 && e.RowIndex != -1)
      {
        // A checkbox cell commits only when editing ends, so ending the edit on mouse-up raises
        // CellValueChanged right away instead of when the cell loses focus.
        dgvObjects.EndEdit();
      }
    }

    private void toolStripButtonClearSearch_Click(object sender, EventArgs e)
    {
      toolStripTextBoxSearch.Clear();
    }

    /// <summary>
    /// Debounces filtering by 500 ms. The continuation runs on the UI thread and skips ShowData if
    /// a later keystroke has cancelled this token, so only the last text pauses long enough to
    /// refilter.
    /// </summary>
    private async void toolStripTextBoxSearch_TextChanged(object sender, EventArgs e)
    {
      mSearchCancellationToken?.Cancel();
      mSearchCancellationToken = new CancellationTokenSource();
      var cancellationToken = mSearchCancellationToken.Token;

      try
      {
        await Task.Delay(500, cancellationToken).ContinueWith(_ =>
        {
          if (!cancellationToken.IsCancellationRequested)
          {
            ShowData(toolStripTextBoxSearch.Text);
          }
        }, TaskScheduler.FromCurrentSynchronizationContext());
      }
      catch
      {
      }
    }

    /// <summary>
    /// Linear scan of the visible rows' address column; returns the first match, or null when the
    /// row is filtered out or absent.
    /// </summary>
    private DataGridViewRow GetRowByGroupAddress(string groupAddress)
    {
      DataGridViewRow matchingRow = null;

      foreach (DataGridViewRow row in dgvObjects.Rows)
      {
        if ((string)row.Cells[2].Value == groupAddress)
        {
          matchingRow = row;
          break;
        }
      }
      return matchingRow;
    }

    private void toolStripButtonSvgHelp_Click(object sender, EventArgs e)
    {
      MessageBox.Show(BOSCommon.Log.Filters.SearchFilter.HelpText, "Search Help",
            MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
  }
}
