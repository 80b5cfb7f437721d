/*
 * Shows a schedule's timed events as a stack of row controls under a column header, and lets the
 * user add, delete, re-sort and select them. LoadControl hands the parameter lists to ShowList and
 * reads the four sun times. RefreshList rebuilds one row per event and reapplies the highlight.
 * Every row's index in panel1.Controls matches its event's index in mInputCommandList, so the
 * Enter handler and ShowSelection can move between rows and events by position. Add, delete and
 * row edits are wrapped in OnBeforeNodeEdited and OnAfterNodeEdited calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BOSCommon.Interfaces;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSConfig.Editors.Common.Config.Interfaces;
using RenriLia.Tasks.Common.Schedule;
using UICommon.Editors;

namespace BOSConfig.Editors.Tasks.Config.ScheduleCommandEditors
{
    public class ScheduleTimeEventsControl : ConfigControlBase
    {
        public delegate void DataChangedDelagte();

        /// <summary>
        /// Holds the same list object as the loaded parameters, so adding, removing and sorting
        /// here changes the parameters directly.
        /// </summary>
        private List<ScheduleTimeEvent> mInputCommandList;
        /// <summary>
        /// The highlighted event, or null when nothing is selected.
        /// </summary>
        private ScheduleTimeEvent mLastEntered;
        private List<ScheduleCommandBase> mScheduleEvents;
        public event DataChangedDelagte DataChanged;

        /// <summary>
        /// Filled from the sun settings in LoadControl and copied into rows whose type is Dawn,
        /// Day, Dusk or Night.
        /// </summary>
        private TimeSpan mDawnTime = new TimeSpan();
        private TimeSpan mDayTime = new TimeSpan();
        private TimeSpan mDuskTime = new TimeSpan();
        private TimeSpan mNightTime = new TimeSpan();

        private IContainer components;
        private Panel panel1;
        private Label labelRepeat;
        private Label labelTask;
        private TableLayoutPanel tableLayoutPanel1;
        private ToolStrip toolStrip1;
        private ToolStripButtonSvg toolStripButtonAdd;
        private ToolStripButtonSvg toolStripButtonEdit;
        private ToolStripButtonSvg toolStripButtonDelete;
        private Label labelEventType;
        private Label labelTime;
        private Label labelParameters;

        public override bool Docked => true;

        public ScheduleTimeEventsControl()
        {
            InitializeComponent();
            // Replaces the placeholder label texts set by InitializeComponent.
            labelTime.Text = "Time";
            labelTask.Text = "Task";
            labelRepeat.Text = "Repeat";
            labelParameters.Text = "Parameters";
            labelEventType.Text = "Event Type";
        }

        public override void LoadControl(IConfig configuration, NodeHost selectedObject, NodeSettingData value)
        {
            base.LoadControl(configuration, selectedObject, value);
            var parameters = (ScheduleParameters)value.Value;

            ShowList(parameters.ScheduleTimeEvents, parameters.ScheduleCommands);

            // Each value under the General\Sun node is cast to TimeSpan, so a missing or
            // differently typed value throws here.
            mDawnTime = (TimeSpan)(Host.MainNode.GetNode("General\\Sun").GetValue("DawnTime"));
            mDayTime = (TimeSpan)(Host.MainNode.GetNode("General\\Sun").GetValue("DayTime"));
            mDuskTime = (TimeSpan)(Host.MainNode.GetNode("General\\Sun").GetValue("DuskTime"));
            mNightTime = (TimeSpan)(Host.MainNode.GetNode("General\\Sun").GetValue("NightTime"));
        }

        public void ShowList(List<ScheduleTimeEvent> inputCommandList, List<ScheduleCommandBase> scheduleEvents)
        {
            mScheduleEvents = scheduleEvents;

            Enabled = true;
            mInputCommandList = inputCommandList;
            RefreshList();
        }

        public void RefreshList()
        {
            // Rows are docked Top, and WinForms lays out the last added control topmost, so
            // reversing the sorted list makes the first sorted event appear at the top.
            mInputCommandList.Sort(ScheduleSorter.ScheduleDataSorter);
            mInputCommandList.Reverse();

            // Enter handlers are removed before clearing so old rows no longer change the
            // selection.
            var oldControls = new Control[panel1.Controls.Count];
            panel1.Controls.CopyTo(oldControls, 0);
            foreach (Control control in oldControls)
            {
                control.Enter -= soce_Enter;
            }
            panel1.Controls.Clear();
            foreach (Control control in oldControls)
            {
                control.Dispose();
            }

            for (int i = 0; i < mInputCommandList.Count; i++)
            {
                var scheduleControl = new ScheduleTimeControl(mInputCommandList[i], mScheduleEvents);
                scheduleControl.Width = panel1.Width;
                scheduleControl.Enter += soce_Enter;
                scheduleControl.DataChanged += soce_DataChanged;
                scheduleControl.Dock = DockStyle.Top;
                panel1.Controls.Add(scheduleControl);
            }

            ShowSelection();
        }

        /// <summary>
        /// For sun-based types, only the hour and minute of the matching sun time are copied. A
        /// Dusk setting of 19:45 gives Hour 19 and Minute 45. Other types keep the time entered in
        /// the row.
        /// </summary>
        private void soce_DataChanged(ScheduleTimeEvent scheduleTimeEvent)
        {
            switch (scheduleTimeEvent.ScheduleEventType)
            {
                case ScheduleEventType.Dawn:
                    scheduleTimeEvent.Time.Hour = mDawnTime.Hours;
                    scheduleTimeEvent.Time.Minute = mDawnTime.Minutes;
                    break;
                case ScheduleEventType.Day:
                    scheduleTimeEvent.Time.Hour = mDayTime.Hours;
                    scheduleTimeEvent.Time.Minute = mDayTime.Minutes;
                    break;
                case ScheduleEventType.Dusk:
                    scheduleTimeEvent.Time.Hour = mDuskTime.Hours;
                    scheduleTimeEvent.Time.Minute = mDuskTime.Minutes;
                    break;
                case ScheduleEventType.Night:
                    scheduleTimeEvent.Time.Hour = mNightTime.Hours;
                    scheduleTimeEvent.Time.Minute = mNightTime.Minutes;
                    break;
            }
            OnAfterNodeEdited();
        }

        private void soce_Enter(object sender, EventArgs e)
        {
            OnBeforeNodeEdited();
            // The sender's position in panel1.Controls is also the event's index in
            // mInputCommandList. Highlighting is only redrawn when a different event is entered.
            if (mLastEntered != mInputCommandList[panel1.Controls.IndexOf((Control)sender)])
            {
                mLastEntered = mInputCommandList[panel1.Controls.IndexOf((Control)sender)];
                ShowSelection();
            }
        }

        /// <summary>
        /// When mLastEntered is null or no longer in the list, every row is drawn unselected.
        /// </summary>
        private void ShowSelection()
        {
            for (int i = 0; i < mInputCommandList.Count; i++)
            {
                if (mInputCommandList[i] == mLastEntered)
                {
                    panel1.Controls[i].BackColor = SystemColors.Highlight;
                    panel1.Controls[i].ForeColor = Color.White;
                }
                else
                {
                    panel1.Controls[i].BackColor = Color.White;
                    panel1.Controls[i].ForeColor = Color.Black;
                }
            }
        }

        #region button

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            OnBeforeNodeEdited();
            mLastEntered = null;
            var scheduleCommand = new ScheduleTimeEvent();
            // The new event is appended but selected before RefreshList, so it stays highlighted
            // wherever sorting places it.
            mInputCommandList.Add(scheduleCommand);
            mLastEntered = scheduleCommand;
            RefreshList();
            OnAfterNodeEdited();
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (mLastEntered != null && mInputCommandList.IndexOf(mLastEntered) >= 0)
            {
                OnBeforeNodeEdited();
                int index = mInputCommandList.IndexOf(mLastEntered);
                mInputCommandList.RemoveAt(index);
                // Selection moves to the event that slid into the removed slot, or else to the one
                // before it. Deleting index 2 of three selects index 1. When the list becomes
                // empty, mLastEntered keeps the removed event, which matches no row.
                if (index < mInputCommandList.Count && mInputCommandList[index] != null)
                {
                    mLastEntered = mInputCommandList[index];
                }
                else if ((index - 1) < mInputCommandList.Count && (index - 1) > -1 && mInputCommandList[index - 1] != null)
                {
                    mLastEntered = mInputCommandList[index - 1];
                }
                RefreshList();
                OnAfterNodeEdited();
            }
        }

        /// <summary>
        /// Re-sorts after edits to times or types that have moved rows out of order. The Sort
        /// button is the toolStripButtonEdit field.
        /// </summary>
        private void toolStripButtonSort_Click(object sender, EventArgs e)
        {
            RefreshList();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a toolbar, then a six-column header table, then the scrolling row panel that
        /// fills the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.labelRepeat = new Label();
            this.labelTask = new Label();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.toolStrip1 = new ToolStrip();
            this.toolStripButtonAdd = new ToolStripButtonSvg();
            this.toolStripButtonEdit = new ToolStripButtonSvg();
            this.toolStripButtonDelete = new ToolStripButtonSvg();
            this.labelTime = new Label();
            this.labelParameters = new Label();
            this.labelEventType = new Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 50);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(741, 372);
            this.panel1.TabIndex = 7;
            // 
            // labelRepeat
            // 
            this.labelRepeat.Dock = DockStyle.Fill;
            this.labelRepeat.ForeColor = Color.Black;
            this.labelRepeat.Location = new Point(386, 1);
            this.labelRepeat.Name = "labelRepeat";
            this.labelRepeat.Size = new Size(114, 23);
            this.labelRepeat.TabIndex = 12;
            this.labelRepeat.Text = "label3";
            this.labelRepeat.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelTask
            // 
            this.labelTask.Dock = DockStyle.Fill;
            this.labelTask.ForeColor = Color.Black;
            this.labelTask.Location = new Point(265, 1);
            this.labelTask.Name = "labelTask";
            this.labelTask.Size = new Size(114, 23);
            this.labelTask.TabIndex = 11;
            this.labelTask.Text = "label2";
            this.labelTask.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel1.ColumnCount = 6;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 27F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 111F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.labelEventType, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelTime, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelTask, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelParameters, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelRepeat, 4, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Top;
            this.tableLayoutPanel1.Location = new Point(0, 25);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new Size(741, 25);
            this.tableLayoutPanel1.TabIndex = 14;
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = Color.Transparent;
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.toolStripButtonAdd,
                this.toolStripButtonEdit,
                this.toolStripButtonDelete});
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = ToolStripRenderMode.System;
            this.toolStrip1.Size = new Size(741, 25);
            this.toolStrip1.TabIndex = 15;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonAdd
            // 
            this.toolStripButtonAdd.ImageSvg = "Add";
            this.toolStripButtonAdd.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonAdd.Name = "toolStripButtonAdd";
            this.toolStripButtonAdd.Size = new Size(49, 22);
            this.toolStripButtonAdd.Text = "Add";
            this.toolStripButtonAdd.Click += new EventHandler(this.buttonAdd_Click);
            // 
            // toolStripButtonEdit
            // 
            this.toolStripButtonEdit.ImageSvg = "Sort";
            this.toolStripButtonEdit.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonEdit.Name = "toolStripButtonEdit";
            this.toolStripButtonEdit.Size = new Size(48, 22);
            this.toolStripButtonEdit.Text = "Sort";
            this.toolStripButtonEdit.Click += new EventHandler(this.toolStripButtonSort_Click);
            // 
            // toolStripButtonDelete
            // 
            this.toolStripButtonDelete.ImageSvg = "Delete";
            this.toolStripButtonDelete.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonDelete.Name = "toolStripButtonDelete";
            this.toolStripButtonDelete.Size = new Size(60, 22);
            this.toolStripButtonDelete.Text = "Delete";
            this.toolStripButtonDelete.Click += new EventHandler(this.buttonDelete_Click);
            // 
            // labelTime
            // 
            this.labelTime.Dock = DockStyle.Fill;
            this.labelTime.ForeColor = Color.Black;
            this.labelTime.Location = new Point(153, 1);
            this.labelTime.Name = "labelTime";
            this.labelTime.Size = new Size(105, 23);
            this.labelTime.TabIndex = 10;
            this.labelTime.Text = "label1";
            this.labelTime.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelParameters
            // 
            this.labelParameters.Dock = DockStyle.Fill;
            this.labelParameters.ForeColor = Color.Black;
            this.labelParameters.Location = new Point(507, 1);
            this.labelParameters.Name = "labelParameters";
            this.labelParameters.Size = new Size(230, 23);
            this.labelParameters.TabIndex = 13;
            this.labelParameters.Text = "label4";
            this.labelParameters.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelEventType
            // 
            this.labelEventType.Dock = DockStyle.Fill;
            this.labelEventType.ForeColor = Color.Black;
            this.labelEventType.Location = new Point(32, 1);
            this.labelEventType.Name = "labelEventType";
            this.labelEventType.Size = new Size(114, 23);
            this.labelEventType.TabIndex = 14;
            this.labelEventType.Text = "label5";
            this.labelEventType.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ScheduleTimeEventsControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "ScheduleTimeEventsControl";
            this.Size = new Size(741, 422);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
