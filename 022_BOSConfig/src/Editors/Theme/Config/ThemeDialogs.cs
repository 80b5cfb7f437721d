using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BOSCommon.Interfaces;
using BOSCommon.NameSpace;
using BOSCommon.Node.Common;
using BOSCommon.References;
using BOSCommon.References.Common;
using BOSConfig.Editors.Common.Config.Controls;
using BOSConfig.Helpers;
using TelvaZo.Helpers;

namespace BOSConfig.Editors.Theme.Config
{
    /// <summary>
    /// Picks what a control refers to: a node of the configuration and, for value and function references, one of its
    /// values or functions (SelectedType). A value reference being edited offers values, a function reference functions.
    /// </summary>
    public class AddUI : DialogForm
    {
        private readonly IConfig mConfig;
        private readonly NodeTreeView mTree = new NodeTreeView { Dock = DockStyle.Fill, HideSelection = false };
        private readonly ListBox mMembers = new ListBox { Dock = DockStyle.Right, Width = 220, IntegralHeight = false };
        private bool mValues = true;
        private bool mFunctions = true;
        private string mMember;

        public AddUI(IConfig config)
        {
            mConfig = config;
            Text = "Select";
            ClientSize = new Size(640, 440);
            Body.Controls.Add(mTree);
            Body.Controls.Add(mMembers);
            mMembers.Format += (s, e) => e.Value = (e.ListItem is ValueControlTypeInfo ? "Value " : "Function ") + ((ControlTypeInfo)e.ListItem).DisplayName;
            mTree.AfterSelect += (s, e) => ShowMembers();
            mMembers.DoubleClick += (s, e) => OkButton.PerformClick();
            Shown += (s, e) =>
            {
                mTree.ShowConfiguration(mConfig, mConfig.Configuration);
                if (!string.IsNullOrEmpty(ObjectPath)) mTree.SelectPath(ObjectPath);
            };
        }

        public string ObjectPath { get; private set; }

        /// <summary>The chosen value (ValueControlTypeInfo) or function (FunctionControlTypeInfo), or null.</summary>
        public ControlTypeInfo SelectedType { get; private set; }

        public void EditObject(NodeHost host, IThemeControl control, ReferenceBase reference)
        {
            ObjectPath = reference?.ObjectName;
            mValues = !(reference?.GetType().GetProperty("FunctionName") != null);
            mFunctions = !(reference is ValueReference);
            mMember = reference is ValueReference value ? value.PropertyName : reference?.GetType().GetProperty("FunctionName")?.GetValue(reference, null) as string;
        }

        private void ShowMembers()
        {
            mMembers.Items.Clear();
            if (!(mTree.SelectedNode?.Tag is NodeHost host)) return;
            ObjectPath = host.Path;
            var type = host.NodeObjectType;
            if (mValues)
                foreach (var value in host.NodeObject.NodeValues.Where(v => !v.Hidden))
                    mMembers.Items.Add(new ValueControlTypeInfo(new ControlTypeInfo { Type = type }, value.Name, value.DisplayName));
            if (mFunctions)
                foreach (var function in host.NodeObject.NodeFunctions.Where(f => !f.Hidden))
                    mMembers.Items.Add(new FunctionControlTypeInfo(new ControlTypeInfo { Type = type }, function.Name, function.DisplayName));
            foreach (var item in mMembers.Items.Cast<ControlTypeInfo>())
                if ((item as ValueControlTypeInfo)?.ValueName == mMember || (item as FunctionControlTypeInfo)?.FunctionName == mMember) mMembers.SelectedItem = item;
        }

        protected override bool Accept()
        {
            if (string.IsNullOrEmpty(ObjectPath)) return false;
            SelectedType = mMembers.SelectedItem as ControlTypeInfo;
            if (SelectedType == null && mMembers.Items.Count > 0 && mValues != mFunctions)
            {
                MessageBox.Show(this, mValues ? "Select a value." : "Select a function.");
                return false;
            }
            return true;
        }
    }
}

namespace BOSConfig.Editors.Theme.Config.Forms
{
    /// <summary>Picks a panel of the themes.</summary>
    public class ThemePathSelectorForm : DialogForm
    {
        private readonly NodeTreeView mTree = new NodeTreeView { Dock = DockStyle.Fill, HideSelection = false };

        public ThemePathSelectorForm(IConfig config, NodeHost configuration, object value)
        {
            Text = "Select Panel";
            ClientSize = new Size(420, 440);
            Body.Controls.Add(mTree);
            Shown += (s, e) =>
            {
                var themes = configuration.ThemesHost;
                if (themes == null) return;
                mTree.ShowConfigurationSubNodes(config, themes);
                if (value is ReferenceBase reference && !string.IsNullOrEmpty(reference.ObjectName)) mTree.SelectPath(reference.ObjectName);
            };
        }

        /// <summary>The chosen panel's path.</summary>
        public string SelectedDeviceName { get; private set; }

        protected override bool Accept()
        {
            SelectedDeviceName = (mTree.SelectedNode?.Tag as NodeHost)?.Path;
            return SelectedDeviceName != null;
        }
    }
}

namespace BOSConfig.Editors.Theme.Helpers
{
    /// <summary>The texts a control shows for its modes.</summary>
    public class ModeTextClassEditor : ListEditorForm<ModeTextClass>
    {
        public ModeTextClassEditor(List<ModeTextClass> list) : base(list)
        {
            Text = "Mode Texts";
        }
    }

    /// <summary>The texts a control shows for value ranges.</summary>
    public class ValueTextClassEditor : ListEditorForm<ValueTextClass>
    {
        public ValueTextClassEditor(List<ValueTextClass> list) : base(list)
        {
            Text = "Value Texts";
        }
    }
}
