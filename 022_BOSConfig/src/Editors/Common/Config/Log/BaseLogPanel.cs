/*
 * Shows a device log in a paged grid with a date picker and a text filter, while subclasses supply
 * the columns, row content, row filter and table name through virtual members. LoadData stores the
 * config and fills page 1 through GetData, which builds a LogFilter from the picker, the search
 * text and CurrentPage and hands it to DownloadData; DownloadData fetches, translates and appends
 * rows. Scrolling near the bottom appends the next page, and scrolling back to the top with no
 * date chosen reloads from page 1. Live entries arrive through UpdateLogData and are inserted at
 * the top. Typing in the search box restarts a one-shot timer whose callback reloads the grid on
 * the UI thread.
 */
using BOSCommon.Config.Helpers;
using BOSCommon.Interfaces;
using BOSCommon.Log.Common;
using BOSCommon.Log.Data;
using BOSCommon.Log.Filters;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using UICommon.Editors;

namespace BOSConfig.Editors.Common.Config.Log
{
    public partial class BaseLogPanel : UserControl
    {
        /// <summary>
        /// One-based page number sent in each LogFilter; reset to 1 on every full reload and raised
        /// by one for each scroll-driven next page.
        /// </summary>
        public int CurrentPage = 1;
        /// <summary>
        /// Set by LoadData; DownloadData and ClearLog dereference it, so neither can run before
        /// LoadData.
        /// </summary>
        public IConfig Config = null;
        private bool mFinalClose = false;
        private List<DevicesLog> mDataTable =
            new List<DevicesLog>();
        public Bitmap alertBmp, eventBmp, errorBmp;
        /// <summary>
        /// Filter of the last request: GetData and the date-picker handler replace it, GetNextPage
        /// bumps its page, and UpdateData reads its end time and search text to decide which live
        /// entries to show.
        /// </summary>
        public LogFilter CurrentFilter;
        private CancellationTokenSource mSearchTokenSource = null;
        /// <summary>
        /// One-shot timer created disabled by StartSearchTimer; it is null before LoadData and
        /// after OnClose.
        /// </summary>
        private System.Threading.Timer mSearchTimer = null;

        public DataGridView Grid
        {
            get { return (this.dataGridViewEvents); }
        }

        // -----------------------------------------------------------------
        public BaseLogPanel(CultureInfo userCulture)
        {
            // The designer controls must exist before the virtual hooks below touch them.
            InitializeComponent();
            // These virtual calls run the subclass overrides before the subclass constructor body,
            // so overrides must not rely on fields that body sets.
            InitSubControls();
            alertBmp = BitmapGet.GetCommonIcon("Alert", 20);
            eventBmp = BitmapGet.GetCommonIcon("Info", 20);
            errorBmp = BitmapGet.GetCommonIcon("Error", 20);
            GenerateColumns();

            // GetData detaches and reattaches these same handlers when it resets the picker.
            toolStripDateTimePicker1.CheckedDayTime.ValueChanged +=
                new EventHandler(CheckedDayTime_ValueChanged);
            toolStripDateTimePicker1.CheckedDayTime.CheckedChanged +=
                new EventHandler(CheckedDayTime_CheckedChanged);
            // EnableSearch is false unless overridden, so the filter label, box and buttons stay
            // hidden by default.
            toolStripTextBoxSearch.Visible = toolStripLabel2.Visible =
                toolStripButtonClearSearch.Visible =
                toolStripButtonSearchHelp.Visible = EnableSearch;

            // Created last so that the first GetData call can read UserCulture from it.
            CurrentFilter = new LogFilter(userCulture);
        }

        public virtual void GenerateColumns()
        {
        }

        public virtual void InitSubControls()
        {
        }

        public virtual void OnLoadData()
        {
        }

        public virtual bool EnableSearch
        {
            get
            {
                return (false);
            }
        }

        public virtual void SetRow(LogDataCommon data, DataGridViewRow row)
        {
        }

        /// <summary>
        /// The default accepts every entry; UpdateData calls it only when the search text is not
        /// blank.
        /// </summary>
        public virtual bool CheckFilter(LogDataCommon data,
                                        string searchString)
        {
            return (true);
        }

