/*
 * Lets a property grid edit a list of object references through a modal dialog, for adapters whose
 * object is a multiple object control. The dialog is filled from the adapter's configuration and
 * the current list, and the chosen references go back to the property only when the dialog ends
 * with OK.
 */
using BOSCommon.Interfaces;
using BOSConfig.Editors.Common.Config.SettingsAdapters;
using BOSConfig.Editors.Tasks.Config.DataLoggerComponents;
using TelvaZo.Common;
using TelvaZo.References;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace BOSConfig.Editors.Tasks.Config.DataLoggerEditors
{
    public class DataLoggerObjectNamesTypeEditor : UITypeEditor
    {
        private IWindowsFormsEditorService wfes;

        /// <summary>
        /// Modal makes the grid offer a button that opens a dialog, not a drop-down.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            Control ctrl = (Control)provider.GetService(typeof(IWindowsFormsEditorService));
            IConfig config = ((ControlSettingsInfoGridAdapter)context.Instance).Config;
            // Without a loaded configuration, the current value is returned unchanged.
            if (config.Configuration == null)
            {
                return value;
            }
            wfes = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            // The dialog opens only when the editor service exists and the adapter wraps a
            // multiple object control; otherwise the value stays as it was.
            if (wfes != null && ((ControlSettingsInfoGridAdapter)context.Instance).Object is MultipleObjectControl)
            {
                PlotParametersForm ItemSelectionEditor = new PlotParametersForm();
                ItemSelectionEditor.ShowCMObjectReferences(config, (List<ThemeObjectReference>)value,(MultipleObjectControl)((ControlSettingsInfoGridAdapter)context.Instance).Object);
                ItemSelectionEditor.ShowDialog();
                if (ItemSelectionEditor.DialogResult == DialogResult.OK)
                {
                    // The selection is copied into a new list, which is both stored through the
                    // property descriptor and returned.
                    List<ThemeObjectReference> p = new List<ThemeObjectReference>();
                    foreach (ThemeObjectReference reference in ItemSelectionEditor.References)
                    {
                        p.Add(reference);
                    }
                    context.PropertyDescriptor.SetValue(context.Instance, p);
                    value = p;
                }
                // The form is disposed whether the dialog was confirmed or cancelled.
                ItemSelectionEditor.Dispose();
            }
            return value;
        }
    }
}
