using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace BOSConfig.Editors.Common.Config.Controls
{
    /// <summary>
    /// Edits a value of any type in one line, as a property grid row does: a text box for what the type converter can
    /// read from text, and a button that opens the type's editor (a drop-down or a dialog); a type with standard
    /// values gets a drop-down list of them. The control is the editor's service provider.
    /// </summary>
    public class GenericValueEditor : UserControl, ITypeDescriptorContext, IWindowsFormsEditorService
    {
        private readonly TextBox mTextBox = new TextBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None };
        private readonly Button mButton = new Button { Dock = DockStyle.Right, Width = 22, Text = "…", FlatStyle = FlatStyle.Flat };
        private ToolStripDropDown mDropDown;
        private Type mEditedType = typeof(string);
        private object mValue;
        private bool mReadOnly;

        /// <summary>True when the editor paints a preview of values (colours, images).</summary>
        public bool paintValueSupported;

        public event EventHandler ValueChanged;

        public GenericValueEditor()
        {
            Height = 20;
            Controls.Add(mTextBox);
            Controls.Add(mButton);
            mButton.Click += (s, e) => OpenEditor();
            mTextBox.Validated += (s, e) => TakeText();
            mTextBox.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter) TakeText();
            };
            UpdateEditor();
        }

        /// <summary>The editor of the edited type (its own, or a list of its standard values), or null.</summary>
        public UITypeEditor Editor { get; private set; }

        /// <summary>Show only the editor's preview in the list of standard values, without their text.</summary>
        public bool ShowPreviewOnly { get; set; }

        public Type EditedType
        {
            get => mEditedType;
            set
            {
                mEditedType = value ?? typeof(object);
                UpdateEditor();
            }
        }

        public object Value
        {
            get => mValue;
            set
            {
                mValue = value;
                mTextBox.Text = GetValueAsText(value);
            }
        }

        public bool ReadOnly
        {
            get => mReadOnly;
            set
            {
                mReadOnly = value;
                mButton.Enabled = !value;
                mTextBox.ReadOnly = value || mTextBox.ReadOnly;
            }
        }

        /// <summary>Whether the value can only be changed through the editor (not typed in).</summary>
        public void TextBoxReadOnly(bool readOnly) => mTextBox.ReadOnly = readOnly || mReadOnly;

        private TypeConverter Converter => TypeDescriptor.GetConverter(mEditedType);

        private void UpdateEditor()
        {
            Editor = TypeDescriptor.GetEditor(mEditedType, typeof(UITypeEditor)) as UITypeEditor;
            if (Editor == null && Converter.GetStandardValuesSupported(this))
                Editor = new StandardValuesUIEditor(this);
            paintValueSupported = Editor?.GetPaintValueSupported(this) ?? false;
            mButton.Visible = Editor != null;
        }

        public string GetValueAsText(object value)
        {
            if (value == null) return "";
            try
            {
                return Converter.ConvertToString(this, value) ?? "";
            }
            catch (Exception)
            {
                return value.ToString();
            }
        }

        public object[] GetStandardValues() =>
            Converter.GetStandardValues(this)?.Cast<object>().ToArray() ?? new object[0];

        private void TakeText()
        {
            if (mTextBox.ReadOnly || GetValueAsText(mValue) == mTextBox.Text) return;
            try
            {
                SetValue(mEditedType == typeof(object) || mEditedType == typeof(string)
                    ? mTextBox.Text
                    : Converter.ConvertFromString(this, mTextBox.Text));
            }
            catch (Exception)
            {
                mTextBox.Text = GetValueAsText(mValue);
            }
        }

        private void OpenEditor()
        {
            if (Editor == null || mReadOnly) return;
            var value = Editor.EditValue(this, this, mValue);
            if (!Equals(value, mValue) || Editor.GetEditStyle(this) == UITypeEditorEditStyle.Modal) SetValue(value);
        }

        private void SetValue(object value)
        {
            Value = value;
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        #region ITypeDescriptorContext, IWindowsFormsEditorService

        public IContainer Container => null;
        public object Instance => this;
        public PropertyDescriptor PropertyDescriptor => null;
        public bool OnComponentChanging() => true;

        public void OnComponentChanged()
        {
        }

        public new object GetService(Type serviceType) =>
            serviceType == typeof(IWindowsFormsEditorService) || serviceType == typeof(ITypeDescriptorContext) ? this : base.GetService(serviceType);

        public void DropDownControl(Control control)
        {
            mDropDown = new ToolStripDropDown { AutoSize = true, Padding = Padding.Empty };
            mDropDown.Items.Add(new ToolStripControlHost(control) { AutoSize = false, Size = control.Size, Margin = Padding.Empty });
            mDropDown.Show(this, new Point(0, Height));
            while (mDropDown.Visible)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            mDropDown.Dispose();
            mDropDown = null;
        }

        public void CloseDropDown() => mDropDown?.Close();

        public DialogResult ShowDialog(Form dialog) => dialog.ShowDialog(FindForm());

        #endregion
    }
}

namespace BOSConfig.Editors.Common.Config.Helpers
{
    using BOSConfig.Editors.Common.Config.Controls;

    /// <summary>The editing control of a GenericCell: a GenericValueEditor inside the value grid.</summary>
    public class GenericEditingControl : GenericValueEditor, IDataGridViewEditingControl
    {
        public GenericEditingControl()
        {
            ValueChanged += (s, e) =>
            {
                EditingControlValueChanged = true;
                EditingControlDataGridView?.NotifyCurrentCellDirty(true);
            };
        }

        public DataGridView EditingControlDataGridView { get; set; }
        public object EditingControlFormattedValue { get => GetValueAsText(Value); set { } }
        public int EditingControlRowIndex { get; set; }
        public bool EditingControlValueChanged { get; set; }
        public Cursor EditingPanelCursor => Cursors.Default;
        public bool RepositionEditingControlOnValueChange => false;

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle) => Font = dataGridViewCellStyle.Font;

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey) =>
            (keyData & Keys.KeyCode) != Keys.Tab && (keyData & Keys.KeyCode) != Keys.Escape;

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) => EditingControlFormattedValue;

        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }
    }
}
