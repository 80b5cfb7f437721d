using BOSConfig.Editors.Common.Config.Forms;
using BOSConfig.Editors.Common.Config.SettingsAdapters;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using TelvaZo.Common;

namespace BOSConfig.Editors.Theme.TypeEditors
{
    public class ValueSettingsTypeEditor : UITypeEditor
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
        /// This method launches a modal dialog showing the value settings of the referenced node.
        /// </summary>
        /// <param name="context">Can be used to retrieve additional information about the environment this editor  is being invoked from</param>
        /// <param name="provider">Used to find additional services available during the invocation of the editor</param>
        /// <param name="value">Currently assigned value of the property that will be passed to the editor</param>
        /// <returns>Always null</returns>
        public override object? EditValue(ITypeDescriptorContext? context, IServiceProvider? provider, object value)
        {
            var objects = SettingsInfoGridAdapterHelpers.GetObjectsFromContext(context);
            var host = SettingsInfoGridAdapterHelpers.GetHostFromContext(context);
            wfes = (provider != null ? provider.GetService(typeof (IWindowsFormsEditorService)) : null) as IWindowsFormsEditorService;

            if (wfes is not null)
            {
                var valueReference = ((IValueControl) objects[0]).ObjectValue;
                var node = host.MainNode.GetNode(valueReference.ObjectName);

                var valueform = new ValueSettingForm(host);
                valueform.ShowNodeValues(node);

                valueform.ShowDialog();
            }
            return null;
        }       
    }
}
