/*
 * Property-grid editor that opens a modal configuration dialog for the host node behind the
 * selected settings row and returns the incoming value unchanged, so any changes are made through
 * the dialog on the host.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using BOSConfig.Editors.Common.Config.Forms;
using BOSConfig.Editors.Common.Config.SettingsAdapters;

namespace BOSConfig.Editors.Devices.SBus
{
    internal class Configuration : UITypeEditor
    {
        public string Name => "Configure";

        public bool EnabledOffline => true;

        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The context instance must be a SettingsInfoGridAdapter; otherwise the cast throws
            // before any dialog appears.
            new ConfigForm(((SettingsInfoGridAdapter)context.Instance).Host).ShowDialog();
            return value;
        }
    }
}
