using BOSConfig.Editors.Common.Config.SettingsAdapters;
using BOSConfig.Editors.Theme.Config.Forms;
using BOSCommon.References;
using BOSCommon.References.Common;
using TelvaZo.References;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using BOSCommon.Interfaces;

namespace BOSConfig.Editors.Theme.TypeEditors
{
    public class ThemePathTypeEditor : UITypeEditor
    {
        /// <summary>
        /// The editor service in the ITypeDescriptorContext supports the ability
        /// of a UITypeEditor to launch a modal dialog.
        /// </summary>
        private IWindowsFormsEditorService? wfes;

        /// <summary>
        /// Because this editor uses a modal dialog box, it is needed to return the Modal editor style
        /// during the invocation of the EditValue method.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext? context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// This method is invoked by the associated TypeConverter only when the GetEditStyle method returns Modal.
        /// This method launches a modal dialog to edit the value for the property.
        /// </summary>
        /// <param name="context">Can be used to retrieve additional information about the environment this editor  is being invoked from</param>
        /// <param name="provider">Used to find additional services available during the invocation of the editor</param>
        /// <param name="value">Currently assigned value of the property that will be passed to the editor</param>
        /// <returns>If this method does not modify the value, or is unsupported, the value parameter is returned unchanged</returns>
        public override object? EditValue(ITypeDescriptorContext? context, IServiceProvider? provider, object value)
        {
            var config = SettingsInfoGridAdapterHelpers.GetIConfigFromContext(context);
            var host = config.Configuration;
            if (host == null)
                return value;

            wfes = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

            if (wfes is not null)
            {
                var root = host.ThemesHost;
                using var form = new ThemePathSelectorForm(config, host, value);
                form.ShowDialog();
                if (form.DialogResult == DialogResult.OK)
                {
                    var valueType = value?.GetType() ?? context?.PropertyDescriptor?.PropertyType;
                    if (valueType is not null)
                    {
                        if (typeof(ThemePanelReference).IsAssignableFrom(valueType))
                        {
                            var t = new ThemePanelReference();
                            t.ObjectName = form.SelectedDeviceName;
                            context?.PropertyDescriptor.SetValue(context.Instance, t);
                            value = t;
                        }
                        else if (typeof(ThemePanelCloneReference).IsAssignableFrom(valueType))
                        {
                            var t = new ThemePanelCloneReference();
                            t.ObjectName = form.SelectedDeviceName;
                            context.PropertyDescriptor.SetValue(context.Instance, t);
                            value = t;
                        }
                    }
                }
            }
            return value;
        }
    }
}
