using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSConfig.Editors.Common.Config.SettingsAdapters;
using BOSConfig.Editors.Theme.Helpers;
using BOSConfig.Editors.Theme.TypeEditors;
using TelvaZo.Controls;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using BOSCommon;
using BOSCommon.Extensions;
using BOSCommon.Helpers;

namespace BOSConfig.Editors.Theme.TypeEditors
{
    public class FunctionParametersTypeEditor : UITypeEditor
    {
        /// <summary>
        /// The editor service in the ITypeDescriptorContext supports the ability
        /// of a UITypeEditor to launch a modal dialog.
        /// </summary>
        private IWindowsFormsEditorService? mWfes;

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
            var host = SettingsInfoGridAdapterHelpers.GetHostFromContext(context);
            var objects = SettingsInfoGridAdapterHelpers.GetObjectsFromContext(context);
            if (provider != null)
                this.mWfes = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

            if (this.mWfes != null)
            {
                var runFunction = objects[0] as RunFunction;
                if (runFunction != null)
                {
                    var tempParameters = (List<object?>)ByteArrayUtil.GetObjectClone(value);

                    runFunction.ObjectFunction.Init(host);

                    var pi = runFunction.ObjectFunction?.ReferencedHost?.GetFunctionParameters(runFunction.ObjectFunction.FunctionName);
                    if (pi != null)
                    {
                        using var ctl = new FunctionParametersEditor(pi, tempParameters);
                        ctl.ShowDialog();

                        if (ctl.DialogResult == DialogResult.OK && context != null)
                        {
                            context.OnComponentChanging();
                            context.PropertyDescriptor?.SetValue(context.Instance, tempParameters);

                            value = tempParameters;
                        }
                    }
                }
            }
            return value;
        }
    }
}