        /// <summary>
        /// Config must be set before GetData reaches DownloadData; the timer is started after the
        /// first load, and later calls do not create a second timer because StartSearchTimer
        /// returns early.
        /// </summary>
        public void LoadData(IConfig config)
        {
            Config = config;
            GetData(true);
            OnLoadData();
            StartSearchTimer();
        }

        public void GetData(bool reset = false)
        {
            try
            {
                // While the date is unchecked and set to now, the picker handlers are detached so
                // these assignments do not fire CheckedChanged or ValueChanged and start extra
                // reloads.
                if (reset)
                {
                    dataGridViewEvents.Rows.Clear();
                    CurrentPage = 1;
                    toolStripDateTimePicker1.CheckedDayTime.ValueChanged -=
                        new EventHandler(CheckedDayTime_ValueChanged);
                    toolStripDateTimePicker1.CheckedDayTime.CheckedChanged
                        -= new EventHandler(CheckedDayTime_CheckedChanged);
                    toolStripDateTimePicker1.CheckedDayTime.Checked = false;
                    toolStripDateTimePicker1.CheckedDayTime.Value =
                        DateTime.Now;
                    toolStripDateTimePicker1.CheckedDayTime.ValueChanged +=
                        new EventHandler(CheckedDayTime_ValueChanged);
                    toolStripDateTimePicker1.CheckedDayTime.CheckedChanged
                        += new EventHandler(CheckedDayTime_CheckedChanged);
                }
                // The culture passed to the constructor is carried into every rebuilt filter.
                CultureInfo culture = CurrentFilter.UserCulture;
                CurrentFilter = new LogFilter(
                    toolStripDateTimePicker1.CheckedDayTime.Checked,
                    toolStripDateTimePicker1.CheckedDayTime.Value,
                    toolStripTextBoxSearch.Text,
                    CurrentPage,
                    culture);
                // Without reset nothing is cleared here, so callers that want a fresh grid clear
                // it first, as CheckedDayTime_CheckedChanged and SearchData do, while GetNextPage
                // relies on appending.
                DownloadData();
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception)
            {
                // Any failure other than a thread abort ends in this message; rows appended before
                // the failure stay in the grid.
                MessageBox.Show(this, "Error loading log.", "bOS Config",
                    MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// The CallFunction result is cast to List&lt;LogDataCommon&gt;; a null result leaves the
        /// grid unchanged, otherwise the translated entries are appended through ShowData.
        /// </summary>
        public virtual void DownloadData()
        {
            List<LogDataCommon> list = (List<LogDataCommon>)Config.
                Configuration.CallFunction("GetDeviceLog",
                TableName, CurrentFilter);
            if (list != null)
            {
                list =
                    BOSCommon.Helpers.Translations.Translator.
                        TranslateLogList(list, CurrentFilter.UserCulture);
                ShowData(list, CurrentFilter);
            }
        }

        public virtual string TableName
        {
            get
            {
                return ("");
            }
        }

        /// <summary>
        /// Appends one row per entry at the end of the grid and lets SetRow fill it.
        /// </summary>
        public void ShowData(List<LogDataCommon> list, LogFilter filter)
        {
            foreach (LogDataCommon data in list)
            {
                int index = Grid.Rows.Add();
                SetRow(data, dataGridViewEvents.Rows[index]);
            }
        }

        /// <summary>
        /// New entries are shown only while the grid is scrolled to the top; at any other scroll
        /// position the batch is not shown.
        /// </summary>
        public void UpdateData(List<LogDataCommon> list)
        {
            try
            {
                // Reverse changes the caller's list in place. Each entry is then inserted at row
                // 0, so a batch [a, b, c] is reversed to [c, b, a] and ends with a, b, c at the
                // top, keeping the batch order.
                list.Reverse();
                if (dataGridViewEvents.VerticalScrollingOffset == 0)
                {
                    dataGridViewEvents.ClearSelection();
                    foreach (LogDataCommon data in list)
                    {
                        // Entries later than the filter's end time are skipped unless the end time
                        // is DateTime.MaxValue, which sets no limit.
                        if (CurrentFilter.EndTime != DateTime.MaxValue &&
                            data.Time > CurrentFilter.EndTime)
                        {
                            continue;
                        }
                        if (String.IsNullOrWhiteSpace(CurrentFilter.SearchText)
                            || CheckFilter(data, CurrentFilter.SearchText))
                        {
                            // An empty grid gets its first row from Add, otherwise a row is
                            // inserted at index 0; either way row 0 is the new row that SetRow
                            // fills.
                            if (dataGridViewEvents.Rows.Count > 0)
                            {
                                dataGridViewEvents.Rows.Insert(0, 1);
                            }
                            else
                            {
                                dataGridViewEvents.Rows.Add();
                            }
                            SetRow(data, dataGridViewEvents.Rows[0]);
                        }
                    }
                    dataGridViewEvents.Refresh();
                }
            }
            catch (Exception)
            {
            }
        }

        public void UpdateLogData(List<LogDataCommon> messages)
        {
            UpdateData(messages);
        }

        // -----------------------------------------------------------------
        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            CurrentPage = 1;
            GetData(true);
        }

        public virtual void ClearLog()
        {
            // The grid is reloaded from page 1 after the ClearLog call.
            Config.Configuration.CallFunction("ClearLog", TableName);
            GetData(true);
        }

        // -----------------------------------------------------------------
        private void toolStripButtonClear_Click(object sender, EventArgs e)
        {
            ClearLog();
        }

        // -----------------------------------------------------------------
        private void toolStripButtonSvgExport_Click(object sender, EventArgs e)
        {
            Export();
        }

        // ---------------------------------------------------------------
        private void dataGridViewEvents_Scroll(object sender, ScrollEventArgs e)
        {
            // Sums the height of every row, so the cost grows with the number of loaded rows.
            int rowsHeight = 0;
            foreach (DataGridViewRow row in dataGridViewEvents.Rows)
            {
                rowsHeight += row.Height;
            }
            // too much to display on one panel, need another page
            if (rowsHeight - dataGridViewEvents.Height <
                dataGridViewEvents.VerticalScrollingOffset)
            {
                // Example: 40 rows of 25 pixels give 1000, and with a 381-pixel grid the next page
                // loads once the offset passes 619, that is, when the last rows are in view.
                GetNextPage();
            }
            if (dataGridViewEvents.VerticalScrollingOffset == 0 &&
                !toolStripDateTimePicker1.CheckedDayTime.Checked)
            {
                // Back at the top with no date chosen, page 1 is reloaded from scratch, which also
                // resets the date picker to now.
                GetData(true);
            }
        }

        // -----------------------------------------------------------------
        private void GetNextPage()
        {
            // The page is set on both the field and the current filter, though GetData rebuilds
            // the filter from CurrentPage; rows of the new page are appended.
            CurrentPage++;
            CurrentFilter.CurrentPage = CurrentPage;
            GetData(false);
        }

        // -----------------------------------------------------------------
        private void copyToolStripMenuItemSvg_Click(
            object sender, EventArgs e)
        {
            // One selected row copies its Tag text; several are joined one per line. Each selected
            // row needs a non-null Tag.
            if (dataGridViewEvents.SelectedRows.Count == 1)
            {
                Clipboard.SetText(
                    dataGridViewEvents.SelectedRows[0].Tag.ToString());
            }
            else if (dataGridViewEvents.SelectedRows.Count > 1)
            {
                // Sort rows by index, otherwise the order is messed up.
                var orderedRows = dataGridViewEvents.SelectedRows.
                    Cast<DataGridViewRow>()
                    .OrderBy(x => x.Index);

                StringBuilder text = new StringBuilder();
                foreach (DataGridViewRow row in orderedRows)
                {
                    text.AppendLine(row.Tag.ToString());
                }
                Clipboard.SetText(text.ToString());
            }
        }

        // -----------------------------------------------------------------
        private void Export()
        {
            try
            {
                // The suggested file name includes TableName, and each grid row's Tag is written
                // as one line, in grid order.
                SaveFileDialog fileDialog = new SaveFileDialog();
                fileDialog.FileName = "Log " + TableName;
                fileDialog.Filter = "txt|*.txt";
                if (fileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    using (StreamWriter writer = new StreamWriter(
                        fileDialog.FileName))
                    {
                        foreach (DataGridViewRow row in
                            dataGridViewEvents.Rows)
                        {
                            writer.WriteLine(row.Tag);
                        }
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show(this, "Error saving file.", "bOS Config",
                    MessageBoxButtons.OK);
            }
        }

        // --------------------------------------------------------------
        private void toolStripTextBox1_TextChanged(object sender,
                                                   EventArgs e)
        {
            // Each keystroke restarts the 700 ms one-shot timer, so the search runs once typing
            // pauses for 700 ms; the timer exists only after LoadData.
            mSearchTimer.Change(700, -1);
            mSearchTokenSource.Cancel();
            mSearchTokenSource = new CancellationTokenSource();
        }

        // -----------------------------------------------------------------
        private void CheckedDayTime_CheckedChanged(object sender, EventArgs e)
        {
            // Whether the date is checked or unchecked, the grid is emptied and page 1 is reloaded
            // with the new picker state.
            dataGridViewEvents.Rows.Clear();
            CurrentPage = 1;
            GetData(false);
        }

        // -----------------------------------------------------------------
        private void CheckedDayTime_ValueChanged(object sender, EventArgs e)
        {
            // Changing the date while unchecked does nothing; the value takes effect once the box
            // is checked, through CheckedChanged.
            if (toolStripDateTimePicker1.CheckedDayTime.Checked)
            {
                CurrentPage = 1;
                // Unlike GetData, this filter takes its culture from the Region of the
                // configuration's NodeObject, not the culture kept in CurrentFilter.
                CultureInfo culture = ((DorroFen.Building)
                    this.Config.Configuration.NodeObject).Region;
                CurrentFilter = new LogFilter(
                    toolStripDateTimePicker1.CheckedDayTime.Checked,
                    toolStripDateTimePicker1.CheckedDayTime.Value,
                    toolStripTextBoxSearch.Text,
                    CurrentPage,
                    culture);
                dataGridViewEvents.Rows.Clear();
                DownloadData();
            }
        }

        // -----------------------------------------------------------------
        private void toolStripButtonClearSearch_Click(object sender,
                                                      EventArgs e)
        {
            toolStripTextBoxSearch.Text = "";
        }

        // -----------------------------------------------------------------
        private void toolStripButtonSearchHelp_Click(object sender, EventArgs e)
        {
            MessageBox.Show(BOSCommon.Log.Filters.SearchFilter.HelpText,
                "Search Help", MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }

        // -----------------------------------------------------------------
        private void StartSearchTimer()
        {
            // Keeps a single timer per panel across repeated LoadData calls.
            if (mSearchTimer != null)
            {
                return;
            }
            mSearchTokenSource = new CancellationTokenSource();
            TimerCallback searchCallback = SearchTimerCallback;
            // A due time and period of -1 create the timer disabled; only the search box's
            // TextChanged arms it.
            mSearchTimer = new System.Threading.Timer(searchCallback, null,
                -1, -1);
        }

        // -----------------------------------------------------------------
        public void OnClose()
        {
            // Disposes the search timer and clears the field; for a panel that was never loaded
            // there is no timer and this does nothing.
            StopSearchTimer();
        }

        // -----------------------------------------------------------------
        private void StopSearchTimer()
        {
            if (mSearchTimer == null)
            {
                return;
            }
            mSearchTokenSource.Cancel();
            mSearchTimer.Dispose();
            mSearchTimer = null;
        }

        // -----------------------------------------------------------------
        private void SearchTimerCallback(object state)
        {
            // Runs on a thread pool thread, not the UI thread, which is why SearchData may have to
            // marshal itself.
            mSearchTokenSource.Cancel();
            SearchData();
        }

        // -----------------------------------------------------------------
        public delegate void SearchInvoker();

        // -----------------------------------------------------------------
        public void SearchData()
        {
            // Called from the timer thread, the method queues itself on the UI thread with
            // BeginInvoke and returns at once, so the grid is only touched on the UI thread.
            if (InvokeRequired)
            {
                SearchInvoker d = new SearchInvoker(SearchData);
                this.BeginInvoke(d);
                return;
            }
            // The search text reaches DownloadData through the LogFilter that GetData builds from
            // the box.
            dataGridViewEvents.Rows.Clear();
            CurrentPage = 1;
            GetData(false);
        }
    }
}
