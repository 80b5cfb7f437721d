/*
 * Base for UITypeEditors that holds the editing host node and the edited property descriptor.
 */
using System.ComponentModel;
using System.Drawing.Design;
using BOSCommon.Node.Common;

namespace BOSConfig.Editors.Common.Config.Editors
{
    public abstract class EditorBase : UITypeEditor
    {
        public NodeHost Host;

        public PropertyDescriptor Property;
    }
}
