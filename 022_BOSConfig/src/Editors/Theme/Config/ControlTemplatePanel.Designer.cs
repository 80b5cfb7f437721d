using BOSCommon.Helpers.Namespace;
using BOSCommon.Node.Object;
using BOSCommon.Helpers.Namespace;
using BOSConfig.Editors.Common.Config;
using BOSCommon.Object.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.Interfaces;
using BOSCommon.Helpers.Namespace;
using System.Collections.Generic;
using BOSCommon.Node.Object;
using BOSConfig.Editors.Common.Config.SettingsAdapters;
using System.Windows;
using BOSCommon.Helpers.Namespace;
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BOSConfig.Editors.Theme.Config
{
    public class ControlTemplatePanel : UserControl, IConfigPanel
    {
        private NodeHost mTemplate;
        private IThemeControl mThemeControl;

        public PropertyGrid propertyGridThemePanel;

        public string SelectedDeviceName { get; set; }
        public ControlTemplatePanel()
        {
            InitializeComponent();
        }
        public void LoadPanel(NodeHost selectedObject)
        {
            mTemplate = selectedObject;
            mThemeControl = (IThemeControl)mTemplate.GetSetting("Control");
            ((mThemeControl) as HostObject)?.Init(mTemplate, null);
            Type type = mThemeControl.GetType();
            List<SettingInfoInfo> list = NamespaceBrowser.GetControlTypeInfo(type.FullName + ", " + type.Assembly.GetName().Name).NodeSettings;

            List<SettingData> settings = new List<SettingData>();
            foreach (SettingInfoInfo info in list)
            {
                SettingData newInfo = new SettingData(info, mThemeControl);
                if (info.TemplateSettable || newInfo.Name == "Style" || newInfo.Name == "Image")
                    settings.Add(newInfo);
            }
            
            ControlSettingsInfoGridAdapter adapter = new ControlSettingsInfoGridAdapter(mTemplate, settings, type, mThemeControl, null);
            propertyGridThemePanel.SelectedObject = adapter;

            adapter.ValueChanged += new ControlSettingsInfoGridAdapter.ValueChangedDelegate(Adapter_ValueChanged);
        }
        private void Adapter_ValueChanged()
        {
            propertyGridThemePanel.Refresh();
        }
        private void InitializeComponent()
        {
            propertyGridThemePanel = new PropertyGrid();
            SuspendLayout();
            // 
            // propertyGridThemePanel
            // 
            propertyGridThemePanel.CategoryForeColor = SystemColors.InactiveCaptionText;
            propertyGridThemePanel.Dock = DockStyle.Fill;
            propertyGridThemePanel.Location = new Point(0, 0);
            propertyGridThemePanel.Name = "propertyGridThemePanel";
            propertyGridThemePanel.PropertySort = PropertySort.Categorized;
            propertyGridThemePanel.Size = new Size(894, 375);
            propertyGridThemePanel.TabIndex = 8;
            propertyGridThemePanel.ToolbarVisible = false;
            propertyGridThemePanel.PropertyValueChanged += new PropertyValueChangedEventHandler(OnControlPropertyValueChanged);
            // 
            // ControlTemplatePanel
            // 
            Controls.Add(propertyGridThemePanel);
            Name = "ControlTemplatePanel";
            Size = new Size(894, 375);
            ResumeLayout(false);
        }
        private void OnControlPropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            mTemplate.SetSetting("Control", mThemeControl, false);
        }
    }
}
