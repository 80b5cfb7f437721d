/*
 * Property-grid editor that opens a modal recipients dialog on a clone of the current address
 * value, limited to call resources, and returns that clone rebound to the grid adapter's host.
 */
using BOSCommon.Helpers;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using BOSConfig.Editors.Common.Config.SettingsAdapters;
using DorroFen.Helpers;
using BOSCommon.Node.Object;

namespace BOSConfig.Editors.General.Config.Messages {
    public class RecipientTypeEditorCall : UITypeEditor {

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
            // The dialog edits a clone, so the object passed in as value is never handed to the
            // form.
            Addresses addresses = (Addresses)ByteArrayUtil.GetObjectClone(value);

            // The cast throws InvalidCastException unless the grid is showing a
            // SettingsInfoGridAdapter.
            SettingsInfoGridAdapter infoGridAdapter = (SettingsInfoGridAdapter)context.Instance;

            using (RecipientsForm form = new RecipientsForm()) {
                form.LoadControl(infoGridAdapter.Config, infoGridAdapter.Host, addresses, SearchController.ResourceType.Call);
                _ = form.ShowDialog(infoGridAdapter.Config);
            }
            // The dialog result is discarded, so the clone is rebound and returned even when the
            // dialog is cancelled.
            addresses.Init(infoGridAdapter.Host, null);
            return addresses;
        }
    }
}
