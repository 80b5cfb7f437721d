/*
 * Lets the property grid edit an AssociationInfo value by opening AssociationForm modally for it.
 * The value returned is whatever the form holds when it closes, not the original value.
 */
using System.Drawing.Design;

using BOSConfig.Editors.Common.Config.SettingsAdapters;
using BOSCommon.Node.Common;
using RenriLia.Zwave.Commands.Management.Settings;
using System.ComponentModel;

namespace BOSConfig.Editors.Devices.Zwave
{
    internal class AssociationTypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext? context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object? EditValue(ITypeDescriptorContext? context, IServiceProvider? provider, object? value)
        {
            // The grid's instance must be a SettingsInfoGridAdapter; its Host is the device whose
            // groups are edited.
            var host = ((SettingsInfoGridAdapter)context!.Instance).Host;

            var associationInfo = (AssociationInfo)value!;

            using var associationForm = new AssociationForm(host, associationInfo);
            associationForm.ShowDialog();

            // This can be a newer object than the value passed in, if notifications arrived while
            // the dialog was open.
            return associationForm.AssociationInfo;
        }
    }
}
