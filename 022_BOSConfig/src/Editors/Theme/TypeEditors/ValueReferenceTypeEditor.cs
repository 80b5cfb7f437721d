using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSConfig.Editors.Common.Config.SettingsAdapters;
using BOSConfig.Editors.Theme.Config;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using BOSCommon.Interfaces;
using BOSCommon.NameSpace;
using BOSCommon.References;
using TelvaZo.References;

namespace BOSConfig.Editors.Theme.TypeEditors
{
    public class ValueReferenceTypeEditor : UITypeEditor
    {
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
            var host = SettingsInfoGridAdapterHelpers.GetHostFromContext(context);
            var objects = SettingsInfoGridAdapterHelpers.GetObjectsFromContext(context);
            var wfes = (provider != null ? provider.GetService(typeof (IWindowsFormsEditorService)) : null) as IWindowsFormsEditorService;

            if (wfes is not null)
            {
                using var addfunction = new AddUI(config);
                if (value != null)
                    addfunction.EditObject(host, (IThemeControl)objects[0], (ReferenceBase)value);

                addfunction.ShowDialog();

                if (addfunction.DialogResult == DialogResult.OK )
                {
                    var themeValue = new ThemeValueReference()
                                         {
                                             ObjectName = addfunction.ObjectPath,
                                             PropertyName = ((ValueControlTypeInfo)addfunction.SelectedType).ValueName
                                         };
                    themeValue.ValueData = config.Configuration.GetNode(themeValue.ObjectName).GetValueData(themeValue.PropertyName);
                    context?.PropertyDescriptor?.SetValue(context.Instance, themeValue);
                    value = themeValue;
                }
            }
            return value;
        }
    }
}
