/*
 * Property-grid editor for a speakers group. It clones the current value and collects the paths of
 * Sonos nodes found two levels above the edited host. A modal form is seeded with both, and the
 * form's speaker list becomes the new property value.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms;
using BOSCommon.Helpers;
using BOSCommon.Node.Common;
using BOSConfig.Editors.Common.Config.Forms;
using BOSConfig.Editors.Common.Config.SettingsAdapters;

namespace BOSConfig.Editors.Devices.Sonos
{
    public class SpeakersTypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            SpeakersGroup speakersGroup = (SpeakersGroup) ByteArrayUtil.GetObjectClone(value);

            SettingsInfoGridAdapter gridAdapter = (SettingsInfoGridAdapter) context.Instance;

            using SpeakersForm form = new();

            // Parent.Parent climbs two levels from the host, and only subnodes matching the Sonos
            // type name are gathered as the form's device choices.
            List<NodeHost> sonos = gridAdapter.Host.Parent.Parent.GetSubnodes("RenriLia.Sonos.Sonos, RenriLia.Sonos");
            List<string> devicesNames = new();

            foreach (NodeHost sonosDevice in sonos)
            {
                devicesNames.Add(sonosDevice.Path);
            }

            form.LoadControl(devicesNames, speakersGroup);
            
            form.ShowDialog(gridAdapter.Config);

            // The dialog result is not checked, so the form's list is returned however the dialog
            // was closed.
            return form.SpeakersList;
        }
    }
}
