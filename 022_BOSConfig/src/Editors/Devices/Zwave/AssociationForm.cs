/*
 * Shows a modal dialog with one tab per association group, each holding an AssociationGroup
 * editor. The constructor registers the form as a subnode manager on the host's config;
 * PropertyChanged then handles notifications for this host's path only. "AssocValue" notifications
 * rerun AssociationRefresh, and "StatusString" notifications set the bottom label. Group editors
 * send their commands back through CallFunction to the host.
 */
using BOSCommon.Interfaces;
using BOSCommon.Node.Common;
using RenriLia.Zwave.Commands.Management.Settings;

namespace BOSConfig.Editors.Devices.Zwave
{
    public class AssociationForm : Form, ISubnodeManager
    {
        public NodeHost Host { get; }
        public AssociationInfo AssociationInfo;

        private System.ComponentModel.IContainer? components = null;
        private TabControl tabControlAssociatons = null!;
        private Label labelStatus = null!;

        public AssociationForm(NodeHost node, AssociationInfo associationInfo)
        {
            InitializeComponent();
            Host = node;

            // Host must be set before this call, because PropertyChanged compares incoming names
            // against Host.Path.
            Host.Config.RegisterSubnodeManager(this);

            AssociationRefresh(associationInfo);
        }

        private void AssociationRefresh(AssociationInfo info)
        {
            // Existing tabs are reused only when the group count matches. For example, 3 groups
            // and 3 tabs update each editor in place, while 4 groups and 3 tabs rebuild every tab.
            // Reuse assumes that tab i still holds group i's editor as its first control.
            if (info.Groups != null && info.Groups.Count == tabControlAssociatons.TabPages.Count)
            {
                for (var i = 0; i < info.Groups.Count; ++i)
                {
                    if (tabControlAssociatons.TabPages.Count > i)
                        ((AssociationGroup)tabControlAssociatons.TabPages[i].Controls[0])!.EditValue(info.Groups[i]);
                }
            }
            else
            {
                tabControlAssociatons.TabPages.Clear();
                ShowAssocGroupTabs(info);
            }

            // The info is stored after the tabs are updated, so the type editor reads the latest
            // value when the dialog closes.
            AssociationInfo = info;
        }

        public void PropertyChanged(string objectName, string propertyName, object value)
        {
            if (objectName != Host.Path)
                return;

            switch (propertyName)
            {
                case "AssocValue":
                    AssociationRefresh((AssociationInfo)value);
                    break;
                case "StatusString":
                    labelStatus.Text = (string)value;
                    break;
            }
        }

        /// <summary>
        /// This is the single path by which group editors reach the host device.
        /// </summary>
        internal void CallFunction(string name, object[] objects)
        {
            Host.CallFunction(name, objects);
        }

        /// <summary>
        /// ShowData has to run before EditValue, because EditValue looks up names through the node
        /// that ShowData stores.
        /// </summary>
        private void ShowAssocGroupTabs(AssociationInfo? ai)
        {
            if (ai?.Groups is not null)
            {
                foreach (var item in ai.Groups)
                {
                    var tab = new TabPage("Group " + item.ID);
                    var group = new AssociationGroup();
                    group.ShowData(Host, this, item);
                    group.EditValue(item);
                    group.Dock = DockStyle.Fill;
                    tab.BackColor = Color.White;
                    tab.Controls.Add(group);

                    tabControlAssociatons.TabPages.Add(tab);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            tabControlAssociatons = new TabControl();
            labelStatus = new Label();
            SuspendLayout();
            // 
            // tabControlAssociatons
            // 
            tabControlAssociatons.Dock = DockStyle.Fill;
            tabControlAssociatons.Location = new Point(10, 10);
            tabControlAssociatons.Name = "tabControlAssociatons";
            tabControlAssociatons.SelectedIndex = 0;
            tabControlAssociatons.Size = new Size(401, 309);
            tabControlAssociatons.TabIndex = 0;
            // 
            // labelStatus
            // 
            labelStatus.Dock = DockStyle.Bottom;
            labelStatus.Location = new Point(10, 319);
            labelStatus.Name = "labelStatus";
            labelStatus.Size = new Size(401, 25);
            labelStatus.TabIndex = 26;
            labelStatus.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // AssociationForm
            // 
            BackColor = Color.White;
            ClientSize = new Size(421, 354);
            Controls.Add(tabControlAssociatons);
            Controls.Add(labelStatus);
            Name = "AssociationForm";
            Padding = new Padding(10);
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Associations";
            ResumeLayout(false);
        }
    }
}
