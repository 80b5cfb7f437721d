/*
 * Opens a modal speaker dialog for a SpeakersGroup setting. It gives the dialog a clone of the
 * current value and the paths of the nodes of one fixed type found under the host's grandparent
 * node, then returns the dialog's speakers list.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using BOSCommon.Helpers;
using BOSConfig.Editors.Common.Config.SettingsAdapters;

namespace BOSConfig.Editors.Devices.Denon
{
    public class SpeakersTypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The dialog works on a copy, so its edits leave the original group untouched.
            var clone = (SpeakersGroup)ByteArrayUtil.GetObjectClone(value);

            var adapter = (SettingsInfoGridAdapter)context.Instance;

            using var dialog = new SpeakersForm();

            var denonHosts = adapter.Host.Parent.Parent.GetSubnodes("RenriLia.Denon.Denon, RenriLia.Denon");
            var denon = new System.Collections.Generic.List<string>();
            foreach(var den in denonHosts)
            {
                denon.Add(den.Path);
            }
            dialog.LoadControl(denon, clone);
            dialog.ShowDialog(adapter.Config);
            // Returned however the dialog was closed, without checking its result.
            return dialog.SpeakersList;
        }
    }
}
