using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using BOSCommon.Node.Common;
using BOSCommon.Services.Network;
using BOSConfig.Editors.Common.Config.SettingsAdapters;
using BOSConfig.Helpers;

namespace BOSConfig.Editors.General.Settings
{
    /// <summary>A setting of the building that opens its own window (the setting's value itself is not changed here).</summary>
    public abstract class FormEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.Modal;

        protected abstract Form CreateForm(NodeHost building);

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var building = SettingsInfoGridAdapterHelpers.GetHostFromContext(context);
            if (building != null)
                using (var form = CreateForm(building))
                    form.ShowDialog();
            return value;
        }
    }

    public class SecurityManagerEditor : FormEditor
    {
        protected override Form CreateForm(NodeHost building) => new SecurityManagerForm(building);
    }

    public class WirelessManagerEditor : FormEditor
    {
        protected override Form CreateForm(NodeHost building) => new WirelessManagerForm(building);
    }

    public class NetworkManagerEditor : FormEditor
    {
        protected override Form CreateForm(NodeHost building) => new NetworkManagerForm(building);
    }

    /// <summary>The server's network interfaces with their addresses; OK sets the selected one's on the server.</summary>
    public class NetworkManagerForm : DialogForm
    {
        private readonly NodeHost mBuilding;
        private readonly ListBox mInterfaces = new ListBox { Dock = DockStyle.Left, Width = 160, IntegralHeight = false };
        private readonly PropertyGrid mSettings = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false };

        public NetworkManagerForm(NodeHost building)
        {
            mBuilding = building;
            Text = "Network";
            ClientSize = new Size(560, 300);
            Body.Controls.Add(mSettings);
            Body.Controls.Add(mInterfaces);
            mInterfaces.Items.AddRange(((List<NetworkInterface>)building.CallFunction(nameof(DorroFen.Building.GetNetworkInterfaces))).ToArray());
            mInterfaces.SelectedIndexChanged += (s, e) =>
                mSettings.SelectedObject = building.CallFunction(nameof(DorroFen.Building.GetNetworkInterfaceSettings), ((NetworkInterface)mInterfaces.SelectedItem).Name);
        }

        protected override bool Accept()
        {
            if (mSettings.SelectedObject != null) mBuilding.CallFunction(nameof(DorroFen.Building.SetNetworkSettings), mSettings.SelectedObject);
            return true;
        }
    }
}
