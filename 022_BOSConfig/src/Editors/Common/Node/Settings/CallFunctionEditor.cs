/*
 * Runs a named function on the selected host when the user clicks a CallFunction setting's
 * drop-down button, first asking for confirmation if the function carries a warning.
 */
using BOSConfig.Dialogs;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using BOSConfig.UI;
using BOSCommon.Node.Attributes;

namespace BOSConfig.Editors.Common.Node.Settings
{
    public class CallFunctionEditor : UITypeEditor
    {

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            if (context != null)
            {
                var selectedObject = ((BOSConfig.Editors.Common.Config.SettingsAdapters.SettingsInfoGridAdapter)context.Instance).Host;
                var func = (BOSCommon.Node.Settings.CallFunction)value;

                // A null CallFunction value does nothing and returns null.
                if (func == null)
                    return null;

                // A non-empty Warning is shown with Text as the caption; the function runs only if
                // the user answers OK, and Cancel runs nothing.
                if (!string.IsNullOrEmpty(func.Warning))
                {
                    if (MessageBox.Show(func.Warning, func.Text, MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {
                        selectedObject.CallFunction(func.FunctionName, func.Parameters);
                    }
                }
                else
                {
                    selectedObject.CallFunction(func.FunctionName, func.Parameters);
                }
            }

            // The setting's value is returned unchanged; the editor only triggers the call.
            return value;
        }

    }
}
