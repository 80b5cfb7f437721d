/*
 * Lets the user pick objects from a field device and add them to the server. Loading begins when
 * the form is first shown. It asks the host for the objects the server already has, then for the
 * device's objects, and if that list is empty it reads each object one by one by index. Structured
 * views are expanded recursively into their member objects, and each remaining object is marked if
 * the server already has it. Filtering rebuilds the grid's bound list from the full list. Import
 * fetches each ticked object's properties and sends them to the host. One shared cancellation
 * source is used by every host call, by the cancel button and by closing the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.BACnet;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using BOSCommon.Log.Filters;
using BOSCommon.Node.Object;
using RenriLia.BACnet.Common;
using UICommon.Editors;

namespace BOSConfig.Editors.Devices.BACnet
{
    public class BACnetImportForm : Form
    {
        /// <summary>
        /// Device whose Host runs every named function call this form makes.
        /// </summary>
        private BACnetDevice mBACnetDevice;
        /// <summary>
        /// Grid data source; holds only the objects that pass the current filter, and its order
        /// must match the grid rows.
        /// </summary>
        private SortableList<BACnetObjectDetails> mBACnetObjectsDataGridViewList;
        /// <summary>
        /// Every object found, unfiltered; duplicate checks, filtering and import all read from
        /// this list.
        /// </summary>
        private List<BACnetObjectDetails> mBACnetObjects;
        /// <summary>
        /// Shared by loading and import; it is replaced after a cancelled load so that a later
        /// import does not start out cancelled.
        /// </summary>
        private CancellationTokenSource mCancellationTokenSource;

        private IContainer components;
        private DataGridView dataGridViewBACnetObjects;
        private Panel panel1;
        private Button buttonImport;
        private Button buttonCancel;
        private Panel panel3;
        private ToolStrip toolStrip2;
        private ToolStripLabel toolStripLabel1;
        private ToolStripTextBox toolStripTextBoxSearch;
        private ToolStripButtonSvg toolStripButtonSvgClear;
        private ToolStripButtonSvg toolStripButtonSvgHelp;
        private ToolStripProgressBar toolStripProgressBarLoading;
        private ToolStripLabel toolStripLabelLoading;
        private ToolStripButtonSvg toolStripButtonSvgCancel;

        /// <summary>
        /// Ids of structured views already expanded, so a view reachable from several places, or
        /// from itself, is read only once.
        /// </summary>
        private List<int> mStructuredViewIds = new List<int>();

        /// <summary>
        /// Object types that are listed. Any other type is kept only if its numeric value lies
        /// between 128 and 1023.
        /// </summary>
        private readonly List<BacnetObjectTypes> mSupportedObjectTypes = new List<BacnetObjectTypes>() {
            BacnetObjectTypes.OBJECT_ANALOG_INPUT,
            BacnetObjectTypes.OBJECT_ANALOG_VALUE,
            BacnetObjectTypes.OBJECT_ANALOG_OUTPUT,
            BacnetObjectTypes.OBJECT_BINARY_VALUE,
            BacnetObjectTypes.OBJECT_BINARY_INPUT,
            BacnetObjectTypes.OBJECT_BINARY_OUTPUT,
            BacnetObjectTypes.OBJECT_MULTI_STATE_VALUE,
            BacnetObjectTypes.OBJECT_MULTI_STATE_INPUT,
            BacnetObjectTypes.OBJECT_MULTI_STATE_OUTPUT,
            BacnetObjectTypes.OBJECT_CHARACTERSTRING_VALUE,
            BacnetObjectTypes.OBJECT_BITSTRING_VALUE,
            BacnetObjectTypes.OBJECT_CALENDAR,
            BacnetObjectTypes.OBJECT_NOTIFICATION_CLASS,
            BacnetObjectTypes.OBJECT_SCHEDULE,
            BacnetObjectTypes.OBJECT_STRUCTURED_VIEW
        };

        public BACnetImportForm(BACnetDevice bacnetDevice)
        {
            mBACnetDevice = bacnetDevice;
            mBACnetObjectsDataGridViewList = new SortableList<BACnetObjectDetails>();
            mBACnetObjects = new List<BACnetObjectDetails>();
            // Created before the form is shown, so the first load already has a live token.
            mCancellationTokenSource = new CancellationTokenSource();

            InitializeComponent();
        }

        // --- UI EVENTS ---

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Starts loading without awaiting, because it is async void; the form stays responsive
            // while the host calls run.
            LoadBACnetObjects();
        }

        /// <summary>
        /// Hides the grid controls behind the loading UI, gathers objects from the host, then binds
        /// the grid. A null or wrongly typed host result is treated as an empty list.
        /// </summary>
        private async void LoadBACnetObjects()
        {
            SetLoadingUI(true);

            // Get existing BOS objects
            var existingObjectListTask = await mBACnetDevice.Host.CallFunctionAsync("GetExistingObjects", mCancellationTokenSource.Token, null);
            var existingObjectList = existingObjectListTask as List<BACnetObjectBase>;
            if (existingObjectList == null)
            {
                existingObjectList = new List<BACnetObjectBase>();
            }

            // Get BACnet objects
            var objectBasicInfoListTask = await mBACnetDevice.Host.CallFunctionAsync("GetBACnetObjects", mCancellationTokenSource.Token, null);
            var bacnetObjects = objectBasicInfoListTask as List<BacnetValue>;
            if (bacnetObjects == null)
            {
                bacnetObjects = new List<BacnetValue>();
            }

            // Scan for objects if there are none found
            if (bacnetObjects.Count == 0)
            {
                // With no list from the device, objects are read by index from 0 to the reported
                // count minus one.
                toolStripLabelLoading.Text = "Getting number of objects ...";
                var numberOfBACnetObjectsTask = await mBACnetDevice.Host.CallFunctionAsync("GetNumberOfObjects", mCancellationTokenSource.Token, null);
                // The result is null if the host returned anything other than an int; then the
                // comparison in the loop is false and no objects are read.
                int? numberOfBACnetObjects = numberOfBACnetObjectsTask as int?;

                toolStripLabelLoading.Text = "Total objects: " + numberOfBACnetObjects;
                for (int i = 0; i < numberOfBACnetObjects; i++)
                {
                    // Divides by the count plus one, so the bar never reaches 100. With 4 objects
                    // it shows 0, 20, 40 and 60.
                    toolStripProgressBarLoading.Value = (int) ((i / ((double) numberOfBACnetObjects + 1)) * 100);
                    toolStripLabelLoading.Text = $"Getting object {i}/{numberOfBACnetObjects}";
                    // Checked before each read, so cancelling keeps the objects read so far and
                    // goes on to list them.
                    if (mCancellationTokenSource.IsCancellationRequested)
                        break;

                    var objectPropertiesTask = await mBACnetDevice.Host.CallFunctionAsync("GetObjectBasicInfo", mCancellationTokenSource.Token, i);
                    var basicInfoBacnetObjects = objectPropertiesTask as IList<BacnetValue>;
                    if (basicInfoBacnetObjects != null)
                        bacnetObjects.AddRange(basicInfoBacnetObjects);
                }
            } 
            
            // Nothing to list: the loading UI is removed and the grid stays unbound.
            if (bacnetObjects.Count == 0)
            {
                SetLoadingUI(false);
                return;
            }

            await PopulateBACnetObjectLists(bacnetObjects, existingObjectList);

            // Bound only after populating, so the binding-complete handler colours rows for the
            // full list at once.
            dataGridViewBACnetObjects.DataSource = mBACnetObjectsDataGridViewList;

            SetLoadingUI(false);

            // A fresh source lets the import button work after the user cancelled the load.
            if (mCancellationTokenSource.IsCancellationRequested)
                mCancellationTokenSource = new CancellationTokenSource();
        }

        /// <summary>
        /// Turns raw values into grid entries. Values that are not object ids are skipped, as are
        /// duplicates by type and instance and unsupported types. Structured views are expanded in
        /// place of being listed, and the method calls itself through GetObjectsInStructuredView.
        /// </summary>
        private async Task PopulateBACnetObjectLists(IList<BacnetValue> bacnetObjects, List<BACnetObjectBase> existingObjectList)
        {
            foreach (BacnetValue bacnetProperty in bacnetObjects)
            {
                var bacnetObjectIdProperty = bacnetProperty.Value as BacnetObjectId?;

                // A duplicate can arrive when the same object is listed both on the device and
                // inside a structured view.
                if (bacnetObjectIdProperty == null ||
                    mBACnetObjects.Exists((BACnetObjectDetails x) => 
                        x.ObjectId.Instance == bacnetObjectIdProperty.Value.Instance &&
                        x.ObjectId.Type == bacnetObjectIdProperty.Value.Type))
                    continue;

                // For example, type 200 passes this test even though it is not in the supported
                // list, while type 1024 is skipped.
                if (!mSupportedObjectTypes.Contains(bacnetObjectIdProperty.Value.Type) && 
                    ((uint) bacnetObjectIdProperty.Value.Type < 128 ||
                     (uint) bacnetObjectIdProperty.Value.Type > 1023))
                    continue;

                var bacnetObject = new BACnetObjectDetails(bacnetObjectIdProperty.Value);

                if (bacnetObject.ObjectId.Type == BacnetObjectTypes.OBJECT_STRUCTURED_VIEW)
                {
                    // Cancelling stops the whole expansion at the next structured view it meets.
                    // Objects added so far stay in the list.
                    if (mCancellationTokenSource.IsCancellationRequested)
                        return;

                    if (!mStructuredViewIds.Contains(bacnetObject.Id))
                    {
                        mStructuredViewIds.Add(bacnetObject.Id);
                        await GetObjectsInStructuredView(bacnetObject, existingObjectList);
                    }
                }
                else
                {
                    // Compares the instance as long because the server objects store it that way.
                    // A match marks the row as read-only and coloured.
                    if (existingObjectList.Exists((BACnetObjectBase x) =>
                            x.ObjectInstance == bacnetObjectIdProperty.Value.Instance &&
                            x.ObjectType == bacnetObjectIdProperty.Value.Type))
                        bacnetObject.AlreadyExists = true;

                    // Added to both lists; the grid list can later be rebuilt from mBACnetObjects
                    // by the filter.
                    mBACnetObjectsDataGridViewList.Add(bacnetObject);
                    mBACnetObjects.Add(bacnetObject);
                }
            }
        }

        /// <summary>
        /// Reads every property of a structured view. If the property whose identifier is 211 holds
        /// values, they are fed back into PopulateBACnetObjectLists.
        /// </summary>
        private async Task GetObjectsInStructuredView(BACnetObjectDetails structuredViewBacnetObject, List<BACnetObjectBase> existingObjectList)
        {
            toolStripLabelLoading.Text = "Getting structured view objects " + structuredViewBacnetObject.Id;

            structuredViewBacnetObject.ObjectProperties =
                await mBACnetDevice.Host.CallFunctionAsync("GetBACnetObjectProperties", mCancellationTokenSource.Token, structuredViewBacnetObject.ObjectId.Type, structuredViewBacnetObject.ObjectId.Instance) as List<BacnetPropertyValue>;

            // SingleOrDefault throws if more than one property has this identifier.
            BacnetPropertyValue? structuredViewProperties = structuredViewBacnetObject.ObjectProperties?.SingleOrDefault((BacnetPropertyValue x) => x.property.propertyIdentifier == 211U);

            // A null property list, a missing property or an empty value field ends the expansion
            // of this view.
            if (structuredViewProperties == null || structuredViewProperties.Value.value == null)
                return;

            await PopulateBACnetObjectLists(structuredViewProperties.Value.value, existingObjectList);
        }

        /// <summary>
        /// Import, search, clear and help are disabled while loading. The progress bar, status
        /// label and cancel button are shown only while loading.
        /// </summary>
        private void SetLoadingUI(bool isLoading)
        {
            buttonImport.Enabled = !isLoading;
            toolStripTextBoxSearch.Enabled = !isLoading;
            toolStripButtonSvgClear.Enabled = !isLoading;
            toolStripButtonSvgHelp.Enabled = !isLoading;
            toolStripProgressBarLoading.Visible = isLoading;
            toolStripLabelLoading.Visible = isLoading;
            toolStripButtonSvgCancel.Visible = isLoading;
        }

        /// <summary>
        /// Runs after each binding change, including every filter rebuild, so row colours and
        /// read-only state are set again each time. Row i is assumed to show
        /// mBACnetObjectsDataGridViewList[i].
        /// </summary>
        private void dataGridViewBACnetObjectList_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dataGridViewBACnetObjects.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewBACnetObjects.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewBACnetObjects.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            for (int i = 0; i < mBACnetObjectsDataGridViewList.Count; i++)
            {
                if (!mBACnetObjectsDataGridViewList[i].AlreadyExists)
                    continue;

                dataGridViewBACnetObjects.Rows[i].DefaultCellStyle.BackColor = Color.PaleVioletRed;
                dataGridViewBACnetObjects.Rows[i].ReadOnly = true;
            }
        }

        /// <summary>
        /// A right click flips the checkbox in column 0 for all selected rows that do not already
        /// exist on the server.
        /// </summary>
        private void dataGridViewBACnetObjects_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Foreach selected row
                foreach (DataGridViewRow selectedRow in dataGridViewBACnetObjects.SelectedRows)
                {
                    // Skip existing rows
                    if (mBACnetObjectsDataGridViewList[selectedRow.Index].AlreadyExists)
                        continue;

                    // Change value for each selected row
                    bool? currentCheckBoxCellValue = selectedRow.Cells[0].Value as bool?;
                    // Lifted negation: true becomes false and false becomes true, but a null cell
                    // value stays null.
                    selectedRow.Cells[0].Value = !currentCheckBoxCellValue;
                }
            }
        }

        /// <summary>
        /// Builds the grid list from mBACnetObjects. It uses the first three headed columns as
        /// import, id and type, matched by their headers with spaces removed and in lower case.
        /// </summary>
        private void ApplyFilter(string searchString)
        {
            // Set up search filters
            var columnNames = new List<string>();
            foreach (DataGridViewColumn item in dataGridViewBACnetObjects.Columns)
            {
                // A header such as "Object Type" becomes "objecttype", the column name the search
                // criteria are compared against.
                if (!string.IsNullOrEmpty(item.HeaderText))
                    columnNames.Add(item.HeaderText.Replace(" ", "").ToLower());
            }

            var searchFilter = new SearchFilter();
            searchFilter.SetSearchCriteria(searchString, columnNames);

            // Assumes at least three columns have header text; with fewer, indexing columnNames
            // throws.
            var importSearchQueryList = searchFilter.ColumnFilters.Where(x => x.ColumnName == columnNames[0]).Select(x => x.ColumnValue).ToList();
            var idSearchQueryList = searchFilter.ColumnFilters.Where(x => x.ColumnName == columnNames[1]).Select(x => x.ColumnValue).ToList();
            var typeSearchQueryList = searchFilter.ColumnFilters.Where(x => x.ColumnName == columnNames[2]).Select(x => x.ColumnValue).ToList();
            // Terms with no column name are joined with spaces into one phrase. The phrase must
            // appear in the import, id or type text.
            var emptySearchQuery = string.Join(" ", searchFilter.ColumnFilters.Where(x => x.ColumnName == string.Empty).Select(x => x.ColumnValue));

            // Each column's terms must all match, and matching ignores case only because the field
            // text is lowered; the terms themselves are not lowered here.
            var filteredObjects = mBACnetObjects.Where(x =>
                                                    importSearchQueryList.All(searchQuery => (x.Import.ToString() ?? "").ToLower().Contains(searchQuery))
                                                 && idSearchQueryList.All(searchQuery => (x.Id.ToString() ?? "").ToLower().Contains(searchQuery))
                                                 && typeSearchQueryList.All(searchQuery => (x.Type ?? "").ToLower().Contains(searchQuery))
                                                 && ((x.Import.ToString() ?? "").ToLower().Contains(emptySearchQuery) || (x.Id.ToString() ?? "").ToLower().Contains(emptySearchQuery) || (x.Type ?? "").ToLower().Contains(emptySearchQuery))
                                                   )
                                                .ToList();

            // Clearing and re-adding the same objects keeps each object's ticked state, since
            // filtering never copies them.
            mBACnetObjectsDataGridViewList.Clear();

            foreach (BACnetObjectDetails filteredObject in filteredObjects)
            {
                mBACnetObjectsDataGridViewList.Add(filteredObject);
            }
        }

        private void toolStripTextBoxSearch_TextChanged(object sender, EventArgs e)
        {
            ApplyFilter(toolStripTextBoxSearch.Text);
        }

        private void toolStripButtonSvgClear_Click(object sender, EventArgs e)
        {
            toolStripTextBoxSearch.Clear();
        }

        private void toolStripButtonSvgHelp_Click(object sender, EventArgs e)
        {
            MessageBox.Show(SearchFilter.HelpText, "Search Help", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Imports from mBACnetObjects, not from the grid list, so ticked objects hidden by the
        /// current filter are still imported.
        /// </summary>
        private async void buttonImport_Click(object sender, EventArgs e)
        {
            var selectedObjectsForImport = mBACnetObjects.Where(x => x.Import).ToList();
            if (selectedObjectsForImport.Count == 0)
            {
                MessageBox.Show("Select some objects to import.");
                return;
            }

            SetLoadingUI(true);
            for (int i = 0; i < selectedObjectsForImport.Count; i++)
            {
                // Uses the same progress formula as loading; with 3 selected objects the bar shows
                // 0, 25 and 50.
                toolStripProgressBarLoading.Value = (int)((i / ((double)selectedObjectsForImport.Count + 1)) * 100);
                toolStripLabelLoading.Text = $"Getting object details {i}/{selectedObjectsForImport.Count}";
                // Leaves the loop without adding anything to the server and without closing the
                // form.
                if (mCancellationTokenSource.IsCancellationRequested)
                {
                    SetLoadingUI(false);
                    mCancellationTokenSource = new CancellationTokenSource();
                    return;
                }

                // Objects are fetched one at a time, in selection order, before a single add call.
                var objectPropertiesTask = await mBACnetDevice.Host.CallFunctionAsync("GetBACnetObjectProperties", mCancellationTokenSource.Token, selectedObjectsForImport[i].ObjectId.Type, selectedObjectsForImport[i].ObjectId.Instance);
                var objectProperties = objectPropertiesTask as List<BacnetPropertyValue>;
                // A null or wrongly typed result is stored as null for that object.
                selectedObjectsForImport[i].ObjectProperties = objectProperties;
            }

            toolStripLabelLoading.Text = $"Adding objects in BOS ...";

            // Sends all selected objects in one host call, then closes the form.
            await mBACnetDevice.Host.CallFunctionAsync("AddBACnetObjects", mCancellationTokenSource.Token, selectedObjectsForImport);

            Close();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Cancels before the base handler so any load or import still awaiting a host call
            // sees the token as cancelled.
            mCancellationTokenSource.Cancel();
            base.OnClosing(e);
        }

        private void toolStripButtonSvgCancel_Click(object sender, EventArgs e)
        {
            // Only cancels. Any loop checks the token at its next step, and the load replaces the
            // source once it finishes.
            mCancellationTokenSource.Cancel();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the grid, the bottom panel with the Import and Cancel buttons, and the filter
        /// and progress tool strip. It also wires every event handler used above.
        /// </summary>
        private void InitializeComponent()
        {
            dataGridViewBACnetObjects = new DataGridView();
            panel1 = new Panel();
            buttonCancel = new Button();
            buttonImport = new Button();
            panel3 = new Panel();
            toolStrip2 = new ToolStrip();
            toolStripLabel1 = new ToolStripLabel();
            toolStripTextBoxSearch = new ToolStripTextBox();
            toolStripButtonSvgClear = new ToolStripButtonSvg();
            toolStripButtonSvgHelp = new ToolStripButtonSvg();
            toolStripProgressBarLoading = new ToolStripProgressBar();
            toolStripLabelLoading = new ToolStripLabel();
            toolStripButtonSvgCancel = new ToolStripButtonSvg();
            ((ISupportInitialize)dataGridViewBACnetObjects).BeginInit();
            panel1.SuspendLayout();
            panel3.SuspendLayout();
            toolStrip2.SuspendLayout();
            SuspendLayout();
            // 
            // dataGridViewBACnetObjects
            // 
            dataGridViewBACnetObjects.AllowUserToAddRows = false;
            dataGridViewBACnetObjects.AllowUserToDeleteRows = false;
            dataGridViewBACnetObjects.AllowUserToResizeRows = false;
            dataGridViewBACnetObjects.BackgroundColor = Color.White;
            dataGridViewBACnetObjects.BorderStyle = BorderStyle.None;
            dataGridViewBACnetObjects.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            dataGridViewBACnetObjects.ColumnHeadersHeight = 28;
            dataGridViewBACnetObjects.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewBACnetObjects.Dock = DockStyle.Fill;
            dataGridViewBACnetObjects.EnableHeadersVisualStyles = false;
            dataGridViewBACnetObjects.Location = new Point(10, 43);
            dataGridViewBACnetObjects.Name = "dataGridViewBACnetObjects";
            dataGridViewBACnetObjects.RowHeadersVisible = false;
            dataGridViewBACnetObjects.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewBACnetObjects.RowTemplate.Height = 25;
            dataGridViewBACnetObjects.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridViewBACnetObjects.Size = new Size(684, 431);
            dataGridViewBACnetObjects.TabIndex = 0;
            dataGridViewBACnetObjects.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(dataGridViewBACnetObjectList_DataBindingComplete);
            dataGridViewBACnetObjects.MouseClick += new MouseEventHandler(dataGridViewBACnetObjects_MouseClick);
            // 
            // panel1
            // 
            panel1.Controls.Add(buttonCancel);
            panel1.Controls.Add(buttonImport);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(10, 474);
            panel1.Name = "panel1";
            panel1.Padding = new Padding(0, 5, 0, 0);
            panel1.Size = new Size(684, 40);
            panel1.TabIndex = 2;
            // 
            // buttonCancel
            // 
            buttonCancel.Dock = DockStyle.Right;
            buttonCancel.Location = new Point(534, 5);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 35);
            buttonCancel.TabIndex = 3;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += new EventHandler(buttonCancel_Click);
            // 
            // buttonImport
            // 
            buttonImport.Dock = DockStyle.Right;
            buttonImport.Location = new Point(609, 5);
            buttonImport.Name = "buttonImport";
            buttonImport.Size = new Size(75, 35);
            buttonImport.TabIndex = 0;
            buttonImport.Text = "Import";
            buttonImport.UseVisualStyleBackColor = true;
            buttonImport.Click += new EventHandler(buttonImport_Click);
            // 
            // panel3
            // 
            panel3.Controls.Add(toolStrip2);
            panel3.Dock = DockStyle.Top;
            panel3.Location = new Point(10, 10);
            panel3.Name = "panel3";
            panel3.Padding = new Padding(0, 0, 0, 5);
            panel3.Size = new Size(684, 33);
            panel3.TabIndex = 4;
            // 
            // toolStrip2
            // 
            toolStrip2.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip2.Items.AddRange(new ToolStripItem[] {
                toolStripLabel1,
                toolStripTextBoxSearch,
                toolStripButtonSvgClear,
                toolStripButtonSvgHelp,
                toolStripProgressBarLoading,
                toolStripLabelLoading,
                toolStripButtonSvgCancel});
            toolStrip2.Location = new Point(0, 0);
            toolStrip2.Name = "toolStrip2";
            toolStrip2.RenderMode = ToolStripRenderMode.System;
            toolStrip2.Size = new Size(684, 33);
            toolStrip2.TabIndex = 1;
            toolStrip2.Text = "toolStrip2";
            // 
            // toolStripLabel1
            // 
            toolStripLabel1.Margin = new Padding(0, 1, 0, 10);
            toolStripLabel1.Name = "toolStripLabel1";
            toolStripLabel1.Size = new Size(36, 22);
            toolStripLabel1.Text = "Filter:";
            // 
            // toolStripTextBoxSearch
            // 
            toolStripTextBoxSearch.Margin = new Padding(1, 0, 1, 10);
            toolStripTextBoxSearch.Name = "toolStripTextBoxSearch";
            toolStripTextBoxSearch.Size = new Size(250, 23);
            toolStripTextBoxSearch.TextChanged += new EventHandler(toolStripTextBoxSearch_TextChanged);
            // 
            // toolStripButtonSvgClear
            // 
            toolStripButtonSvgClear.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripButtonSvgClear.ImageSvg = "Delete";
            toolStripButtonSvgClear.ImageTransparentColor = Color.Magenta;
            toolStripButtonSvgClear.Margin = new Padding(0, 1, 0, 10);
            toolStripButtonSvgClear.Name = "toolStripButtonSvgClear";
            toolStripButtonSvgClear.Size = new Size(23, 22);
            toolStripButtonSvgClear.Text = "Clear";
            toolStripButtonSvgClear.Click += new EventHandler(toolStripButtonSvgClear_Click);
            // 
            // toolStripButtonSvgHelp
            // 
            toolStripButtonSvgHelp.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripButtonSvgHelp.ImageSvg = "Help";
            toolStripButtonSvgHelp.ImageTransparentColor = Color.Magenta;
            toolStripButtonSvgHelp.Margin = new Padding(0, 1, 0, 10);
            toolStripButtonSvgHelp.Name = "toolStripButtonSvgHelp";
            toolStripButtonSvgHelp.Size = new Size(23, 22);
            toolStripButtonSvgHelp.Text = "Help";
            toolStripButtonSvgHelp.Click += new EventHandler(toolStripButtonSvgHelp_Click);
            // 
            // toolStripProgressBarLoading
            // 
            toolStripProgressBarLoading.Margin = new Padding(1, 2, 1, 10);
            toolStripProgressBarLoading.Name = "toolStripProgressBarLoading";
            toolStripProgressBarLoading.Size = new Size(100, 21);
            toolStripProgressBarLoading.Value = 99;
            // 
            // toolStripLabelLoading
            // 
            toolStripLabelLoading.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            toolStripLabelLoading.Margin = new Padding(0, 1, 0, 10);
            toolStripLabelLoading.Name = "toolStripLabelLoading";
            toolStripLabelLoading.Size = new Size(109, 22);
            toolStripLabelLoading.Text = "Getting objects ...";
            // 
            // toolStripButtonSvgCancel
            // 
            toolStripButtonSvgCancel.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripButtonSvgCancel.ImageSvg = "Delete";
            toolStripButtonSvgCancel.ImageTransparentColor = Color.Magenta;
            toolStripButtonSvgCancel.Margin = new Padding(0, 1, 0, 10);
            toolStripButtonSvgCancel.Name = "toolStripButtonSvgCancel";
            toolStripButtonSvgCancel.Size = new Size(23, 22);
            toolStripButtonSvgCancel.Text = "Cancel Loading";
            toolStripButtonSvgCancel.Click += new EventHandler(toolStripButtonSvgCancel_Click);
            // 
            // BACnetImportForm
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(704, 524);
            Controls.Add(dataGridViewBACnetObjects);
            Controls.Add(panel3);
            Controls.Add(panel1);
            Name = "BACnetImportForm";
            Padding = new Padding(10);
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Import BACnet Objects";
            ((ISupportInitialize)dataGridViewBACnetObjects).EndInit();
            panel1.ResumeLayout(false);
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            toolStrip2.ResumeLayout(false);
            toolStrip2.PerformLayout();
            ResumeLayout(false);
        }
    }
}
