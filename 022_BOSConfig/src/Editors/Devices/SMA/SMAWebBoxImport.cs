/*
 * Property-grid editor that imports SMA subdevices into the selected host node. A JSON-RPC
 * importer fetches the device list, one node is built per device from its type name, and copies
 * are added under the host before the tree is refreshed. A connection failure shows a modal error
 * box instead, and the edited value is always returned unchanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms;
using BOSCommon.Node.Common;
using BOSConfig.Editors.Common.Config.Forms;
using BOSConfig.Editors.Common.Config.SettingsAdapters;
using BOSCommon.Object.Namespace;
using RenriLia.SMA.Config;

namespace BOSConfig.Editors.Devices.SMA
{
    public class SMAWebBoxImport : UITypeEditor
    {
        public string Name => "Configure";

        public bool EnabledOffline => true;

        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            NodeHost protocol = ((SettingsInfoGridAdapter)context.Instance).Host;

            LoadForm(protocol);

            return value;
        }

        public void LoadForm(NodeHost host)
        {
            NodeHost protocol = host;

            SMAJsonRpcImport import = new(host);

            List<SMASubdevice> devices = import.GetDevices();

            // A null list is treated as a failed connection, while an empty list adds nothing and
            // skips the tree refresh.
            if (devices == null)
            {
                ErrorMessage("Error connecting to device.");
                return;
            }
            
            if (devices.Count > 0)
            {
                foreach (SMASubdevice device in devices)
                {
                    // The subdevice class is resolved by name; for example, DeviceType "X" gives
                    // "RenriLia.SMA.Subdevices.X, RenriLia.SMA".
                    RenriLia.SMA.Common.SMASubdevice nodeBase = (RenriLia.SMA.Common.SMASubdevice)Reflector.CreateInstance(Type.GetType("RenriLia.SMA.Subdevices." + device.DeviceType + ", RenriLia.SMA"));
                    nodeBase.DeviceKey = device.DeviceKey;

                    NodeHost icon = new NodeHost(device.DeviceName, nodeBase);
                    protocol.AddSubnodeCopy(icon, -1);
                }

                // The tree is refreshed once, after all subnodes have been added.
                protocol.Config.RefreshTreeNode(protocol);
            }
        }

        private static void ErrorMessage(string message)
        {
            AdvancedMessageBox messageBox = new AdvancedMessageBox(CMMsgBoxStyle.Error, "Import of SMA devices failed.", "", message, MessageBoxIcon.Hand);
            messageBox.ShowDialog();
        }
    }
}
