/*
 * Opens a modal discovery dialog for the host behind the selected grid object when the user clicks
 * the property's drop-down button.
 */
using BOSCommon;
using BOSConfig.Dialogs;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace BOSConfig.Editors.Common.Discovery
{
    public class DiscoverySettingEditor : UITypeEditor
    {

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Casts the grid's instance to SettingsInfoGridAdapter, so this editor works only under
        /// that adapter; with a null context no dialog opens, and the value is returned unchanged
        /// either way.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            if (context != null)
            {
                var adapter = (BOSConfig.Editors.Common.Config.SettingsAdapters.SettingsInfoGridAdapter)context.Instance;
                LoadForm(adapter.Host);
            }

            return value;
        }

        /// <summary>
        /// The using declaration disposes the form once ShowDialog returns.
        /// </summary>
        public void LoadForm(BOSCommon.Node.Common.NodeHost selectedObject)
        {
            using DiscoverySettingEditorForm _form = new DiscoverySettingEditorForm(selectedObject);
            _form.ShowDialog();
        }
    }
}
