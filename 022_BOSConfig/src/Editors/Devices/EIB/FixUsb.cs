/*
 * Adds a button to the property grid that asks for a Yes/No confirmation. On Yes, it calls the
 * selected node's "FixUSB" function and shows any text that function returns. Editing never
 * changes the property's value.
 */
using BOSCommon;
using BOSCommon.Node.Common;
using BOSConfig.Editors.Common.Config.SettingsAdapters;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace BOSConfig.Editors.Devices.EIB
{
    public class FixUsb : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext? context)
        {
            // Modal makes the grid show an ellipsis button, and clicking it calls EditValue.
            return UITypeEditorEditStyle.Modal;
        }

        public override Object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, Object value)
        {
            if (context != null)
            {
                // The grid's selected object is cast to a settings adapter so the node host can be
                // read from it.
                NodeHost host = ((SettingsInfoGridAdapter)context.Instance).Host;
                LoadForm(host);
            }

            return value;
        }

        public void LoadForm(NodeHost selectedObject)
        {
            bool doit = false;
            if (MessageBox.Show("This will disable Windows 'USB Sleep Mode' feature.\r\nUse this only when you get an error where the device cannot be opened for write.\r\n\r\nAre you sure you want to apply the fix?", "Apply USB fix", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                doit = true;
            }
            if (doit)
            {
                Object? result = selectedObject.CallFunction("FixUSB");
                // A null result shows no message.
                if (result != null)
                {
                    MessageBox.Show((string)result);

                }
            }
        }


    }
}
