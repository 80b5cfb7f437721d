using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BOSCommon.Interfaces;
using BOSCommon.Node.Common;
using BOSCommon.References;
using BOSConfig.Editors.Common.Config.Controls;
using BOSConfig.Helpers;
using RenriLia.Tasks.Common;
using RenriLia.Tasks.Common.Schedule;
using RenriLia.Tasks.Common.VariableGroup;
using TelvaZo.Common;
using TelvaZo.References;

namespace BOSConfig.Editors.Common.Config.Helpers
{
    /// <summary>An editor of one command of a task's command list.</summary>
    public interface ICommandEditor
    {
        void Edit(TaskCommandBase editedCommand, IConfig config, NodeHost parentTask);
    }

    /// <summary>A list of value references; a node dragged from the tree adds a reference to its first value.</summary>
    public class ValueReferenceListEditor : ListBox
    {
        public ValueReferenceListEditor()
        {
            DragEnter += (s, e) => e.Effect = e.Data.GetDataPresent(typeof(TreeNode)) ? DragDropEffects.Link : DragDropEffects.None;
            DragDrop += (s, e) =>
            {
                if (!(e.Data.GetData(typeof(TreeNode)) is TreeNode node) || !(node.Tag is NodeHost host)) return;
                var value = host.NodeObject.NodeValues.FirstOrDefault(v => !v.Hidden);
                if (value == null) return;
                Add(new ValueReference(host.Path, value.Name));
            };
        }

        /// <summary>Adds a reference to the list and shows it as object.value.</summary>
        public void Add(ValueReference reference)
        {
            References.Add(reference);
            Items.Add(reference.ObjectName + "." + reference.PropertyName);
        }

        /// <summary>The clipboard format under which references are copied between lists.</summary>
        public string ClipboardIdentifier { get; set; }

        public List<ValueReference> References { get; } = new List<ValueReference>();
    }
}

namespace BOSConfig.Editors.Tasks.Config.ScheduleCommandEditors
{
    /// <summary>One event of a schedule: when (a time or a sun event), on which days, which command with which parameters.</summary>
    public class ScheduleTimeControl : UserControl
    {
        public delegate void DataChangedDelegate(ScheduleTimeEvent scheduleTimeEvent);

        public event DataChangedDelegate DataChanged;

        private readonly ScheduleTimeEvent mEvent;

        public ScheduleTimeControl(ScheduleTimeEvent scheduleTimeEvent, List<ScheduleCommandBase> commands)
        {
            mEvent = scheduleTimeEvent;
            Height = 28;
            var type = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 80, DataSource = Enum.GetValues(typeof(ScheduleEventType)) };
            var time = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "HH:mm", ShowUpDown = true, Width = 70, Value = DateTime.Today.AddHours(mEvent.Time.Hour).AddMinutes(mEvent.Time.Minute) };
            var command = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 150 };
            command.Items.AddRange(commands.Select(c => (object)c.Name).ToArray());
            command.SelectedItem = mEvent.Command;
            var parameters = new TextBox { Width = 120, Text = mEvent.Parameters };
            var days = new FlowLayoutPanel { Width = 320, Height = 26, WrapContents = false };
            foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
            {
                var box = new CheckBox { Text = day.ToString().Substring(0, 2), Width = 44, Checked = mEvent.Repeat.Contains(day), Tag = day };
                box.CheckedChanged += (s, e) =>
                {
                    mEvent.Repeat.Remove(day);
                    if (box.Checked) mEvent.Repeat.Add(day);
                    DataChanged?.Invoke(mEvent);
                };
                days.Controls.Add(box);
            }
            var row = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
            row.Controls.AddRange(new Control[] { type, time, days, command, parameters });
            Controls.Add(row);
            Load += (s, e) =>
            {
                type.SelectedItem = mEvent.ScheduleEventType;
                time.Enabled = mEvent.ScheduleEventType == ScheduleEventType.Time;
                type.SelectedIndexChanged += (s2, e2) =>
                {
                    mEvent.ScheduleEventType = (ScheduleEventType)type.SelectedItem;
                    time.Enabled = mEvent.ScheduleEventType == ScheduleEventType.Time;
                    DataChanged?.Invoke(mEvent);
                };
            };
            time.ValueChanged += (s, e) =>
            {
                mEvent.Time.Hour = time.Value.Hour;
                mEvent.Time.Minute = time.Value.Minute;
                DataChanged?.Invoke(mEvent);
            };
            command.SelectedIndexChanged += (s, e) =>
            {
                mEvent.Command = command.SelectedItem as string;
                DataChanged?.Invoke(mEvent);
            };
            parameters.TextChanged += (s, e) =>
            {
                mEvent.Parameters = parameters.Text;
                DataChanged?.Invoke(mEvent);
            };
        }
    }
}

namespace BOSConfig.Editors.Tasks.Config.VariableGroupCommandEditors
{
    /// <summary>Picks the node value of a variable group's entry (of the group's type) and how it is shown.</summary>
    public class VariableGroupAddForm : DialogForm
    {
        private readonly List<string> mTypes;
        private readonly NodeTreeView mTree = new NodeTreeView { Dock = DockStyle.Fill, HideSelection = false };
        private readonly ListBox mValues = new ListBox { Dock = DockStyle.Right, Width = 200, IntegralHeight = false };
        private readonly TextBox mUnit = new TextBox();
        private VariableGroupValue mValue;

