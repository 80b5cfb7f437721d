using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BOSCommon.Helpers;
using BOSCommon.Helpers.Namespace;
using BOSCommon.NameSpace;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.Object.Namespace;
using BOSConfig.Editors.Common.Config.Controls;
using BOSConfig.Helpers;

namespace BOSConfig.Editors.Common.Config
{
    /// <summary>A settings list whose generic cells report their edits.</summary>
    public interface ISettingsPanel
    {
        void CellChanged(int columnIndex, int rowIndex);
    }
}

namespace BOSConfig.Editors
{
    /// <summary>A node type's own configuration panel (NodeInfo.ConfigPanel, named below BOSConfig.Editors).</summary>
    public interface IConfigPanel
    {
        void LoadPanel(NodeHost selectedObject);
    }
}

namespace BOSConfig.Editors.Common.Config.Forms
{
    public enum CMMsgBoxStyle
    {
        Information,
        Warning,
        Error,
    }

    /// <summary>A message with a list of details below it; a warning asks Yes or No, the others just tell.</summary>
    public class AdvancedMessageBox : DialogForm
    {
        public AdvancedMessageBox(CMMsgBoxStyle style, string message, string caption, string details, MessageBoxIcon icon)
        {
            Text = string.IsNullOrEmpty(caption) ? style.ToString() : caption;
            ClientSize = new Size(480, 280);
            Body.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, Text = details ?? "" });
            Body.Controls.Add(new Label { Text = message, Dock = DockStyle.Top, Height = 48 });
            if (style == CMMsgBoxStyle.Warning)
            {
                OkButton.Text = "Yes";
                CancelButtonControl.Text = "No";
                CancelButtonControl.DialogResult = DialogResult.No;
            }
            else
            {
                CancelButtonControl.Visible = false;
            }
        }

        protected override bool Accept()
        {
            DialogResult = OkButton.Text == "Yes" ? DialogResult.Yes : DialogResult.OK;
            return true;
        }
    }

    /// <summary>Asks for one value, edited as its type is (text, number, list, the type's editor).</summary>
    public class SetValueForm : DialogForm
    {
        private readonly GenericValueEditor mEditor;

        public SetValueForm()
        {
            Text = "Set Value";
            ClientSize = new Size(380, 100);
            mEditor = AddRow("Value", new GenericValueEditor());
        }

        public object Value => mEditor.Value;

        public void ShowValue(object value)
        {
            mEditor.EditedType = value?.GetType() ?? typeof(string);
            mEditor.Value = value;
        }
    }

    /// <summary>The values of a node (or of all nodes below it) in a dialog: ValueSettingPanel.</summary>
    public class ValueSettingForm : Form
    {
        private readonly NodeHost mHost;
        private readonly ValueSettingPanel mPanel = new ValueSettingPanel { Dock = DockStyle.Fill };

        public ValueSettingForm(NodeHost host)
        {
            mHost = host;
            Text = "Values - " + host.Path;
            ClientSize = new Size(900, 500);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(mPanel);
        }

        /// <summary>Shows the values of the node and all nodes below it.</summary>
        public void ShowNodeValues() => mPanel.ShowNodeValues(mHost, true);

        /// <summary>Shows the values of one node.</summary>
        public void ShowNodeValues(NodeHost node) => mPanel.ShowNodeValues(node ?? mHost, false);
    }

    /// <summary>Edits how a value is shown: unit, texts of a flag, decimals, range (kept in the value's data and its node's).</summary>
    public class ValueDataEditor : DialogForm
    {
        private NodeValueData mData;
        private readonly TextBox mUnit = new TextBox();
        private readonly TextBox mTextTrue = new TextBox();
        private readonly TextBox mTextFalse = new TextBox();
        private readonly NumericUpDown mDecimals = new NumericUpDown { Minimum = -1, Maximum = 10 };
        private readonly TextBox mMin = new TextBox();
        private readonly TextBox mMax = new TextBox();

        public ValueDataEditor()
        {
            Text = "Value Units";
            ClientSize = new Size(380, 230);
            AddRow("Unit", mUnit);
            AddRow("Text when true", mTextTrue);
            AddRow("Text when false", mTextFalse);
            AddRow("Decimal places", mDecimals);
            AddRow("Minimum", mMin);
            AddRow("Maximum", mMax);
        }

        public void ShowData(NodeValueData data)
        {
            mData = data;
            mUnit.Text = data.Unit;
            mTextTrue.Text = data.TextTrue;
            mTextFalse.Text = data.TextFalse;
            mDecimals.Value = Math.Max(-1, Math.Min(10, data.DecimalPlaces));
            mMin.Text = data.MinValue?.ToString();
            mMax.Text = data.MaxValue?.ToString();
        }

        private static double? Number(TextBox box) => double.TryParse(box.Text, out var number) ? number : (double?)null;

        protected override bool Accept()
        {
            if ((mMin.Text.Length > 0 && Number(mMin) == null) || (mMax.Text.Length > 0 && Number(mMax) == null))
            {
                MessageBox.Show(this, "Minimum and maximum must be numbers.", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            mData.Unit = mUnit.Text;
            mData.TextTrue = mTextTrue.Text;
            mData.TextFalse = mTextFalse.Text;
            mData.DecimalPlaces = (int)mDecimals.Value;
            mData.MinValue = Number(mMin);
            mData.MaxValue = Number(mMax);
            mData.Host.SetValueUnits(mData.Name, new BOSCommon.Services.Params.SetValueUnitsParams { objectName = mData.Host.Path, valueName = mData.Name, Unit = mData.Unit,
                TextTrue = mData.TextTrue, TextFalse = mData.TextFalse, DecimalPlaces = mData.DecimalPlaces, Descriptions = mData.Descriptions, MaxValue = mData.MaxValue, MinValue = mData.MinValue });
            return true;
        }
    }

    /// <summary>Adds a node below the selected one: one of the types that may lie there, under a name (a file for file nodes).</summary>
    public class AddNodeForm : DialogForm
    {
        private readonly NodeTreeView mTree;
        private readonly NodeHost mParent;
        private readonly ListBox mTypes = new ListBox { Dock = DockStyle.Fill, DisplayMember = nameof(NodeTypeInfo.DisplayName) };
        private readonly TextBox mName = new TextBox();

        public AddNodeForm(bool inDevelopment, NodeTreeView tree, NodeHost parent)
        {
            mTree = tree;
            mParent = parent;
            Text = "Add to " + (string.IsNullOrEmpty(parent.Path) ? parent.Name : parent.Path);
            ClientSize = new Size(420, 360);
            Body.Controls.Add(mTypes);
            AddRow("Name", mName).Parent.Dock = DockStyle.Bottom;
            foreach (var type in NamespaceBrowser.GetAvailableSubObjects(parent.NodeObjectType).Where(t => inDevelopment || !t.InDevelopment))
                mTypes.Items.Add(type);
            mTypes.SelectedIndexChanged += (s, e) =>
            {
                if (mTypes.SelectedItem is NodeTypeInfo info && mName.Text.Length == 0) mName.Text = info.DisplayName;
            };
            mTypes.DoubleClick += (s, e) => OkButton.PerformClick();
        }

        protected override bool Accept()
        {
            if (!(mTypes.SelectedItem is NodeTypeInfo info)) return false;
            string file = null;
            if (!string.IsNullOrEmpty(info.FileTypeFilter))
            {
                using (var dialog = new OpenFileDialog { Filter = info.FileTypeFilter })
                {
                    if (dialog.ShowDialog(this) != DialogResult.OK) return false;
                    file = dialog.FileName;
                    mName.Text = System.IO.Path.GetFileName(file);
                }
            }
            var name = mName.Text.Trim();
            if (name.Length == 0 || ConfigurationValidators.CheckIfObjectContainsIllegalChars(name))
            {
                MessageBox.Show(this, "Name cannot be empty and cannot contain characters such as '\\', '/' or ':'.", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (ConfigurationValidators.CheckIfObjectAlreadyExists(mParent, name))
            {
                MessageBox.Show(this, "Node with same name already exists.", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return mTree.AddSubnode(mParent, name, (NodeBase)Reflector.CreateInstance(info.NodeType), file);
        }
    }

    /// <summary>The functions of a node in a grid: a function row's button runs it (asking for its parameters).</summary>
    public class FunctionsPanel : UserControl
    {
        private readonly PropertyGrid mGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = true, PropertySort = PropertySort.NoSort };

        public FunctionsPanel()
        {
            Controls.Add(mGrid);
        }

        public void ShowNodeFunctions(NodeHost host, string filter)
        {
            var functions = host.NodeObject.NodeFunctions.Where(f => string.IsNullOrEmpty(filter) ||
                f.DisplayName.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0 || f.Name.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            var adapter = new PropertyEditor.FunctionInfoGridAdapter(functions) { Host = host };
            adapter.FunctionCalled += (name, value) =>
            {
                try
                {
                    var result = host.CallFunction(name, value as object[] ?? new[] { value });
                    if (result != null) MessageBox.Show(this, result.ToString(), name);
                }
                catch (Exception exception)
                {
                    MessageBox.Show(this, exception.GetBaseException().Message, name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            };
            mGrid.SelectedObject = adapter;
        }
    }
}

namespace BOSConfig.Editors.Theme.TypeEditors
{
    /// <summary>Edits the arguments of a function (one row a parameter, edited as its type is); the list is changed in place on OK.</summary>
    public class FunctionParametersEditor : DialogForm
    {
        private readonly List<GenericValueEditor> mEditors = new List<GenericValueEditor>();
        private List<object> mValues;

        public FunctionParametersEditor()
        {
            Text = "Parameters";
        }

        public FunctionParametersEditor(NodeFunctionParameter[] parameters, List<object> values) : this()
        {
            Show(parameters, values);
        }

        protected void Show(NodeFunctionParameter[] parameters, List<object> values)
        {
            mValues = values;
            while (mValues.Count < parameters.Length) mValues.Add(null);
            for (var i = 0; i < parameters.Length; i++)
            {
                var editor = AddRow(parameters[i].Name, new GenericValueEditor());
                editor.EditedType = Type.GetType(parameters[i].Type) ?? typeof(string);
                editor.Value = mValues[i];
                mEditors.Add(editor);
            }
            ClientSize = new Size(420, 60 + 26 * parameters.Length);
        }

        protected override bool Accept()
        {
            for (var i = 0; i < mEditors.Count; i++) mValues[i] = mEditors[i].Value;
            return true;
        }
    }
}

namespace BOSConfig.PropertyEditor
{
    using BOSCommon.Interfaces;
    using BOSConfig.Editors.Theme.TypeEditors;

    /// <summary>Asks for the arguments of a node function before it runs.</summary>
    public class FunctionRunForm : FunctionParametersEditor
    {
        public void Init(IConfig config, NodeHost host, NodeFunctionParameter[] parameters, List<object> values)
        {
            Text = "Run function - " + host.Path;
            Show(parameters, values);
        }
    }
}
