using BOSConfig.Editors.Common.Config.SettingsAdapters;
using BOSConfig.Editors.Theme.Helpers;
using BOSCommon.Node.Common;
using TelvaZo.Helpers;
using System.ComponentModel;
using System.Drawing.Design;

namespace BOSConfig.Editors.Theme.TypeEditors
{
    public class ModeTextClassTypeEditor : UITypeEditor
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
        public override object? EditValue(ITypeDescriptorContext context, IServiceProvider? provider, object value)
        {
            NodeHost? host = null;
            if (context.Instance is SettingsInfoGridAdapter)
                host = ((SettingsInfoGridAdapter)context.Instance).Host;
            else if (context.Instance is ControlSettingsInfoGridAdapter)
                host = ((ControlSettingsInfoGridAdapter)context.Instance).Host;

            List<ModeTextClass> list = new List<ModeTextClass>();
            list.AddRange((List<ModeTextClass>)value);
            using var LEditor = new ModeTextClassEditor(list) {ShowInTaskbar = false, StartPosition = FormStartPosition.CenterScreen, Host = host};
            LEditor.ShowDialog();
            if (LEditor.DialogResult == DialogResult.OK)
                context.PropertyDescriptor.SetValue(context.Instance, list);

            return LEditor.DialogResult == DialogResult.OK ? list : value;
        }
    }
}
