/*
 * Property-grid editor that opens a modal wakeup interval dialog for a Z-Wave setting and returns
 * the interval the dialog reports.
 */
using BOSCommon.Node.Common;
using BOSConfig.Editors.Common.Config.SettingsAdapters;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;

namespace BOSConfig.Editors.Devices.Zwave
{
    internal class WakeupIntervalTypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The value must be a boxed int; null or any other type makes this unboxing cast
            // throw.
            int intVal = (int)value;

            SettingsInfoGridAdapter settingsAdapter = (SettingsInfoGridAdapter)context.Instance;

            WakeupIntervalForm wakeupIntervalSelector = new WakeupIntervalForm(settingsAdapter.Host, intVal);
            wakeupIntervalSelector.ShowDialog();

            // This is returned however the dialog closed, so the form's Interval alone decides the
            // new value.
            return wakeupIntervalSelector.Interval;
        }
    }
}