        public VariableGroupAddForm(List<string> types, NodeHost host, bool edit)
        {
            mTypes = types;
            Text = edit ? "Edit Value" : "Add Value";
            ClientSize = new Size(620, 440);
            Body.Controls.Add(mTree);
            Body.Controls.Add(mValues);
            AddRow("Unit", mUnit).Parent.Dock = DockStyle.Bottom;
            mTree.AfterSelect += (s, e) => ShowValues();
        }

        public void Edit(VariableGroupValue value, IConfig config, NodeHost mainNode)
        {
            mValue = value;
            mUnit.Text = value.Unit;
            Shown += (s, e) =>
            {
                mTree.ShowConfiguration(config, mainNode);
                if (!string.IsNullOrEmpty(value.Reference?.ObjectName)) mTree.SelectPath(value.Reference.ObjectName);
            };
        }

        private void ShowValues()
        {
            mValues.Items.Clear();
            if (!(mTree.SelectedNode?.Tag is NodeHost host)) return;
            foreach (var value in host.NodeObject.NodeValues.Where(v => !v.Hidden && Compatible(v.ValueType)))
                mValues.Items.Add(value.Name);
            if (mValue.Reference?.ObjectName == host.Path) mValues.SelectedItem = mValue.Reference.PropertyName;
        }

        private bool Compatible(Type type) =>
            mTypes == null || mTypes.Count == 0 || mTypes.Any(t => t.Split(',')[0].Trim() == type.FullName || t.Split(',')[0].Trim() == typeof(object).FullName);

        protected override bool Accept()
        {
            if (!(mTree.SelectedNode?.Tag is NodeHost host) || !(mValues.SelectedItem is string name)) return false;
            mValue.Reference = new ValueReference(host.Path, name);
            mValue.Reference.Init(mValue.Host ?? host, mValue);
            mValue.Unit = mUnit.Text;
            return true;
        }
    }

    /// <summary>Picks several node values (of the group's type) at once, all values of the nodes ticked.</summary>
    public class VariableGroupMultipleAddForm : DialogForm
    {
        private readonly Type mType;
        private readonly TreeView mTree = new TreeView { Dock = DockStyle.Fill, CheckBoxes = true };
        private NodeHost mHost;

        public VariableGroupMultipleAddForm(Type type)
        {
            mType = type;
            Text = "Add Values";
            ClientSize = new Size(480, 480);
            Body.Controls.Add(mTree);
        }

        public List<VariableGroupValue> SelectedValues { get; } = new List<VariableGroupValue>();

        public void ShowData(IConfig config, NodeHost host)
        {
            mHost = host;
            foreach (var node in config.Configuration.ToList().Where(h => h.NodeObject.NodeValues.Any(Matches)))
                mTree.Nodes.Add(new TreeNode(node.Path) { Tag = node });
        }

        private bool Matches(BOSCommon.Node.Attributes.NodeValueData value) => !value.Hidden && (mType == null || mType == typeof(object) || value.ValueType == mType);

        protected override bool Accept()
        {
            foreach (TreeNode node in mTree.Nodes)
            {
                if (!node.Checked) continue;
                var host = (NodeHost)node.Tag;
                foreach (var value in host.NodeObject.NodeValues.Where(Matches))
                {
                    var entry = new VariableGroupValue { Reference = new ValueReference(host.Path, value.Name) };
                    entry.Init(mHost, null);
                    SelectedValues.Add(entry);
                }
            }
            return true;
        }
    }
}

namespace BOSConfig.Editors.Tasks.Config.DataLoggerComponents
{
    /// <summary>Picks the nodes whose values a chart control plots (object references to them).</summary>
    public class PlotParametersForm : DialogForm
    {
        private readonly TreeView mTree = new TreeView { Dock = DockStyle.Fill, CheckBoxes = true };

        public PlotParametersForm()
        {
            Text = "Plotted Values";
            ClientSize = new Size(480, 480);
            Body.Controls.Add(mTree);
        }

        public List<ThemeObjectReference> References { get; } = new List<ThemeObjectReference>();

        public void ShowCMObjectReferences(IConfig config, List<ThemeObjectReference> references, MultipleObjectControl control)
        {
            var chosen = new HashSet<string>((references ?? new List<ThemeObjectReference>()).Select(r => r.ObjectName));
            foreach (var node in config.Configuration.ToList().Where(h => h.NodeObject.NodeValues.Any(v => !v.Hidden)))
                mTree.Nodes.Add(new TreeNode(node.Path) { Tag = node, Checked = chosen.Contains(node.Path) });
        }

        protected override bool Accept()
        {
            foreach (TreeNode node in mTree.Nodes)
                if (node.Checked) References.Add(new ThemeObjectReference { ObjectName = ((NodeHost)node.Tag).Path });
            return true;
        }
    }
}
