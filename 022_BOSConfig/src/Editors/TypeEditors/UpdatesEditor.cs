/*
 * Shows the updates form modally for the host's configuration and always returns the value it was
 * given unchanged.
 */
using BOSConfig.Editors.Common.Config.Editors;
using BOSConfig.Forms;

namespace BOSConfig.Editors.TypeEditors {
    public class UpdatesEditor : EditorBaseForm {
        public override object LoadForm(object value) {
            
            using var myForm = new UpdatesForm();
            myForm.LoadPanel(Host!.Config);
            myForm.ShowDialog();
            return value;
        }
    }
}
