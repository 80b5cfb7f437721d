/*
 * Modal editor base: when a context is given, it records the host and the property descriptor,
 * then hands the value to the subclass's LoadForm and returns whatever that produces.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using BOSConfig.Editors.Common.Config.SettingsAdapters;

namespace BOSConfig.Editors.Common.Config.Editors
{
    public abstract class EditorBaseForm : EditorBase
    {
        public abstract object LoadForm(object value);

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a context, Host and Property keep the values from any earlier edit.
            if (context != null)
            {
                Host = SettingsInfoGridAdapterHelpers.GetHostFromContext(context);
                Property = context.PropertyDescriptor;
            }

            return LoadForm(value);
        }
    }
}
