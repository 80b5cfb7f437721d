using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSConfig.Editors.Common.Config.Controls;
using BOSConfig.Editors.Common.Config.SettingsAdapters;
using BOSCommon.Interfaces;
using BOSCommon.References;
using TelvaZo.Common;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace BOSConfig.Editors.Theme.TypeEditors
{
    public class ValueTemplateTypeEditor : UITypeEditor
    {
        private IWindowsFormsEditorService? wfes;
        private Type? mType;
        private ValueTemplateReference? mTemplate;
        private IConfig mConfig;

        private NodeValueData? nvi;
        private NodeTreeView treeView = new NodeTreeView();
        bool fistSelect = true;

        /// <summary>
        /// This UITypeEditor shows a drop-down tree to pick a value template.
        /// In this case the DropDown editor style is required
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext? context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// This method is invoked by the associated TypeConverter only when the GetEditStyle method returns DropDown.
        /// This method uses the editor service to show a drop-down tree for selecting the template.
        /// </summary>
        /// <param name="context">Can be used to retrieve additional information about the environment this editor  is being invoked from</param>
        /// <param name="provider">Used to find additional services available during the invocation of the editor</param>
        /// <param name="value">The editable value expressed as an Object</param>
        /// <returns>the object that represents the new value</returns>
        public override object? EditValue(ITypeDescriptorContext? context, IServiceProvider? provider, object value)
        {
            mConfig = SettingsInfoGridAdapterHelpers.GetIConfigFromContext(context);
            var objects = SettingsInfoGridAdapterHelpers.GetObjectsFromContext(context);

            wfes = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

            if (wfes is not null)
            {
                nvi = (NodeValueData)context.Instance;
                var panel = new Panel();
                mTemplate = null;
                fistSelect = true;
            
                var t = mConfig.Configuration.GetNode(ValueTemplateReference.GetDefaultTemplatePath(nvi.Controls));

                treeView.ShowConfiguration(mConfig,t);
                treeView.Dock = DockStyle.Fill;
                treeView.HideControlStyles(treeView.Nodes[0]);
                treeView.SelectPath(t.Path + @"\" + nvi.Template);
                treeView.AfterSelect -= new TreeViewEventHandler(treeView_AfterSelect);
                treeView.AfterSelect += new TreeViewEventHandler(treeView_AfterSelect);

                panel.Controls.Add(treeView);
                panel.Height = 300;
                if (panel.Height > 400)
                    panel.Height = 400;

                wfes.DropDownControl(panel);
                return mTemplate ?? value;
            }
            return mTemplate;
        }

        void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (wfes is not null)
            {
                if (!this.fistSelect)
                {
                    mTemplate = new ValueTemplateReference();
                    mTemplate.ObjectName = ((NodeHost)treeView.SelectedNode.Tag).Path;
                    mTemplate.ReferencedHost = (NodeHost)treeView.SelectedNode.Tag;
                    mTemplate.Init(nvi, "");
                    wfes.CloseDropDown();
                }
                else
                {
                    this.fistSelect = false;
                }
            }
        }        
    }
}
