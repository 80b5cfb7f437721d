using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BOSCommon.Helpers;
using BOSCommon.Helpers.Namespace;
using BOSCommon.Interfaces;
using BOSCommon.Node.Common;
using BOSConfig.Editors.Common.Config.Controls;
using BOSConfig.Helpers;

namespace BOSConfig.Forms
{
    /// <summary>
    /// Takes a node of an opened configuration into the current one: added below, merged into or replacing the node
    /// chosen in the current tree (SaveFormStatus does the work).
    /// </summary>
    public class ImportForm : DialogForm
    {
        private readonly NodeTreeView mTree = new NodeTreeView { Dock = DockStyle.Fill, HideSelection = false };
        private NodeHost mSource;
        private NodeHost mConfiguration;
        private string mMode;

        public ImportForm()
        {
            ClientSize = new Size(420, 460);
            Body.Controls.Add(mTree);
        }

        public void InitAdd(NodeHost source, NodeHost configuration, NodeHost currentNode) => Init("Add", source, configuration, currentNode);

        public void InitMerge(NodeHost source, NodeHost configuration, NodeHost currentNode) => Init("Merge", source, configuration, currentNode);

        public void InitReplace(NodeHost source, NodeHost configuration, NodeHost currentNode) => Init("Replace", source, configuration, currentNode);

        private void Init(string mode, NodeHost source, NodeHost configuration, NodeHost currentNode)
        {
            mMode = mode;
            mSource = source;
            mConfiguration = configuration;
            Text = mode + " " + source.Name;
            Shown += (s, e) =>
            {
                mTree.ShowConfiguration(configuration.Config, configuration);
                var start = currentNode ?? configuration.GetNode(source.Parent?.Path ?? "");
                if (start != null) mTree.SelectPath(start.Path);
            };
        }

        protected override bool Accept()
        {
            if (!(mTree.SelectedNode?.Tag is NodeHost target)) return false;
            var status = new SaveFormStatus(mConfiguration.Config);
            switch (mMode)
            {
                case "Add":
                    if (!NamespaceBrowser.CheckObjectCompatibility(mSource, target))
                    {
                        MessageBox.Show(this, "Node '" + mSource.Name + "' cannot be added below '" + target.Path + "'.");
                        return false;
                    }
                    status.Add(mSource, target, ConfigurationValidators.GetUniqueName(target, mSource.Name));
                    break;
                case "Merge":
                    status.Merge(mSource, target);
                    break;
                default:
                    if (target.Depth <= 1)
                    {
                        MessageBox.Show(this, "Select a node below the main nodes to replace.");
                        return false;
                    }
                    status.Replace(mSource, target);
                    break;
            }
            status.ShowDialog(this);
            return true;
        }
    }

    /// <summary>The server's update information (the main node's GetUpdates); Install has the server install the update.</summary>
    public class UpdatesForm : DialogForm
    {
        private readonly PropertyGrid mGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false };
        private IConfig mConfig;

        public UpdatesForm()
        {
            Text = "Updates";
            ClientSize = new Size(460, 320);
            OkButton.Text = "Install";
            CancelButtonControl.Text = "Close";
            Body.Controls.Add(mGrid);
        }

        public void LoadPanel(IConfig config)
        {
            mConfig = config;
            mGrid.SelectedObject = config.Configuration.CallFunction("GetUpdates", "BOS");
            OkButton.Enabled = UpdateUrl != null;
        }

        private string UpdateUrl => mGrid.SelectedObject?.GetType().GetProperty("Url")?.GetValue(mGrid.SelectedObject, null) as string;

        protected override bool Accept()
        {
            mConfig.Configuration.CallFunction("InstallUpdate", UpdateUrl);
            return true;
        }
    }
}
