/*
 * Opens a modal dialog to pick a status address for the edited node. It gives the dialog that node
 * and the CYTEZA node that GetParentNode finds above it. It returns the dialog's value only when
 * the dialog closes with OK, otherwise the unchanged value.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using BOSConfig.Editors.Common.Config.SettingsAdapters;
using RenriLia.EIB;

namespace BOSConfig.Editors.Devices.EIB
{
    public class StatusAddressPicker : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var host = ((SettingsInfoGridAdapter)context.Instance).Host;

            using StatusAddressForm dialog = new StatusAddressForm();

            var cyteza = host.GetParentNode(typeof(CYTEZA));
            dialog.Init(cyteza, host);

            dialog.ShowDialog();

            // Cancel, or closing the window, keeps the original value.
            if (dialog.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                return dialog.Value;
            }
            return value;
        }
    }
}
