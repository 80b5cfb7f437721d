/*
 * Wraps a checkbox and a date picker in one control, passing Checked and Value straight through
 * and re-raising each child's change event as its own.
 */
using System;
using System.Windows.Forms;

namespace BOSConfig.Editors.Common.Config.Log
{
    public class CheckedDayTime : UserControl
    {
        private System.Windows.Forms.CheckBox checkBoxEnabled;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;

        public event System.EventHandler ValueChanged; 

        public DateTime Value
        {
            // Setting this from code also raises ValueChanged when the date differs.
            set { dateTimePicker1.Value = value; }
            get { return dateTimePicker1.Value; }
        }

        public event System.EventHandler CheckedChanged;

        public bool Checked
        {
            set { checkBoxEnabled.Checked = value; }
            get { return checkBoxEnabled.Checked; }
        }

        public CheckedDayTime() : base()
        {
            InitializeComponent();

            // Handlers are attached after InitializeComponent because it creates these child
            // controls.
            checkBoxEnabled.CheckedChanged += Check_CheckedChanged;
            dateTimePicker1.ValueChanged += Picker_ValueChanged;
        }

        private void Picker_ValueChanged(object sender, System.EventArgs e)
        {
            // The sender passed on is the inner picker, not this control.
            ValueChanged?.Invoke(sender, e);
        }

        private void Check_CheckedChanged(object sender, System.EventArgs e)
        {
            CheckedChanged?.Invoke(sender, e);
        }

        private void InitializeComponent()
        {
            checkBoxEnabled = new CheckBox();
            dateTimePicker1 = new DateTimePicker();
            SuspendLayout();
            // 
            // checkBoxEnabled
            // 
            checkBoxEnabled.AutoSize = true;
            checkBoxEnabled.Dock = DockStyle.Left;
            checkBoxEnabled.Location = new System.Drawing.Point(0, 0);
            checkBoxEnabled.Name = "checkBoxEnabled";
            checkBoxEnabled.Size = new System.Drawing.Size(49, 20);
            checkBoxEnabled.TabIndex = 0;
            checkBoxEnabled.Text = "Time";
            checkBoxEnabled.UseVisualStyleBackColor = true;
            // 
            // dateTimePicker1
            // 
            dateTimePicker1.Dock = DockStyle.Fill;
            dateTimePicker1.Format = DateTimePickerFormat.Short;
            dateTimePicker1.Location = new System.Drawing.Point(49, 0);
            dateTimePicker1.Name = "dateTimePicker1";
            dateTimePicker1.Size = new System.Drawing.Size(131, 20);
            dateTimePicker1.TabIndex = 1;
            // 
            // CheckedDayTime
            // 
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Controls.Add(dateTimePicker1);
            Controls.Add(checkBoxEnabled);
            MinimumSize = new System.Drawing.Size(180, 20);
            Name = "CheckedDayTime";
            Size = new System.Drawing.Size(180, 20);
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
