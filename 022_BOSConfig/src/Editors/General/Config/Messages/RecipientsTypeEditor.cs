/*
 * Same modal recipients editing as RecipientTypeEditorCall, except that LoadControl receives 0 as
 * its resource type instead of the call search type.
 */
using BOSCommon.Helpers;
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace BOSConfig.Editors.General.Config.Messages {
    public class RecipientsTypeEditor : UITypeEditor {

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
            // Cloning keeps the incoming value out of the form, which only ever sees the copy.
            DorroFen.Helpers.Addresses addresses = (DorroFen.Helpers.Addresses)ByteArrayUtil.GetObjectClone(value);
            // Any other grid instance type makes this cast throw.
            BOSConfig.Editors.Common.Config.SettingsAdapters.SettingsInfoGridAdapter infoGridAdapter = (BOSConfig.Editors.Common.Config.SettingsAdapters.SettingsInfoGridAdapter)context.Instance;
            using (RecipientsForm form = new RecipientsForm()) {
                form.LoadControl(infoGridAdapter.Config, infoGridAdapter.Host, addresses, 0);
                _ = form.ShowDialog(infoGridAdapter.Config);
            }
            // This runs after every dialog close, whatever the user chose, before the clone is
            // returned.
            addresses.Init(infoGridAdapter.Host, null);
            return addresses;
        }
    }
}
