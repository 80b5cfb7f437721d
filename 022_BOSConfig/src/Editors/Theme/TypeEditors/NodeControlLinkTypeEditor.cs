using BOSConfig.Editors.Common.Config.SettingsAdapters;
using System.ComponentModel;
using System.Drawing.Design;
using BOSCommon.Interfaces;

namespace BOSConfig.Editors.Theme.TypeEditors
{
    public class NodeControlLinkTypeEditor : UITypeEditor
    {
        private IConfig mConfig;

        /// <summary>
        /// The Modal editor style shows the button that selects the linked node.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext? context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// This method is invoked by the associated TypeConverter only when the GetEditStyle method returns Modal.
        /// This method selects the linked node in the configuration.
        /// </summary>
        public override object? EditValue(ITypeDescriptorContext? context, IServiceProvider? provider, object value)
        {
            mConfig = SettingsInfoGridAdapterHelpers.GetIConfigFromContext(context);
            mConfig.SelectNode((string)value);
            return value;
        }
    }
}
